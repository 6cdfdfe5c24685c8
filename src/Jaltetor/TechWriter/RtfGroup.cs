/*
 * Shows a Word output's file name and its table-of-contents and index switches, and keeps them
 * bound two ways to an RtfOutput given through Bind. Bind may be called again for another output,
 * since each binding is cleared first. On resize, the file name box grows or shrinks by as much as
 * the control does, measured from the widths taken after construction.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// Options of a Word (RTF) output: the file name, the index and the table of contents.
	/// </summary>
	public class RtfGroup : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mFileLabel;
		private System.Windows.Forms.TextBox mFileName;
		private System.Windows.Forms.Label mIncludeLabel;
		private System.Windows.Forms.CheckBox mIncludeToc;
		private System.Windows.Forms.CheckBox mIncludeIndex;

		private RtfOutput mOutput = null;

		private int mOriginalWidth = 0;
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
			this.mIncludeLabel = new System.Windows.Forms.Label();
			this.mIncludeToc = new System.Windows.Forms.CheckBox();
			this.mIncludeIndex = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new System.Drawing.Point(4, 4);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.Size = new System.Drawing.Size(90, 13);
			this.mFileLabel.TabIndex = 0;
			this.mFileLabel.Text = "Word File Name:";
			// 
			// mFileName
			// 
			this.mFileName.Location = new System.Drawing.Point(7, 20);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new System.Drawing.Size(228, 20);
			this.mFileName.TabIndex = 1;
			// 
			// mIncludeLabel
			// 
			this.mIncludeLabel.AutoSize = true;
			this.mIncludeLabel.Location = new System.Drawing.Point(3, 50);
			this.mIncludeLabel.Name = "mIncludeLabel";
			this.mIncludeLabel.Size = new System.Drawing.Size(196, 13);
			this.mIncludeLabel.TabIndex = 4;
			this.mIncludeLabel.Text = "Include the following items in the output:";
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
			// RtfGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mIncludeIndex);
			this.Controls.Add(this.mIncludeToc);
			this.Controls.Add(this.mIncludeLabel);
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Name = "RtfGroup";
			this.Size = new System.Drawing.Size(304, 184);
			this.Resize += new System.EventHandler(this.RtfGroup_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public RtfGroup()
		{
			InitializeComponent();
			mOriginalWidth = this.Width;
			mOriginalBoxWidth = this.mFileName.Width;
		}

		/// <summary>
		/// Binds the file name and the two check boxes to the output; each change is written at once.
		/// </summary>
		public void Bind(RtfOutput output)
		{
			this.mOutput = output;
			BindField(this.mFileName, "Text", this.mOutput, "FileName");
			BindField(this.mIncludeIndex, "Checked", this.mOutput, "IncludeIndex");
			BindField(this.mIncludeToc, "Checked", this.mOutput, "IncludeToc");
		}

		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			// OnPropertyChanged writes each keystroke or click to the output at once, not on
			// leaving the control; formatting is off.
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void RtfGroup_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalWidth == 0)
				return;
			// For example, if the control was 304 wide and the box 228, at 404 the box becomes
			// 328.
			this.mFileName.Width = this.mOriginalBoxWidth + this.Width - this.mOriginalWidth;
		}
	}
}
