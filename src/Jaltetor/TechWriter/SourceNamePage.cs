/*
 * A wizard page that edits a source's Name through a text box bound to it, with its labels
 * reworded to refer to an XML schema. Bind attaches the binding, rewrites Summary to include the
 * source location and refreshes validity. Each edit runs UpdateUI, which calls IsValid without
 * messages and passes the result to the hosting wizard's Next and Finish buttons. Resize widens
 * the text box and the hint by however much the page has grown since construction.
 */
#region

using System;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Properties;

#endregion

namespace Jaltetor.TechWriter
{
	public class SourceNamePage : Jaltetor.TechWriter.WizardPageBase
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label mFriendlyNameLabel;
		private System.Windows.Forms.TextBox mFriendlyName;
		private System.Windows.Forms.Label mHint;
		private System.Windows.Forms.PictureBox mIcon;

		/// <summary>
		/// Snapshots taken after InitializeComponent, used as the baseline for Resize.
		/// </summary>
		private int mOriginalHeight;
		private int mOriginalWidth;
		private int mOriginalFriendlyNameWidth;
		private int mOriginalHintWidth;
		private Source mSource;

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mFriendlyNameLabel = new System.Windows.Forms.Label();
			this.mFriendlyName = new System.Windows.Forms.TextBox();
			this.mHint = new System.Windows.Forms.Label();
			this.mIcon = new System.Windows.Forms.PictureBox();
			((System.ComponentModel.ISupportInitialize)(this.mIcon)).BeginInit();
			this.SuspendLayout();
			// 
			// mFriendlyNameLabel
			// 
			this.mFriendlyNameLabel.AutoSize = true;
			this.mFriendlyNameLabel.Location = new System.Drawing.Point(3, 11);
			this.mFriendlyNameLabel.Name = "mFriendlyNameLabel";
			this.mFriendlyNameLabel.Size = new System.Drawing.Size(126, 13);
			this.mFriendlyNameLabel.TabIndex = 0;
			this.mFriendlyNameLabel.Text = "Friendly Database Name:";
			// 
			// mFriendlyName
			// 
			this.mFriendlyName.Location = new System.Drawing.Point(6, 27);
			this.mFriendlyName.MaxLength = 50;
			this.mFriendlyName.Name = "mFriendlyName";
			this.mFriendlyName.Size = new System.Drawing.Size(332, 20);
			this.mFriendlyName.TabIndex = 1;
			this.mFriendlyName.TextChanged += new System.EventHandler(this.mFriendlyName_TextChanged);
			// 
			// mHint
			// 
			this.mHint.Location = new System.Drawing.Point(59, 68);
			this.mHint.Name = "mHint";
			this.mHint.Size = new System.Drawing.Size(270, 55);
			this.mHint.TabIndex = 2;
			this.mHint.Text = "You may choose a name up to 50 characters in length that will be more familiar to" +
				" your target audience.  TechWriter will use this name to refer to the database i" +
				"n the documentation that it generates.";
			// 
			// mIcon
			// 
			this.mIcon.Image = Resources.Hint;
			this.mIcon.Location = new System.Drawing.Point(20, 68);
			this.mIcon.Name = "mIcon";
			this.mIcon.Size = new System.Drawing.Size(33, 35);
			this.mIcon.TabIndex = 3;
			this.mIcon.TabStop = false;
			// 
			// SourceNamePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mIcon);
			this.Controls.Add(this.mHint);
			this.Controls.Add(this.mFriendlyName);
			this.Controls.Add(this.mFriendlyNameLabel);
			this.Heading = "Choose a Friendly Name";
			this.Name = "SourceNamePage";
			this.Size = new System.Drawing.Size(350, 193);
			this.Summary = "Choose a friendly name to use to refer to the database in the documentation.";
			this.Resize += new System.EventHandler(this.SourceNamePage_Resize);
			((System.ComponentModel.ISupportInitialize)(this.mIcon)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		public SourceNamePage()
		{
			InitializeComponent();

			mOriginalHeight = Height;
			mOriginalWidth = Width;

			mOriginalFriendlyNameWidth = mFriendlyName.Width;
			mOriginalHintWidth = mHint.Width;

			// Replaces the designer's database wording so the page reads for a schema, and Bind
			// later replaces Summary again.
			mFriendlyNameLabel.Text = String.Format("Friendly {0} Name:", "XML Schema");
			mHint.Text = String.Format("Choose a name up to 50 characters in length that will be more familiar to your target audience.  TechWriter will use this name to refer to the {0} in the documentation that it generates.", "schema");
			Summary = String.Format("Choose a friendly name to use to refer to the {0} in the documentation.", "schema");
		}

		/// <summary>
		///   Routine to update the state of page when it is resized.
		/// </summary>
		private void SourceNamePage_Resize(object sender, EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalWidth == 0)
				return;
			// If the recorded width is 350 and the page grows to 400, horiz is 50, so the text box
			// goes from 332 to 382 and the hint from 270 to 320. Shrinking the page gives a
			// negative horiz.
			int horiz = Width - mOriginalWidth;
			mFriendlyName.Width = mOriginalFriendlyNameWidth + horiz;
			mHint.Width = mOriginalHintWidth + horiz;
		}

		#region Bindings

		/// <summary>
		///   Routine to bind the current values from the underlying to the UI.
		/// </summary>
		public void Bind(Source source)
		{
			mSource = source;

			// OnPropertyChanged writes each keystroke to Source.Name immediately, before the page
			// is validated.
			BindField(mFriendlyName, "Text", mSource, "Name");
			// Location is read from source, so source must not be null.
			Summary = String.Format("Choose a friendly name to use to refer to the {0} located at {1}.", "schema", source.Location);

			// Sets the wizard buttons at once, so an empty bound name starts with Next disabled.
			UpdateUI();
		}

		/// <summary>
		///   Routine to bind an UI element to an underlying field.
		/// </summary>
		private void BindField(Control control, String property, Object source, String member)
		{
			// Clearing first lets Bind run again for another source, because WinForms throws when
			// a second binding targets the same property.
			control.DataBindings.Clear();
			control.DataBindings.Add(
				property,
				source,
				member,
				false,
				DataSourceUpdateMode.OnPropertyChanged);
		}
		#endregion

		/// <summary>
		///   Routine to determine whether or not the contents of this page are
		///   valid.
		/// </summary>
		public override bool IsValid(bool suppressMessages)
		{
			// A name of only spaces trims to length 0 and counts as missing.
			if (mFriendlyName.Text == null || mFriendlyName.Text.Trim().Length == 0)
			{
				// UpdateUI passes true so typing never raises a message box, and only the wizard's
				// Next and Finish clicks show the warning.
				if (!suppressMessages)
				{
					MessageBox.Show("Friendly must be specified.", "Missing Friendly Name",
						 MessageBoxButtons.OK,
						 MessageBoxIcon.Warning);
				}
				return false;
			}
			return true;

		}

		private void mFriendlyName_TextChanged(object sender, EventArgs e)
		{
			// Enables Next as soon as a non-blank name is typed and disables it again when the
			// name is cleared.
			UpdateUI();
		}
	}
}
