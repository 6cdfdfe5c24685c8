/*
 * Main window for editing and building XML schema documentation projects; the currently open
 * ISettings project in mProject is the state nearly every method reads or replaces. The
 * constructor validates the license, shows a splash, builds the controls and loads the
 * recent-project list from application settings. Opening and building hand work to mWorker,
 * choosing the job through mWorkerTask. The UI thread meanwhile polls IsBusy with Thread.Sleep and
 * Application.DoEvents, then reads mWorkerException for a failure message. After any change,
 * UpdateUI rebuilds menus, tab visibility, enabled states and the title from the project, the
 * spinner and the license type.
 */
using System;
using System.Configuration;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.ComponentModel;
using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.ProductUpdate;

namespace Jaltetor.TechWriter
{
	[LicenseProvider(typeof(TechWriterLicenseProvider))]
	public partial class MainForm : System.Windows.Forms.Form, ILicensedProduct
	{
		/// <summary>
		/// The open project, or null when none is open; CloseProject resets it to null and
		/// OpenProjectTask nulls it when the user refuses to work offline.
		/// </summary>
		private ISettings mProject = null;
		/// <summary>
		/// Title captured after the constructor appends the schema suffix; UpdateUI rebuilds the
		/// window text from it so the project name and dirty marker never accumulate.
		/// </summary>
		private string mProgramTitle;
		/// <summary>
		/// Form size and control positions recorded once after layout, used by MainTabs_Resize to
		/// move the bottom-row controls by the same amount the form grew.
		/// </summary>
		private int mOriginalHeight;
		private int mOriginalWidth;
		private int mOriginalButtonTop;
		private int mOriginalButtonLeft;
		private int mOriginalSpinnerTop;
		private int mOriginalStatusTop;
		/// <summary>
		/// Source currently being loaded by OpenProjectTask on the worker thread; the UI polling
		/// loop reads it only to show which source is being accessed.
		/// </summary>
		private Source mSource;
		/// <summary>
		/// Selects the job mWorker_DoWork runs: "OpenProjectTask", "BuildAllTask" or
		/// "BuildOneTask"; any other value makes DoWork do nothing.
		/// </summary>
		private string mWorkerTask = null;
		/// <summary>
		/// Output name passed to BuildOneTask; set by BuildOne just before the worker starts.
		/// </summary>
		private string mWorkerOutput = null;
		/// <summary>
		/// Message of an InvalidOperationException caught by a build task, or null; cleared at the
		/// start of every DoWork run and shown by the caller after the worker finishes.
		/// </summary>
		private string mWorkerException = null;
		/// <summary>
		/// Every tab page in designer order, saved so UpdateUI can put pages back after removing
		/// all but the source page for a project with no sources.
		/// </summary>
		private TabPage[] mTabs;
		/// <summary>
		/// Up to five recent project paths, most recent first, mirrored to settings RecentProject0
		/// through RecentProject4; entries may be null when a slot was never set.
		/// </summary>
		private List<string> mRecentProjects;
		private SplashForm mSplash;
		/// <summary>
		/// Static so License exposes the validated license to other classes; it is set in the
		/// constructor before the splash and InitializeComponent run.
		/// </summary>
		private static TechWriterLicense mLicense = null;
		private string mProjectFile = null;

		internal static TechWriterLicense License
		{
			get
			{
				return mLicense;
			}
		}

		public MainForm() : 
			this(null)
		{
		}

		/// <summary>
		/// A null projectFile makes MainForm_Shown create a new project instead of opening a file.
		/// </summary>
		public MainForm(string projectFile)
		{
			// Settings.Upgrade pulls saved settings forward from a previous application version;
			// clearing and saving CallUpgrade makes this happen only on the first run of a new
			// version.
			if ((bool)Settings["CallUpgrade"])
			{
				Settings.Upgrade();
				Settings["CallUpgrade"] = false;
				Settings.Save();
			}

			try
			{
				// LicenseManager.Validate consults the TechWriterLicenseProvider named in the
				// class attribute; on a LicenseException the constructor shows the error and
				// returns before the splash or any controls are created.
				mLicense = LicenseManager.Validate(typeof(MainForm), this) as TechWriterLicense;
			}
			catch (LicenseException x)
			{
				MessageBox.Show(x.ToString());
				return;
			}

			mSplash = StartSplash();

			InitializeComponent();

			// The designer-created options tab is replaced by the one ProductConfiguration builds,
			// so the page's controls are cleared first and the new tab is docked to fill it.
			mOptionsTab = ProductConfiguration.CreateOptionsTab();
			mOptionsPage.Controls.Clear();
			mOptionsPage.Controls.Add(mOptionsTab);
			mOptionsTab.Dock = DockStyle.Fill;

			Assembly assembly = Assembly.GetExecutingAssembly();

			this.Text				+= " for XML Schemas";
			mSourcePage.Text		= "Schemas";
			mOpenFileDialog.Filter	= "TechWriter XML schema projects (*.xswriter)|*.xswriter";
			mSaveFileDialog.Filter	= "TechWriter XML schema projects (*.xswriter)|*.xswriter";
			// Image index 6 in mImageList is the schema-sources icon, replacing the default
			// sources icon at index 0.
			mSourcePage.ImageIndex	= 6;

			// Assembly local icons
			Stream stream = assembly.GetManifestResourceStream("Jaltetor.TechWriter.Icons.SchemaIcon.ico");
			this.Icon = new System.Drawing.Icon(stream);
			stream.Close();

			// Pages are copied while all of them are still attached; UpdateUI later detaches pages
			// and needs this list to restore them in their original order.
			mTabs = new TabPage[mMainTabs.TabPages.Count];
			for (int indexA = 0; indexA < mMainTabs.TabPages.Count; indexA++)
			{
				TabPage page = mMainTabs.TabPages[indexA];
				page.BackColor = System.Drawing.SystemColors.Control;
				mTabs[indexA] = page;
			}

			// These originals are read after InitializeComponent and any font scaling, which is
			// why MainTabs_Resize ignores calls made while mOriginalWidth is still zero.
			mOriginalHeight = this.Height;
			mOriginalWidth = this.Width;
			mOriginalButtonTop = mBuildButton.Top;
			mOriginalButtonLeft = mBuildButton.Left;
			mOriginalSpinnerTop = mSpinner.Top;
			mOriginalStatusTop = mStatus.Top;
			mProgramTitle = this.Text;

			LoadOptions();
			mProjectFile = projectFile;
		}

