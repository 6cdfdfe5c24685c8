#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

#endregion

namespace Jaltetor.TechWriter
{

	#region Public Classes

	/// <summary>
	///   Wizard that adds a schema source to a project, or edits the file and name of one.
	/// </summary>
	public class SourceWizard : WizardDialog
	{
		#region Internal Declarations

		///   The IContainer instance supporting the component containment for this
		///   Form.
		private IContainer components;
		private AddSourcePage mAddSourcePage;
		private SchemaFilePage mSchemaFilePage;
		private SourceNamePage mSourceNamePage;
		private DependenciesPage mDependenciesPage;
		private ISettings mProject;
		private List<Source> mSources;
		// In edit mode, the source being edited; it is never changed.
		private Source mOriginal;
		private Source mSource;
		private List<Source> mDependencies;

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
			// SourceWizard
			// 
			this.ClientSize = new System.Drawing.Size(484, 354);
			this.Name = "SourceWizard";
			this.Text = "Add New Schema";
			this.ResumeLayout(false);
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Add mode: the type of schema, its file, its name, then the dependencies that the
		/// project lacks.
		/// </summary>
		public SourceWizard(ISettings project, List<Source> sources)
			: this()
		{
			mProject = project;
			mSources = sources;
			mAddSourcePage.Bind(sources);

			Pages = new List<WizardPageBase>();
			Pages.Add(mAddSourcePage);
			Pages.Add(mSchemaFilePage);
			Pages.Add(mSourceNamePage);
			CurrentPageIndex = 0;
		}

		/// <summary>
		/// Edit mode: the file and the name of the source. The source itself is left as it is;
		/// Source gives the edited copy after OK.
		/// </summary>
		public SourceWizard(ISettings project, Source source)
			: this()
		{
			mProject = project;
			mSources = project.Sources;
			mOriginal = source;
			mSchemaFilePage.Bind(source.SourceType, ((SchemaSource)source).SchemaPath);

			Pages = new List<WizardPageBase>();
			Pages.Add(mSchemaFilePage);
			Pages.Add(mSourceNamePage);
			CurrentPageIndex = 0;

			Text = "Edit Schema";
		}

		/// <summary>
		/// Builds the pages; the other constructors choose which of them to show.
		/// </summary>
		public SourceWizard()
		{
			InitializeComponent();

			mAddSourcePage = new AddSourcePage();
			mSchemaFilePage = new SchemaFilePage();
			mSourceNamePage = new SourceNamePage();
			mDependenciesPage = new DependenciesPage();
		}

		/// <summary>
		/// Creates an empty source of a type that ProductConfiguration.GetSourceItems lists.
		/// </summary>
		public static Source CreateSource(string sourceType)
		{
			switch (sourceType)
			{
			case "Xsd":
				return new XsdSource();
			case "Dtd":
				return new DtdSource();
			default:
				throw new ArgumentException("Unknown source type: " + sourceType, "sourceType");
			}
		}

		public override void OnPageNext()
		{
			WizardPageBase page = Pages[CurrentPageIndex];
			if (page == mAddSourcePage)
			{
				mSchemaFilePage.Bind(mAddSourcePage.ItemType, mSchemaFilePage.FileName);
			}
			else if (page == mSchemaFilePage)
			{
				// A load that fails keeps the wizard on the file step.
				if (!LoadSource())
					return;
				mSourceNamePage.Bind(mSource);

				// The dependencies page is there only when the project lacks some of them, so
				// that Finish shows on the name page otherwise.
				Dictionary<string, Source> present = Source.ListToDictionary(mSources);
				List<Source> dependencies = new List<Source>();
				foreach (Source dependency in mSource.GetDependencies())
				{
					if (!present.ContainsKey(dependency.Location))
						dependencies.Add(dependency);
				}
				Pages.Remove(mDependenciesPage);
				if (dependencies.Count > 0)
				{
					mDependenciesPage.Bind(dependencies);
					Pages.Add(mDependenciesPage);
				}
			}
			base.OnPageNext();
		}

		public override void OnFinish()
		{
			// Dependencies are handed back unloaded; the caller loads those it adds.
			mDependencies = Pages.Contains(mDependenciesPage) ? mDependenciesPage.IncludedSources : null;
			base.OnFinish();
		}

		/// <summary>
		/// The source, loaded against the project, after OK.
		/// </summary>
		public Source Source
		{
			get {
				return mSource;
			}
		}

		/// <summary>
		/// The sources that the user chose to add with it, or null.
		/// </summary>
		public List<Source> Dependencies
		{
			get {
				return mDependencies;
			}
		}
		#endregion

		#region Private Methods

