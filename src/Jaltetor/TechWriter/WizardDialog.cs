#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace Jaltetor.TechWriter
{
	#region Public Classes

	/// <summary>
	///   Dialog that steps through a sequence of wizard pages.
	/// </summary>
	public class WizardDialog : Form
	{
		#region Internal Declarations

		///   The IContainer instance supporting the component containment for this
		///   Form.
		private IContainer components;

		///   GUI SYSTEM: Separator between the page panel and the push-buttons.
		private GroupBox mSeparator1;

		///   GUI SYSTEM: Push-buttons ...
		private Button mCancel;

		private Button mNext;
		private Button mBack;
		///   GUI SYSTEM: Panel filled with the heading and summary label contents.
		private Panel mHeadingPanel;

		///   GUI SYSTEM: Heading label.
		private Label mHeading;

		///   GUI SYSTEM: Summary label.
		private Label mSummary;

		///   GUI SYSTEM: Panel in which page contents are displayed.
		private Panel mPagePanel;

		///   GUI SYSTEM: Separator between the heading panel and the page panel.
		private GroupBox mSeparator2;
		/// <summary>
		/// Shares mNext's location and tab index; LastPage shows exactly one of the two.
		/// </summary>
		private Button mFinish;

		///   Current page index.  This determines which page is filled into the
		///   main panel.
		private int mCurrentPageIndex;

		#region Resizing Variables

		///   Original height of the form.
		private readonly int mOriginalHeight;

		///   Original width of the form.
		private readonly int mOriginalWidth;

		///   Original top of the buttons.
		private readonly int mOriginalButtonTop;

		///   Original left position of the back button.
		private readonly int mOriginalBackLeft;

		///   Original left position of the next button.
		private readonly int mOriginalNextLeft;

		///   Original left position of the cancel button.
		private readonly int mOriginalCancelLeft;

		///   Original top of the separator between the page panel and the
		///   push-buttons.
		private readonly int mOriginalSeparator1Top;

		///   Original width of the separator between the page panel and the
		///   push-buttons.
		private readonly int mOriginalSeparator1Width;

		///   Original width of the separator between the headings and the
		///   page panel.
		private readonly int mOriginalSeparator2Width;

		///   Original height of the page panel.
		private readonly int mOriginalPagePanelHeight;

		///   Original width of the page panel.
		private readonly int mOriginalPagePanelWidth;

		///   Original width of the summary label.
		private readonly int mOriginalSummaryWidth;

		#endregion

		/// <summary>
		///   Indicates that the current page is the first page.
		/// </summary>
		private bool mFirstPage;

		/// <summary>
		///   Indicates that the current page is the last page.
		/// </summary>
		private bool mLastPage;

		/// <summary>
		///   Indicates that the next page is ready to display.
		/// </summary>
		private bool mNextPageReady;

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
			this.mSeparator1 = new System.Windows.Forms.GroupBox();
			this.mCancel = new System.Windows.Forms.Button();
			this.mNext = new System.Windows.Forms.Button();
			this.mBack = new System.Windows.Forms.Button();
			this.mHeadingPanel = new System.Windows.Forms.Panel();
			this.mSeparator2 = new System.Windows.Forms.GroupBox();
			this.mSummary = new System.Windows.Forms.Label();
			this.mHeading = new System.Windows.Forms.Label();
			this.mPagePanel = new System.Windows.Forms.Panel();
			this.mFinish = new System.Windows.Forms.Button();
			this.mHeadingPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mSeparator1
			// 
			this.mSeparator1.Location = new System.Drawing.Point(4, 235);
			this.mSeparator1.Name = "mSeparator1";
			this.mSeparator1.Size = new System.Drawing.Size(426, 2);
			this.mSeparator1.TabIndex = 8;
			this.mSeparator1.TabStop = false;
			// 
			// mCancel
			// 
			this.mCancel.Location = new System.Drawing.Point(352, 244);
			this.mCancel.Name = "mCancel";
			this.mCancel.Size = new System.Drawing.Size(77, 23);
			this.mCancel.TabIndex = 102;
			this.mCancel.Text = "Cancel";
			this.mCancel.UseVisualStyleBackColor = true;
			this.mCancel.Click += new System.EventHandler(this.mCancel_Click);
			// 
			// mNext
			// 
			this.mNext.Location = new System.Drawing.Point(271, 244);
			this.mNext.Name = "mNext";
			this.mNext.Size = new System.Drawing.Size(75, 23);
			this.mNext.TabIndex = 100;
			this.mNext.Text = "Next >";
			this.mNext.UseVisualStyleBackColor = true;
			this.mNext.Click += new System.EventHandler(this.mNext_Click);
			// 
			// mBack
			// 
			this.mBack.Location = new System.Drawing.Point(190, 244);
			this.mBack.Name = "mBack";
			this.mBack.Size = new System.Drawing.Size(75, 23);
			this.mBack.TabIndex = 101;
			this.mBack.Text = "< Back";
			this.mBack.UseVisualStyleBackColor = true;
			this.mBack.Click += new System.EventHandler(this.mBack_Click);
			// 
			// mHeadingPanel
			// 
			this.mHeadingPanel.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.mHeadingPanel.Controls.Add(this.mSeparator2);
			this.mHeadingPanel.Controls.Add(this.mSummary);
			this.mHeadingPanel.Controls.Add(this.mHeading);
			this.mHeadingPanel.Dock = System.Windows.Forms.DockStyle.Top;
			this.mHeadingPanel.Location = new System.Drawing.Point(0, 0);
			this.mHeadingPanel.Name = "mHeadingPanel";
			this.mHeadingPanel.Size = new System.Drawing.Size(434, 58);
			this.mHeadingPanel.TabIndex = 12;
			// 
			// mSeparator2
			// 
			this.mSeparator2.Location = new System.Drawing.Point(0, 56);
			this.mSeparator2.Name = "mSeparator2";
			this.mSeparator2.Size = new System.Drawing.Size(434, 2);
			this.mSeparator2.TabIndex = 9;
			this.mSeparator2.TabStop = false;
			// 
			// mSummary
			// 
			this.mSummary.Location = new System.Drawing.Point(29, 26);
			this.mSummary.Name = "mSummary";
			this.mSummary.Size = new System.Drawing.Size(393, 27);
			this.mSummary.TabIndex = 1;
			this.mSummary.Text = "Summary information";
			// 
			// mHeading
			// 
			this.mHeading.AutoSize = true;
			this.mHeading.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mHeading.Location = new System.Drawing.Point(14, 9);
			this.mHeading.Name = "mHeading";
			this.mHeading.Size = new System.Drawing.Size(54, 13);
			this.mHeading.TabIndex = 0;
			this.mHeading.Text = "Heading";
			// 
			// mPagePanel
			// 
			this.mPagePanel.Location = new System.Drawing.Point(0, 58);
			this.mPagePanel.Name = "mPagePanel";
			this.mPagePanel.Size = new System.Drawing.Size(434, 177);
			this.mPagePanel.TabIndex = 13;
			// 
			// mFinish
			// 
			this.mFinish.Location = new System.Drawing.Point(271, 244);
			this.mFinish.Name = "mFinish";
			this.mFinish.Size = new System.Drawing.Size(75, 23);
			this.mFinish.TabIndex = 100;
			this.mFinish.Text = "Finish";
			this.mFinish.UseVisualStyleBackColor = true;
			this.mFinish.Visible = false;
			this.mFinish.Click += new System.EventHandler(this.mFinish_Click);
			// 
			// WizardDialog
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(434, 274);
			this.Controls.Add(this.mFinish);
			this.Controls.Add(this.mPagePanel);
			this.Controls.Add(this.mHeadingPanel);
			this.Controls.Add(this.mBack);
			this.Controls.Add(this.mNext);
			this.Controls.Add(this.mCancel);
			this.Controls.Add(this.mSeparator1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "WizardDialog";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Wizard";
			this.Resize += new System.EventHandler(this.WizardDialog_Resize);
			this.mHeadingPanel.ResumeLayout(false);
			this.mHeadingPanel.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		#region Private Variables

		/// <summary>
		/// Replacing this list through Pages does not refresh the displayed page; set
		/// CurrentPageIndex afterwards.
		/// </summary>
		private List<WizardPageBase> mPages = new List<WizardPageBase>();

		#endregion

		#region Public Methods

		/// <summary>
		///   Constructor.
		/// </summary>
		public WizardDialog()
		{
			// Originals are read after InitializeComponent so every resize offset is measured from
			// the designer layout.
			InitializeComponent();

			mOriginalHeight = Height;
			mOriginalWidth = Width;

			mOriginalButtonTop = mBack.Top;
			mOriginalBackLeft = mBack.Left;
			mOriginalNextLeft = mNext.Left;
			mOriginalCancelLeft = mCancel.Left;
			mOriginalSeparator1Top = mSeparator1.Top;
			mOriginalSeparator1Width = mSeparator1.Width;
			mOriginalSeparator2Width = mSeparator2.Width;
			mOriginalPagePanelHeight = mPagePanel.Height;
			mOriginalPagePanelWidth = mPagePanel.Width;
			mOriginalSummaryWidth = mSummary.Width;
		}

		#endregion

		#region Public Properties

		/// <summary>
		///   CurrentPageIndex of the page to display.
		/// </summary>
		public int CurrentPageIndex
		{
			get {
				return mCurrentPageIndex;
			}
			set {
				// Value must lie in 0..Pages.Count-1; the list indexer throws otherwise, after the
				// field has already been updated.
				mCurrentPageIndex = value;

				WizardPageBase page = mPages[mCurrentPageIndex];
				mHeading.Text = page.Heading;
				mSummary.Text = page.Summary;

				// Clear removes the previous page without disposing it, so a page keeps its
				// entered state when the user goes Back to it.
				mPagePanel.Controls.Clear();
				mPagePanel.Controls.Add(page);
				page.Dock = DockStyle.Fill;

				// On a one-page wizard both FirstPage and LastPage are true: Back is disabled and
				// Finish replaces Next.
				FirstPage = mCurrentPageIndex == 0;
				LastPage = mCurrentPageIndex == mPages.Count - 1;
				// The page's stored flag is copied here because a page only forwards NextPageReady
				// to the dialog while it is parented, so a value set before the page was added
				// would otherwise be lost.
				NextPageReady = page.NextPageReady;
			}
		}

		/// <summary>
		///   Indicates whether the current page is the last page.
		/// </summary>
		public bool LastPage
		{
			get {
				return mLastPage;
			}
			set {
				mLastPage = value;

				mNext.Visible = !mLastPage;
				mFinish.Visible = mLastPage;
			}
		}

		/// <summary>
		///   Indicates whether the next page is ready to display.
		/// </summary>
		public bool NextPageReady
		{
			get {
				return mNextPageReady;
			}
			set {
				mNextPageReady = value;
				//
				// Update UI.
				//
				mFinish.Enabled = mNextPageReady;
				// Both buttons follow the same flag because only one of them is visible at a time.
				mNext.Enabled = mNextPageReady;
			}
		}

		/// <summary>
		///   Indicates whether the current page is the first page.
		/// </summary>
		public bool FirstPage
		{
			get {
				return mFirstPage;
			}
			set {
				mFirstPage = value;
				//
				// Update UI.
				//
				mBack.Enabled = !mFirstPage;
			}
		}

		/// <summary>
		///   Pages within the wizard process.
		/// </summary>
		public List<WizardPageBase> Pages
		{
			get {
				return mPages;
			}
			set {
				mPages = value;
			}
		}

		/// <summary>
		///   Routine to handle an event for which the next page needs to
		///   be shown.
		/// </summary>
		public virtual void OnPageNext()
		{
			// No-op on the last page, so the index never passes Count-1.
			if (CurrentPageIndex < mPages.Count - 1)
			{
				CurrentPageIndex++;
			}
		}

		/// <summary>
		///   Routine to handle an event for which the back or previous page
		///   needs to be shown.
		/// </summary>
		public virtual void OnPageBack()
		{
			// No-op on the first page, so the index never goes below zero.
			if (CurrentPageIndex > 0)
			{
				CurrentPageIndex--;
			}
		}

		/// <summary>
		///   Routine to handle an event for which progress in the wizard is
		///   finished.
		/// </summary>
		public virtual void OnFinish()
		{
			DialogResult = DialogResult.OK;
			Close();
		}

		/// <summary>
		///   Routine to handle an event for which progress in the wizard is
		///   exited.
		/// </summary>
		public virtual void OnCancel()
		{
			DialogResult = DialogResult.Cancel;
			Close();
		}
		#endregion
		#region Private Button Event Handlers

		/// <summary>
		///   Routine to handle an event for which the user pressed the cancel
		///   button.
		/// </summary>
		private void mCancel_Click(object sender, EventArgs e)
		{
			//
			// Destroy the current page.
			//
			mPagePanel.Controls.Clear();

			// The page is already removed from the panel when OnCancel runs, and the current page
			// is not validated first.
			OnCancel();
		}

		/// <summary>
		///   Routine to handle an event for which the user pressed the next
		///   button.
		/// </summary>
		private void mNext_Click(object sender, EventArgs e)
		{
			//
			// Check Validity of the Current Page.
			//
			if (mPages[CurrentPageIndex].IsValid(false))
			{
				OnPageNext();
			}
		}

		/// <summary>
		///   Routine to handle an event for which the user pressed the back
		///   button.
		/// </summary>
		private void mBack_Click(object sender, EventArgs e)
		{
			// Back never validates the current page, so invalid input can be left behind.
			OnPageBack();
		}

		/// <summary>
		///   Routine to handle an event for which the user resized the
		///   dialog, allowing the UI controls to be resized accordingly.
		/// </summary>
		private void WizardDialog_Resize(object sender, EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the form before the originals are taken.
			if (mOriginalHeight == 0)
				return;
			// Offsets are relative to the original size: a form 20 pixels taller moves the buttons
			// and lower separator down 20 and makes the page panel 20 taller.
			int vert = Height - mOriginalHeight;
			mBack.Top = mOriginalButtonTop + vert;
			mNext.Top = mOriginalButtonTop + vert;
			mFinish.Top = mOriginalButtonTop + vert;
			mCancel.Top = mOriginalButtonTop + vert;
			mSeparator1.Top = mOriginalSeparator1Top + vert;
			mPagePanel.Height = mOriginalPagePanelHeight + vert;

			int horiz = Width - mOriginalWidth;
			mBack.Left = mOriginalBackLeft + horiz;
			mNext.Left = mOriginalNextLeft + horiz;
			// Finish reuses Next's original left because both sit in the same spot.
			mFinish.Left = mOriginalNextLeft + horiz;
			mCancel.Left = mOriginalCancelLeft + horiz;
			mSeparator1.Width = mOriginalSeparator1Width + horiz;
			mSeparator2.Width = mOriginalSeparator2Width + horiz;
			mPagePanel.Width = mOriginalPagePanelWidth + horiz;
			// The heading panel is docked to the top, so only its separator and summary label need
			// widening.
			mSummary.Width = mOriginalSummaryWidth + horiz;
		}

		/// <summary>
		///   Routine to handle an event for which the user pressed the finish
		///   button.
		/// </summary>
		private void mFinish_Click(object sender, EventArgs e)
		{
			//
			// Check Validity of the Current Page.
			//
			if (mPages[CurrentPageIndex].IsValid(false))
			{
				//
				// Destroy the current page.
				//
				mPagePanel.Controls.Clear();

				// Reached only when the page passes validation with messages shown; the panel is
				// emptied before OnFinish runs.
				OnFinish();
			}
		}
		#endregion
	}
	#endregion
}
