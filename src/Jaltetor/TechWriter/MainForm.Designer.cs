namespace Jaltetor.TechWriter
{
	partial class MainForm
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.mMainTabs = new System.Windows.Forms.TabControl();
			this.mSourcePage = new System.Windows.Forms.TabPage();
			this.mFilterPage = new System.Windows.Forms.TabPage();
			this.mAnnotatePage = new System.Windows.Forms.TabPage();
			this.mOptionsPage = new System.Windows.Forms.TabPage();
			this.mOutputPage = new System.Windows.Forms.TabPage();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.mMainPanel = new System.Windows.Forms.Panel();
			this.mStatus = new System.Windows.Forms.Label();
			this.mBuildButton = new System.Windows.Forms.Button();
			this.mMainMenu = new System.Windows.Forms.MenuStrip();
			this.mFileMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mNewProjectItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mOpenProjectItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mCloseProjectItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mImportItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
			this.mSaveProjectItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSaveProjectAsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mExportItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
			this.mRecentProjectsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
			this.mBuyItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mEnterSerialItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mLicenseSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.mExitItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mBuildMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mBuildProjectItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.mBuildHelpItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mBuildWebItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.mViewOutput = new System.Windows.Forms.ToolStripMenuItem();
			this.mHelpMenu = new System.Windows.Forms.ToolStripMenuItem();
			this.mSearchItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mContentsItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mIndexItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem6 = new System.Windows.Forms.ToolStripSeparator();
			this.mUpdateItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mContactSupportItem = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItem4 = new System.Windows.Forms.ToolStripSeparator();
			this.mAboutItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mOpenFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mSaveFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.mWorker = new System.ComponentModel.BackgroundWorker();
			this.mMainBar = new System.Windows.Forms.ToolStrip();
			this.mBarNew = new System.Windows.Forms.ToolStripButton();
			this.mBarOpen = new System.Windows.Forms.ToolStripButton();
			this.mBarSave = new System.Windows.Forms.ToolStripButton();
			this.mBarBuild = new System.Windows.Forms.ToolStripButton();
			this.mImportFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.mExportFileDialog = new System.Windows.Forms.SaveFileDialog();
			this.mVisitJaltetorItem = new System.Windows.Forms.ToolStripMenuItem();
			this.mSourceTab = new SourceTab();
			this.mFilterTab = new FilterTab();
			this.mAnnotateTab = new AnnotateTab();
			this.mOptionsTab = new OptionsTab();
			this.mOutputTab = new OutputTab();
			this.mSpinner = new CircularProgress.SpinningProgress.SpinningProgress();
			this.mMainTabs.SuspendLayout();
			this.mSourcePage.SuspendLayout();
			this.mFilterPage.SuspendLayout();
			this.mAnnotatePage.SuspendLayout();
			this.mOptionsPage.SuspendLayout();
			this.mOutputPage.SuspendLayout();
			this.mMainPanel.SuspendLayout();
			this.mMainMenu.SuspendLayout();
			this.mMainBar.SuspendLayout();
			this.SuspendLayout();
			// 
			// mMainTabs
			// 
			this.mMainTabs.Controls.Add(this.mSourcePage);
			this.mMainTabs.Controls.Add(this.mFilterPage);
			this.mMainTabs.Controls.Add(this.mAnnotatePage);
			this.mMainTabs.Controls.Add(this.mOptionsPage);
			this.mMainTabs.Controls.Add(this.mOutputPage);
			this.mMainTabs.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mMainTabs.ImageList = this.mImageList;
			this.mMainTabs.ItemSize = new System.Drawing.Size(93, 24);
			this.mMainTabs.Location = new System.Drawing.Point(8, 8);
			this.mMainTabs.Name = "mMainTabs";
			this.mMainTabs.SelectedIndex = 0;
			this.mMainTabs.Size = new System.Drawing.Size(753, 443);
			this.mMainTabs.TabIndex = 0;
			this.mMainTabs.Resize += new System.EventHandler(this.MainTabs_Resize);
			this.mMainTabs.SelectedIndexChanged += new System.EventHandler(this.mMainTabs_SelectedIndexChanged);
			// 
			// mSourcePage
			// 
			this.mSourcePage.Controls.Add(this.mSourceTab);
			this.mSourcePage.ImageIndex = 0;
			this.mSourcePage.Location = new System.Drawing.Point(4, 28);
			this.mSourcePage.Name = "mSourcePage";
			this.mSourcePage.Padding = new System.Windows.Forms.Padding(8);
			this.mSourcePage.Size = new System.Drawing.Size(745, 411);
			this.mSourcePage.TabIndex = 0;
			this.mSourcePage.Text = "Sources";
			this.mSourcePage.UseVisualStyleBackColor = true;
			// 
			// mFilterPage
			// 
			this.mFilterPage.BackColor = System.Drawing.Color.Transparent;
			this.mFilterPage.Controls.Add(this.mFilterTab);
			this.mFilterPage.ImageIndex = 4;
			this.mFilterPage.Location = new System.Drawing.Point(4, 28);
			this.mFilterPage.Name = "mFilterPage";
			this.mFilterPage.Padding = new System.Windows.Forms.Padding(3);
			this.mFilterPage.Size = new System.Drawing.Size(745, 411);
			this.mFilterPage.TabIndex = 5;
			this.mFilterPage.Text = "Filtering";
			this.mFilterPage.UseVisualStyleBackColor = true;
			// 
			// mAnnotatePage
			// 
			this.mAnnotatePage.BackColor = System.Drawing.Color.Transparent;
			this.mAnnotatePage.Controls.Add(this.mAnnotateTab);
			this.mAnnotatePage.ImageIndex = 2;
			this.mAnnotatePage.Location = new System.Drawing.Point(4, 28);
			this.mAnnotatePage.Name = "mAnnotatePage";
			this.mAnnotatePage.Padding = new System.Windows.Forms.Padding(3);
			this.mAnnotatePage.Size = new System.Drawing.Size(745, 411);
			this.mAnnotatePage.TabIndex = 3;
			this.mAnnotatePage.Text = "Annotations";
			this.mAnnotatePage.UseVisualStyleBackColor = true;
			// 
			// mOptionsPage
			// 
			this.mOptionsPage.Controls.Add(this.mOptionsTab);
			this.mOptionsPage.ImageIndex = 5;
			this.mOptionsPage.Location = new System.Drawing.Point(4, 28);
			this.mOptionsPage.Name = "mOptionsPage";
			this.mOptionsPage.Size = new System.Drawing.Size(745, 411);
			this.mOptionsPage.TabIndex = 6;
			this.mOptionsPage.Text = "Options";
			this.mOptionsPage.UseVisualStyleBackColor = true;
			// 
			// mOutputPage
			// 
			this.mOutputPage.BackColor = System.Drawing.Color.Transparent;
			this.mOutputPage.Controls.Add(this.mOutputTab);
			this.mOutputPage.ImageIndex = 1;
			this.mOutputPage.Location = new System.Drawing.Point(4, 28);
			this.mOutputPage.Name = "mOutputPage";
			this.mOutputPage.Padding = new System.Windows.Forms.Padding(3);
			this.mOutputPage.Size = new System.Drawing.Size(745, 411);
			this.mOutputPage.TabIndex = 1;
			this.mOutputPage.Text = "Output ";
			this.mOutputPage.UseVisualStyleBackColor = true;
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "DatabaseSources.png");
			this.mImageList.Images.SetKeyName(1, "Output.png");
			this.mImageList.Images.SetKeyName(2, "Annotations.png");
			this.mImageList.Images.SetKeyName(3, "Build.png");
			this.mImageList.Images.SetKeyName(4, "Filtering.png");
			this.mImageList.Images.SetKeyName(5, "Options.png");
			this.mImageList.Images.SetKeyName(6, "SchemaSources.png");
			this.mImageList.Images.SetKeyName(7, "WebServiceSources.png");
			// 
			// mMainPanel
			// 
			this.mMainPanel.Controls.Add(this.mMainTabs);
			this.mMainPanel.Controls.Add(this.mStatus);
			this.mMainPanel.Controls.Add(this.mSpinner);
			this.mMainPanel.Controls.Add(this.mBuildButton);
			this.mMainPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mMainPanel.Location = new System.Drawing.Point(0, 49);
			this.mMainPanel.Name = "mMainPanel";
			this.mMainPanel.Padding = new System.Windows.Forms.Padding(8, 8, 8, 50);
			this.mMainPanel.Size = new System.Drawing.Size(769, 501);
			this.mMainPanel.TabIndex = 2;
			// 
			// mStatus
			// 
			this.mStatus.AutoSize = true;
			this.mStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F);
			this.mStatus.Location = new System.Drawing.Point(60, 466);
			this.mStatus.Name = "mStatus";
			this.mStatus.Size = new System.Drawing.Size(0, 20);
			this.mStatus.TabIndex = 3;
			// 
			// mBuildButton
			// 
			this.mBuildButton.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.mBuildButton.ImageIndex = 3;
			this.mBuildButton.ImageList = this.mImageList;
			this.mBuildButton.Location = new System.Drawing.Point(599, 462);
			this.mBuildButton.Name = "mBuildButton";
			this.mBuildButton.Size = new System.Drawing.Size(158, 28);
			this.mBuildButton.TabIndex = 1;
			this.mBuildButton.Text = "Build Documentation";
			this.mBuildButton.UseVisualStyleBackColor = true;
			this.mBuildButton.Click += new System.EventHandler(this.mBuildButton_Click);
			// 
			// mMainMenu
			// 
			this.mMainMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mFileMenu,
			this.mBuildMenu,
			this.mHelpMenu});
			this.mMainMenu.Location = new System.Drawing.Point(0, 0);
			this.mMainMenu.Name = "mMainMenu";
			this.mMainMenu.Size = new System.Drawing.Size(769, 24);
			this.mMainMenu.TabIndex = 1;
			this.mMainMenu.Text = "menuStrip1";
			// 
			// mFileMenu
			// 
			this.mFileMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mNewProjectItem,
			this.mOpenProjectItem,
			this.mCloseProjectItem,
			this.mImportItem,
			this.toolStripMenuItem1,
			this.mSaveProjectItem,
			this.mSaveProjectAsItem,
			this.mExportItem,
			this.toolStripMenuItem3,
			this.mRecentProjectsItem,
			this.toolStripMenuItem2,
			this.mBuyItem,
			this.mEnterSerialItem,
			this.mLicenseSeparator,
			this.mExitItem});
			this.mFileMenu.Name = "mFileMenu";
			this.mFileMenu.Size = new System.Drawing.Size(35, 20);
			this.mFileMenu.Text = "&File";
			// 
			// mNewProjectItem
			// 
			this.mNewProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.New;
			this.mNewProjectItem.Name = "mNewProjectItem";
			this.mNewProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
			this.mNewProjectItem.Size = new System.Drawing.Size(200, 22);
			this.mNewProjectItem.Text = "&New Project...";
			this.mNewProjectItem.Click += new System.EventHandler(this.mNewProjectItem_Click);
			// 
			// mOpenProjectItem
			// 
			this.mOpenProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Open;
			this.mOpenProjectItem.Name = "mOpenProjectItem";
			this.mOpenProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
			this.mOpenProjectItem.Size = new System.Drawing.Size(200, 22);
			this.mOpenProjectItem.Text = "&Open Project...";
			this.mOpenProjectItem.Click += new System.EventHandler(this.mOpenProjectItem_Click);
			// 
			// mCloseProjectItem
			// 
			this.mCloseProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Close;
			this.mCloseProjectItem.Name = "mCloseProjectItem";
			this.mCloseProjectItem.Size = new System.Drawing.Size(200, 22);
			this.mCloseProjectItem.Text = "&Close Project";
			this.mCloseProjectItem.Click += new System.EventHandler(this.mCloseProjectItem_Click);
			// 
			// mImportItem
			// 
			this.mImportItem.Name = "mImportItem";
			this.mImportItem.Size = new System.Drawing.Size(200, 22);
			this.mImportItem.Text = "Import Annotations...";
			this.mImportItem.Click += new System.EventHandler(this.mImportItem_Click);
			// 
			// toolStripMenuItem1
			// 
			this.toolStripMenuItem1.Name = "toolStripMenuItem1";
			this.toolStripMenuItem1.Size = new System.Drawing.Size(197, 6);
			// 
			// mSaveProjectItem
			// 
			this.mSaveProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Save;
			this.mSaveProjectItem.Name = "mSaveProjectItem";
			this.mSaveProjectItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
			this.mSaveProjectItem.Size = new System.Drawing.Size(200, 22);
			this.mSaveProjectItem.Text = "Save Project";
			this.mSaveProjectItem.Click += new System.EventHandler(this.mSaveProjectItem_Click);
			// 
			// mSaveProjectAsItem
			// 
			this.mSaveProjectAsItem.Name = "mSaveProjectAsItem";
			this.mSaveProjectAsItem.Size = new System.Drawing.Size(200, 22);
			this.mSaveProjectAsItem.Text = "Save Project As...";
			this.mSaveProjectAsItem.Click += new System.EventHandler(this.mSaveProjectAsItem_Click);
			// 
			// mExportItem
			// 
			this.mExportItem.Name = "mExportItem";
			this.mExportItem.Size = new System.Drawing.Size(200, 22);
			this.mExportItem.Text = "Export Annotations...";
			this.mExportItem.Click += new System.EventHandler(this.mExportItem_Click);
			// 
			// toolStripMenuItem3
			// 
			this.toolStripMenuItem3.Name = "toolStripMenuItem3";
			this.toolStripMenuItem3.Size = new System.Drawing.Size(197, 6);
			// 
			// mRecentProjectsItem
			// 
			this.mRecentProjectsItem.Name = "mRecentProjectsItem";
			this.mRecentProjectsItem.Size = new System.Drawing.Size(200, 22);
			this.mRecentProjectsItem.Text = "Recent Projects";
			// 
			// toolStripMenuItem2
			// 
			this.toolStripMenuItem2.Name = "toolStripMenuItem2";
			this.toolStripMenuItem2.Size = new System.Drawing.Size(197, 6);
			// 
			// mBuyItem
			// 
			this.mBuyItem.Name = "mBuyItem";
			this.mBuyItem.Size = new System.Drawing.Size(200, 22);
			this.mBuyItem.Text = "Buy License...";
			this.mBuyItem.Visible = false;
			this.mBuyItem.Click += new System.EventHandler(this.mBuyItem_Click);
			// 
			// mEnterSerialItem
			// 
			this.mEnterSerialItem.Name = "mEnterSerialItem";
			this.mEnterSerialItem.Size = new System.Drawing.Size(200, 22);
			this.mEnterSerialItem.Text = "Enter Serial Number...";
			this.mEnterSerialItem.Visible = false;
			this.mEnterSerialItem.Click += new System.EventHandler(this.mEnterSerialItem_Click);
			// 
			// mLicenseSeparator
			// 
			this.mLicenseSeparator.Name = "mLicenseSeparator";
			this.mLicenseSeparator.Size = new System.Drawing.Size(197, 6);
			this.mLicenseSeparator.Visible = false;
			// 
			// mExitItem
			// 
			this.mExitItem.Name = "mExitItem";
			this.mExitItem.Size = new System.Drawing.Size(200, 22);
			this.mExitItem.Text = "E&xit";
			this.mExitItem.Click += new System.EventHandler(this.mExitItem_Click);
			// 
			// mBuildMenu
			// 
			this.mBuildMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mBuildProjectItem,
			this.mSeparator1,
			this.mBuildHelpItem,
			this.mBuildWebItem,
			this.mSeparator2,
			this.mViewOutput});
			this.mBuildMenu.Name = "mBuildMenu";
			this.mBuildMenu.Size = new System.Drawing.Size(41, 20);
			this.mBuildMenu.Text = "&Build";
			// 
			// mBuildProjectItem
			// 
			this.mBuildProjectItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Build;
			this.mBuildProjectItem.Name = "mBuildProjectItem";
			this.mBuildProjectItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
			this.mBuildProjectItem.Size = new System.Drawing.Size(201, 22);
			this.mBuildProjectItem.Text = "Build All";
			this.mBuildProjectItem.Click += new System.EventHandler(this.mBuildProjectItem_Click);
			// 
			// mSeparator1
			// 
			this.mSeparator1.Name = "mSeparator1";
			this.mSeparator1.Size = new System.Drawing.Size(198, 6);
			// 
			// mBuildHelpItem
			// 
			this.mBuildHelpItem.Name = "mBuildHelpItem";
			this.mBuildHelpItem.Size = new System.Drawing.Size(201, 22);
			this.mBuildHelpItem.Text = "Build Help File Output";
			// 
			// mBuildWebItem
			// 
			this.mBuildWebItem.Name = "mBuildWebItem";
			this.mBuildWebItem.Size = new System.Drawing.Size(201, 22);
			this.mBuildWebItem.Text = "Build Web Pages Output";
			// 
			// mSeparator2
			// 
			this.mSeparator2.Name = "mSeparator2";
			this.mSeparator2.Size = new System.Drawing.Size(198, 6);
			// 
			// mViewOutput
			// 
			this.mViewOutput.Checked = true;
			this.mViewOutput.CheckState = System.Windows.Forms.CheckState.Checked;
			this.mViewOutput.Name = "mViewOutput";
			this.mViewOutput.Size = new System.Drawing.Size(201, 22);
			this.mViewOutput.Text = "View Output after Build";
			this.mViewOutput.Click += new System.EventHandler(this.mViewOutput_Click);
			// 
			// mHelpMenu
			// 
			this.mHelpMenu.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mSearchItem,
			this.mContentsItem,
			this.mIndexItem,
			this.toolStripMenuItem6,
			this.mUpdateItem,
			this.mContactSupportItem,
			this.mVisitJaltetorItem,
			this.toolStripMenuItem4,
			this.mAboutItem});
			this.mHelpMenu.Name = "mHelpMenu";
			this.mHelpMenu.Size = new System.Drawing.Size(40, 20);
			this.mHelpMenu.Text = "&Help";
			// 
			// mSearchItem
			// 
			this.mSearchItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Search;
			this.mSearchItem.Name = "mSearchItem";
			this.mSearchItem.Size = new System.Drawing.Size(174, 22);
			this.mSearchItem.Text = "Search";
			this.mSearchItem.Click += new System.EventHandler(this.mSearchItem_Click);
			// 
			// mContentsItem
			// 
			this.mContentsItem.Image = global::Jaltetor.TechWriter.Properties.Resources.Help2;
			this.mContentsItem.Name = "mContentsItem";
			this.mContentsItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
			this.mContentsItem.Size = new System.Drawing.Size(174, 22);
			this.mContentsItem.Text = "Contents";
			this.mContentsItem.Click += new System.EventHandler(this.mContentsItem_Click);
			// 
			// mIndexItem
			// 
			this.mIndexItem.Image = global::Jaltetor.TechWriter.Properties.Resources.HelpIndex;
			this.mIndexItem.Name = "mIndexItem";
			this.mIndexItem.Size = new System.Drawing.Size(174, 22);
			this.mIndexItem.Text = "Index";
			this.mIndexItem.Click += new System.EventHandler(this.mIndexItem_Click);
			// 
			// toolStripMenuItem6
			// 
			this.toolStripMenuItem6.Name = "toolStripMenuItem6";
			this.toolStripMenuItem6.Size = new System.Drawing.Size(171, 6);
			// 
			// mUpdateItem
			// 
			this.mUpdateItem.Name = "mUpdateItem";
			this.mUpdateItem.Size = new System.Drawing.Size(174, 22);
			this.mUpdateItem.Text = "Check for Updates";
			this.mUpdateItem.Click += new System.EventHandler(this.mUpdateItem_Click);
			// 
			// mContactSupportItem
			// 
			this.mContactSupportItem.Name = "mContactSupportItem";
			this.mContactSupportItem.Size = new System.Drawing.Size(174, 22);
			this.mContactSupportItem.Text = "Contact Support";
			this.mContactSupportItem.Click += new System.EventHandler(this.mContactSupportItem_Click);
			// 
			// toolStripMenuItem4
			// 
			this.toolStripMenuItem4.Name = "toolStripMenuItem4";
			this.toolStripMenuItem4.Size = new System.Drawing.Size(171, 6);
			// 
			// mAboutItem
			// 
			this.mAboutItem.Name = "mAboutItem";
			this.mAboutItem.Size = new System.Drawing.Size(174, 22);
			this.mAboutItem.Text = "About TechWriter";
			this.mAboutItem.Click += new System.EventHandler(this.mAboutItem_Click);
			// 
			// mOpenFileDialog
			// 
			this.mOpenFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
			// 
			// mSaveFileDialog
			// 
			this.mSaveFileDialog.Filter = "TechWriter database projects (*.dbproj)|*.dbproj";
			this.mSaveFileDialog.Title = "Save Project As";
			// 
			// mWorker
			// 
			this.mWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.mWorker_DoWork);
			this.mWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.mWorker_RunWorkerCompleted);
			// 
			// mMainBar
			// 
			this.mMainBar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.mBarNew,
			this.mBarOpen,
			this.mBarSave,
			this.mBarBuild});
			this.mMainBar.Location = new System.Drawing.Point(0, 24);
			this.mMainBar.Name = "mMainBar";
			this.mMainBar.Size = new System.Drawing.Size(769, 25);
			this.mMainBar.TabIndex = 4;
			this.mMainBar.Text = "toolStrip1";
			// 
			// mBarNew
			// 
			this.mBarNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mBarNew.Image = global::Jaltetor.TechWriter.Properties.Resources.New;
			this.mBarNew.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mBarNew.Name = "mBarNew";
			this.mBarNew.Size = new System.Drawing.Size(23, 22);
			this.mBarNew.Text = "New Project";
			this.mBarNew.Click += new System.EventHandler(this.mBarNew_Click);
			// 
			// mBarOpen
			// 
			this.mBarOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mBarOpen.Image = global::Jaltetor.TechWriter.Properties.Resources.Open;
			this.mBarOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mBarOpen.Name = "mBarOpen";
			this.mBarOpen.Size = new System.Drawing.Size(23, 22);
			this.mBarOpen.Text = "Open Project";
			this.mBarOpen.Click += new System.EventHandler(this.mBarOpen_Click);
			// 
			// mBarSave
			// 
			this.mBarSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mBarSave.Image = global::Jaltetor.TechWriter.Properties.Resources.Save;
			this.mBarSave.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mBarSave.Name = "mBarSave";
			this.mBarSave.Size = new System.Drawing.Size(23, 22);
			this.mBarSave.Text = "Save Project";
			this.mBarSave.Click += new System.EventHandler(this.mBarSave_Click);
			// 
			// mBarBuild
			// 
			this.mBarBuild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.mBarBuild.Image = global::Jaltetor.TechWriter.Properties.Resources.Build;
			this.mBarBuild.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.mBarBuild.Name = "mBarBuild";
			this.mBarBuild.Size = new System.Drawing.Size(23, 22);
			this.mBarBuild.Text = "Build";
			this.mBarBuild.Click += new System.EventHandler(this.mBarBuild_Click);
			// 
			// mImportFileDialog
			// 
			this.mImportFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
			// 
			// mExportFileDialog
			// 
			this.mExportFileDialog.Filter = "CSV (Comma delimited) (*.csv)|*.csv";
			this.mExportFileDialog.Title = "Export Annotations As";
			// 
			// mVisitJaltetorItem
			// 
			this.mVisitJaltetorItem.Name = "mVisitJaltetorItem";
			this.mVisitJaltetorItem.Size = new System.Drawing.Size(174, 22);
			this.mVisitJaltetorItem.Text = "Visit Jaltetor Online";
			this.mVisitJaltetorItem.Click += new System.EventHandler(this.mVisitJaltetorItem_Click);
			// 
			// mSourceTab
			// 
			this.mSourceTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mSourceTab.Location = new System.Drawing.Point(8, 8);
			this.mSourceTab.Name = "mSourceTab";
			this.mSourceTab.Size = new System.Drawing.Size(729, 395);
			this.mSourceTab.TabIndex = 0;
			// 
			// mFilterTab
			// 
			this.mFilterTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mFilterTab.Location = new System.Drawing.Point(3, 3);
			this.mFilterTab.Name = "mFilterTab";
			this.mFilterTab.Size = new System.Drawing.Size(739, 405);
			this.mFilterTab.TabIndex = 0;
			// 
			// mAnnotateTab
			// 
			this.mAnnotateTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mAnnotateTab.Location = new System.Drawing.Point(3, 3);
			this.mAnnotateTab.Name = "mAnnotateTab";
			this.mAnnotateTab.Size = new System.Drawing.Size(739, 405);
			this.mAnnotateTab.TabIndex = 0;
			// 
			// mOptionsTab
			// 
			this.mOptionsTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mOptionsTab.Location = new System.Drawing.Point(0, 0);
			this.mOptionsTab.Name = "mOptionsTab";
			this.mOptionsTab.Size = new System.Drawing.Size(745, 411);
			this.mOptionsTab.TabIndex = 0;
			// 
			// mOutputTab
			// 
			this.mOutputTab.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mOutputTab.Location = new System.Drawing.Point(3, 3);
			this.mOutputTab.Name = "mOutputTab";
			this.mOutputTab.Size = new System.Drawing.Size(739, 405);
			this.mOutputTab.TabIndex = 0;
			// 
			// mSpinner
			// 
			this.mSpinner.AutoIncrementFrequency = 100D;
			this.mSpinner.BehindTransistionSegmentIsActive = false;
			this.mSpinner.Enabled = false;
			this.mSpinner.Location = new System.Drawing.Point(11, 460);
			this.mSpinner.Name = "mSpinner";
			this.mSpinner.Size = new System.Drawing.Size(30, 30);
			this.mSpinner.TabIndex = 2;
			this.mSpinner.TransistionSegment = 10;
			this.mSpinner.Visible = false;
			// 
			// MainForm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ClientSize = new System.Drawing.Size(769, 550);
			this.Controls.Add(this.mMainPanel);
			this.Controls.Add(this.mMainBar);
			this.Controls.Add(this.mMainMenu);
			this.Name = "MainForm";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "TechWriter";
			this.Shown += new System.EventHandler(this.MainForm_Shown);
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
			this.mMainTabs.ResumeLayout(false);
			this.mSourcePage.ResumeLayout(false);
			this.mFilterPage.ResumeLayout(false);
			this.mAnnotatePage.ResumeLayout(false);
			this.mOptionsPage.ResumeLayout(false);
			this.mOutputPage.ResumeLayout(false);
			this.mMainPanel.ResumeLayout(false);
			this.mMainPanel.PerformLayout();
			this.mMainMenu.ResumeLayout(false);
			this.mMainMenu.PerformLayout();
			this.mMainBar.ResumeLayout(false);
			this.mMainBar.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		private System.Windows.Forms.TabControl mMainTabs;
		private System.Windows.Forms.TabPage mSourcePage;
		private System.Windows.Forms.TabPage mOutputPage;
		private System.Windows.Forms.ImageList mImageList;
		private System.Windows.Forms.TabPage mAnnotatePage;
		private System.Windows.Forms.TabPage mFilterPage;
		private System.Windows.Forms.Panel mMainPanel;
		private System.Windows.Forms.Button mBuildButton;
		private System.Windows.Forms.MenuStrip mMainMenu;
		private System.Windows.Forms.ToolStripMenuItem mFileMenu;
		private System.Windows.Forms.ToolStripMenuItem mNewProjectItem;
		private System.Windows.Forms.ToolStripMenuItem mOpenProjectItem;
		private System.Windows.Forms.ToolStripMenuItem mCloseProjectItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
		private System.Windows.Forms.ToolStripMenuItem mSaveProjectItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
		private System.Windows.Forms.ToolStripMenuItem mRecentProjectsItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
		private System.Windows.Forms.ToolStripMenuItem mExitItem;
		private System.Windows.Forms.ToolStripMenuItem mBuildMenu;
		private System.Windows.Forms.ToolStripMenuItem mBuildProjectItem;
		private System.Windows.Forms.ToolStripSeparator mSeparator1;
		private System.Windows.Forms.ToolStripMenuItem mBuildHelpItem;
		private System.Windows.Forms.ToolStripMenuItem mBuildWebItem;
		private System.Windows.Forms.ToolStripMenuItem mHelpMenu;
		private System.Windows.Forms.ToolStripMenuItem mSearchItem;
		private System.Windows.Forms.ToolStripMenuItem mContentsItem;
		private System.Windows.Forms.ToolStripMenuItem mIndexItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem6;
		private System.Windows.Forms.ToolStripMenuItem mAboutItem;
		private System.Windows.Forms.TabPage mOptionsPage;
		private FilterTab mFilterTab;
		private AnnotateTab mAnnotateTab;
		private OutputTab mOutputTab;
		private System.Windows.Forms.OpenFileDialog mOpenFileDialog;
		private System.Windows.Forms.SaveFileDialog mSaveFileDialog;
		private System.Windows.Forms.ToolStripMenuItem mSaveProjectAsItem;
		private CircularProgress.SpinningProgress.SpinningProgress mSpinner;
		private System.Windows.Forms.Label mStatus;
		private System.ComponentModel.BackgroundWorker mWorker;
		private System.Windows.Forms.ToolStripSeparator mSeparator2;
		private System.Windows.Forms.ToolStripMenuItem mViewOutput;
		private System.Windows.Forms.ToolStrip mMainBar;
		private System.Windows.Forms.ToolStripButton mBarSave;
		private System.Windows.Forms.ToolStripButton mBarOpen;
		private System.Windows.Forms.ToolStripButton mBarBuild;
		private System.Windows.Forms.ToolStripButton mBarNew;
		private System.Windows.Forms.ToolStripMenuItem mBuyItem;
		private System.Windows.Forms.ToolStripMenuItem mEnterSerialItem;
		private System.Windows.Forms.ToolStripSeparator mLicenseSeparator;
		private SourceTab mSourceTab;
		private OptionsTab mOptionsTab;
		private System.Windows.Forms.ToolStripMenuItem mUpdateItem;
		private System.Windows.Forms.ToolStripSeparator toolStripMenuItem4;
		private System.Windows.Forms.ToolStripMenuItem mImportItem;
		private System.Windows.Forms.ToolStripMenuItem mExportItem;
		private System.Windows.Forms.OpenFileDialog mImportFileDialog;
		private System.Windows.Forms.SaveFileDialog mExportFileDialog;
		private System.Windows.Forms.ToolStripMenuItem mContactSupportItem;
		private System.Windows.Forms.ToolStripMenuItem mVisitJaltetorItem;
	}
}
