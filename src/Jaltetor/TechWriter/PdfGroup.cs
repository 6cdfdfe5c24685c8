/*
 * User control that edits a PdfOutput's file name and its index, table of contents and bookmark
 * flags through WinForms data binding. The constructor records starting widths so the resize
 * handler can stretch the file name box. Bind attaches each control to one output property.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for PdfGroup.
	/// </summary>
	public class PdfGroup : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mFileLabel;
		private System.Windows.Forms.TextBox mFileName;
		private System.Windows.Forms.CheckBox mIncludeIndex;
		private System.Windows.Forms.CheckBox mIncludeToc;
		private System.Windows.Forms.Label mIncludeLabel;
		private System.Windows.Forms.CheckBox mIncludeBookmarks;

		private Jaltetor.TechWriter.Common.PdfOutput mOutput = null;

		private int mOriginalWidth = 0;
		private int mOriginalHeight = 0;
		private int mOriginalBoxWidth = 0;
		#endregion

		#region Construction and Cleanup

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.mFileLabel = new System.Windows.Forms.Label();
			this.mFileName = new System.Windows.Forms.TextBox();
			this.mIncludeIndex = new System.Windows.Forms.CheckBox();
			this.mIncludeToc = new System.Windows.Forms.CheckBox();
			this.mIncludeLabel = new System.Windows.Forms.Label();
			this.mIncludeBookmarks = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new System.Drawing.Point(4, 4);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.Size = new System.Drawing.Size(81, 13);
			this.mFileLabel.TabIndex = 0;
			this.mFileLabel.Text = "PDF File Name:";
			// 
			// mFileName
			// 
			this.mFileName.Location = new System.Drawing.Point(7, 20);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new System.Drawing.Size(228, 20);
			this.mFileName.TabIndex = 1;
			// 
			// mIncludeIndex
			// 
			this.mIncludeIndex.AutoSize = true;
			this.mIncludeIndex.Location = new System.Drawing.Point(6, 93);
			this.mIncludeIndex.Name = "mIncludeIndex";
			this.mIncludeIndex.Size = new System.Drawing.Size(52, 17);
			this.mIncludeIndex.TabIndex = 3;
			this.mIncludeIndex.Text = "Index";
			this.mIncludeIndex.UseVisualStyleBackColor = true;
			// 
			// mIncludeToc
			// 
			this.mIncludeToc.AutoSize = true;
			this.mIncludeToc.Location = new System.Drawing.Point(6, 70);
			this.mIncludeToc.Name = "mIncludeToc";
			this.mIncludeToc.Size = new System.Drawing.Size(110, 17);
			this.mIncludeToc.TabIndex = 2;
			this.mIncludeToc.Text = "Table of Contents";
			this.mIncludeToc.UseVisualStyleBackColor = true;
			// 
			// mIncludeLabel
			// 
			this.mIncludeLabel.AutoSize = true;
			this.mIncludeLabel.Location = new System.Drawing.Point(3, 50);
			this.mIncludeLabel.Name = "mIncludeLabel";
			this.mIncludeLabel.Size = new System.Drawing.Size(196, 13);
			this.mIncludeLabel.TabIndex = 6;
			this.mIncludeLabel.Text = "Include the following items in the output:";
			// 
			// mIncludeBookmarks
			// 
			this.mIncludeBookmarks.AutoSize = true;
			this.mIncludeBookmarks.Location = new System.Drawing.Point(7, 116);
			this.mIncludeBookmarks.Name = "mIncludeBookmarks";
			this.mIncludeBookmarks.Size = new System.Drawing.Size(79, 17);
			this.mIncludeBookmarks.TabIndex = 4;
			this.mIncludeBookmarks.Text = "Bookmarks";
			this.mIncludeBookmarks.UseVisualStyleBackColor = true;
			// 
			// PdfGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mIncludeBookmarks);
			this.Controls.Add(this.mIncludeLabel);
			this.Controls.Add(this.mIncludeToc);
			this.Controls.Add(this.mIncludeIndex);
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Name = "PdfGroup";
			this.Size = new System.Drawing.Size(304, 184);
			this.Resize += new System.EventHandler(this.PdfGroup_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		public PdfGroup()
		{
			InitializeComponent();
			mOriginalWidth = this.Width;
			mOriginalHeight = this.Height;
			mOriginalBoxWidth = this.mFileName.Width;
		}

		public void Bind(Jaltetor.TechWriter.Common.PdfOutput output)
		{
			this.mOutput = output;
			BindField(this.mFileName, "Text", this.mOutput, "FileName");
			BindField(this.mIncludeIndex, "Checked", this.mOutput, "IncludeIndex");
			BindField(this.mIncludeToc, "Checked", this.mOutput, "IncludeToc");
			BindField(this.mIncludeBookmarks, "Checked", this.mOutput, "IncludeBookmarks");
		}

		/// <summary>
		/// Existing bindings are cleared first because adding a second binding for the same control
		/// property throws, so Bind can be called again with another output. OnPropertyChanged
		/// pushes each edit to the output at once rather than on validation.
		/// </summary>
		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void PdfGroup_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalHeight == 0)
				return;
			// Only width matters here: at 404 wide the 228-pixel box becomes 328.
			int deltaW = this.Width - this.mOriginalWidth;
			this.mFileName.Width = this.mOriginalBoxWidth + deltaW;
		}
	}
}