		public string ProductCode
		{
			get
			{
				return "TW07XSE";
			}
		}
		public string StoreCode
		{
			get { return "YOUR_STORE_CODE"; }
		}

		/// <summary>
		/// Always yields exactly five entries, one per settings slot, even if some are null;
		/// SaveOptions writes the list back by index.
		/// </summary>
		private void LoadOptions()
		{
			mRecentProjects = new List<string>();
			for (int indexA = 0; indexA < 5; indexA++)
			{
				mRecentProjects.Add(Properties.Settings.Default["RecentProject" + indexA] as string);
			}
		}

		/// <summary>
		/// Writes each recent-project entry to its numbered slot and the View Output check state,
		/// then persists all settings in one Save call.
		/// </summary>
		private void SaveOptions()
		{
			for (int indexA = 0; indexA < mRecentProjects.Count; indexA++)
			{
				Properties.Settings.Default["RecentProject" + indexA] = mRecentProjects[indexA];
			}
			Properties.Settings.Default["ViewOutputAfterBuild"] = mViewOutput.Checked;
			Properties.Settings.Default.Save();
		}

		private void MainTabs_Resize(object sender, EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalWidth == 0)
				return;
			// Example: the form is widened by 100 pixels from its recorded width, so a build
			// button first at Left 599 moves to 699; height growth moves the button, spinner and
			// status label down the same way.
			int deltaWidth = this.Width - mOriginalWidth;
			mBuildButton.Left = mOriginalButtonLeft + deltaWidth;
			int deltaHeight = this.Height - mOriginalHeight;
			mBuildButton.Top = mOriginalButtonTop + deltaHeight;
			mSpinner.Top = mOriginalSpinnerTop + deltaHeight;
			mStatus.Top = mOriginalStatusTop + deltaHeight;
		}
		private void mOpenProjectItem_Click(object sender, EventArgs e)
		{
			OpenProject();
		}

		/// <summary>
		/// CloseProject runs before the file dialog so the user can save or cancel first; a
		/// cancelled close leaves the current project open and no dialog appears.
		/// </summary>
		private void OpenProject()
		{
			if (!CloseProject())
			{
				return;
			}
			DialogResult result = mOpenFileDialog.ShowDialog();
			if (result == DialogResult.OK)
			{
				OpenProject(mOpenFileDialog.FileName);
			}
		}

