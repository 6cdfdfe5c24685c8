/*
 * Lists the project's sources in a read-only grid whose row i mirrors ISettings.Sources[i], with
 * buttons to add, edit, remove and reorder them. Bind stores the project and rebuilds the rows.
 * Each change edits the list and marks the project dirty. It then calls UpdateUI, which finds the
 * enclosing MainForm and asks it to rebind and refresh. Add and edit run a SourceWizard dialog and
 * append any dependencies it returns. Resizing stretches the grid and slides the buttons relative
 * to the sizes recorded at construction.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using Jaltetor.TechWriter.Common;

namespace Jaltetor.TechWriter
{
   /// <summary>
   /// Source tab.
   /// </summary>
   public class SourceTab : UserControl
   {
      private IContainer components;
      private Label mSourceLabel;
      private Button mAddButton;
      private Button mRemoveButton;
      private Button mEditButton;
      private GroupBox mSourcesBox;
      private DataGridView mSourceGrid;
      private DataGridViewTextBoxColumn DatabaseName;
      private DataGridViewTextBoxColumn Type;
      private DataGridViewTextBoxColumn DatabaseLocation;
      private DataGridViewTextBoxColumn Status;
      private Button mUpButton;
      private Button mDownButton;
      /// <summary>
      /// Baselines captured by the constructor; SourceTab_Resize offsets everything from these
      /// rather than from current positions.
      /// </summary>
      private int mOriginalTabHeight;
      private int mOriginalTabWidth;
      private int mOriginalGridHeight;
      private int mOriginalGridWidth;
      private int mOriginalButtonTop;
      private int mOriginalUpButtonLeft;
      private int mOriginalDownButtonLeft;
      /// <summary>
      /// Set by Bind; every add, edit, remove and move dereferences it, so Bind must run first.
      /// </summary>
      private ISettings mProject;

      public SourceTab()
      {
         InitializeComponent();
         // These captions replace the ones set in InitializeComponent.
         mSourcesBox.Text = "Schemas";
         mSourceLabel.Text = "Select the schemas to document:";
         mOriginalTabHeight = Height;
         mOriginalTabWidth = Width;
         mOriginalGridHeight = mSourceGrid.Height;
         mOriginalGridWidth = mSourceGrid.Width;
         mOriginalButtonTop = mAddButton.Top;
         mOriginalUpButtonLeft = mUpButton.Left;
         mOriginalDownButtonLeft = mDownButton.Left;
      }

      /// <summary>
      /// Clean up any resources being used.
      /// </summary>
      /// <param name="disposing"></param>
      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }

      #region Component Designer generated code
      private void InitializeComponent()
      {
         mSourceGrid = new DataGridView();
         DatabaseName = new DataGridViewTextBoxColumn();
         Type = new DataGridViewTextBoxColumn();
         DatabaseLocation = new DataGridViewTextBoxColumn();
         Status = new DataGridViewTextBoxColumn();
         mSourceLabel = new Label();
         mAddButton = new Button();
         mRemoveButton = new Button();
         mEditButton = new Button();
         mSourcesBox = new GroupBox();
         mUpButton = new Button();
         mDownButton = new Button();
         ((ISupportInitialize)mSourceGrid).BeginInit();
         mSourcesBox.SuspendLayout();
         SuspendLayout();
         //
         // mSourceGrid
         //
         mSourceGrid.AllowUserToAddRows = false;
         mSourceGrid.AllowUserToDeleteRows = false;
         mSourceGrid.AllowUserToResizeRows = false;
         mSourceGrid.BackgroundColor = SystemColors.ControlLightLight;
         mSourceGrid.BorderStyle = BorderStyle.Fixed3D;
         mSourceGrid.CellBorderStyle = DataGridViewCellBorderStyle.None;
         mSourceGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.None;
         mSourceGrid.ColumnHeadersHeight = 18;
         mSourceGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
         mSourceGrid.Columns.AddRange(new DataGridViewColumn[] { DatabaseName, Type, DatabaseLocation, Status });
         mSourceGrid.Location = new Point(11, 52);
         mSourceGrid.MultiSelect = false;
         mSourceGrid.Name = "mSourceGrid";
         mSourceGrid.ReadOnly = true;
         mSourceGrid.RowHeadersVisible = false;
         mSourceGrid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
         mSourceGrid.Size = new Size(620, 305);
         mSourceGrid.TabIndex = 0;
         mSourceGrid.DoubleClick += new EventHandler(mSourceGrid_DoubleClick);
         //
         // DatabaseName
         //
         DatabaseName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         DatabaseName.FillWeight = 50F;
         DatabaseName.HeaderText = "Name";
         DatabaseName.Name = "DatabaseName";
         DatabaseName.ReadOnly = true;
         DatabaseName.SortMode = DataGridViewColumnSortMode.NotSortable;
         //
         // Type
         //
         Type.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         Type.FillWeight = 50F;
         Type.HeaderText = "Type";
         Type.Name = "Type";
         Type.ReadOnly = true;
         Type.SortMode = DataGridViewColumnSortMode.NotSortable;
         //
         // DatabaseLocation
         //
         DatabaseLocation.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
         DatabaseLocation.HeaderText = "Location";
         DatabaseLocation.Name = "DatabaseLocation";
         DatabaseLocation.ReadOnly = true;
         //
         // Status
         //
         Status.DataPropertyName = "Status";
         Status.HeaderText = "Status";
         Status.Name = "Status";
         Status.ReadOnly = true;
         //
         // mSourceLabel
         //
         mSourceLabel.AutoSize = true;
         mSourceLabel.Location = new Point(11, 33);
         mSourceLabel.Name = "mSourceLabel";
         mSourceLabel.Size = new Size(172, 13);
         mSourceLabel.TabIndex = 1;
         mSourceLabel.Text = "Select the databases to document:";
         //
         // mAddButton
         //
         mAddButton.Location = new Point(11, 367);
         mAddButton.Name = "mAddButton";
         mAddButton.Size = new Size(89, 22);
         mAddButton.TabIndex = 2;
         mAddButton.Text = "&Add...";
         mAddButton.UseVisualStyleBackColor = true;
         mAddButton.Click += new EventHandler(mAddButton_Click);
         //
         // mRemoveButton
         //
         mRemoveButton.Location = new Point(201, 367);
         mRemoveButton.Name = "mRemoveButton";
         mRemoveButton.Size = new Size(95, 22);
         mRemoveButton.TabIndex = 3;
         mRemoveButton.Text = "Remove";
         mRemoveButton.UseVisualStyleBackColor = true;
         mRemoveButton.Click += new EventHandler(mRemoveButton_Click);
         //
         // mEditButton
         //
         mEditButton.Location = new Point(106, 367);
         mEditButton.Name = "mEditButton";
         mEditButton.Size = new Size(89, 22);
         mEditButton.TabIndex = 15;
         mEditButton.Text = "&Edit...";
         mEditButton.UseVisualStyleBackColor = true;
         mEditButton.Click += new EventHandler(mEditButton_Click);
         //
         // mSourcesBox
         //
         mSourcesBox.Controls.Add(mUpButton);
         mSourcesBox.Controls.Add(mDownButton);
         mSourcesBox.Controls.Add(mEditButton);
         mSourcesBox.Controls.Add(mRemoveButton);
         mSourcesBox.Controls.Add(mAddButton);
         mSourcesBox.Controls.Add(mSourceLabel);
         mSourcesBox.Controls.Add(mSourceGrid);
         mSourcesBox.Dock = DockStyle.Fill;
         mSourcesBox.Location = new Point(0, 0);
         mSourcesBox.Name = "mSourcesBox";
         mSourcesBox.Size = new Size(640, 400);
         mSourcesBox.TabIndex = 1;
         mSourcesBox.TabStop = false;
         mSourcesBox.Text = "Databases";
         //
         // mUpButton
         //
         mUpButton.Location = new Point(447, 367);
         mUpButton.Name = "mUpButton";
         mUpButton.Size = new Size(89, 22);
         mUpButton.TabIndex = 17;
         mUpButton.Text = "Move &Up";
         mUpButton.UseVisualStyleBackColor = true;
         mUpButton.Click += new EventHandler(mUpButton_Click);
         //
         // mDownButton
         //
         mDownButton.Location = new Point(542, 367);
         mDownButton.Name = "mDownButton";
         mDownButton.Size = new Size(89, 22);
         mDownButton.TabIndex = 16;
         mDownButton.Text = "Move &Down";
         mDownButton.UseVisualStyleBackColor = true;
         mDownButton.Click += new EventHandler(mDownButton_Click);
         //
         // SourceTab
         //
         AutoScaleDimensions = new SizeF(6F, 13F);
         AutoScaleMode = AutoScaleMode.Font;
         Controls.Add(mSourcesBox);
         Name = "SourceTab";
         Size = new Size(640, 400);
         Resize += new EventHandler(SourceTab_Resize);
         ((ISupportInitialize)mSourceGrid).EndInit();
         mSourcesBox.ResumeLayout(false);
         mSourcesBox.PerformLayout();
         ResumeLayout(false);
      }
      #endregion

      /// <summary>
      /// Populates the tab.
      /// </summary>
      /// <param name="project"></param>
      public void Bind(ISettings project)
      {
         mProject = project;
         // Clearing keeps a repeated Bind from duplicating rows and restarts the row-to-list index
         // alignment.
         mSourceGrid.Rows.Clear();
         foreach (Source source in project.Sources)
         {
            GridAdd(source);
         }
      }

      /// <summary>
      /// Updates the main form. 
      /// </summary>
      void UpdateUI()
      {
         Control control = Parent;
         // The tab must sit inside a MainForm; otherwise the walk reaches a null Parent and
         // GetType throws.
         while (control.GetType() != typeof(MainForm))
         {
            control = control.Parent;
         }
         MainForm form = (MainForm)control;
         // Rebind runs before UpdateUI so the form refreshes from the changed project.
         form.Rebind();
         form.UpdateUI();
      }

      #region Item Management
      /// <summary>
      /// Adds a new source.
      /// </summary>
      void AddSource()
      {
         // The wizard receives the existing list, presumably to check the new source against it.
         SourceWizard form = new SourceWizard(mProject, mProject.Sources);
         DialogResult result = form.ShowDialog();
         if (result == DialogResult.OK)
         {
            // The main source is added before its dependencies, in both list and grid, so indices
            // stay aligned.
            mProject.Sources.Add(form.Source);
            GridAdd(form.Source);
            List<Source> dependencies = form.Dependencies;
            if (dependencies != null)
            {
               foreach (Source source in dependencies)
               {
                  // Each dependency is loaded against the project before it joins the list.
                  source.Load(mProject);
                  mProject.Sources.Add(source);
                  GridAdd(source);
               }
            }

            mProject.IsDirty = true;
            UpdateUI();
         }
         // Runs whether the dialog was accepted or cancelled.
         form.Dispose();
      }

      /// <summary>
      /// Adds a new source to the grid.
      /// </summary>
      /// <param name="source"></param>
      void GridAdd(Source source)
      {
         // Value order matches the designer's column order: Name, Type, Location, Status.
         object[] values = new object[4] { source.Name, source.SourceType, source.Location, source.Status };
         mSourceGrid.Rows.Add(values);
         // The following shows the new row.
         mSourceGrid.CurrentCell = mSourceGrid.Rows[mSourceGrid.Rows.Count - 1].Cells[0];
      }

      /// <summary>
      /// Updates an existing source in the grid.
      /// </summary>
      /// <param name="source">Source object.</param>
      /// <param name="index">Index in the grid.</param>
      void GridUpdate(Source source, int index)
      {
         // The index must match the source's position in the project list.
         mSourceGrid.Rows[index].Cells[0].Value = source.Name;
         mSourceGrid.Rows[index].Cells[1].Value = source.SourceType;
         mSourceGrid.Rows[index].Cells[2].Value = source.Location;
         mSourceGrid.Rows[index].Cells[3].Value = source.Status;
      }

      /// <summary>
      /// Edits a source.
      /// </summary>
      /// <param name="index"></param>
      void EditSource(int index)
      {
         SourceWizard form = new SourceWizard(mProject, mProject.Sources[index]);
         DialogResult result = form.ShowDialog();
         if (result == DialogResult.OK)
         {
            // The edited source replaces the old object at the same index.
            mProject.Sources[index] = form.Source;
            GridUpdate(form.Source, index);
            // Built after the replacement, so the edited source is included.
            Dictionary<string, Source> sources = Source.ListToDictionary(mProject.Sources);
            List<Source> dependencies = form.Dependencies;
            if (dependencies != null)
            {
               foreach (Source source in dependencies)
               {
                  // A dependency whose Location is already a key in the dictionary is skipped, so
                  // repeated edits do not add duplicates.
                  if (!sources.ContainsKey(source.Location))
                  {
                     source.Load(mProject);
                     mProject.Sources.Add(source);
                     GridAdd(source);
                  }
               }
            }
            mProject.IsDirty = true;
            UpdateUI();
         }
         form.Dispose();
      }

      /// <summary>
      /// Removes a source
      /// </summary>
      /// <param name="index"></param>
      void RemoveSource(int index)
      {
         // Grid row and list entry are removed at the same index, keeping row i matched to
         // Sources[i].
         mSourceGrid.Rows.RemoveAt(index);
         mProject.Sources.RemoveAt(index);
         mProject.IsDirty = true;
         UpdateUI();
      }
      #endregion

      #region Event Handling
      private void mRemoveButton_Click(object sender, EventArgs e)
      {
         // CurrentRow is null when the grid is empty or nothing is current, so the button then
         // does nothing.
         if (mSourceGrid.CurrentRow != null)
         {
            RemoveSource(mSourceGrid.CurrentRow.Index);
         }
      }

      private void mEditButton_Click(object sender, EventArgs e)
      {
         if (mSourceGrid.CurrentRow != null)
         {
            EditSource(mSourceGrid.CurrentRow.Index);
         }
      }

      /// <summary>
      /// Double-clicking a row behaves the same as the Edit button.
      /// </summary>
      private void mSourceGrid_DoubleClick(object sender, EventArgs e)
      {
         if (mSourceGrid.CurrentRow != null)
         {
            EditSource(mSourceGrid.CurrentRow.Index);
         }
      }

      private void SourceTab_Resize(object sender, EventArgs e)
      {
         // Font scaling inside InitializeComponent resizes the control before the originals are taken.
         if (mOriginalTabHeight == 0)
            return;
         // For example, growing from 400 to 450 high moves the grid height from 305 to 355 and
         // every button top from 367 to 417.
         int heightDifference = Height - mOriginalTabHeight;
         mSourceGrid.Height = mOriginalGridHeight + heightDifference;
         mAddButton.Top = mOriginalButtonTop + heightDifference;
         mRemoveButton.Top = mOriginalButtonTop + heightDifference;
         mEditButton.Top = mOriginalButtonTop + heightDifference;
         mUpButton.Top = mOriginalButtonTop + heightDifference;
         mDownButton.Top = mOriginalButtonTop + heightDifference;
         // Only the grid width and the two move buttons follow width changes. Add, Edit and Remove
         // keep their left edges. For example, 640 to 740 wide puts Move Up at 547 and Move Down
         // at 642.
         int widthDifference = Width - mOriginalTabWidth;
         mSourceGrid.Width = mOriginalGridWidth + widthDifference;
         mUpButton.Left = mOriginalUpButtonLeft + widthDifference;
         mDownButton.Left = mOriginalDownButtonLeft + widthDifference;
      }

      private void mAddButton_Click(object sender, EventArgs e)
      {
         AddSource();
      }

      /// <summary>
      /// These handlers reorder only the project list; the grid selection is then moved to the
      /// item's new index after UpdateUI has run.
      /// </summary>
      private void mUpButton_Click(object sender, EventArgs e)
      {
         if (mSourceGrid.CurrentRow != null)
         {
            int index = mSourceGrid.CurrentRow.Index;
            // The first row cannot move up.
            if (index > 0)
            {
               Source source = mProject.Sources[index];
               mProject.Sources.RemoveAt(index);
               // For example, index 2 is removed and reinserted at 1, swapping it with its
               // predecessor.
               --index;
               mProject.Sources.Insert(index, source);
               mProject.IsDirty = true;
               UpdateUI();
               // Clearing first keeps exactly one row selected, matching the grid's MultiSelect
               // being off.
               mSourceGrid.ClearSelection();
               mSourceGrid.Rows[index].Selected = true;
               mSourceGrid.CurrentCell = mSourceGrid[0, index];
            }
         }
      }

      private void mDownButton_Click(object sender, EventArgs e)
      {
         if (mSourceGrid.CurrentRow != null)
         {
            int index = mSourceGrid.CurrentRow.Index;
            // The grid's row count bounds the move, which holds while rows and list stay the same
            // length; the last row cannot move down.
            if (index < mSourceGrid.Rows.Count - 1)
            {
               Source source = mProject.Sources[index];
               mProject.Sources.RemoveAt(index);
               ++index;
               mProject.Sources.Insert(index, source);
               mProject.IsDirty = true;
               UpdateUI();
               mSourceGrid.ClearSelection();
               mSourceGrid.Rows[index].Selected = true;
               mSourceGrid.CurrentCell = mSourceGrid[0, index];
            }
         }
      }
      #endregion
   }
}
