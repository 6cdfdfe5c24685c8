/*
 * User control that edits a WebOutput's top page name, page template path and table of contents
 * depth through WinForms data binding. Bind attaches the three controls to the output, and the
 * Select button fills the template box from a file dialog. The resize handler stretches both text
 * boxes and slides the button, using widths recorded in the constructor.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for WebGroup.
	/// </summary>
	public class WebGroup : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.TextBox mFileName;
        private System.Windows.Forms.Label mFileLabel;
        private System.Windows.Forms.TextBox mTemplate;
        private System.Windows.Forms.Label mTemplateLabel;
        private System.Windows.Forms.Button mTemplateBrowse;
		private OpenFileDialog mOpenFileDialog;
		private Label mLevelsLabel;
		private NumericUpDown mLevels;
		private FolderBrowserDialog mFolderBrowserDialog;

		private Jaltetor.TechWriter.Common.WebOutput mOutput = null;

		private int mOriginalWidth = 0;
		private int mOriginalHeight = 0;
		private int mOriginalBoxWidth = 0;
		private int mOriginalButtonLeft = 0;

		#endregion

		#region Construction and Cleanup

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if ( components != null )
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.mFileName = new System.Windows.Forms.TextBox();
			this.mFileLabel = new System.Windows.Forms.Label();
			this.mTemplate = new System.Windows.Forms.TextBox();
			this.mTemplateLabel = new System.Windows.Forms.Label();
			this.mTemplateBrowse = new System.Windows.Forms.Button();
			this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mLevelsLabel = new System.Windows.Forms.Label();
			this.mLevels = new System.Windows.Forms.NumericUpDown();
			this.mFolderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			((System.ComponentModel.ISupportInitialize)(this.mLevels)).BeginInit();
			this.SuspendLayout();
			// 
			// mFileName
			// 
			this.mFileName.Location = new System.Drawing.Point(6, 20);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new System.Drawing.Size(228, 20);
			this.mFileName.TabIndex = 17;
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new System.Drawing.Point(3, 4);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.Size = new System.Drawing.Size(88, 13);
			this.mFileLabel.TabIndex = 16;
			this.mFileLabel.Text = "Top Page Name:";
			// 
			// mTemplate
			// 
			this.mTemplate.Location = new System.Drawing.Point(6, 66);
			this.mTemplate.Name = "mTemplate";
			this.mTemplate.Size = new System.Drawing.Size(228, 20);
			this.mTemplate.TabIndex = 25;
			// 
			// mTemplateLabel
			// 
			this.mTemplateLabel.AutoSize = true;
			this.mTemplateLabel.Location = new System.Drawing.Point(3, 50);
			this.mTemplateLabel.Name = "mTemplateLabel";
			this.mTemplateLabel.Size = new System.Drawing.Size(82, 13);
			this.mTemplateLabel.TabIndex = 24;
			this.mTemplateLabel.Text = "Page Template:";
			// 
			// mTemplateBrowse
			// 
			this.mTemplateBrowse.Location = new System.Drawing.Point(238, 66);
			this.mTemplateBrowse.Name = "mTemplateBrowse";
			this.mTemplateBrowse.Size = new System.Drawing.Size(62, 20);
			this.mTemplateBrowse.TabIndex = 26;
			this.mTemplateBrowse.Text = "Select...";
			this.mTemplateBrowse.UseVisualStyleBackColor = true;
			this.mTemplateBrowse.Click += new System.EventHandler(this.mTemplateBrowse_Click);
			// 
			// mOpenFileDialog
			// 
			this.mOpenFileDialog.Filter = "All files|*.*";
			// 
			// mLevelsLabel
			// 
			this.mLevelsLabel.AutoSize = true;
			this.mLevelsLabel.Location = new System.Drawing.Point(3, 98);
			this.mLevelsLabel.Name = "mLevelsLabel";
			this.mLevelsLabel.Size = new System.Drawing.Size(191, 13);
			this.mLevelsLabel.TabIndex = 30;
			this.mLevelsLabel.Text = "Number of Levels in Table of Contents:";
			// 
			// mLevels
			// 
			this.mLevels.Location = new System.Drawing.Point(6, 115);
			this.mLevels.Maximum = new decimal(new int[] {
            3,
            0,
            0,
            0});
			this.mLevels.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
			this.mLevels.Name = "mLevels";
			this.mLevels.Size = new System.Drawing.Size(120, 20);
			this.mLevels.TabIndex = 31;
			this.mLevels.Value = new decimal(new int[] {
            3,
            0,
            0,
            0});
			// 
			// WebGroup
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mLevels);
			this.Controls.Add(this.mLevelsLabel);
			this.Controls.Add(this.mTemplateBrowse);
			this.Controls.Add(this.mTemplate);
			this.Controls.Add(this.mTemplateLabel);
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Name = "WebGroup";
			this.Size = new System.Drawing.Size(306, 195);
			this.Resize += new System.EventHandler(this.WebGroup_Resize);
			((System.ComponentModel.ISupportInitialize)(this.mLevels)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

		public WebGroup()
		{
			InitializeComponent();
			mOriginalWidth = this.Width;
			mOriginalHeight = this.Height;
			mOriginalBoxWidth = this.mFileName.Width;
			mOriginalButtonLeft = this.mTemplateBrowse.Left;
		}

		public void Bind(Jaltetor.TechWriter.Common.WebOutput output)
		{
			this.mOutput = output;
			BindField(this.mFileName, "Text", this.mOutput, "FileName");
			BindField(this.mTemplate, "Text", this.mOutput, "Template");
			// The levels control is limited to 1 through 3, so TocLevels is edited only within
			// that range.
			BindField(this.mLevels, "Value", this.mOutput, "TocLevels");
		}

		private void BindField(Control control, string property, object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}

		#region Events

		private void WebGroup_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalHeight == 0)
				return;
			// Both boxes start 228 wide, so mTemplate reuses mFileName's original width; at 406
			// wide each box becomes 328 and the button moves from 238 to 338, keeping its 4-pixel
			// gap.
			int deltaW = this.Width - this.mOriginalWidth;
			this.mFileName.Width = this.mOriginalBoxWidth + deltaW;
			this.mTemplate.Width = this.mOriginalBoxWidth + deltaW;
			this.mTemplateBrowse.Left = this.mOriginalButtonLeft + deltaW;
		}

		private void mTemplateBrowse_Click(object sender, System.EventArgs e)
		{
			DialogResult result = this.mOpenFileDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				// Setting Text updates the bound Template property at once; cancelling the dialog
				// leaves the box unchanged.
				this.mTemplate.Text = this.mOpenFileDialog.FileName;
			}
		}

		#endregion


	}
}