		private void OpenProject(string fileName)
		{
			// When called from OpenProject() the project is already closed, so this second
			// CloseProject returns true at once; recent-project items and MainForm_Shown reach
			// here directly.
			if (!CloseProject())
			{
				return;
			}

			try
			{
				// A null result is treated as a corrupt file; IO and access errors are reported
				// with their message, and in all three cases the method returns with mProject left
				// null.
				mProject = ProductConfiguration.OpenProject(fileName);
				if (mProject == null)
				{
					MessageBox.Show("Unable to open the project.\n\nThe project file appears to be corrupted.", "Important Notice",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
					return;
				}
			}
			catch (IOException x)
			{
				MessageBox.Show("Unable to open the project.\n\n" + x.Message, "Important Notice",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}
			catch (UnauthorizedAccessException y)
			{
				MessageBox.Show("Unable to open the project.\n\n" + y.Message, "Important Notice",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				return;
			}

			mSource = null;

			SetStatus("Opening project...");
			StartSpinning();

			mWorkerTask = "OpenProjectTask";
			mWorker.RunWorkerAsync();

			// The UI thread waits here in 200 ms steps, pumping messages with DoEvents so the
			// spinner and status keep updating; each pass shows the source the worker is currently
			// loading.
			while (mWorker.IsBusy)
			{
				Thread.Sleep(200);
				if (mSource != null)
				{
					SetStatus(String.Format("Accessing {0} {1} and retrieving {1} information...", mSource.Name, "schema"));
				}
				Application.DoEvents();
			}
			mSource = null;
			// The file goes to the top of the recent list even if the worker nulled mProject
			// because the user chose not to work offline.
			UpdateRecentProjects(fileName);
			SetStatus("");
			StopSpinning();
			if (mWorkerException != null)
			{
				MessageBox.Show(mWorkerException, "Important Notice",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				mMainTabs.SelectedTab = mSourcePage;
			}
			// mProject is null here when OpenProjectTask gave up on a source, so the version and
			// mismatch checks are skipped.
			if (mProject != null)
			{
				if (mProject.Version > 7d)
				{
					MessageBox.Show("This project was created with a newer version of TechWriter. Some project settings may have been lost." +
						"\n\nTo access all of the project settings upgrade to the latest version of TechWriter.", "Important Notice",
						MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				}
				// Projects newer than 7 are warned about, then every project is stamped as version
				// 7 so the next save records the version this program writes.
				mProject.Version = 7d;
				// Only the first source with mismatched annotations triggers the annotations page
				// and message; break stops further checks.
				foreach (Source source in mProject.Sources)
				{
					if (source.GetMismatchedAnnotations().Count > 0)
					{
						mMainTabs.SelectedTab = mAnnotatePage;
						mAnnotateTab.ShowMismatches();
						MessageBox.Show("Your project contains one or more mismatched annotations. Please review " +
							"these mismatches and remove or reassign them.", "Mismatched annotations found",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						break;
					}
				}
			}
		}

		/// <summary>
		/// Example: list [A, B, C, D, E] and C opened gives [C, A, B, D, E]; opening new file F
		/// gives six entries, and the last one, E, is dropped to keep five. Every existing copy of
		/// the name is removed first, so a file never appears twice.
		/// </summary>
		private void UpdateRecentProjects(string fileName)
		{
			for (int indexA = mRecentProjects.Count - 1; indexA >= 0; indexA--)
			{
				if (mRecentProjects[indexA] == fileName)
				{
					mRecentProjects.RemoveAt(indexA);
				}
			}
			mRecentProjects.Insert(0, fileName);
			if (mRecentProjects.Count > 5)
			{
				mRecentProjects.RemoveAt(mRecentProjects.Count - 1);
			}
			SaveOptions();
		}

		/// <summary>
		/// Requires a saved project: an unnamed one prompts Save As and stops if it still has no
		/// name afterward.
		/// </summary>
		private void BuildAll()
		{
			if (mProject.Name == null)
			{
				DialogResult result = MessageBox.Show("Project must be saved before it can be built. Would you " +
					"like to save the project and continue?", "Project needs saved",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveProjectAs();
					if (mProject.Name == null)
					{
						return;
					}
				}
				else
				{
					return;
				}
			}
			// Outputs with a blank file name take the project file's name without extension, e.g.
			// path Orders.xswriter gives file name Orders.
			foreach (Output output in mProject.Outputs)
			{
				if ((output.FileName == null) || (output.FileName.Trim().Length == 0))
				{
					output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
				}
			}
			// With no outputs defined, the wizard must produce one before building; its output is
			// added, the project marked dirty and the tabs rebound, while cancelling aborts the
			// build.
			if (mProject.Outputs.Count == 0)
			{
				OutputWizard wizard = new OutputWizard(mProject);
				DialogResult dialogResult = wizard.ShowDialog();
				if (dialogResult == DialogResult.OK)
				{
					mProject.Outputs.Add(wizard.Output);
					mProject.IsDirty = true;
					Rebind();
					UpdateUI();
				}
				else
				{
					return;
				}
			}
			// A missing output folder can be created on request; an IOException while creating it
			// reports the message and switches to the Output page, and declining stops the build.
			if (!Directory.Exists(mProject.OutputPath))
			{
				DialogResult result = MessageBox.Show("Output folder " + mProject.OutputPath +
					" does not exist.\nWould you like TechWriter to create it for you?", "Create output folder?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					try
					{
						Directory.CreateDirectory(mProject.OutputPath);
					}
					catch (IOException x)
					{
						string sMessage = "TechWriter was unable to create your output path due to the following system error:" +
							" \n\n" + x.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update your" +
							"\nOutput Path and try the build again.";
						MessageBox.Show(sMessage, "Important Notice",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						mMainTabs.SelectedTab = mOutputPage;
						return;
					}

				}
				else
				{
					return;
				}
			}
			SetStatus("Building project...");
			StartSpinning();
			mWorkerTask = "BuildAllTask";
			mWorker.RunWorkerAsync();

			// Same wait loop as OpenProject: the form stays responsive through DoEvents while the
			// worker runs the build, and any caught build error is shown afterward.
			while (mWorker.IsBusy)
			{
				Thread.Sleep(200);
				Application.DoEvents();
			}
			SetStatus("");
			StopSpinning();
			if (mWorkerException != null)
			{
				MessageBox.Show(mWorkerException, "Important Notice",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				mMainTabs.SelectedTab = mOutputPage;
			}
		}

		/// <summary>
		/// Same save, file-name and output-folder steps as BuildAll, but it builds only the named
		/// output and does not offer the output wizard.
		/// </summary>
		private void BuildOne(string outputName)
		{
			if (mProject.Name == null)
			{
				DialogResult result = MessageBox.Show("Project must be saved before it can be built. Would you" +
					" like to save the project and continue?", "Project needs saved",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					SaveProjectAs();
					if (mProject.Name == null)
					{
						return;
					}
				}
				else
				{
					return;
				}
			}
			foreach (Output output in mProject.Outputs)
			{
				if ((output.FileName == null) || (output.FileName.Trim().Length == 0))
				{
					output.FileName = Path.GetFileNameWithoutExtension(mProject.Path);
				}
			}
			if (!Directory.Exists(mProject.OutputPath))
			{
				DialogResult result = MessageBox.Show("Output folder " + mProject.OutputPath +
					" does not exist.\nWould you like TechWriter to create it for you?", "Create output folder?",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question);
				if (result == DialogResult.Yes)
				{
					try
					{
						Directory.CreateDirectory(mProject.OutputPath);
					}
					catch (IOException x)
					{
						string sMessage = "TechWriter was unable to create your output path due to the following system error:" +
							" \n\n" + x.Message + "\n\nThis problem is usually caused by an invalid Output Path. Please update your" +
							"\nOutput Path and try the build again.";
						MessageBox.Show(sMessage, "Important Notice",
							MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
						mMainTabs.SelectedTab = mOutputPage;
						return;
					}

				}
				else
				{
					return;
				}
			}
			SetStatus(String.Format("Building {0}...", outputName));
			StartSpinning();
			mWorkerOutput = outputName;
			mWorkerTask = "BuildOneTask";
			mWorker.RunWorkerAsync();

			while (mWorker.IsBusy)
			{
				Thread.Sleep(200);
				Application.DoEvents();
			}
			SetStatus("");
			StopSpinning();
			if (mWorkerException != null)
			{
				MessageBox.Show(mWorkerException, "Important Notice",
					MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
				mMainTabs.SelectedTab = mOutputPage;
			}
		}

		/// <summary>
		/// Runs on the worker thread; mWorkerException is reset first so a message from an earlier
		/// run is never shown for this one.
		/// </summary>
		private void mWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			mWorkerException = null;
			switch (mWorkerTask)
			{
				case "OpenProjectTask":
					OpenProjectTask();
					break;
				case "BuildAllTask":
					BuildAllTask();
					break;
				case "BuildOneTask":
					BuildOneTask();
					break;
			}
		}

		/// <summary>
		/// Only InvalidOperationException is turned into a message here; any other exception ends
		/// DoWork and reaches mWorker_RunWorkerCompleted through e.Error.
		/// </summary>
		private void BuildOneTask()
		{
			try
			{
				// The View Output setting is read when the build starts and passed along with the
				// license to the project's Build.
				mProject.Build(mLicense, mWorkerOutput, mViewOutput.Checked);
			}
			catch (InvalidOperationException x)
			{
				mWorkerException = x.Message;
			}
		}

		private void BuildAllTask()
		{
			try
			{
				mProject.Build(mLicense, mViewOutput.Checked);
			}
			catch (InvalidOperationException x)
			{
				mWorkerException = x.Message;
			}
		}

		/// <summary>
		/// Loads each source in turn, publishing it in mSource for the UI status line; a
		/// DataException asks whether to continue offline, and No nulls mProject and stops loading
		/// the rest.
		/// </summary>
		private void OpenProjectTask()
		{
			foreach (Source source in mProject.Sources)
			{
				try
				{
					mSource = source;
					source.Load(mProject);
				}
				catch (DataException x)
				{
					DialogResult result = MessageBox.Show(String.Format("Unable to open {0} {2}: {1}\n\nWould you like to work offline?", source.Name, x.Message, "schema"),
						String.Format("{0} Unavailable", "XML Schema"), MessageBoxButtons.YesNo,
						MessageBoxIcon.Warning);
					if (result == DialogResult.No)
					{
						mProject = null;
						return;
					}
				}
			}
		}

		/// <summary>
		/// Returns false when the user cancels, or when they choose to save but the project is
		/// still dirty afterwards, such as after cancelling the save dialog; otherwise the project
		/// is dropped and the UI refreshed.
		/// </summary>
		private bool CloseProject()
		{
			if (mProject != null && mProject.IsDirty)
			{
				DialogResult result = MessageBox.Show(
					String.Format("Do you want to save the changes to {0}?", (mProject.Name == null) ? "(Untitled)" : mProject.Name),
					"TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
				if (result == DialogResult.Cancel)
				{
					return false;
				}
				else if (result == DialogResult.Yes)
				{
					SaveProject();
					if (mProject.IsDirty)
					{
						return false;
					}
				}
			}
			mProject = null;
			UpdateUI();
			return true;
		}

		private void SaveProject()
		{
			try
			{
				// A project without a path needs a file name first; the dialog is prefilled with
				// the first source's name made file-safe, and cancelling leaves Path null so no
				// save happens.
				if (mProject.Path == null)
				{
					if (mProject.Sources.Count > 0)
					{
						mSaveFileDialog.FileName = CleanseFileName(mProject.Sources[0].Name);
					}
					DialogResult result = mSaveFileDialog.ShowDialog();
					if (result == DialogResult.OK)
					{
						mProject.Path = mSaveFileDialog.FileName;
						// A newly chosen path is added to the recent list right away; saving to an
						// existing path does not touch the list.
						UpdateRecentProjects(mProject.Path);
					}
				}
				if (mProject.Path != null)
				{
					mProject.Save(mProject.Path);
				}
				UpdateUI();
			}
			catch (IOException x)
			{
				MessageBox.Show(x.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// Replaces each character that Path.GetInvalidFileNameChars reports with a space, keeping
		/// the length unchanged; on Windows "orders/v2" becomes "orders v2".
		/// </summary>
		private string CleanseFileName(string name)
		{
			string invalid = new string(Path.GetInvalidFileNameChars());
			StringBuilder clean = new StringBuilder();
			char[] letters = name.ToCharArray();
			for (int indexA = 0; indexA < letters.Length; indexA++)
			{
				if (invalid.IndexOf(letters[indexA]) != -1)
				{
					clean.Append(' ');
				}
				else
				{
					clean.Append(letters[indexA]);
				}
			}
			return clean.ToString();
		}

		/// <summary>
		/// Prefills the dialog with the current folder and project name, or the first source's name
		/// for an unsaved project; errors from writing are reported as an IOException message box.
		/// </summary>
		private void SaveProjectAs()
		{
			try
			{
				if ((mProject.Path != null) && (mProject.Path.Trim().Length > 0))
				{
					mSaveFileDialog.InitialDirectory = Path.GetDirectoryName(mProject.Path);
					mSaveFileDialog.FileName = mProject.Name;
				}
				else if (mProject.Sources.Count > 0)
				{
					mSaveFileDialog.FileName = mProject.Sources[0].Name;
				}
				DialogResult result = mSaveFileDialog.ShowDialog();
				if (result == DialogResult.OK && mSaveFileDialog.FileName != null)
				{
					mProject.Save(mSaveFileDialog.FileName);
					UpdateRecentProjects(mProject.Path);
					UpdateUI();
				}
			}
			catch (IOException x)
			{
				MessageBox.Show(x.Message, "Unable to save project", MessageBoxButtons.OK, MessageBoxIcon.Error,
					MessageBoxDefaultButton.Button1);
			}
		}

		/// <summary>
		/// The source, filter and options tabs are always rebound, while the output and annotation
		/// tabs are rebound only if visible; mMainTabs_SelectedIndexChanged binds them when they
		/// are next selected.
		/// </summary>
		public void Rebind()
		{
			mSourceTab.Bind(mProject);
			if (mMainTabs.SelectedTab == mOutputPage)
			{
				mOutputTab.Bind(mProject);
			}
			mFilterTab.Bind(mProject);
			if (mMainTabs.SelectedTab == mAnnotatePage)
			{
				mAnnotateTab.Bind(mProject);
			}
			mOptionsTab.Bind(mProject);
		}

		/// <summary>
		/// Called by other parts of the program after an edit: marks the project dirty so UpdateUI
		/// adds the asterisk to the title.
		/// </summary>
		public void UpdateProject()
		{
			if (mProject != null)
			{
				mProject.IsDirty = true;
				UpdateUI();
			}
		}

		public void UpdateUI()
		{
			// The View Output check is reloaded from saved settings on every refresh, so toggles
			// must go through SaveOptions first, as ToggleViewOutput does.
			mViewOutput.Checked = (bool)Properties.Settings.Default["ViewOutputAfterBuild"];

			mRecentProjectsItem.DropDownItems.Clear();
			for (int indexA = 0; indexA < mRecentProjects.Count; indexA++)
			{
				// Blank slots in the recent list get no menu item; each item's text is the full
				// path that OpenRecentProject later opens.
				if (mRecentProjects[indexA].Trim().Length > 0)
				{
					ToolStripItem item = new ToolStripMenuItem(mRecentProjects[indexA]);
					item.Click += new EventHandler(OpenRecentProject);
					mRecentProjectsItem.DropDownItems.Add(item);
				}
			}

			// Walks the Build menu from the bottom up: items between mSeparator2 and mSeparator1
			// are removed, then one item per project output is inserted right after mSeparator1.
			// With no project, the old items are removed and none are added.
			bool inOutputItems = false;
			for (int indexB = mBuildMenu.DropDownItems.Count - 1; indexB >= 0; indexB--)
			{
				ToolStripItem item = mBuildMenu.DropDownItems[indexB];
				if (item.Name == "mSeparator2")
				{
					inOutputItems = true;
				}
				else if (item.Name == "mSeparator1")
				{
					if (mProject == null)
					{
						break;
					}
					// Outputs are inserted in reverse at the same index, so outputs [Help, Web]
					// end up listed as Build Help then Build Web; each item's Tag carries the
					// output name for BuildOutput.
					for (int indexA = mProject.Outputs.Count - 1; indexA >= 0; indexA--)
					{
						Output output = mProject.Outputs[indexA];
						item = new ToolStripMenuItem("Build " + output.Name);
						item.Tag = output.Name;
						item.Click += new EventHandler(BuildOutput);
						mBuildMenu.DropDownItems.Insert(indexB + 1, item);
					}
					break;
				}
				else if (inOutputItems)
				{
					mBuildMenu.DropDownItems.RemoveAt(indexB);
				}
			}

			// While the spinner is visible, a worker job is running, so menus, toolbar, tabs and
			// the build button are disabled to keep the user from starting a second job.
			mMainMenu.Enabled = !mSpinner.Visible;
			mMainBar.Enabled = !mSpinner.Visible;
			mMainTabs.Enabled = !mSpinner.Visible;
			if (mSpinner.Visible)
			{
				mBuildButton.Enabled = false;
			}
			else if (mProject == null)
			{
				mMainTabs.Visible = false;
				mBuildButton.Visible = false;
				Text = mProgramTitle;
				mBarSave.Enabled = false;
				mSaveProjectAsItem.Enabled = false;
				mSaveProjectItem.Enabled = false;
				mCloseProjectItem.Enabled = false;
				mImportItem.Enabled = false;
				mExportItem.Enabled = false;
				mBuildMenu.Enabled = false;
				mBarBuild.Enabled = false;
			}
			else
			{
				mMainTabs.Visible = true;
				mBuildButton.Visible = true;
				mBarSave.Enabled = true;
				mSaveProjectAsItem.Enabled = true;
				mSaveProjectItem.Enabled = true;
				mCloseProjectItem.Enabled = true;
				mImportItem.Enabled = true;
				mExportItem.Enabled = true;
				// A project with no sources shows only the source page and cannot be built; once
				// it has sources, the saved pages are added back after the source page in designer
				// order.
				if (mProject.Sources.Count == 0)
				{
					mBuildButton.Enabled = false;
					mBuildMenu.Enabled = false;
					mBarBuild.Enabled = false;
					if (mMainTabs.TabPages.Count > 1)
					{
						for (int indexA = mMainTabs.TabPages.Count - 1; indexA >= 0; indexA--)
						{
							TabPage page = mMainTabs.TabPages[indexA];
							if (page.Name != "mSourcePage")
							{
								mMainTabs.TabPages.RemoveAt(indexA);
							}
						}
					}
				}
				else
				{
					mBuildButton.Enabled = true;
					mBuildMenu.Enabled = true;
					mBarBuild.Enabled = true;
					if (mMainTabs.TabPages.Count == 1)
					{
						for (int indexA = 0; indexA < mTabs.Length; indexA++)
						{
							if (mTabs[indexA].Name != "mSourcePage")
							{
								mMainTabs.TabPages.Add(mTabs[indexA]);
							}
						}
					}
				}
				string projectName = mProject.Name;
				if (projectName == null)
				{
					projectName = "(Untitled)";
				}
				// Title format is name, an asterisk when dirty, then the program title, e.g.
				// "Orders* - " followed by the captured title; unsaved projects show "(Untitled)".
				Text = projectName + ((mProject.IsDirty) ? "*" : "") + " - " + mProgramTitle;
			}

			// Trial licenses show the purchase and serial menu items; the EndsWith check keeps the
			// trial suffix from being added again when the title was not rebuilt on this pass.
			if (mLicense.LicenseType == LicenseType.Trial)
			{
				mLicenseSeparator.Visible = true;
				mBuyItem.Visible = true;
				mEnterSerialItem.Visible = true;
				if (!Text.EndsWith(" (TRIAL)"))
				{
					Text += " (TRIAL)";
				}
			}
			else
			{
				mLicenseSeparator.Visible = false;
				mBuyItem.Visible = false;
				mEnterSerialItem.Visible = false;
			}
		}

		/// <summary>
		/// Handler for the per-output Build menu items created in UpdateUI; the output name comes
		/// from the item's Tag.
		/// </summary>
		private void BuildOutput(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			string outputName = item.Tag as string;
			BuildOne(outputName);
		}

		private void OpenRecentProject(object sender, EventArgs e)
		{
			ToolStripItem item = sender as ToolStripItem;
			OpenProject(item.Text);
		}

		/// <summary>
		/// Returns true when no project is open or CloseProject succeeds; both the Exit menu item
		/// and FormClosing rely on this to allow closing.
		/// </summary>
		private bool Exit()
		{
			if (mProject != null && !CloseProject())
			{
				return false;
			}
			return true;
		}

		private void mSaveProjectItem_Click(object sender, EventArgs e)
		{
			SaveProject();
		}

		private void mSaveProjectAsItem_Click(object sender, EventArgs e)
		{
			SaveProjectAs();
		}

		/// <summary>
		/// Trial users get a modal splash that must be dismissed before the startup splash from the
		/// constructor is closed.
		/// </summary>
		internal void StopSplash()
		{
			if (mLicense.LicenseType == LicenseType.Trial)
			{
				SplashForm splash = new SplashForm(this, mLicense, false);
				splash.ShowDialog();
			}
			if (mSplash != null)
			{
				mSplash.Close();
			}
		}

		/// <summary>
		/// Shown non-modally and painted immediately with Update, so it stays visible while the
		/// constructor goes on to build the main form.
		/// </summary>
		private SplashForm StartSplash()
		{
			SplashForm splash = new SplashForm(this, mLicense, true);
			splash.Show();
			splash.Update();
			splash.Visible = true;
			splash.BringToFront();
			return splash;
		}

		/// <summary>
		/// The spinner must be visible before UpdateUI runs, because UpdateUI decides from
		/// mSpinner.Visible whether to lock the controls.
		/// </summary>
		internal void StartSpinning()
		{
			mSpinner.Enabled = true;
			mSpinner.Visible = true;
			UpdateUI();
			Application.DoEvents();
		}

		/// <summary>
		/// Hides the spinner, then rebinds the tabs so they show data the worker loaded or built,
		/// and UpdateUI unlocks the controls.
		/// </summary>
		internal void StopSpinning()
		{
			mSpinner.Enabled = false;
			mSpinner.Visible = false;
			if (mProject != null)
			{
				Rebind();
			}
			UpdateUI();
			Application.DoEvents();
		}

		/// <summary>
		/// DoEvents makes the new text paint at once, even while the caller is inside a wait loop.
		/// </summary>
		internal void SetStatus(string text)
		{
			mStatus.Text = text;
			Application.DoEvents();
		}

		private void mAboutItem_Click(object sender, EventArgs e)
		{
			AboutDialog dialog = new AboutDialog(mLicense);
			dialog.ShowDialog();
		}

		/// <summary>
		/// A new project replaces the current one only if CloseProject allows it; the tabs are then
		/// bound to it and the menus refreshed.
		/// </summary>
		private void NewProject()
		{
			if (!CloseProject())
			{
				return;
			}
			mProject = ProductConfiguration.NewProject();
			Rebind();
			UpdateUI();
		}

		private void mNewProjectItem_Click(object sender, EventArgs e)
		{
			NewProject();
		}

		private void mCloseProjectItem_Click(object sender, EventArgs e)
		{
			CloseProject();
		}

		private void mBuildButton_Click(object sender, EventArgs e)
		{
			BuildAll();
		}

		private void mExitItem_Click(object sender, EventArgs e)
		{
			if (Exit())
			{
				Close();
			}
		}

		private void mBuildProjectItem_Click(object sender, EventArgs e)
		{
			BuildAll();
		}

		private void mBarSave_Click(object sender, EventArgs e)
		{
			SaveProject();
		}

		private void mBarOpen_Click(object sender, EventArgs e)
		{
			OpenProject();
		}

		private void mBarBuild_Click(object sender, EventArgs e)
		{
			BuildAll();
		}

		private void mBarNew_Click(object sender, EventArgs e)
		{
			NewProject();
		}

		private void mSearchItem_Click(object sender, EventArgs e)
		{
			ShowManual(HelpNavigator.Find, "");
		}

		private void mContentsItem_Click(object sender, EventArgs e)
		{
			ShowManual(HelpNavigator.TableOfContents, null);
		}

		private void mIndexItem_Click(object sender, EventArgs e)
		{
			ShowManual(HelpNavigator.Index, null);
		}

		private void ShowManual(HelpNavigator navigator, object parameter)
		{
			// Mono's Help.ShowHelp does nothing; there the manual goes to the desktop's CHM viewer.
			if (Environment.OSVersion.Platform == PlatformID.Unix)
				Output.Open(Path.Combine(Application.StartupPath, "TechWriterXSE.chm"));
			else
				Help.ShowHelp(this, Application.StartupPath + "\\TechWriterXSE.chm", navigator, parameter);
		}

		private void mViewOutput_Click(object sender, EventArgs e)
		{
			ToggleViewOutput();
		}

		/// <summary>
		/// The new check state is saved before UpdateUI, which reloads the check from settings and
		/// would otherwise undo the toggle.
		/// </summary>
		private void ToggleViewOutput()
		{
			mViewOutput.Checked = !mViewOutput.Checked;
			SaveOptions();
			UpdateUI();
		}

		/// <summary>
		/// Lazy binding for the two tabs Rebind skips unless they are showing, so their data is
		/// refreshed each time they are selected.
		/// </summary>
		private void mMainTabs_SelectedIndexChanged(object sender, EventArgs e)
		{
			if (mMainTabs.SelectedTab == mAnnotatePage)
			{
				mAnnotateTab.Bind(mProject);
			}
			else if (mMainTabs.SelectedTab == mOutputPage)
			{
				mOutputTab.Bind(mProject);
			}
		}

		/// <summary>
		/// Exposes the application settings object; the constructor reads the CallUpgrade flag
		/// through it.
		/// </summary>
		public System.Configuration.ApplicationSettingsBase Settings
		{
			get
			{
				return Jaltetor.TechWriter.Properties.Settings.Default;
			}
		}

		private void mBuyItem_Click(object sender, EventArgs e)
		{
			// A result of 0 from the license provider's Buy refreshes the UI so the trial menu
			// items and title suffix reflect the license.
			int buyResult = TechWriterLicenseProvider.Buy(this, mLicense);
			if (buyResult == 0)
			{
				UpdateUI();
			}
		}

		private void mEnterSerialItem_Click(object sender, EventArgs e)
		{
			LicenseDialog dialog = new LicenseDialog();
			// The serial dialog reopens after each failed key until the license accepts one or the
			// user cancels.
			while (true)
			{
				DialogResult result = dialog.ShowDialog();
				if (result != DialogResult.OK)
				{
					return;
				}
				if (mLicense.Update(this, dialog.LicenseKey, dialog.UserName))
				{
					UpdateUI();
					break;
				}
				MessageBox.Show("Invalid registration information.");
			}
		}

		/// <summary>
		/// Closing is cancelled when the user backs out of saving the open project.
		/// </summary>
		private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			if (!Exit())
			{
				e.Cancel = true;
			}
		}

		private void mWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			if (e.Error != null)
			{
				// Raised, not thrown: Mono drops an exception thrown here, where DoEvents runs this handler.
				Application.OnThreadException(new BackgroundException(e.Error));
			}
		}

		private void mUpdateItem_Click(object sender, EventArgs e)
		{
			CheckForUpdates(false);
		}

		/// <summary>
		/// Asks the update service for the latest version and compares it field by field with this
		/// assembly's version. An automatic check shows progress on the splash, uses a 20 second
		/// timeout and stays silent when nothing is found or the check fails. A manual check always
		/// reports its outcome.
		/// </summary>
		public void CheckForUpdates(bool automatic)
		{
			try
			{
				ProductUpdate.ProductUpdate service = new ProductUpdate.ProductUpdate();
				GetLatestVersionRequestType request = new GetLatestVersionRequestType();
				request.GetLatestVersionProductCode = ProductCode;
				if (automatic)
				{
					mSplash.Status = "Checking for updates to TechWriter ...";
					Application.DoEvents();
					service.Timeout = 20000;
				}
				GetLatestVersionResponseType response = service.GetLatestVersion(request);
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				bool update = false;
				if (response.GetLatestVersionSuccessful)
				{
					if (response.GetLatestVersionMajor > version.Major)
					{
						update = true;
					}
					else if (response.GetLatestVersionMajor == version.Major)
					{
						if (response.GetLatestVersionMinor > version.Minor)
						{
							update = true;
						}
						else if (response.GetLatestVersionMinor == version.Minor)
						{
							if (response.GetLatestVersionRevision > version.Build)
							{
								update = true;
							}
							else if (response.GetLatestVersionRevision == version.Build)
							{
								if (response.GetLatestVersionBuild > version.Revision)
								{
									update = true;
								}
							}
						}
					}
				}
				if (update)
				{
					UpdateDialog dialog = new UpdateDialog(String.Format("Version {0}.{1}.{2} Build {3} of TechWriter for {4}s is now available.", response.GetLatestVersionMajor, response.GetLatestVersionMinor, response.GetLatestVersionRevision, response.GetLatestVersionBuild, "XML Schema"), "Would you like to download and install the update?", true);
					dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
					DialogResult result = dialog.ShowDialog();
					// The user's choice about automatic checks is saved whatever button closes the
					// dialog.
					Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
					Properties.Settings.Default.Save();
					if (result != DialogResult.Yes)
					{
						return;
					}
					// The update ends this process, so unsaved changes are offered for saving
					// first; cancelling, or a save that leaves the project dirty, abandons the
					// update.
					if (mProject != null && mProject.IsDirty)
					{
						result = MessageBox.Show(String.Format("TechWriter will need to close your project during the update process.\nDo you want to save the changes to {0}?", (mProject.Name == null) ? "(Untitled)" : mProject.Name),
							"TechWriter", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
						if (result == DialogResult.Cancel)
						{
							return;
						}
						else if (result == DialogResult.Yes)
						{
							SaveProject();
							if (mProject.IsDirty)
							{
								return;
							}
						}
					}
					GetLatestDownloadRequestType downloadRequest = new GetLatestDownloadRequestType();
					downloadRequest.GetLatestDownloadProductCode = "TW07XSE";
					GetLatestDownloadResponseType downloadResponse = service.GetLatestDownload(downloadRequest);
					if (downloadResponse.GetLatestDownloadSuccessful)
					{
						string updateFile = downloadResponse.GetLatestDownloadUrl;
						string executableFile = Application.ExecutablePath;
						// GetTempFileName creates an empty file; it is deleted and its name reused
						// with .exe added for the updater copied from resources.
						string adapterFile = Path.GetTempFileName();
						string adapterCommand = null;
						if (mProject != null)
						{
							// The updater receives the download URL, this executable's path and,
							// if a project is open, its path, each quoted; this process then exits
							// with code -1 so the updater can run.
							adapterCommand = String.Format("\"{0}\" \"{1}\" \"{2}\"", updateFile, executableFile, mProject.Path);
						}
						else
						{
							adapterCommand = String.Format("\"{0}\" \"{1}\"", updateFile, executableFile);
						}
						File.Delete(adapterFile);
						CopyResource("ProductUpdater.exe", adapterFile + ".exe");
						Process.Start(adapterFile + ".exe", adapterCommand);
						Environment.Exit(-1);
					}
					else
					{
						// Thrown inside the try so the catch below reports it like any other
						// service failure, and only for manual checks.
						throw new InvalidOperationException("Failed to retrieve download information: " +
							downloadResponse.GetLatestDownloadStatus);
					}
				}
				else if (!automatic)
				{
					UpdateDialog dialog = new UpdateDialog("TechWriter Updates",
						"There are no new updates at this time.", false);
					dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
					dialog.ShowDialog();
					Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
					Properties.Settings.Default.Save();
				}
			}
			catch (InvalidOperationException x)
			{
				if (!automatic)
				{
					UpdateDialog dialog = new UpdateDialog("TechWriter Updates",
						"Unable to check server for updates at this time:\n\n" + x.Message, false);
					dialog.CheckForUpdates = (bool)Properties.Settings.Default["CheckForUpdates"];
					dialog.ShowDialog();
					Properties.Settings.Default["CheckForUpdates"] = dialog.CheckForUpdates;
					Properties.Settings.Default.Save();
				}
				return;
			}
		}

		/// <summary>
		/// Copies an embedded resource to a file in 32 KB chunks until Read returns 0; both streams
		/// are closed in finally even if the copy fails.
		/// </summary>
		private static void CopyResource(string resourceFile, string targetFile)
		{
			Stream input = null;
			Stream output = null;
			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				input = assembly.GetManifestResourceStream("Jaltetor.TechWriter.bin.Release." + resourceFile);
				output = File.OpenWrite(targetFile);
				byte[] buffer = new byte[32768];
				int read = input.Read(buffer, 0, buffer.Length);
				while (read > 0)
				{
					output.Write(buffer, 0, read);
					read = input.Read(buffer, 0, buffer.Length);
				}
			}
			finally
			{
				if (input != null)
				{
					input.Close();
				}
				if (output != null)
				{
					output.Close();
				}
			}
		}

		private void mExportItem_Click(object sender, EventArgs e)
		{
			DialogResult result = mExportFileDialog.ShowDialog();
			// Any result other than Cancel exports to the chosen CSV path.
			if (result != DialogResult.Cancel)
			{
				Annotation.Export(mProject, mExportFileDialog.FileName);
			}
		}

		private void mImportItem_Click(object sender, EventArgs e)
		{
			DialogResult result = mImportFileDialog.ShowDialog();
			if (result != DialogResult.Cancel)
			{
				try
				{
					// A malformed file raises InvalidDataException and a read failure IOException,
					// each shown as a message; the annotations tab is rebound only if it is
					// showing.
					Annotation.Import(mProject, mImportFileDialog.FileName);
					if (mMainTabs.SelectedTab == mAnnotatePage)
					{
						mAnnotateTab.Bind(mProject);
					}
				}
				catch (InvalidDataException x)
				{
					MessageBox.Show(x.Message, "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
				catch (IOException x)
				{
					MessageBox.Show(x.Message, "TechWriter", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
				}
			}
		}

		/// <summary>
		/// Runs once the window first appears, after the constructor: a command-line project file
		/// is opened, otherwise a new empty project is created.
		/// </summary>
		private void MainForm_Shown(object sender, EventArgs e)
		{
			if (mProjectFile != null)
			{
				OpenProject(mProjectFile);
				mProjectFile = null;
			}
			else
			{
				NewProject();
			}
		}

		/// <summary>
		/// Both help-menu handlers pass a fixed address to Output.Open, the same helper ShowManual
		/// uses on Unix to open the manual.
		/// </summary>
		private void mContactSupportItem_Click(object sender, EventArgs e)
		{
			Output.Open("mailto:support@vendor.example?subject=TechWriter 2007 for XML Schemas Support Request");
		}

		private void mVisitJaltetorItem_Click(object sender, EventArgs e)
		{
			Output.Open("http://www.vendor.example/");
		}
	}
}
