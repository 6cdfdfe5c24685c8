#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Properties;

#endregion

namespace Jaltetor.TechWriter
{

	#region Public Classes

	/// <summary>
	///   Wizard that creates a new output definition.
	/// </summary>
	public class OutputWizard : WizardDialog
	{
		#region Internal Declarations

		///   The IContainer instance supporting the component containment for this
		///   Form.
		private IContainer components;
		private AddOutputPage mAddOutputPage;
		private ISettings mSettings;
		private Output mOutput;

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
			// OutputWizard
			// 
			this.ClientSize = new System.Drawing.Size(484, 354);
			this.Name = "AddDatabaseWizard";
			this.Text = "AddDatabaseWizard";
			this.ResumeLayout(false);

		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Chains to the parameterless constructor so the page exists before Bind is called.
		/// </summary>
		public OutputWizard(ISettings settings)
			: this()
		{
			mSettings = settings;

			mAddOutputPage.Bind(mSettings.Outputs);
		}

		/// <summary>
		/// Leaves mSettings null; OnFinish reads mSettings, so finishing requires the settings
		/// constructor.
		/// </summary>
		public OutputWizard()
		{
			InitializeComponent();

			mAddOutputPage = new AddOutputPage();

			Pages = new List<WizardPageBase>();

			Pages.Add(mAddOutputPage);

			// Shows the only page, which is also the last, so Finish replaces Next.
			CurrentPageIndex = 0;

			Text = "Add New Output Definition";
		}

		public override void OnFinish()
		{
			String name = mSettings.Name;

			// Name falls back to the first source's name, then to "output" when there are no
			// sources.
			if (mSettings.Name == null)
			{

				if (mSettings.Sources.Count > 0)
				{
					// Guess name all  output from first source.
					name = mSettings.Sources[0].Name;
				}
				else
				{
					name = "output";
				}
			}

			// An item type outside these five leaves mOutput unchanged.
			switch (mAddOutputPage.ItemType)
			{
			case OutputType.Help1:
				mOutput = new Help1Output(mAddOutputPage.ItemName, name);
				break;

			case OutputType.Pdf:
				mOutput = new PdfOutput(mAddOutputPage.ItemName, name);
				break;

			case OutputType.Rtf:
				mOutput = new RtfOutput(mAddOutputPage.ItemName, name);
				break;

			case OutputType.Web:
				mOutput = new WebOutput(mAddOutputPage.ItemName, name);
				break;

			case OutputType.DocBook:
				mOutput = new DocBookOutput(mAddOutputPage.ItemName, name);
				break;

			}
			// mOutput is assigned before the base closes with OK, so callers read Output after an
			// OK result.
			base.OnFinish();
		}
		public Output Output
		{
			set {
				mOutput = value;
			}
			get {
				return mOutput;
			}
		}
		#endregion
	}
	#endregion
}
