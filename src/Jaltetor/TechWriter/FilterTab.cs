/*
 * Edits which items of each project source are left out, kept as Filter entries in each Source's
 * Filters list. In tree mode, Bind builds a checked tree of sources and item types, BeforeExpand
 * loads a type's items on demand, AfterCheck rewrites the filters and ShowState resets the check
 * boxes from them. In advanced mode the same Filters lists are shown as rows and edited as
 * patterns. Because both views share those lists, every change refreshes the rows and notifies the
 * MainForm through UpdateProject. ShowFilters and the handlers read mProject, which Bind sets.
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
	/// Filtering tab: chooses the items of each source that the documentation leaves out. Each
	/// left-out item, or whole item type ("*"), is a Filter in its source's Filters. With the
	/// project's UseAdvancedFilters, the filters are edited as name patterns instead.
	/// </summary>
	public class FilterTab : UserControl
	{
		private System.ComponentModel.IContainer components = null;
		private CheckBox mAdvancedFilters;
		private Label mTreeLabel;
		private TreeView mTree;
		private Panel mAdvancedPanel;
		private ListView mFilterList;
		private ColumnHeader mSourceColumn;
		private ColumnHeader mTypeColumn;
		private ColumnHeader mPatternColumn;
		private ComboBox mSourceBox;
		private ComboBox mTypeBox;
		private TextBox mPattern;
		private Button mAddButton;
		private Button mRemoveButton;

		/// <summary>
		/// Each cast of this project to SchemaProject, for UseAdvancedFilters, requires Bind to be
		/// given that type.
		/// </summary>
		private ISettings mProject;
		// Set while the tab changes check boxes itself, so that AfterCheck ignores those changes.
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
			this.mAdvancedFilters = new System.Windows.Forms.CheckBox();
			this.mTreeLabel = new System.Windows.Forms.Label();
			this.mTree = new System.Windows.Forms.TreeView();
			this.mAdvancedPanel = new System.Windows.Forms.Panel();
			this.mFilterList = new System.Windows.Forms.ListView();
			this.mSourceColumn = new System.Windows.Forms.ColumnHeader();
			this.mTypeColumn = new System.Windows.Forms.ColumnHeader();
			this.mPatternColumn = new System.Windows.Forms.ColumnHeader();
			this.mSourceBox = new System.Windows.Forms.ComboBox();
			this.mTypeBox = new System.Windows.Forms.ComboBox();
			this.mPattern = new System.Windows.Forms.TextBox();
			this.mAddButton = new System.Windows.Forms.Button();
			this.mRemoveButton = new System.Windows.Forms.Button();
			this.mAdvancedPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mTreeLabel
			// 
			this.mTreeLabel.AutoSize = true;
			this.mTreeLabel.Location = new System.Drawing.Point(3, 30);
			this.mTreeLabel.Name = "mTreeLabel";
			this.mTreeLabel.Size = new System.Drawing.Size(300, 13);
			this.mTreeLabel.TabIndex = 0;
			this.mTreeLabel.Text = "Uncheck the items to leave out of the documentation:";
			// 
			// mAdvancedFilters
			// 
			this.mAdvancedFilters.AutoSize = true;
			this.mAdvancedFilters.Location = new System.Drawing.Point(6, 6);
			this.mAdvancedFilters.Name = "mAdvancedFilters";
			this.mAdvancedFilters.Size = new System.Drawing.Size(250, 17);
			this.mAdvancedFilters.TabIndex = 1;
			this.mAdvancedFilters.Text = "Use advanced filters (name patterns)";
			this.mAdvancedFilters.UseVisualStyleBackColor = true;
			this.mAdvancedFilters.Click += new System.EventHandler(this.mAdvancedFilters_Click);
			// 
			// mTree
			// 
			this.mTree.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mTree.CheckBoxes = true;
			this.mTree.HideSelection = false;
			this.mTree.Location = new System.Drawing.Point(6, 48);
			this.mTree.Name = "mTree";
			this.mTree.Size = new System.Drawing.Size(727, 351);
			this.mTree.TabIndex = 2;
			this.mTree.AfterCheck += new System.Windows.Forms.TreeViewEventHandler(this.mTree_AfterCheck);
			this.mTree.BeforeExpand += new System.Windows.Forms.TreeViewCancelEventHandler(this.mTree_BeforeExpand);
			// 
			// mAdvancedPanel
			// 
			this.mAdvancedPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mAdvancedPanel.Controls.Add(this.mFilterList);
			this.mAdvancedPanel.Controls.Add(this.mSourceBox);
			this.mAdvancedPanel.Controls.Add(this.mTypeBox);
			this.mAdvancedPanel.Controls.Add(this.mPattern);
			this.mAdvancedPanel.Controls.Add(this.mAddButton);
			this.mAdvancedPanel.Controls.Add(this.mRemoveButton);
			this.mAdvancedPanel.Location = new System.Drawing.Point(6, 48);
			this.mAdvancedPanel.Name = "mAdvancedPanel";
			this.mAdvancedPanel.Size = new System.Drawing.Size(727, 351);
			this.mAdvancedPanel.TabIndex = 3;
			this.mAdvancedPanel.Visible = false;
			// 
			// mFilterList
			// 
			this.mFilterList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mFilterList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.mSourceColumn, this.mTypeColumn, this.mPatternColumn });
			this.mFilterList.FullRowSelect = true;
			this.mFilterList.HideSelection = false;
			this.mFilterList.Location = new System.Drawing.Point(0, 0);
			this.mFilterList.MultiSelect = false;
			this.mFilterList.Name = "mFilterList";
			this.mFilterList.Size = new System.Drawing.Size(727, 314);
			this.mFilterList.TabIndex = 0;
			this.mFilterList.UseCompatibleStateImageBehavior = false;
			this.mFilterList.View = System.Windows.Forms.View.Details;
			this.mSourceColumn.Text = "Schema";
			this.mSourceColumn.Width = 200;
			this.mTypeColumn.Text = "Item Type";
			this.mTypeColumn.Width = 160;
			this.mPatternColumn.Text = "Leave Out Names Like";
			this.mPatternColumn.Width = 300;
			// 
			// mSourceBox
			// 
			this.mSourceBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mSourceBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mSourceBox.Location = new System.Drawing.Point(0, 324);
			this.mSourceBox.Name = "mSourceBox";
			this.mSourceBox.Size = new System.Drawing.Size(150, 21);
			this.mSourceBox.TabIndex = 1;
			this.mSourceBox.SelectedIndexChanged += new System.EventHandler(this.mSourceBox_SelectedIndexChanged);
			// 
			// mTypeBox
			// 
			this.mTypeBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mTypeBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.mTypeBox.Location = new System.Drawing.Point(156, 324);
			this.mTypeBox.Name = "mTypeBox";
			this.mTypeBox.Size = new System.Drawing.Size(120, 21);
			this.mTypeBox.TabIndex = 2;
			// 
			// mPattern
			// 
			this.mPattern.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mPattern.Location = new System.Drawing.Point(282, 324);
			this.mPattern.Name = "mPattern";
			this.mPattern.Size = new System.Drawing.Size(170, 20);
			this.mPattern.TabIndex = 3;
			// 
			// mAddButton
			// 
			this.mAddButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mAddButton.Location = new System.Drawing.Point(458, 322);
			this.mAddButton.Name = "mAddButton";
			this.mAddButton.Size = new System.Drawing.Size(75, 23);
			this.mAddButton.TabIndex = 4;
			this.mAddButton.Text = "Add";
			this.mAddButton.UseVisualStyleBackColor = true;
			this.mAddButton.Click += new System.EventHandler(this.mAddButton_Click);
			// 
			// mRemoveButton
			// 
			this.mRemoveButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mRemoveButton.Location = new System.Drawing.Point(539, 322);
			this.mRemoveButton.Name = "mRemoveButton";
			this.mRemoveButton.Size = new System.Drawing.Size(75, 23);
			this.mRemoveButton.TabIndex = 5;
			this.mRemoveButton.Text = "Remove";
			this.mRemoveButton.UseVisualStyleBackColor = true;
			this.mRemoveButton.Click += new System.EventHandler(this.mRemoveButton_Click);
			// 
			// FilterTab
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mAdvancedPanel);
			this.Controls.Add(this.mTree);
			this.Controls.Add(this.mAdvancedFilters);
			this.Controls.Add(this.mTreeLabel);
			this.Name = "FilterTab";
			this.Size = new System.Drawing.Size(739, 405);
			this.mAdvancedPanel.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		public FilterTab()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Shows the project's sources. Only sources, item types and the state of their check
		/// boxes are read here; the items of a type are listed when it is expanded.
		/// </summary>
		public void Bind(ISettings project)
		{
			mProject = project;
			// The flag stays true across the whole rebuild, including the Checked and
			// SelectedIndex assignments below, and is cleared only at the end.
			mUpdating = true;
			mTree.BeginUpdate();
			mTree.Nodes.Clear();
			mSourceBox.Items.Clear();
			foreach (Source source in project.Sources)
			{
				TreeNode sourceNode = mTree.Nodes.Add(source.Name);
				sourceNode.Tag = source;
				foreach (string itemType in source.GetTopLevelItemTypes())
				{
					TreeNode typeNode = sourceNode.Nodes.Add(source.GetItemTypeLabel(itemType));
					typeNode.Tag = itemType;
					// A placeholder child makes the type expandable until its items are listed.
					if (source.GetTopLevelItems(itemType).Count > 0)
						typeNode.Nodes.Add(String.Empty);
				}
				ShowState(sourceNode);
				mSourceBox.Items.Add(source);
			}
			mTree.EndUpdate();
			// Selecting the first source fills the item type box through SelectedIndexChanged.
			if (mSourceBox.Items.Count > 0)
				mSourceBox.SelectedIndex = 0;
			// Setting Checked does not raise Click, so the project's flag is not written back
			// here; ShowMode then shows the matching view.
			mAdvancedFilters.Checked = ((SchemaProject)project).UseAdvancedFilters;
			ShowMode();
			mUpdating = false;
		}

		#region Simple filters

		/// <summary>
		/// Sets the check boxes of a source's subtree from its filters: an item is checked unless
		/// a filter leaves it out, a type unless a "*" filter does, a source while any type is in.
		/// </summary>
		private void ShowState(TreeNode sourceNode)
		{
			// ShowState saves the caller's flag and restores it afterwards. It can then run from
			// Bind, where the flag is already true, or from a handler, where it is false.
			bool updating = mUpdating;
			mUpdating = true;
			Source source = (Source)sourceNode.Tag;
			source.ApplyFilters();
			bool anyType = false;
			foreach (TreeNode typeNode in sourceNode.Nodes)
			{
				string itemType = (string)typeNode.Tag;
				// If the filters hold ("Element", "*"), the Element node is unchecked and so is
				// each of its loaded items, whatever their Exclude. The source stays checked while
				// any other type has no "*" filter.
				typeNode.Checked = !HasFilter(source, itemType, "*");
				anyType |= typeNode.Checked;
				foreach (TreeNode itemNode in typeNode.Nodes)
				{
					IDescribable item = itemNode.Tag as IDescribable;
					if (item != null)
						itemNode.Checked = typeNode.Checked && !item.Exclude;
				}
			}
			sourceNode.Checked = anyType;
			mUpdating = updating;
		}

		/// <summary>
		/// Type and name are compared as plain strings, so "*" matches only a filter whose name is
		/// literally "*".
		/// </summary>
		private static bool HasFilter(Source source, string itemType, string itemName)
		{
			foreach (Filter filter in source.Filters)
			{
				if (filter.ItemType == itemType && filter.ItemName == itemName)
					return true;
			}
			return false;
		}

		/// <summary>
		/// Removes the filters of an item type, those of one name only when itemName is given.
		/// </summary>
		private static void RemoveFilters(Source source, string itemType, string itemName)
		{
			// With itemName null, every filter of the type is removed, including a "*" filter and
			// patterns added in advanced mode.
			source.Filters.RemoveAll(delegate(Filter filter)
			{
				return filter.ItemType == itemType && (itemName == null || filter.ItemName == itemName);
			});
		}

		private static void ExcludeType(Source source, string itemType)
		{
			// Removing the type's earlier filters first leaves one "*" filter for it rather than a
			// pile of per-item ones.
			RemoveFilters(source, itemType, null);
			source.Filters.Add(new Filter(itemType, "*"));
		}

		private void mTree_BeforeExpand(object sender, TreeViewCancelEventArgs e)
		{
			string itemType = e.Node.Tag as string;
			// The items load only once. A single child with a null Tag is the placeholder; after
			// loading, children carry items, so a type with exactly one item is not reloaded, and
			// a type with no items has no children.
			if (itemType == null || e.Node.Nodes.Count != 1 || e.Node.Nodes[0].Tag != null)
				return;
			Source source = (Source)e.Node.Parent.Tag;
			mTree.BeginUpdate();
			e.Node.Nodes.Clear();
			foreach (IDescribable item in source.GetTopLevelItems(itemType))
			{
				e.Node.Nodes.Add(item.Name).Tag = item;
			}
			// New nodes start unchecked, so ShowState sets them from the filters with AfterCheck
			// suppressed.
			ShowState(e.Node.Parent);
			mTree.EndUpdate();
		}

		private void mTree_AfterCheck(object sender, TreeViewEventArgs e)
		{
			if (mUpdating)
				return;
			TreeNode node = e.Node;
			bool include = node.Checked;
			TreeNode sourceNode = node;
			// The check may be on a source, type or item node, so the loop climbs to the root to
			// find the source.
			while (sourceNode.Parent != null)
				sourceNode = sourceNode.Parent;
			Source source = (Source)sourceNode.Tag;

			if (node.Tag is Source)
			{
				// Checking a source clears all its filters, patterns included. Unchecking it adds
				// a "*" filter for each top-level type.
				if (include)
					source.Filters.Clear();
				else
					foreach (string itemType in source.GetTopLevelItemTypes())
						ExcludeType(source, itemType);
			}
			else if (node.Tag is string)
			{
				if (include)
					RemoveFilters(source, (string)node.Tag, null);
				else
					ExcludeType(source, (string)node.Tag);
			}
			else
			{
				IDescribable item = (IDescribable)node.Tag;
				string itemType = (string)node.Parent.Tag;
				if (include)
				{
					// Bringing one item back from a type left out whole leaves the others out
					// one by one.
					if (HasFilter(source, itemType, "*"))
					{
						// For a type T with items A, B and C and the filter ("T", "*"), checking B
						// removes "*" and adds ("T", "A") and ("T", "C"). The removal that follows
						// then finds no filter for B.
						RemoveFilters(source, itemType, null);
						foreach (IDescribable other in source.GetTopLevelItems(itemType))
						{
							if (other != item)
								source.Filters.Add(new Filter(itemType, other.Name));
						}
					}
					RemoveFilters(source, itemType, item.Name);
				}
				else
				{
					// Unchecking adds a filter for this name only; the type stays checked because
					// it has no "*" filter.
					source.Filters.Add(new Filter(itemType, item.Name));
				}
			}
			// The tree, the advanced rows and the MainForm are all refreshed, since one set of
			// Filters lists backs both views.
			ShowState(sourceNode);
			ShowFilters();
			UpdateProject();
		}
		#endregion

		#region Advanced filters

		private void ShowMode()
		{
			// The tree and the advanced panel share the same location and size, so only one is
			// shown at a time.
			mTree.Visible = !mAdvancedFilters.Checked;
			mAdvancedPanel.Visible = mAdvancedFilters.Checked;
			mTreeLabel.Text = mAdvancedFilters.Checked
				? "Items whose names match a pattern (* any characters, ? one character) are left out:"
				: "Uncheck the items to leave out of the documentation:";
			ShowFilters();
		}

		/// <summary>
		/// Lists every filter of every source.
		/// </summary>
		private void ShowFilters()
		{
			mFilterList.BeginUpdate();
			mFilterList.Items.Clear();
			foreach (Source source in mProject.Sources)
			{
				foreach (Filter filter in source.Filters)
				{
					ListViewItem item = mFilterList.Items.Add(source.Name);
					item.SubItems.Add(source.GetItemTypeLabel(filter.ItemType));
					item.SubItems.Add(filter.ItemName);
					// The tag keeps the source and the Filter instance itself, so Remove deletes
					// exactly that entry from its source's Filters.
					item.Tag = new object[] { source, filter };
				}
			}
			mFilterList.EndUpdate();
		}

		private void mAdvancedFilters_Click(object sender, EventArgs e)
		{
			((SchemaProject)mProject).UseAdvancedFilters = mAdvancedFilters.Checked;
			if (!mAdvancedFilters.Checked)
			{
				// Patterns may have changed what is left out.
				foreach (TreeNode sourceNode in mTree.Nodes)
					ShowState(sourceNode);
			}
			ShowMode();
			UpdateProject();
		}

		private void mSourceBox_SelectedIndexChanged(object sender, EventArgs e)
		{
			mTypeBox.Items.Clear();
			Source source = mSourceBox.SelectedItem as Source;
			if (source == null)
				return;
			foreach (string itemType in source.GetTopLevelItemTypes())
				mTypeBox.Items.Add(new NameValue(source.GetItemTypeLabel(itemType), itemType));
			// Each entry shows its Name (the type's label); Add reads its Value as the item type
			// key.
			mTypeBox.DisplayMember = "Name";
			if (mTypeBox.Items.Count > 0)
				mTypeBox.SelectedIndex = 0;
		}

		private void mAddButton_Click(object sender, EventArgs e)
		{
			Source source = mSourceBox.SelectedItem as Source;
			NameValue itemType = mTypeBox.SelectedItem as NameValue;
			string pattern = mPattern.Text.Trim();
			// A blank pattern or a missing selection adds nothing; the pattern is stored trimmed.
			if (source == null || itemType == null || pattern.Length == 0)
				return;
			source.Filters.Add(new Filter((string)itemType.Value, pattern));
			mPattern.Text = String.Empty;
			ShowFilters();
			UpdateProject();
		}

		private void mRemoveButton_Click(object sender, EventArgs e)
		{
			if (mFilterList.SelectedItems.Count == 0)
				return;
			object[] tag = (object[])mFilterList.SelectedItems[0].Tag;
			((Source)tag[0]).Filters.Remove((Filter)tag[1]);
			ShowFilters();
			UpdateProject();
		}
		#endregion

		/// <summary>
		/// Marks the project changed through the MainForm that holds the tab.
		/// </summary>
		private void UpdateProject()
		{
			Control parent = this.Parent;
			// The parent chain is matched on the exact type, so a class derived from MainForm is
			// not found; with no MainForm above the tab, nothing is notified.
			while (parent != null && parent.GetType() != typeof(MainForm))
				parent = parent.Parent;
			if (parent != null)
				((MainForm)parent).UpdateProject();
		}
	}
}
