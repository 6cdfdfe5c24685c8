/*
 * Shows the project's outputs in a grid, binds the general output settings to text boxes and check
 * boxes, and, when a row becomes current, fills the settings box with a group that edits that
 * output's own options. Grid rows and the settings' Outputs list are kept in the same order, so a
 * row index is used directly as an index into Outputs. Bind must run before any handler that reads
 * mSettings. Every user edit ends in UpdateProject, which passes the change to the MainForm found
 * among the control's ancestors.
 */
using System;
using System.Windows.Forms;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
    public partial class OutputTab : UserControl
    {
        /// <summary>
        /// Designer sizes and positions, taken once in the constructor. OutputTab_Resize adds the
        /// change in tab size to these values, so repeated resizes never accumulate rounding.
        /// </summary>
        private int mOriginalTabHeight           = 0;
        private int mOriginalTabWidth            = 0;
        private int mOriginalButtonTop           = 0;
        private int mOriginalBuildOptionsBoxHeight = 0;
        private int mOriginalOutputBoxHeight     = 0;
        private int mOriginalOutputGridHeight    = 0;
        private int mOriginalBuildOptionsBoxLeft = 0;
        private int mOriginalOutputGridWidth     = 0;
        private int mOriginalOptionsBoxWidth     = 0;
        private int mOriginalFolderBrowseButtonLeft = 0;
        private int mOriginalFolderTextBoxWidth  = 0;
        private int mOriginalFooterWidth         = 0;
        private int mOriginalOutputBoxWidth      = 0;

		/// <summary>
		/// One instance of each group is reused: SelectOutputFormat moves it into the settings box
		/// and rebinds it to the selected output.
		/// </summary>
		private Help1Group     mHelp1Group;
        private PdfGroup       mPdfGroup;
		private RtfGroup       mRtfGroup;
		private WebGroup       mWebGroup;
		private DocBookGroup   mDocBookGroup;
		
		private ISettings mSettings;
		/// <summary>
		/// Starts true so that text changes raised while binding do not call UpdateProject; Bind
		/// clears it once the fields are bound.
		/// </summary>
		private bool mIsInitializing = true;
		
		
		public OutputTab()
		{
			InitializeComponent();
			
			// Read after InitializeComponent so that the stored values match the laid-out designer
			// controls.
			this.mOriginalTabHeight          = this.Height;
			this.mOriginalTabWidth           = this.Width;
			this.mOriginalButtonTop          = this.mAddButton.Top;
			this.mOriginalBuildOptionsBoxHeight = this.mBuildOptionsBox.Height;
			this.mOriginalBuildOptionsBoxLeft = this.mBuildOptionsBox.Left;
			this.mOriginalOutputBoxHeight    = this.mOutputBox.Height;
			this.mOriginalOutputGridHeight   = this.mOutputGrid.Height;
			this.mOriginalOutputGridWidth    = this.mOutputGrid.Width;
			this.mOriginalOptionsBoxWidth    = this.mOptionsBox.Width;
			this.mOriginalFolderBrowseButtonLeft = this.mFolderBrowseButton.Left;
			this.mOriginalFolderTextBoxWidth = this.mFolderTextBox.Width;
			this.mOriginalFooterWidth        = this.mFooter.Width;
			this.mOriginalOutputBoxWidth     = this.mOutputBox.Width;
			
			this.mHelp1Group  = new Help1Group();
			this.mPdfGroup    = new PdfGroup();
			this.mRtfGroup    = new RtfGroup();
			this.mWebGroup    = new WebGroup();
			this.mDocBookGroup = new DocBookGroup();
			
			this.mBrowseFolderDialog.RootFolder = Environment.SpecialFolder.Desktop;
		}
		
		public void Bind(ISettings settings)
		{
			// Set before binding, because filling the text boxes raises TextChanged, which would
			// otherwise report the project as changed.
			this.mIsInitializing = true;
			this.mSettings = settings;
			
			// Rows are added in the order of settings.Outputs, so row i shows Outputs[i], which
			// the selection and removal code relies on.
			this.mOutputGrid.Rows.Clear();
			this.mBuildOptionsBox.Controls.Clear();
			
			foreach (Output output in settings.Outputs)
			{
				this.mOutputGrid.Rows.Add(new object[] {output.Name, output.OutputType});
			}
			
			this.BindField(mFooter, "Text", settings, "Footer");
			this.BindField(mFolderTextBox, "Text", settings, "OutputPath");
			this.BindField(mOmitDocumentSummary, "Checked", settings, "OmitDocumentSummary");
 			this.BindField(mMarkMissingDescriptions, "Checked", settings, "MarkMissingDescriptions");
			
			this.BindingContext = new BindingContext();
			
			this.mIsInitializing = false;
		}
		
		/// <summary>
		/// Clearing first allows Bind to be called again for a new settings object, since
		/// DataBindings refuses a second binding for the same property. OnPropertyChanged writes
		/// each keystroke or check straight into the settings.
		/// </summary>
		private void BindField(Control control, string property, Object source, string member)
		{
			control.DataBindings.Clear();
			control.DataBindings.Add(property, source, member, false, DataSourceUpdateMode.OnPropertyChanged);
		}
		
		/// <summary>
		/// Clears the settings box first, so only one group is ever shown. An output type with no
		/// case throws and leaves the box empty.
		/// </summary>
		private void SelectOutputFormat(Output output)
		{
			this.mBuildOptionsBox.Controls.Clear();
			switch(output.OutputType)
			{
				case OutputType.Help1:
					this.mBuildOptionsBox.Controls.Add(this.mHelp1Group);
					this.mHelp1Group.Bind(output as Help1Output);
					this.mHelp1Group.Dock = DockStyle.Fill;
					break;
					
				case OutputType.Pdf:
					this.mBuildOptionsBox.Controls.Add(this.mPdfGroup);
					this.mPdfGroup.Bind(output as PdfOutput);
					this.mPdfGroup.Dock = DockStyle.Fill;
					break;
					
				case OutputType.Rtf:
					this.mBuildOptionsBox.Controls.Add(this.mRtfGroup);
					this.mRtfGroup.Bind(output as RtfOutput);
					this.mRtfGroup.Dock = DockStyle.Fill;
					break;
					
				case OutputType.Web:
					this.mBuildOptionsBox.Controls.Add(this.mWebGroup);
					this.mWebGroup.Bind(output as WebOutput);
					this.mWebGroup.Dock = DockStyle.Fill;
					break;
					
				case OutputType.DocBook:
					this.mBuildOptionsBox.Controls.Add(this.mDocBookGroup);
					this.mDocBookGroup.Bind(output as DocBookOutput);
					this.mDocBookGroup.Dock = DockStyle.Fill;
					break;
					
				default:
					throw new InvalidOperationException("Output type not supported.");
			}
		}
		
		private void OutputTab_Resize(object sender, EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalTabHeight == 0)
				return;
			// Controls below or beside the grid follow the growth. For example, if the tab grows
			// from 413 to 513 pixels high, the Add and Remove buttons move from 242 to 342 and the
			// output box grows from 270 to 370.
			int heightDifference = this.Height - this.mOriginalTabHeight;
			this.mAddButton.Top         = this.mOriginalButtonTop + heightDifference;
			this.mRemoveButton.Top      = this.mOriginalButtonTop + heightDifference;
			this.mBuildOptionsBox.Height = this.mOriginalBuildOptionsBoxHeight + heightDifference;
			this.mOutputBox.Height      = this.mOriginalOutputBoxHeight + heightDifference;
			this.mOutputGrid.Height     = this.mOriginalOutputGridHeight + heightDifference;
			
			int widthDifference = this.Width - this.mOriginalTabWidth;
			this.mBuildOptionsBox.Left  = this.mOriginalBuildOptionsBoxLeft + widthDifference;
			this.mOutputGrid.Width      = this.mOriginalOutputGridWidth + widthDifference;
			this.mOptionsBox.Width      = this.mOriginalOptionsBoxWidth + widthDifference;
			this.mFolderBrowseButton.Left = this.mOriginalFolderBrowseButtonLeft + widthDifference;
			this.mFolderTextBox.Width   = this.mOriginalFolderTextBoxWidth + widthDifference;
			this.mFooter.Width          = this.mOriginalFooterWidth + widthDifference;
			this.mOutputBox.Width       = this.mOriginalOutputBoxWidth + widthDifference;
		}
		
		private void mAddButton_Click(object sender, EventArgs e)
		{
			AddOutput();
		}
		
		private void AddOutput()
		{
			OutputWizard wizard = new OutputWizard(mSettings);
			DialogResult result = wizard.ShowDialog();
			if (result == DialogResult.OK)
			{
				// The new output is appended to both lists, so row and list indexes stay aligned.
				// Setting the current cell to the last row raises CurrentCellChanged, which shows
				// the new output's settings.
				this.mSettings.Outputs.Add(wizard.Output);
				this.mOutputGrid.Rows.Add(new object[] {wizard.Output.Name, wizard.Output.OutputType});
				this.mOutputGrid.CurrentCell = this.mOutputGrid.Rows[this.mOutputGrid.Rows.Count - 1].Cells[0];
				UpdateProject();
			}
		}
		
		private void RemoveOutput(int index)
		{
			this.mOutputGrid.Rows.RemoveAt(index);
			this.mSettings.Outputs.RemoveAt(index);
			
			// After removing the last row, the index equals the new count, so the previous row is
			// selected instead. For example, with three rows, removing index 2 selects index 1.
			// Removing the only row gives -1 and empties the settings box.
			if (index == this.mOutputGrid.Rows.Count)
				index--;	// Select previous item
				
			if (index >= 0)
				SelectOutputFormat(this.mSettings.Outputs[index]);
			else
				this.mBuildOptionsBox.Controls.Clear();
			
			UpdateProject();
		}
		
		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			if (this.mOutputGrid.CurrentRow != null)
				RemoveOutput(this.mOutputGrid.CurrentRow.Index);
		}
		
		private void mFolderBrowseButton_Click(object sender, EventArgs e)
		{
			// A blank or whitespace path is not passed to the dialog, which then starts from its
			// Desktop root.
			if (this.mSettings.OutputPath != null && this.mSettings.OutputPath.Trim().Length > 0)
				this.mBrowseFolderDialog.SelectedPath = this.mSettings.OutputPath;
				
			DialogResult result = this.mBrowseFolderDialog.ShowDialog();
			if (result == DialogResult.OK)
				this.mFolderTextBox.Text = this.mBrowseFolderDialog.SelectedPath;
		}
		
		private void mOutputGrid_CurrentCellChanged(object sender, EventArgs e)
		{
			if (this.mOutputGrid.CurrentRow != null)
				SelectOutputFormat(this.mSettings.Outputs[this.mOutputGrid.CurrentRow.Index]);
		}
		
		private void UpdateProject()
		{
			// Climbs the Parent chain until it reaches the MainForm. If the control has no
			// MainForm ancestor, the loop reaches a null parent and throws.
			Control parent = this.Parent;
			while (parent.GetType() != typeof(MainForm))
				parent = parent.Parent;
				
			MainForm mainForm = parent as MainForm;
			mainForm.UpdateProject();
		}
		
		private void OnOptionClick(object sender, EventArgs e)
		{
			// Click is raised by user clicks, not when the binding sets Checked, so no
			// initializing check is needed here.
			UpdateProject();
		}

		private void OnTextChanged(object sender, EventArgs e)
		{
			if (!this.mIsInitializing)
				UpdateProject();
		}

		private void OutputTab_Load(object sender, EventArgs e)
		{
		}
    }
}
