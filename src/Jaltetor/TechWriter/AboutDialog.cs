/*
 * Shows a fixed-size About box with the running assembly's version and a licence line chosen from
 * the licence passed to the constructor. The OK button is both the accept and the cancel button,
 * so Enter and Escape both close the dialog with DialogResult.OK.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Shows the product's name and version, and the licensed user or the days left in the trial.
	/// </summary>
	public class AboutDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel mHeadingPanel;
		private System.Windows.Forms.Label mHeading;
		private System.Windows.Forms.GroupBox mSeparator;
		private System.Windows.Forms.Label mVersion;
		private System.Windows.Forms.Label mLicense;
		private System.Windows.Forms.Button mOkayButton;

		/// <summary>
		/// Creates the dialog for the licence the program runs under.
		/// </summary>
		public AboutDialog(TechWriterLicense license)
		{
			// The labels exist only after InitializeComponent, so it must run before their texts
			// are set.
			InitializeComponent();
			// The house format puts Revision before Build, as the update check and the error
			// report do.
			Version version = Assembly.GetExecutingAssembly().GetName().Version;
			mVersion.Text = String.Format("Version {0}.{1}.{2} Build {3}", version.Major, version.Minor, version.Revision, version.Build);
			// A full licence names its user; otherwise a TrialDays of 4 shows 11 days left, and 15
			// or more shows the trial as expired.
			if (license.LicenseType == LicenseType.Full)
				mLicense.Text = "Licensed to " + license.UserName;
			// The same 15 day count as the trial splash.
			else if (license.TrialDays >= 15)
				mLicense.Text = "Trial version: your trial period has expired.";
			else
				mLicense.Text = String.Format("Trial version: there are {0} days left in your trial.", Convert.ToInt32(15 - license.TrialDays));
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mHeadingPanel = new System.Windows.Forms.Panel();
			this.mHeading = new System.Windows.Forms.Label();
			this.mSeparator = new System.Windows.Forms.GroupBox();
			this.mVersion = new System.Windows.Forms.Label();
			this.mLicense = new System.Windows.Forms.Label();
			this.mOkayButton = new System.Windows.Forms.Button();
			this.mHeadingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mHeadingPanel
			// 
			this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.mHeadingPanel.Controls.Add(this.mSeparator);
			this.mHeadingPanel.Controls.Add(this.mHeading);
			this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
			this.mHeadingPanel.Name = "mHeadingPanel";
			this.mHeadingPanel.Size = new System.Drawing.Size(380, 58);
			this.mHeadingPanel.TabIndex = 0;
			// 
			// mHeading
			// 
			this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mHeading.Location = new System.Drawing.Point(14, 20);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new System.Drawing.Size(352, 20);
			this.mHeading.TabIndex = 0;
			this.mHeading.Text = "TechWriter 2007 for XML Schemas";
			// 
			// mSeparator
			// 
			this.mSeparator.Location = new System.Drawing.Point(0, 56);
			this.mSeparator.Name = "mSeparator";
			this.mSeparator.Size = new System.Drawing.Size(380, 2);
			this.mSeparator.TabIndex = 1;
			this.mSeparator.TabStop = false;
			// 
			// mVersion
			// 
			this.mVersion.Location = new System.Drawing.Point(14, 72);
			this.mVersion.Name = "mVersion";
			this.mVersion.Size = new System.Drawing.Size(352, 18);
			this.mVersion.TabIndex = 1;
			// 
			// mLicense
			// 
			this.mLicense.Location = new System.Drawing.Point(14, 96);
			this.mLicense.Name = "mLicense";
			this.mLicense.Size = new System.Drawing.Size(352, 32);
			this.mLicense.TabIndex = 2;
			// 
			// mOkayButton
			// 
			this.mOkayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOkayButton.Location = new System.Drawing.Point(291, 140);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new System.Drawing.Size(75, 23);
			this.mOkayButton.TabIndex = 3;
			this.mOkayButton.Text = "OK";
			this.mOkayButton.UseVisualStyleBackColor = true;
			// 
			// AboutDialog
			// 
			this.AcceptButton = this.mOkayButton;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.CancelButton = this.mOkayButton;
			this.ClientSize = new System.Drawing.Size(380, 175);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mLicense);
			this.Controls.Add(this.mVersion);
			this.Controls.Add(this.mHeadingPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AboutDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "About TechWriter";
			this.mHeadingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
