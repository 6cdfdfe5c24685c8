namespace Jaltetor.TechWriter
{
	partial class OutputTab
	{
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.GroupBox mOptionsBox;
		private System.Windows.Forms.Label mFooterLabel;
		private System.Windows.Forms.TextBox mFooter;
		private System.Windows.Forms.Label mFolderLabel;
		private System.Windows.Forms.TextBox mFolderTextBox;
		private System.Windows.Forms.Button mFolderBrowseButton;
		private System.Windows.Forms.GroupBox mOutputBox;
		private System.Windows.Forms.GroupBox mBuildOptionsBox;
		private System.Windows.Forms.Button mRemoveButton;
		private System.Windows.Forms.Button mAddButton;
		private System.Windows.Forms.Label mOutputLabel;
		private System.Windows.Forms.DataGridView mOutputGrid;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
		private System.Windows.Forms.FolderBrowserDialog mBrowseFolderDialog;
		private System.Windows.Forms.CheckBox mOmitDocumentSummary;
		private System.Windows.Forms.CheckBox mMarkMissingDescriptions;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mOptionsBox = new System.Windows.Forms.GroupBox();
			this.mMarkMissingDescriptions = new System.Windows.Forms.CheckBox();
			this.mOmitDocumentSummary = new System.Windows.Forms.CheckBox();
			this.mFooterLabel = new System.Windows.Forms.Label();
			this.mFooter = new System.Windows.Forms.TextBox();
			this.mFolderLabel = new System.Windows.Forms.Label();
			this.mFolderTextBox = new System.Windows.Forms.TextBox();
			this.mFolderBrowseButton = new System.Windows.Forms.Button();
			this.mOutputBox = new System.Windows.Forms.GroupBox();
			this.mBuildOptionsBox = new System.Windows.Forms.GroupBox();
			this.mRemoveButton = new System.Windows.Forms.Button();
			this.mAddButton = new System.Windows.Forms.Button();
			this.mOutputLabel = new System.Windows.Forms.Label();
			this.mOutputGrid = new System.Windows.Forms.DataGridView();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.mBrowseFolderDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.mOptionsBox.SuspendLayout();
			this.mOutputBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.mOutputGrid)).BeginInit();
			this.SuspendLayout();
			// 
			// mOptionsBox
			// 
			this.mOptionsBox.Controls.Add(this.mMarkMissingDescriptions);
			this.mOptionsBox.Controls.Add(this.mOmitDocumentSummary);
			this.mOptionsBox.Controls.Add(this.mFooterLabel);
			this.mOptionsBox.Controls.Add(this.mFooter);
			this.mOptionsBox.Controls.Add(this.mFolderLabel);
			this.mOptionsBox.Controls.Add(this.mFolderTextBox);
			this.mOptionsBox.Controls.Add(this.mFolderBrowseButton);
			this.mOptionsBox.Location = new System.Drawing.Point(4, 3);
			this.mOptionsBox.Name = "mOptionsBox";
			this.mOptionsBox.Size = new System.Drawing.Size(633, 131);
			this.mOptionsBox.TabIndex = 12;
			this.mOptionsBox.TabStop = false;
			this.mOptionsBox.Text = "Output Options";
			// 
			// mMarkMissingDescriptions
			// 
			this.mMarkMissingDescriptions.AutoSize = true;
			this.mMarkMissingDescriptions.Location = new System.Drawing.Point(15, 105);
			this.mMarkMissingDescriptions.Name = "mMarkMissingDescriptions";
			this.mMarkMissingDescriptions.Size = new System.Drawing.Size(252, 17);
			this.mMarkMissingDescriptions.TabIndex = 13;
			this.mMarkMissingDescriptions.Text = "Mark missing descriptions with an error message";
			this.mMarkMissingDescriptions.UseVisualStyleBackColor = true;
			this.mMarkMissingDescriptions.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mOmitDocumentSummary
			// 
			this.mOmitDocumentSummary.AutoSize = true;
			this.mOmitDocumentSummary.Location = new System.Drawing.Point(15, 82);
			this.mOmitDocumentSummary.Name = "mOmitDocumentSummary";
			this.mOmitDocumentSummary.Size = new System.Drawing.Size(167, 17);
			this.mOmitDocumentSummary.TabIndex = 12;
			this.mOmitDocumentSummary.Text = "Omit document summary topic";
			this.mOmitDocumentSummary.UseVisualStyleBackColor = true;
			this.mOmitDocumentSummary.Click += new System.EventHandler(this.OnOptionClick);
			// 
			// mFooterLabel
			// 
			this.mFooterLabel.AutoSize = true;
			this.mFooterLabel.Location = new System.Drawing.Point(10, 54);
			this.mFooterLabel.Name = "mFooterLabel";
			this.mFooterLabel.Size = new System.Drawing.Size(68, 13);
			this.mFooterLabel.TabIndex = 11;
			this.mFooterLabel.Text = "Page Footer:";
			// 
			// mFooter
			// 
			this.mFooter.Location = new System.Drawing.Point(98, 51);
			this.mFooter.Name = "mFooter";
			this.mFooter.Size = new System.Drawing.Size(447, 20);
			this.mFooter.TabIndex = 2;
			this.mFooter.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// mFolderLabel
			// 
			this.mFolderLabel.AutoSize = true;
			this.mFolderLabel.Location = new System.Drawing.Point(10, 25);
			this.mFolderLabel.Name = "mFolderLabel";
			this.mFolderLabel.Size = new System.Drawing.Size(74, 13);
			this.mFolderLabel.TabIndex = 9;
			this.mFolderLabel.Text = "Output Folder:";
			// 
			// mFolderTextBox
			// 
			this.mFolderTextBox.Location = new System.Drawing.Point(98, 22);
			this.mFolderTextBox.Name = "mFolderTextBox";
			this.mFolderTextBox.Size = new System.Drawing.Size(447, 20);
			this.mFolderTextBox.TabIndex = 0;
			this.mFolderTextBox.TextChanged += new System.EventHandler(this.OnTextChanged);
			// 
			// mFolderBrowseButton
			// 
			this.mFolderBrowseButton.Location = new System.Drawing.Point(551, 19);
			this.mFolderBrowseButton.Name = "mFolderBrowseButton";
			this.mFolderBrowseButton.Size = new System.Drawing.Size(76, 24);
			this.mFolderBrowseButton.TabIndex = 1;
			this.mFolderBrowseButton.Text = "Select...";
			this.mFolderBrowseButton.UseVisualStyleBackColor = true;
			this.mFolderBrowseButton.Click += new System.EventHandler(this.mFolderBrowseButton_Click);
			// 
			// mOutputBox
			// 
			this.mOutputBox.Controls.Add(this.mBuildOptionsBox);
			this.mOutputBox.Controls.Add(this.mRemoveButton);
			this.mOutputBox.Controls.Add(this.mAddButton);
			this.mOutputBox.Controls.Add(this.mOutputLabel);
			this.mOutputBox.Controls.Add(this.mOutputGrid);
			this.mOutputBox.Location = new System.Drawing.Point(4, 140);
			this.mOutputBox.Name = "mOutputBox";
			this.mOutputBox.Size = new System.Drawing.Size(633, 270);
			this.mOutputBox.TabIndex = 11;
			this.mOutputBox.TabStop = false;
			this.mOutputBox.Text = "Output Types";
			// 
			// mBuildOptionsBox
			// 
			this.mBuildOptionsBox.Location = new System.Drawing.Point(209, 19);
			this.mBuildOptionsBox.Name = "mBuildOptionsBox";
			this.mBuildOptionsBox.Size = new System.Drawing.Size(418, 245);
			this.mBuildOptionsBox.TabIndex = 4;
			this.mBuildOptionsBox.TabStop = false;
			this.mBuildOptionsBox.Text = "Output Settings";
			// 
			// mRemoveButton
			// 
			this.mRemoveButton.Location = new System.Drawing.Point(108, 242);
			this.mRemoveButton.Name = "mRemoveButton";
			this.mRemoveButton.Size = new System.Drawing.Size(95, 22);
			this.mRemoveButton.TabIndex = 3;
			this.mRemoveButton.Text = "Remove";
			this.mRemoveButton.UseVisualStyleBackColor = true;
			this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
			// 
			// mAddButton
			// 
			this.mAddButton.Location = new System.Drawing.Point(13, 242);
			this.mAddButton.Name = "mAddButton";
			this.mAddButton.Size = new System.Drawing.Size(89, 22);
			this.mAddButton.TabIndex = 2;
			this.mAddButton.Text = "&Add...";
			this.mAddButton.UseVisualStyleBackColor = true;
			this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
			// 
			// mOutputLabel
			// 
			this.mOutputLabel.AutoSize = true;
			this.mOutputLabel.Location = new System.Drawing.Point(10, 19);
			this.mOutputLabel.Name = "mOutputLabel";
			this.mOutputLabel.Size = new System.Drawing.Size(150, 13);
			this.mOutputLabel.TabIndex = 1;
			this.mOutputLabel.Text = "Select the output types below:";
			// 
			// mOutputGrid
			// 
			this.mOutputGrid.AllowUserToAddRows = false;
			this.mOutputGrid.BackgroundColor = System.Drawing.SystemColors.ControlLightLight;
			this.mOutputGrid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.mOutputGrid.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
			this.mOutputGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
			this.mOutputGrid.ColumnHeadersHeight = 18;
			this.mOutputGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			this.mOutputGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn3,
            this.dataGridViewTextBoxColumn4});
			this.mOutputGrid.Location = new System.Drawing.Point(11, 35);
			this.mOutputGrid.Name = "mOutputGrid";
			this.mOutputGrid.ReadOnly = true;
			this.mOutputGrid.RowHeadersVisible = false;
			this.mOutputGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			this.mOutputGrid.Size = new System.Drawing.Size(192, 201);
			this.mOutputGrid.TabIndex = 0;
			this.mOutputGrid.CurrentCellChanged += new System.EventHandler(this.mOutputGrid_CurrentCellChanged);
			// 
			// dataGridViewTextBoxColumn3
			// 
			this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn3.HeaderText = "Name";
			this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
			this.dataGridViewTextBoxColumn3.ReadOnly = true;
			this.dataGridViewTextBoxColumn3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn4
			// 
			this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.dataGridViewTextBoxColumn4.HeaderText = "Type";
			this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
			this.dataGridViewTextBoxColumn4.ReadOnly = true;
			this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// mBrowseFolderDialog
			// 
			this.mBrowseFolderDialog.Description = "Select the folder to be used for output.";
			// 
			// OutputTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mOptionsBox);
			this.Controls.Add(this.mOutputBox);
			this.Name = "OutputTab";
			this.Size = new System.Drawing.Size(640, 413);
			this.Load += new System.EventHandler(this.OutputTab_Load);
			this.Resize += new System.EventHandler(this.OutputTab_Resize);
			this.mOptionsBox.ResumeLayout(false);
			this.mOptionsBox.PerformLayout();
			this.mOutputBox.ResumeLayout(false);
			this.mOutputBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.mOutputGrid)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
