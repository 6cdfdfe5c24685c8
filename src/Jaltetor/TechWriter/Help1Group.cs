/*
 * Shows a Windows Forms panel that edits three settings of a Help1Output: a help file name and two
 * include flags. Bind ties each control two-way to the output, so each edit is written back as
 * soon as the control's property changes. The constructor records the designer sizes after
 * InitializeComponent. The resize handler then widens the file-name box by however much the panel
 * has grown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	public class Help1Group : System.Windows.Forms.UserControl
	{
      /// <summary>
      /// Set by Bind and null until then; the bindings read and write this object.
      /// </summary>
      private Help1Output mOutput;
      /// <summary>
      /// Baseline sizes taken right after InitializeComponent; the resize handler measures growth
      /// against them.
      /// </summary>
      private int mOriginalWidth;
      private int mOriginalHeight;
      private int mOriginalBoxWidth;
      private IContainer components;
      private Label mIncludeLabel;
      private CheckBox mIncludeIndex;
      private TextBox mFileName;
      private Label mFileLabel;
      private CheckBox mIncludeSearch;

		/// <summary>
		/// Initialize the user control.
		/// </summary>
		public Help1Group()
		{
			InitializeComponent();
         mOriginalWidth = Width;
         mOriginalHeight = Height;
         mOriginalBoxWidth = mFileName.Width;
		}

      /// <summary>
      /// Populates the control.
      /// </summary>
      /// <param name="output"></param>
      public void Bind(Help1Output output)
      {
         mOutput = output;
         // Each field binds one control property to a same-named member of the output.
         BindField(mFileName, "Text", mOutput, "FileName");
         BindField(mIncludeIndex, "Checked", mOutput, "IncludeIndex");
         BindField(mIncludeSearch, "Checked", mOutput, "IncludeSearch");
      }

      /// <summary>
      /// Binds one control to its data source.
      /// </summary>
      /// <param name="control"></param>
      /// <param name="property"></param>
      /// <param name="source"></param>
      /// <param name="member"></param>
      private void BindField(Control control, string property, object source, string member)
      {
         // Clearing first lets Bind run again with a different output, since adding a second
         // binding for the same property would throw.
         control.DataBindings.Clear();
         // OnPropertyChanged pushes every keystroke or check change to the output at once, without
         // waiting for validation.
         control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
      }
      void Help1Group_Resize(object sender, EventArgs e)
      {
         // Font scaling inside InitializeComponent resizes the control before the originals are taken.
         if (mOriginalWidth == 0)
            return;
         // For example, growing from 305 to 405 wide gives a difference of 100, so the box goes
         // from 228 to 328.
         int widthDifference = Width - mOriginalWidth;
         mFileName.Width = mOriginalBoxWidth + widthDifference;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing"></param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      private void InitializeComponent()
      {
         mIncludeLabel = new Label();
         mIncludeIndex = new CheckBox();
         mFileName = new TextBox();
         mFileLabel = new Label();
         mIncludeSearch = new CheckBox();
         SuspendLayout();
         //
         // mIncludeLabel
         //
         mIncludeLabel.AutoSize = true;
         mIncludeLabel.Location = new Point(0, 48);
         mIncludeLabel.Name = "mIncludeLabel";
         mIncludeLabel.Size = new Size(196, 13);
         mIncludeLabel.TabIndex = 22;
         mIncludeLabel.Text = "Include the following items in the output:";
         //
         // mIncludeIndex
         //
         mIncludeIndex.AutoSize = true;
         mIncludeIndex.Location = new Point(3, 64);
         mIncludeIndex.Name = "mIncludeIndex";
         mIncludeIndex.Size = new Size(70, 17);
         mIncludeIndex.TabIndex = 2;
         mIncludeIndex.Text = "Index tab";
         mIncludeIndex.UseVisualStyleBackColor = true;
         //
         // mFileName
         //
         mFileName.Location = new Point(3, 20);
         mFileName.Name = "mFileName";
         mFileName.Size = new Size(228, 20);
         mFileName.TabIndex = 1;
         //
         // mFileLabel
         //
         mFileLabel.AutoSize = true;
         mFileLabel.Location = new Point(0, 4);
         mFileLabel.Name = "mFileLabel";
         mFileLabel.Size = new Size(82, 13);
         mFileLabel.TabIndex = 16;
         mFileLabel.Text = "Help File Name:";
         //
         // mIncludeSearch
         //
         mIncludeSearch.AutoSize = true;
         mIncludeSearch.Location = new Point(3, 87);
         mIncludeSearch.Name = "mIncludeSearch";
         mIncludeSearch.Size = new Size(78, 17);
         mIncludeSearch.TabIndex = 3;
         mIncludeSearch.Text = "Search tab";
         mIncludeSearch.UseVisualStyleBackColor = true;
         //
         // Help1Group
         //
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(mIncludeLabel);
         Controls.Add(mIncludeSearch);
         Controls.Add(mIncludeIndex);
         Controls.Add(mFileName);
         Controls.Add(mFileLabel);
         Name = "Help1Group";
         Size = new Size(305, 164);
         Resize += new EventHandler(Help1Group_Resize);
         ResumeLayout(false);
         PerformLayout();
      }
      #endregion
	}
}
