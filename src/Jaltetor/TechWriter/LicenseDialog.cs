/*
 * A fixed-size modal form that collects a registrant name and a serial number. The OK and Cancel
 * handlers only set DialogResult and close the form, and nothing here checks the entries. After
 * ShowDialog returns, the caller reads UserName and LicenseKey, which give the text boxes'
 * contents exactly as typed.
 */
#region

using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Dialog for entering licence registration details.
	/// </summary>
	public class LicenseDialog : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label mNameLabel;
		private System.Windows.Forms.TextBox mName;
		private System.Windows.Forms.TextBox mSerial;
		private System.Windows.Forms.Label mSerialLabel;
		private System.Windows.Forms.Button mOkayButton;
		private System.Windows.Forms.Button mCancelButton;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel mTopPanel;
		private System.Windows.Forms.Label mIntroLabel;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			mNameLabel = new System.Windows.Forms.Label();
			mName = new System.Windows.Forms.TextBox();
			mSerial = new System.Windows.Forms.TextBox();
			mSerialLabel = new System.Windows.Forms.Label();
			mOkayButton = new System.Windows.Forms.Button();
			mCancelButton = new System.Windows.Forms.Button();
			mTopPanel = new System.Windows.Forms.Panel();
			mIntroLabel = new System.Windows.Forms.Label();
			mTopPanel.SuspendLayout();
			SuspendLayout();
			// 
			// mNameLabel
			// 
			mNameLabel.AutoSize = true;
			mNameLabel.Location = new System.Drawing.Point(12, 63);
			mNameLabel.Name = "mNameLabel";
			mNameLabel.Size = new System.Drawing.Size(38, 13);
			mNameLabel.TabIndex = 0;
			mNameLabel.Text = "Name:";
			// 
			// mName
			// 
			mName.Location = new System.Drawing.Point(94, 60);
			mName.Name = "mName";
			mName.Size = new System.Drawing.Size(222, 20);
			mName.TabIndex = 1;
			// 
			// mSerial
			// 
			mSerial.Location = new System.Drawing.Point(94, 86);
			mSerial.Name = "mSerial";
			mSerial.Size = new System.Drawing.Size(222, 20);
			mSerial.TabIndex = 3;
			// 
			// mSerialLabel
			// 
			mSerialLabel.AutoSize = true;
			mSerialLabel.Location = new System.Drawing.Point(12, 89);
			mSerialLabel.Name = "mSerialLabel";
			mSerialLabel.Size = new System.Drawing.Size(76, 13);
			mSerialLabel.TabIndex = 2;
			mSerialLabel.Text = "Serial Number:";
			// 
			// mOkayButton
			// 
			mOkayButton.Location = new System.Drawing.Point(241, 121);
			mOkayButton.Name = "mOkayButton";
			mOkayButton.Size = new System.Drawing.Size(75, 23);
			mOkayButton.TabIndex = 4;
			mOkayButton.Text = "OK";
			mOkayButton.UseVisualStyleBackColor = true;
			mOkayButton.Click += mOkayButton_Click;
			// 
			// mCancelButton
			// 
			mCancelButton.Location = new System.Drawing.Point(160, 121);
			mCancelButton.Name = "mCancelButton";
			mCancelButton.Size = new System.Drawing.Size(75, 23);
			mCancelButton.TabIndex = 5;
			mCancelButton.Text = "Cancel";
			mCancelButton.UseVisualStyleBackColor = true;
			mCancelButton.Click += mCancelButton_Click;
			// 
			// mTopPanel
			// 
			mTopPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			mTopPanel.Controls.Add(mIntroLabel);
			mTopPanel.Dock = System.Windows.Forms.DockStyle.Top;
			mTopPanel.Location = new System.Drawing.Point(0, 0);
			mTopPanel.Name = "mTopPanel";
			mTopPanel.Size = new System.Drawing.Size(328, 50);
			mTopPanel.TabIndex = 6;
			// 
			// mIntroLabel
			// 
			mIntroLabel.Location = new System.Drawing.Point(6, 7);
			mIntroLabel.Name = "mIntroLabel";
			mIntroLabel.Size = new System.Drawing.Size(309, 36);
			mIntroLabel.TabIndex = 0;
			mIntroLabel.Text = "Enter your registration information below and press \'OK\' to validate the license.";
			// 
			// LicenseDialog
			// 
			AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			ClientSize = new System.Drawing.Size(328, 158);
			Controls.Add(mTopPanel);
			Controls.Add(mCancelButton);
			Controls.Add(mOkayButton);
			Controls.Add(mSerial);
			Controls.Add(mSerialLabel);
			Controls.Add(mName);
			Controls.Add(mNameLabel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "LicenseDialog";
			ShowIcon = false;
			ShowInTaskbar = false;
			SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			Text = "Enter license registration";
			mTopPanel.ResumeLayout(false);
			ResumeLayout(false);
			PerformLayout();
		}
		#endregion

		public LicenseDialog()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Returns the name box's current text unchanged, so any leading or trailing spaces reach
		/// the caller.
		/// </summary>
		public string UserName
		{
			get { return mName.Text; }
		}

		public string LicenseKey
		{
			get { return mSerial.Text; }
		}

		private void mOkayButton_Click(object sender, System.EventArgs e)
		{
			// An OK result tells the caller the two text properties hold the user's entries.
			DialogResult = DialogResult.OK;
			Close();
		}

		private void mCancelButton_Click(object sender, System.EventArgs e)
		{
			// A Cancel result tells the caller to ignore whatever was typed.
			DialogResult = DialogResult.Cancel;
			Close();
		}

	}
}
