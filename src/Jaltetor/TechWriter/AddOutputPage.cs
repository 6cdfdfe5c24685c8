namespace Jaltetor.TechWriter
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// The page of the output wizard: the type of the new output and its name.
	/// </summary>
	public class AddOutputPage : WizardPageBase
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mItemListLabel;
		private System.Windows.Forms.ListView mItemList;
		private System.Windows.Forms.TextBox mDescription;
		private System.Windows.Forms.Label mNameLabel;
		private System.Windows.Forms.TextBox mName;

		private List<Output> mOutputs = new List<Output>();

		// The default name of the type shown; a name still equal to it follows the type.
		private string mDefaultName = String.Empty;

		// Each type's shown name (also the default output name) and its line of description.
		private static readonly string[,] mTypes = {
			{ "Help1", "HTML Help", "A compiled HTML Help (.chm) file." },
			{ "Pdf", "PDF Document", "An Adobe Portable Document Format (.pdf) file." },
			{ "Rtf", "Word Document", "A Microsoft Word document in Rich Text Format (.doc or .rtf)." },
			{ "Web", "Web Pages", "A folder of HTML pages for a web site." },
			{ "DocBook", "DocBook", "A DocBook 5 XML (.xml) file." } };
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
			this.mItemListLabel = new System.Windows.Forms.Label();
			this.mItemList = new System.Windows.Forms.ListView();
			this.mDescription = new System.Windows.Forms.TextBox();
			this.mNameLabel = new System.Windows.Forms.Label();
			this.mName = new System.Windows.Forms.TextBox();
			this.SuspendLayout();
			// 
			// mItemListLabel
			// 
			this.mItemListLabel.AutoSize = true;
			this.mItemListLabel.Location = new System.Drawing.Point(12, 8);
			this.mItemListLabel.Name = "mItemListLabel";
			this.mItemListLabel.Size = new System.Drawing.Size(73, 13);
			this.mItemListLabel.TabIndex = 0;
			this.mItemListLabel.Text = "Output Types";
			// 
			// mItemList
			// 
			this.mItemList.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mItemList.HideSelection = false;
			this.mItemList.Location = new System.Drawing.Point(11, 24);
			this.mItemList.MultiSelect = false;
			this.mItemList.Name = "mItemList";
			this.mItemList.Size = new System.Drawing.Size(426, 118);
			this.mItemList.TabIndex = 1;
			this.mItemList.UseCompatibleStateImageBehavior = false;
			this.mItemList.View = System.Windows.Forms.View.List;
			this.mItemList.SelectedIndexChanged += new System.EventHandler(this.mItemList_SelectedIndexChanged);
			// 
			// mDescription
			// 
			this.mDescription.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.mDescription.Location = new System.Drawing.Point(11, 148);
			this.mDescription.Name = "mDescription";
			this.mDescription.ReadOnly = true;
			this.mDescription.Size = new System.Drawing.Size(426, 20);
			this.mDescription.TabIndex = 2;
			this.mDescription.TabStop = false;
			// 
			// mNameLabel
			// 
			this.mNameLabel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mNameLabel.AutoSize = true;
			this.mNameLabel.Location = new System.Drawing.Point(12, 178);
			this.mNameLabel.Name = "mNameLabel";
			this.mNameLabel.Size = new System.Drawing.Size(38, 13);
			this.mNameLabel.TabIndex = 3;
			this.mNameLabel.Text = "Name:";
			// 
			// mName
			// 
			this.mName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.mName.Location = new System.Drawing.Point(56, 175);
			this.mName.MaxLength = 50;
			this.mName.Name = "mName";
			this.mName.Size = new System.Drawing.Size(240, 20);
			this.mName.TabIndex = 4;
			this.mName.TextChanged += new System.EventHandler(this.mName_TextChanged);
			// 
			// AddOutputPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mName);
			this.Controls.Add(this.mNameLabel);
			this.Controls.Add(this.mDescription);
			this.Controls.Add(this.mItemList);
			this.Controls.Add(this.mItemListLabel);
			this.Heading = "Add an Output";
			this.Name = "AddOutputPage";
			this.Size = new System.Drawing.Size(446, 205);
			this.Summary = "Select the type of documentation to build and give the output a name.";
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		#endregion

		public AddOutputPage()
		{
			InitializeComponent();
			// The item's Name is the OutputType's name, which ItemType parses back.
			for (int i = 0; i < mTypes.GetLength(0); i++)
			{
				this.mItemList.Items.Add(mTypes[i, 0], mTypes[i, 1], -1);
			}
			this.mItemList.Items[0].Selected = true;
			// Mono raises no SelectedIndexChanged before the control is shown.
			SelectType();
		}

		#region Properties

		/// <summary>
		/// Gets the type of the selected item.
		/// </summary>
		public OutputType ItemType
		{
			get
			{
				return (OutputType)Enum.Parse(typeof(OutputType), mTypes[SelectedIndex, 0]);
			}
		}

		/// <summary>
		/// Gets the name of the new output, without leading and trailing blanks.
		/// </summary>
		public string ItemName
		{
			get { return mName.Text.Trim(); }
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Keeps the project's outputs, whose names the new one must not repeat.
		/// </summary>
		public void Bind(List<Output> outputs)
		{
			if (outputs == null)
				throw new ArgumentNullException("outputs");
			mOutputs = outputs;
			UpdateUI();
		}

		/// <summary>
		/// The name must not be empty nor the name of another output: it is the key that
		/// "Build name" builds by.
		/// </summary>
		public override bool IsValid(bool suppressMessages)
		{
			string message = null;
			if (ItemName.Length == 0)
			{
				message = "Output name must be specified.";
			}
			else
			{
				foreach (Output output in mOutputs)
				{
					if (output.Name == ItemName)
						message = String.Format("An output named \"{0}\" already exists.", ItemName);
				}
			}
			if (message != null && !suppressMessages)
			{
				MessageBox.Show(message, "Invalid Output Name", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			}
			return message == null;
		}
		#endregion

		#region Events

		private int SelectedIndex
		{
			get { return mItemList.SelectedIndices.Count > 0 ? mItemList.SelectedIndices[0] : 0; }
		}

		private void SelectType()
		{
			int index = SelectedIndex;
			mDescription.Text = mTypes[index, 2];
			// A name the user typed is kept; the default follows the type.
			if (mName.Text == mDefaultName)
				mName.Text = mTypes[index, 1];
			mDefaultName = mTypes[index, 1];
			UpdateUI();
		}

		private void mItemList_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			SelectType();
		}

		private void mName_TextChanged(object sender, System.EventArgs e)
		{
			UpdateUI();
		}
		#endregion
	}
}