		/// <summary>
		/// Creates the source for the chosen file and loads it; a failure is shown and gives false.
		/// </summary>
		private bool LoadSource()
		{
			// A new object each time, also when editing: a clone would share the original's item
			// lists, which Load refills, so Cancel would not leave the original as it was.
			Source source = CreateSource(mSchemaFilePage.SourceType);
			if (mOriginal != null)
			{
				source.Name = mOriginal.Name;
				source.Filters = new List<Filter>(mOriginal.Filters);
				source.Annotations = new List<Annotation>(mOriginal.Annotations);
			}
			((SchemaSource)source).SchemaPath = Path.GetFullPath(mSchemaFilePage.FileName);
			try
			{
				source.Load(mProject);
			}
			catch (Exception x)
			{
				MessageBox.Show(x.Message, "Unable to load schema", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			if (source.Name == null || source.Name.Trim().Length == 0)
			{
				source.Name = Path.GetFileNameWithoutExtension(mSchemaFilePage.FileName);
			}
			mSource = source;
			return true;
		}
		#endregion
	}

	/// <summary>
	/// The step of the source wizard that chooses the schema file.
	/// </summary>
	public class SchemaFilePage : WizardPageBase
	{
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mFileLabel;
		private System.Windows.Forms.TextBox mFileName;
		private System.Windows.Forms.Button mBrowseButton;
		private System.Windows.Forms.OpenFileDialog mOpenFileDialog;

		private string mSourceType;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mFileLabel = new System.Windows.Forms.Label();
			this.mFileName = new System.Windows.Forms.TextBox();
			this.mBrowseButton = new System.Windows.Forms.Button();
			this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// mFileLabel
			// 
			this.mFileLabel.AutoSize = true;
			this.mFileLabel.Location = new System.Drawing.Point(3, 11);
			this.mFileLabel.Name = "mFileLabel";
			this.mFileLabel.Size = new System.Drawing.Size(60, 13);
			this.mFileLabel.TabIndex = 0;
			this.mFileLabel.Text = "Schema File:";
			// 
			// mFileName
			// 
			this.mFileName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mFileName.Location = new System.Drawing.Point(6, 27);
			this.mFileName.Name = "mFileName";
			this.mFileName.Size = new System.Drawing.Size(257, 20);
			this.mFileName.TabIndex = 1;
			this.mFileName.TextChanged += new System.EventHandler(this.mFileName_TextChanged);
			// 
			// mBrowseButton
			// 
			this.mBrowseButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.mBrowseButton.Location = new System.Drawing.Point(269, 25);
			this.mBrowseButton.Name = "mBrowseButton";
			this.mBrowseButton.Size = new System.Drawing.Size(75, 23);
			this.mBrowseButton.TabIndex = 2;
			this.mBrowseButton.Text = "Browse...";
			this.mBrowseButton.UseVisualStyleBackColor = true;
			this.mBrowseButton.Click += new System.EventHandler(this.mBrowseButton_Click);
			// 
			// SchemaFilePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mBrowseButton);
			this.Controls.Add(this.mFileName);
			this.Controls.Add(this.mFileLabel);
			this.Heading = "Choose the Schema File";
			this.Name = "SchemaFilePage";
			this.Size = new System.Drawing.Size(350, 193);
			this.Summary = "Enter or browse to the file that holds the schema.";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public SchemaFilePage()
		{
			InitializeComponent();
			UpdateUI();
		}

		/// <summary>
		/// Sets the type of schema, which chooses the browse filter, and the file shown.
		/// </summary>
		public void Bind(string sourceType, string fileName)
		{
			mSourceType = sourceType;
			mFileName.Text = fileName;
			if (sourceType == "Dtd")
				mOpenFileDialog.Filter = "Document Type Definitions (*.dtd)|*.dtd|All Files (*.*)|*.*";
			else
				mOpenFileDialog.Filter = "XML Schemas (*.xsd)|*.xsd|All Files (*.*)|*.*";
		}

		/// <summary>
		/// The type of schema given to Bind.
		/// </summary>
		public string SourceType
		{
			get { return mSourceType; }
		}

		/// <summary>
		/// The file chosen.
		/// </summary>
		public string FileName
		{
			get { return mFileName.Text.Trim(); }
		}

		public override bool IsValid(bool suppressMessages)
		{
			if (FileName.Length == 0)
			{
				if (!suppressMessages)
				{
					MessageBox.Show("Schema file must be specified.", "Missing Schema File", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				return false;
			}
			return true;
		}

		private void mFileName_TextChanged(object sender, EventArgs e)
		{
			UpdateUI();
		}

		private void mBrowseButton_Click(object sender, EventArgs e)
		{
			mOpenFileDialog.FileName = FileName;
			if (mOpenFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				mFileName.Text = mOpenFileDialog.FileName;
			}
		}
	}
	#endregion
}
