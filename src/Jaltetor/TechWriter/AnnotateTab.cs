/*
 * Pairs a tree of the bound project with a title box and a description box. Bind tags each node
 * with the project, a Source, an item-type string or an IDescribable. ShowNode reads that tag and
 * its parents' tags to pick the annotation list, the keys and the schema's own texts, and the
 * TextChanged handlers then hand the typed text to SetText. Every edit, reassignment or removal
 * changes an Annotation list in place and then marks the project changed through the enclosing
 * MainForm. A bottom panel, visible only while it has rows, lists annotations whose items the
 * sources no longer have.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using Jaltetor.TechWriter.Common;
using Jaltetor.TechWriter.Schema;

namespace Jaltetor.TechWriter
{
	/// <summary>
	/// Annotations tab: overrides of the titles and descriptions that the documentation shows,
	/// for the project, its sources, their item types, items and enumeration values. Each
	/// override is an Annotation under the keys that the build reads; the project's own in the
	/// project's Annotations, all others in their source's.
	/// </summary>
	public class AnnotateTab : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private TreeView mTree;
		private Panel mEditPanel;
		private Label mItemLabel;
		private Label mTitleLabel;
		private TextBox mTitle;
		private Label mDescriptionLabel;
		private TextBox mDescription;
		private Label mHint;
		private Panel mMismatchPanel;
		private Label mMismatchLabel;
		private ListView mMismatchList;
		private ColumnHeader mSourceColumn;
		private ColumnHeader mItemColumn;
		private ColumnHeader mTypeColumn;
		private ColumnHeader mTextColumn;
		private ComboBox mReassignBox;
		private Button mReassignButton;
		private Button mRemoveButton;

		/// <summary>
		/// Set by Bind and read again by FillMismatches, so ShowMismatches must not be called
		/// before Bind.
		/// </summary>
		private ISettings mProject;
		// The annotation list, keys and defaults of the node being edited.
		private List<Annotation> mAnnotations;
		/// <summary>
		/// Null for an enumeration value, which takes no title; that node's description key is then
		/// built on its own.
		/// </summary>
		private Annotation mTitleKey;
		private Annotation mDescriptionKey;
		private string mDefaultTitle;
		private string mDefaultDescription;
		// Set while the tab fills the text boxes itself.
		private bool mUpdating;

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
			this.mTree = new System.Windows.Forms.TreeView();
			this.mEditPanel = new System.Windows.Forms.Panel();
			this.mItemLabel = new System.Windows.Forms.Label();
			this.mTitleLabel = new System.Windows.Forms.Label();
			this.mTitle = new System.Windows.Forms.TextBox();
			this.mDescriptionLabel = new System.Windows.Forms.Label();
			this.mDescription = new System.Windows.Forms.TextBox();
			this.mHint = new System.Windows.Forms.Label();
			this.mMismatchPanel = new System.Windows.Forms.Panel();
			this.mMismatchLabel = new System.Windows.Forms.Label();
			this.mMismatchList = new System.Windows.Forms.ListView();
			this.mSourceColumn = new System.Windows.Forms.ColumnHeader();
			this.mItemColumn = new System.Windows.Forms.ColumnHeader();
			this.mTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.mTextColumn = new System.Windows.Forms.ColumnHeader();
			this.mReassignBox = new System.Windows.Forms.ComboBox();
			this.mReassignButton = new System.Windows.Forms.Button();
			this.mRemoveButton = new System.Windows.Forms.Button();
			this.mEditPanel.SuspendLayout();
			this.mMismatchPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mTree
			// 
			this.mTree.Dock = System.Windows.Forms.DockStyle.Left;
			this.mTree.HideSelection = false;
			this.mTree.Location = new System.Drawing.Point(0, 0);
			this.mTree.Name = "mTree";
			this.mTree.Size = new System.Drawing.Size(280, 405);
			this.mTree.TabIndex = 0;
			this.mTree.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.mTree_AfterSelect);
			// 
			// mEditPanel
			// 
			this.mEditPanel.Controls.Add(this.mItemLabel);
			this.mEditPanel.Controls.Add(this.mTitleLabel);
			this.mEditPanel.Controls.Add(this.mTitle);
			this.mEditPanel.Controls.Add(this.mDescriptionLabel);
			this.mEditPanel.Controls.Add(this.mDescription);
			this.mEditPanel.Controls.Add(this.mHint);
			this.mEditPanel.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mEditPanel.Location = new System.Drawing.Point(280, 0);
			this.mEditPanel.Name = "mEditPanel";
			this.mEditPanel.Size = new System.Drawing.Size(459, 405);
			this.mEditPanel.TabIndex = 1;
			// 
			// mItemLabel
			// 
			this.mItemLabel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mItemLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.mItemLabel.Location = new System.Drawing.Point(8, 6);
			this.mItemLabel.Name = "mItemLabel";
			this.mItemLabel.Size = new System.Drawing.Size(443, 16);
			this.mItemLabel.TabIndex = 0;
			this.mItemLabel.Text = "Select an item to annotate.";
			// 
			// mTitleLabel
			// 
			this.mTitleLabel.AutoSize = true;
			this.mTitleLabel.Location = new System.Drawing.Point(8, 30);
			this.mTitleLabel.Name = "mTitleLabel";
			this.mTitleLabel.Size = new System.Drawing.Size(30, 13);
			this.mTitleLabel.TabIndex = 1;
			this.mTitleLabel.Text = "Title:";
			// 
			// mTitle
			// 
			this.mTitle.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mTitle.Enabled = false;
			this.mTitle.Location = new System.Drawing.Point(11, 46);
			this.mTitle.Name = "mTitle";
			this.mTitle.Size = new System.Drawing.Size(440, 20);
			this.mTitle.TabIndex = 2;
			this.mTitle.TextChanged += new System.EventHandler(this.mTitle_TextChanged);
			// 
			// mDescriptionLabel
			// 
			this.mDescriptionLabel.AutoSize = true;
			this.mDescriptionLabel.Location = new System.Drawing.Point(8, 74);
			this.mDescriptionLabel.Name = "mDescriptionLabel";
			this.mDescriptionLabel.Size = new System.Drawing.Size(63, 13);
			this.mDescriptionLabel.TabIndex = 3;
			this.mDescriptionLabel.Text = "Description:";
			// 
			// mDescription
			// 
			this.mDescription.AcceptsReturn = true;
			this.mDescription.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mDescription.Enabled = false;
			this.mDescription.Location = new System.Drawing.Point(11, 90);
			this.mDescription.Multiline = true;
			this.mDescription.Name = "mDescription";
			this.mDescription.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.mDescription.Size = new System.Drawing.Size(440, 277);
			this.mDescription.TabIndex = 4;
			this.mDescription.TextChanged += new System.EventHandler(this.mDescription_TextChanged);
			// 
			// mHint
			// 
			this.mHint.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mHint.Location = new System.Drawing.Point(8, 372);
			this.mHint.Name = "mHint";
			this.mHint.Size = new System.Drawing.Size(443, 28);
			this.mHint.TabIndex = 5;
			this.mHint.Text = "Shown is the schema's own text until you change it; clear a box to return to it.";
			// 
			// mMismatchPanel
			// 
			this.mMismatchPanel.Controls.Add(this.mMismatchLabel);
			this.mMismatchPanel.Controls.Add(this.mMismatchList);
			this.mMismatchPanel.Controls.Add(this.mReassignBox);
			this.mMismatchPanel.Controls.Add(this.mReassignButton);
			this.mMismatchPanel.Controls.Add(this.mRemoveButton);
			this.mMismatchPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mMismatchPanel.Location = new System.Drawing.Point(0, 245);
			this.mMismatchPanel.Name = "mMismatchPanel";
			this.mMismatchPanel.Size = new System.Drawing.Size(739, 160);
			this.mMismatchPanel.TabIndex = 2;
			this.mMismatchPanel.Visible = false;
			// 
			// mMismatchLabel
			// 
			this.mMismatchLabel.AutoSize = true;
			this.mMismatchLabel.Location = new System.Drawing.Point(3, 6);
			this.mMismatchLabel.Name = "mMismatchLabel";
			this.mMismatchLabel.Size = new System.Drawing.Size(400, 13);
			this.mMismatchLabel.TabIndex = 0;
			this.mMismatchLabel.Text = "These annotations name items that the schemas no longer have. Remove each, or reassign it to an item:";
			// 
			// mMismatchList
			// 
			this.mMismatchList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mMismatchList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.mSourceColumn, this.mItemColumn, this.mTypeColumn, this.mTextColumn });
			this.mMismatchList.FullRowSelect = true;
			this.mMismatchList.HideSelection = false;
			this.mMismatchList.Location = new System.Drawing.Point(6, 24);
			this.mMismatchList.MultiSelect = false;
			this.mMismatchList.Name = "mMismatchList";
			this.mMismatchList.Size = new System.Drawing.Size(727, 100);
			this.mMismatchList.TabIndex = 1;
			this.mMismatchList.UseCompatibleStateImageBehavior = false;
			this.mMismatchList.View = System.Windows.Forms.View.Details;
			this.mMismatchList.SelectedIndexChanged += new System.EventHandler(this.mMismatchList_SelectedIndexChanged);
			this.mSourceColumn.Text = "Schema";
			this.mSourceColumn.Width = 140;
			this.mItemColumn.Text = "Item";
			this.mItemColumn.Width = 220;
			this.mTypeColumn.Text = "Annotation";
			this.mTypeColumn.Width = 80;
			this.mTextColumn.Text = "Text";
			this.mTextColumn.Width = 280;
			// 
			// mReassignBox
			// 
			this.mReassignBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mReassignBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mReassignBox.Location = new System.Drawing.Point(6, 131);
			this.mReassignBox.Name = "mReassignBox";
			this.mReassignBox.Size = new System.Drawing.Size(250, 21);
			this.mReassignBox.TabIndex = 2;
			// 
			// mReassignButton
			// 
			this.mReassignButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mReassignButton.Location = new System.Drawing.Point(262, 129);
			this.mReassignButton.Name = "mReassignButton";
			this.mReassignButton.Size = new System.Drawing.Size(75, 23);
			this.mReassignButton.TabIndex = 3;
			this.mReassignButton.Text = "Reassign";
			this.mReassignButton.UseVisualStyleBackColor = true;
			this.mReassignButton.Click += new System.EventHandler(this.mReassignButton_Click);
			// 
			// mRemoveButton
			// 
			this.mRemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mRemoveButton.Location = new System.Drawing.Point(343, 129);
			this.mRemoveButton.Name = "mRemoveButton";
			this.mRemoveButton.Size = new System.Drawing.Size(75, 23);
			this.mRemoveButton.TabIndex = 4;
			this.mRemoveButton.Text = "Remove";
			this.mRemoveButton.UseVisualStyleBackColor = true;
			this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
			// 
			// AnnotateTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mEditPanel);
			this.Controls.Add(this.mTree);
			this.Controls.Add(this.mMismatchPanel);
			this.Name = "AnnotateTab";
			this.Size = new System.Drawing.Size(739, 405);
			this.mEditPanel.ResumeLayout(false);
			this.mEditPanel.PerformLayout();
			this.mMismatchPanel.ResumeLayout(false);
			this.mMismatchPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		public AnnotateTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the project, its sources, their item types, items and enumeration values.
		/// </summary>
		public void Bind(ISettings project)
		{
			mProject = project;
			mTree.BeginUpdate();
			mTree.Nodes.Clear();
			TreeNode projectNode = mTree.Nodes.Add(project.Name == null ? "Project" : project.Name);
			projectNode.Tag = project;
			// Tree levels are project, source, item type (whose Tag is the type string), item and,
			// only where the source gives the type a sub-item type, sub-items; ShowNode tells
			// these levels apart by their tags.
			foreach (Source source in project.Sources)
			{
				TreeNode sourceNode = projectNode.Nodes.Add(source.Name);
				sourceNode.Tag = source;
				foreach (string itemType in source.GetTopLevelItemTypes())
				{
					TreeNode typeNode = sourceNode.Nodes.Add(source.GetItemTypeLabel(itemType));
					typeNode.Tag = itemType;
					string subType = source.GetSubItemType(itemType);
					foreach (IDescribable item in source.GetTopLevelItems(itemType))
					{
						TreeNode itemNode = typeNode.Nodes.Add(item.Name);
						itemNode.Tag = item;
						if (subType == null)
							continue;
						foreach (IDescribable subItem in source.GetSubItems(item, subType))
							itemNode.Nodes.Add(subItem.Name).Tag = subItem;
					}
				}
			}
			projectNode.Expand();
			mTree.EndUpdate();
			// ShowNode is called here as well as through AfterSelect; it only rereads keys and
			// texts under mUpdating, so a second run writes nothing.
			mTree.SelectedNode = projectNode;
			ShowNode(projectNode);
			FillMismatches();
		}

		/// <summary>
		/// Lists the annotations of every loaded source that name items the source no longer
		/// has, so that the user can remove or reassign each.
		/// </summary>
		public void ShowMismatches()
		{
			FillMismatches();
		}

		#region Browsing and editing

		private void mTree_AfterSelect(object sender, TreeViewEventArgs e)
		{
			ShowNode(e.Node);
		}

		/// <summary>
		/// Chooses the annotation keys and the item's own texts for a node and shows them.
		/// </summary>
		private void ShowNode(TreeNode node)
		{
			// Tags decide the case: ISettings is the project, Source a source, a string an item
			// type, a node under a type string an item, and anything deeper a sub-item.
			object tag = node.Tag;
			mDefaultTitle = null;
			if (tag is ISettings)
			{
				// The project's title and description, keyed ("Sources", "").
				SchemaProject project = (SchemaProject)tag;
				mAnnotations = project.Annotations;
				mTitleKey = new Annotation(Source.SourceItems, String.Empty, AnnotationType.Title);
				mDefaultTitle = project.Title;
				mDefaultDescription = project.Description;
			}
			else if (tag is Source)
			{
				Source source = (Source)tag;
				mAnnotations = source.Annotations;
				mTitleKey = new Annotation(Source.SourceItems, source.Name, AnnotationType.Title);
				mDefaultTitle = source.Title;
				mDefaultDescription = source.Description;
			}
			else if (tag is string)
			{
				// An item type's list topic, keyed (itemType, ""); its default title is the one
				// Content.FormatReferenceTitle gives.
				Source source = (Source)node.Parent.Tag;
				mAnnotations = source.Annotations;
				mTitleKey = new Annotation((string)tag, String.Empty, AnnotationType.Title);
				// For source "orders" and type "Element" the default title is "orders Element"; an
				// item-type list has no default description.
				mDefaultTitle = source.Name + " " + tag;
				mDefaultDescription = String.Empty;
			}
			else if (node.Parent.Tag is string)
			{
				IDescribable item = (IDescribable)tag;
				mAnnotations = ((Source)node.Parent.Parent.Tag).Annotations;
				mTitleKey = new Annotation((string)node.Parent.Tag, item.Name, AnnotationType.Title);
				mDefaultTitle = item.Title;
				mDefaultDescription = item.Description;
			}
			else
			{
				// An enumeration value: only its description is documented, keyed by its parent.
				Source source = (Source)node.Parent.Parent.Parent.Tag;
				string parentType = (string)node.Parent.Parent.Tag;
				IDescribable item = (IDescribable)tag;
				mAnnotations = source.Annotations;
				mTitleKey = null;
				// For value "Red" under item "Colour" of type T, the key is (sub-item type of T,
				// "Red", T, "Colour", Description).
				mDescriptionKey = new Annotation(source.GetSubItemType(parentType), item.Name, parentType, ((IDescribable)node.Parent.Tag).Name, AnnotationType.Description);
				mDefaultDescription = item.Description;
			}
			// Runs after the branches so that every node with a title key gets a description key
			// with the same item type and name, while the enumeration case keeps the key it built.
			if (mTitleKey != null)
			{
				mDescriptionKey = new Annotation(mTitleKey.ItemType, mTitleKey.ItemName, AnnotationType.Description);
			}

			Dictionary<string, Annotation> map = Annotation.ListToDictionary(mAnnotations);
			// While this is set, SetText returns at once; otherwise filling the boxes would mark
			// the project changed, and emptying the title box for an enumeration value would pass
			// the null title key to SetText.
			mUpdating = true;
			mItemLabel.Text = node.Text;
			mTitle.Enabled = mTitleKey != null;
			mTitle.Text = mTitleKey == null ? String.Empty : Annotation.GetText(map, mTitleKey, mDefaultTitle);
			mDescription.Enabled = true;
			mDescription.Text = Annotation.GetText(map, mDescriptionKey, mDefaultDescription);
			mUpdating = false;
		}

		/// <summary>
		/// Keeps text that differs from the item's own as an annotation; text equal to it, or
		/// blank, removes the annotation.
		/// </summary>
		private void SetText(Annotation key, string text, string defaultText)
		{
			if (mUpdating)
				return;
			// Every annotation with this key is removed first, so at most one remains for it.
			mAnnotations.RemoveAll(delegate(Annotation a) { return a.Key == key.Key; });
			// With default title "Order", typing "Purchase order" keeps one annotation, while
			// typing "Order" again or only spaces leaves none; kept text is stored untrimmed.
			if (text.Trim().Length > 0 && text != defaultText)
			{
				Annotation annotation = new Annotation(key.ItemType, key.ItemName, key.ParentType, key.ParentName, key.AnnotationType);
				annotation.Text = text;
				mAnnotations.Add(annotation);
			}
			UpdateProject();
		}

		private void mTitle_TextChanged(object sender, EventArgs e)
		{
			SetText(mTitleKey, mTitle.Text, mDefaultTitle);
		}

		private void mDescription_TextChanged(object sender, EventArgs e)
		{
			SetText(mDescriptionKey, mDescription.Text, mDefaultDescription);
		}
		#endregion

		#region Mismatches

		private void FillMismatches()
		{
			mMismatchList.Items.Clear();
			mReassignBox.Items.Clear();
			foreach (Source source in mProject.Sources)
			{
				foreach (Annotation annotation in source.GetMismatchedAnnotations())
				{
					// An enumeration value shows as "Value: Red (SimpleType: Colour)", a top-level
					// item as "Element: Order".
					string item = annotation.ItemType + ": " + annotation.ItemName;
					if (annotation.ParentName != null)
						item += " (" + annotation.ParentType + ": " + annotation.ParentName + ")";
					ListViewItem row = mMismatchList.Items.Add(source.Name);
					row.SubItems.Add(item);
					row.SubItems.Add(annotation.AnnotationType.ToString());
					row.SubItems.Add(annotation.Text);
					// The row keeps its source and annotation so that the selection, Reassign and
					// Remove handlers can act on them.
					row.Tag = new object[] { source, annotation };
				}
			}
			mMismatchPanel.Visible = mMismatchList.Items.Count > 0;
		}

		/// <summary>
		/// Offers the names that the selected annotation may move to: the items of its type, or
		/// the enumeration values of its parent.
		/// </summary>
		private void mMismatchList_SelectedIndexChanged(object sender, EventArgs e)
		{
			mReassignBox.Items.Clear();
			if (mMismatchList.SelectedItems.Count == 0)
				return;
			object[] tag = (object[])mMismatchList.SelectedItems[0].Tag;
			Source source = (Source)tag[0];
			Annotation annotation = (Annotation)tag[1];
			List<IDescribable> items;
			// Without a parent type the choices are all top-level items of the annotation's type;
			// otherwise they are the sub-items of the parent named in it, with the last match
			// winning if names repeat and no choices if no parent has that name.
			if (annotation.ParentType == null)
			{
				items = source.GetTopLevelItems(annotation.ItemType);
			}
			else
			{
				items = new List<IDescribable>();
				foreach (IDescribable parent in source.GetTopLevelItems(annotation.ParentType))
				{
					if (parent.Name == annotation.ParentName)
						items = source.GetSubItems(parent, annotation.ItemType);
				}
			}
			foreach (IDescribable item in items)
				mReassignBox.Items.Add(item.Name);
			// With no choices the box stays empty, and Reassign then does nothing because no item
			// is selected.
			if (mReassignBox.Items.Count > 0)
				mReassignBox.SelectedIndex = 0;
		}

		private void mReassignButton_Click(object sender, EventArgs e)
		{
			if (mMismatchList.SelectedItems.Count == 0 || mReassignBox.SelectedItem == null)
				return;
			object[] tag = (object[])mMismatchList.SelectedItems[0].Tag;
			Annotation annotation = (Annotation)tag[1];
			annotation.ItemName = (string)mReassignBox.SelectedItem;
			// The moved annotation replaces one the item already had.
			((Source)tag[0]).Annotations.RemoveAll(delegate(Annotation a) { return a != annotation && a.Key == annotation.Key; });
			FillMismatches();
			UpdateProject();
		}

		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			if (mMismatchList.SelectedItems.Count == 0)
				return;
			// List.Remove takes out the first annotation in the source's list that equals the
			// row's one.
			object[] tag = (object[])mMismatchList.SelectedItems[0].Tag;
			((Source)tag[0]).Annotations.Remove((Annotation)tag[1]);
			FillMismatches();
			UpdateProject();
		}
		#endregion

		/// <summary>
		/// Marks the project changed through the MainForm that holds the tab.
		/// </summary>
		private void UpdateProject()
		{
			Control parent = this.Parent;
			// The exact type is compared, so a form derived from MainForm is passed over; with no
			// MainForm above the tab, nothing is marked.
			while (parent != null && parent.GetType() != typeof(MainForm))
				parent = parent.Parent;
			if (parent != null)
				((MainForm)parent).UpdateProject();
		}
	}
}
