/*
 * Shows the outcome of an update check in a fixed, centered dialog with a bold heading strip, a
 * message and a check box. The constructor picks one of two button sets: Yes and No, whose
 * DialogResult tells whether to install, or a single OK. The check box is reached only through
 * CheckForUpdates, so it shows and returns whatever value is set there.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Tells the outcome of an update check: Yes and No when it asks whether to install an update,
	/// else OK. Its check box is the automatic update check setting.
	/// </summary>
	public class UpdateDialog : Form
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel mHeadingPanel;
		private System.Windows.Forms.Label mHeading;
		private System.Windows.Forms.GroupBox mSeparator;
		private System.Windows.Forms.Label mMessage;
		private System.Windows.Forms.CheckBox mCheckForUpdates;
		private System.Windows.Forms.Button mYesButton;
		private System.Windows.Forms.Button mNoButton;
		private System.Windows.Forms.Button mOkayButton;

		/// <summary>
		/// Creates the dialog.
		/// </summary>
		/// <param name="heading">The bold line at the top.</param>
		/// <param name="message">The text below it.</param>
		/// <param name="askToUpdate">Shows Yes and No (DialogResult Yes or No) instead of OK.</param>
		public UpdateDialog(string heading, string message, bool askToUpdate)
		{
			InitializeComponent();
			mHeading.Text = heading;
			mMessage.Text = message;
			// OK sits at the same spot as No, so whichever set is visible ends at the right edge.
			mYesButton.Visible = askToUpdate;
			mNoButton.Visible = askToUpdate;
			mOkayButton.Visible = !askToUpdate;
			// In OK mode Enter and Escape both close with OK; when asking, Enter means Yes and
			// Escape means No.
			AcceptButton = askToUpdate ? mYesButton : mOkayButton;
			CancelButton = askToUpdate ? mNoButton : mOkayButton;
		}

		/// <summary>
		/// Gets or sets whether TechWriter checks for updates when it starts.
		/// </summary>
		public bool CheckForUpdates
		{
			get { return mCheckForUpdates.Checked; }
			set { mCheckForUpdates.Checked = value; }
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
			this.mMessage = new System.Windows.Forms.Label();
			this.mCheckForUpdates = new System.Windows.Forms.CheckBox();
			this.mYesButton = new System.Windows.Forms.Button();
			this.mNoButton = new System.Windows.Forms.Button();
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
			this.mHeadingPanel.Size = new System.Drawing.Size(420, 58);
			this.mHeadingPanel.TabIndex = 0;
			// 
			// mHeading
			// 
			this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mHeading.Location = new System.Drawing.Point(14, 15);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new System.Drawing.Size(392, 35);
			this.mHeading.TabIndex = 0;
			// 
			// mSeparator
			// 
			this.mSeparator.Location = new System.Drawing.Point(0, 56);
			this.mSeparator.Name = "mSeparator";
			this.mSeparator.Size = new System.Drawing.Size(420, 2);
			this.mSeparator.TabIndex = 1;
			this.mSeparator.TabStop = false;
			// 
			// mMessage
			// 
			this.mMessage.Location = new System.Drawing.Point(14, 70);
			this.mMessage.Name = "mMessage";
			this.mMessage.Size = new System.Drawing.Size(392, 60);
			this.mMessage.TabIndex = 1;
			// 
			// mCheckForUpdates
			// 
			this.mCheckForUpdates.AutoSize = true;
			this.mCheckForUpdates.Location = new System.Drawing.Point(17, 140);
			this.mCheckForUpdates.Name = "mCheckForUpdates";
			this.mCheckForUpdates.Size = new System.Drawing.Size(260, 17);
			this.mCheckForUpdates.TabIndex = 2;
			this.mCheckForUpdates.Text = "Check for updates when TechWriter starts";
			this.mCheckForUpdates.UseVisualStyleBackColor = true;
			// 
			// mYesButton
			// 
			this.mYesButton.DialogResult = System.Windows.Forms.DialogResult.Yes;
			this.mYesButton.Location = new System.Drawing.Point(250, 172);
			this.mYesButton.Name = "mYesButton";
			this.mYesButton.Size = new System.Drawing.Size(75, 23);
			this.mYesButton.TabIndex = 3;
			this.mYesButton.Text = "Yes";
			this.mYesButton.UseVisualStyleBackColor = true;
			// 
			// mNoButton
			// 
			this.mNoButton.DialogResult = System.Windows.Forms.DialogResult.No;
			this.mNoButton.Location = new System.Drawing.Point(331, 172);
			this.mNoButton.Name = "mNoButton";
			this.mNoButton.Size = new System.Drawing.Size(75, 23);
			this.mNoButton.TabIndex = 4;
			this.mNoButton.Text = "No";
			this.mNoButton.UseVisualStyleBackColor = true;
			// 
			// mOkayButton
			// 
			this.mOkayButton.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.mOkayButton.Location = new System.Drawing.Point(331, 172);
			this.mOkayButton.Name = "mOkayButton";
			this.mOkayButton.Size = new System.Drawing.Size(75, 23);
			this.mOkayButton.TabIndex = 5;
			this.mOkayButton.Text = "OK";
			this.mOkayButton.UseVisualStyleBackColor = true;
			// 
			// UpdateDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(420, 207);
			this.Controls.Add(this.mOkayButton);
			this.Controls.Add(this.mNoButton);
			this.Controls.Add(this.mYesButton);
			this.Controls.Add(this.mCheckForUpdates);
			this.Controls.Add(this.mMessage);
			this.Controls.Add(this.mHeadingPanel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UpdateDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TechWriter Updates";
			this.mHeadingPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}
	}
}
