#region

using System.ComponentModel;
using System.Windows.Forms;

#endregion

namespace Jaltetor.TechWriter
{
	#region Public Classes

	/// <summary>
	///   Base class for a page shown within a wizard dialog.
	/// </summary>
	public class WizardPageBase : UserControl
	{
		#region Internal Declarations

		///   The IContainer instance supporting the component containment for this
		///   Form.
		private IContainer components;

		/// <summary>
		///   Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		///   Required method for Designer support - do not modify
		///   the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// WizardPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Name = "WizardPage";
			this.Size = new System.Drawing.Size(270, 184);
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Methods

		public WizardPageBase()
		{
			InitializeComponent();

			// Pages start ready, so a page that never calls UpdateUI leaves Next and Finish
			// enabled.
			mNextPageReady = true;
		}
		#endregion

		#region Public Properties

		private string mHeading;

		public string Heading
		{
			get {
				return mHeading;
			}
			set {
				mHeading = value;
			}
		}

		private string mSummary;

		public string Summary
		{
			get {
				return mSummary;
			}
			set {
				mSummary = value;
			}
		}


		/// <summary>
		///   Routine to determine whether or not the contents of this page are
		///   valid.
		/// </summary>
		public virtual bool IsValid(bool suppressMessages)
		{
			// The base page always accepts; subclasses override to block Next and Finish.
			return true;
		}

		/// <summary>
		///   Routine to update the UI.
		/// </summary>
		protected void UpdateUI()
		{
			// Messages are suppressed so live refreshes on each edit never pop up message boxes.
			NextPageReady = IsValid(true);
		}

		private bool mNextPageReady;

		public bool NextPageReady
		{
			get {
				return mNextPageReady;
			}
			set {
				// Root Parent is the Wizard page.
				Control parent = Parent;
				// The page sits inside the dialog's page panel, so the walk climbs to the nearest
				// WizardDialog; with no such ancestor the value is only stored, and the dialog
				// reads it when the page is shown.
				while (parent != null)
				{
					WizardDialog dialog = parent as WizardDialog;
					if (dialog != null)
					{
						dialog.NextPageReady = value;
						break;
					}
					parent = parent.Parent;
				}

				mNextPageReady = value;
			}
		}
		#endregion
	}
	#endregion
}
