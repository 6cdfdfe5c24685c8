/*
 * Wizard page that lists the schema source types returned by ProductConfiguration.GetSourceItems
 * and reports the chosen one through ItemType. The constructor builds the controls, records their
 * starting sizes for the resize handler, then fills the list and preselects its first item. A
 * selection change refreshes the read-only description box and calls UpdateUI. IsValid rejects the
 * page while ItemType is "None", and Bind only stores the given source list.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// Summary description for AddSourcePage.
	/// </summary>
	public class AddSourcePage : WizardPageBase
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ListView mItemList;
		private System.Windows.Forms.Label mItemListLabel;
		private System.Windows.Forms.TextBox mDescription;
		private System.Windows.Forms.ImageList mImageList;
		private System.Windows.Forms.Panel mBottomPanel;

		/// <summary>
		/// Sizes are captured right after InitializeComponent, and the resize handler adds the
		/// page's growth to them; a zero height means they are not yet set.
		/// </summary>
		private int mOriginalHeight = 0;
		private int mOriginalWidth = 0;
		private int mOriginalItemListHeight = 0;
		private int mOriginalItemListWidth = 0;
		private int mOriginalDescriptionWidth = 0;

		private List<Source> mSources = null;
		#endregion

		#region Construction and Cleanup

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddSourcePage));
			this.mItemList = new System.Windows.Forms.ListView();
			this.mImageList = new System.Windows.Forms.ImageList(this.components);
			this.mItemListLabel = new System.Windows.Forms.Label();
			this.mDescription = new System.Windows.Forms.TextBox();
			this.mBottomPanel = new System.Windows.Forms.Panel();
			this.mBottomPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// mItemList
			// 
			this.mItemList.LargeImageList = this.mImageList;
			this.mItemList.Location = new System.Drawing.Point(11, 31);
			this.mItemList.MultiSelect = false;
			this.mItemList.Name = "mItemList";
			this.mItemList.Size = new System.Drawing.Size(426, 155);
			this.mItemList.SmallImageList = this.mImageList;
			this.mItemList.TabIndex = 3;
			this.mItemList.UseCompatibleStateImageBehavior = false;
			this.mItemList.SelectedIndexChanged += new System.EventHandler(this.mItemList_SelectedIndexChanged);
			// 
			// mImageList
			// 
			this.mImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("mImageList.ImageStream")));
			this.mImageList.TransparentColor = System.Drawing.Color.Transparent;
			this.mImageList.Images.SetKeyName(0, "data_information.png");
			this.mImageList.Images.SetKeyName(1, "XsdSource.png");
			// 
			// mItemListLabel
			// 
			this.mItemListLabel.AutoSize = true;
			this.mItemListLabel.Location = new System.Drawing.Point(12, 15);
			this.mItemListLabel.Name = "mItemListLabel";
			this.mItemListLabel.Size = new System.Drawing.Size(85, 13);
			this.mItemListLabel.TabIndex = 6;
			this.mItemListLabel.Text = "Database Types";
			// 
			// mDescription
			// 
			this.mDescription.Location = new System.Drawing.Point(11, 4);
			this.mDescription.Name = "mDescription";
			this.mDescription.ReadOnly = true;
			this.mDescription.Size = new System.Drawing.Size(426, 20);
			this.mDescription.TabIndex = 8;
			// 
			// mBottomPanel
			// 
			this.mBottomPanel.Controls.Add(this.mDescription);
			this.mBottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.mBottomPanel.Location = new System.Drawing.Point(0, 192);
			this.mBottomPanel.Name = "mBottomPanel";
			this.mBottomPanel.Size = new System.Drawing.Size(446, 29);
			this.mBottomPanel.TabIndex = 9;
			// 
			// AddSourcePage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mBottomPanel);
			this.Controls.Add(this.mItemListLabel);
			this.Controls.Add(this.mItemList);
			this.Heading = "Add a Database Source";
			this.Name = "AddSourcePage";
			this.Size = new System.Drawing.Size(446, 221);
			this.Summary = "Select the type of database you wish to add from the list.";
			this.Resize += new System.EventHandler(this.AddSourcePage_Resize);
			this.mBottomPanel.ResumeLayout(false);
			this.mBottomPanel.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

		#endregion

		#region Construction and Cleanup

		public AddSourcePage()
		{
			InitializeComponent();
			mOriginalHeight = this.Height;
			mOriginalWidth = this.Width;
			mOriginalItemListHeight = this.mItemList.Height;
			mOriginalItemListWidth = this.mItemList.Width;
			mOriginalDescriptionWidth = this.mDescription.Width;
			this.Heading = "Add a Schema Source";
			this.Summary = "Select the type of schema you wish to add from the list.";

			#region Add XML Items

			// Each dictionary key becomes the item's Name, which ItemType returns and the
			// description switch matches; the value is the shown text, and image index 1 picks the
			// second image in mImageList.
			Dictionary<string, string> sourceItems = ProductConfiguration.GetSourceItems();
			foreach (string key in sourceItems.Keys)
			{
				this.mItemList.Items.Add(key, sourceItems[key], 1);
			}
			this.mItemListLabel.Text = "XML Schema Types";

			#endregion

			// Selecting the first item raises SelectedIndexChanged, so the description is filled
			// before the page is shown; with no items ItemType stays "None" and IsValid fails.
			if (this.mItemList.Items.Count > 0)
			{
				this.mItemList.Items[0].Selected = true;
			}
		}

		#endregion

		#region Properties

		public string ItemType
		{
			get
			{
				// MultiSelect is off, so at most one item is selected; "None" is the sentinel that
				// IsValid tests for.
				if (mItemList.SelectedItems.Count > 0)
				{
					return mItemList.SelectedItems[0].Name;
				}
				else if (mItemList.Items.Count > 0 && mItemList.Items[0].Selected)
				{
                    return mItemList.Items[0].Name;
				}
				else
				{
					return "None";
				}
			}
		}
		#endregion

		#region Public Methods

		public void Bind(List<Source> sources)
		{
			if (sources == null)
				throw new ArgumentNullException("sources");
			mSources = sources;
		}

		public override bool IsValid(bool suppressMessages)
		{
			if (this.ItemType == "None")
			{
				if (!suppressMessages)
				{
					MessageBox.Show("XML Schema type must be specified.", "Missing XML Schema Type", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				return false;
			}
			return true;
		}
		#endregion

		#region Events

		private void AddSourcePage_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalHeight == 0)
				return;
			// Example: the page grows from 221 to 271 high and from 446 to 496 wide, so the list
			// becomes 205 high and 476 wide, and the description 476 wide.
			int deltaH = this.Height - mOriginalHeight;
			this.mItemList.Height = mOriginalItemListHeight + deltaH;
			int deltaW = this.Width - mOriginalWidth;
			this.mItemList.Width = mOriginalItemListWidth + deltaW;
			this.mDescription.Width = mOriginalDescriptionWidth + deltaW;
		}

		private void mItemList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The event also fires when an item is deselected; ItemType is then "None" and the
			// default case clears the text.
			switch (this.ItemType)
			{
				case "Access":
					this.mDescription.Text = "A Microsoft Access 2000, 2002, 2003 or XP database.";
					break;
				case "Oracle":
					this.mDescription.Text = "An Oracle 9i or 10g database.";
					break;
				case "SqlServer":
					this.mDescription.Text = "A Microsoft SQL Server 2000 or 2005 database.";
					break;
                case "Xsd":
                    this.mDescription.Text = "XML Schema Definition.";
                    break;
                case "Dtd":
                    this.mDescription.Text = "Document Type Definition.";
                    break;
                case "Wsdl":
                    this.mDescription.Text = "Web Service Definition Language file.";
                    break;
				default:
					this.mDescription.Text = String.Empty;
					break;
			}
			
			UpdateUI();
		}
		#endregion
	}
}
