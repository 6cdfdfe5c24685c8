/*
 * Edits the file name of a DocBookOutput through a label and a text box that widens and narrows
 * with the control. Bind attaches the output, and the constructor records the starting widths that
 * the resize handler works from.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// Options of a DocBook output: the file name.
	/// </summary>
	public class DocBookGroup : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mFileLabel;
		private System.Windows.Forms.TextBox mFileName;

		private DocBookOutput mOutput = null;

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
			this.SuspendLayout();
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new System.Drawing.Point(4, 4);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.Size = new System.Drawing.Size(106, 13);
			this.mFileLabel.TabIndex = 0;
			this.mFileLabel.Text = "DocBook File Name:";
			// 
			// mFileName
			// 
			this.mFileName.Location = new System.Drawing.Point(7, 20);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new System.Drawing.Size(228, 20);
			this.mFileName.TabIndex = 1;
			// 
			// DocBookGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Name = "DocBookGroup";
			this.Size = new System.Drawing.Size(304, 184);
			this.Resize += new System.EventHandler(this.DocBookGroup_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public DocBookGroup()
		{
			InitializeComponent();
			// The widths are taken after InitializeComponent so the box keeps its right margin.
			// For example, with the control 304 wide and the box 228, resizing the control to 404
			// gives a box of 228 + 404 - 304 = 328.
			mOriginalWidth = this.Width;
			mOriginalBoxWidth = this.mFileName.Width;
		}

		/// <summary>
		/// Binds the file name to the output; each keystroke is written at once.
		/// </summary>
		public void Bind(DocBookOutput output)
		{
			this.mOutput = output;
			// Clearing first lets Bind be called again for another output; adding a second binding
			// to Text on the same box would throw.
			this.mFileName.DataBindings.Clear();
			this.mFileName.DataBindings.Add("Text", this.mOutput, "FileName", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		private void DocBookGroup_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalWidth == 0)
				return;
			this.mFileName.Width = this.mOriginalBoxWidth + this.Width - this.mOriginalWidth;
		}
	}
}
