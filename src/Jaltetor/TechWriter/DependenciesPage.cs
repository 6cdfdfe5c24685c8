/*
 * Wizard page that shows the dependency sources handed to Bind in a checked list, all checked at
 * first, and reports the ones still checked through IncludedSources. Checked indices map back into
 * the bound list by position, so the items shown and mSources must stay in the same order.
 */
namespace Jaltetor.TechWriter
{
	using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Windows.Forms;

	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// Summary description for DependenciesPage.
	/// </summary>
	public class DependenciesPage : WizardPageBase
	{
		#region Member Variables

		private int mOriginalHeight = 0;
		private int mOriginalWidth = 0;
		private int mOriginalDependenciesWidth = 0;
		private int mOriginalDependenciesHeight = 0;

		private List<Source> mSources = null;

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Label mDependenciesLabel;
		private System.Windows.Forms.CheckedListBox mDependencies;
		#endregion

		#region Construction and Cleanup

		public DependenciesPage()
		{
			InitializeComponent();
			mOriginalHeight = this.Height;
			mOriginalWidth = this.Width;
			mOriginalDependenciesWidth = mDependencies.Width;
			mOriginalDependenciesHeight = mDependencies.Height;
			// Both {0} placeholders take "schema", and this text replaces the summary set in
			// InitializeComponent.
			this.Summary = String.Format("The added {0} has one or more dependencies. Select each {0} below that you also wish to document.", "schema");
		}

		private void DependenciesPage_Resize(object sender, System.EventArgs e)
		{
			// Font scaling inside InitializeComponent resizes the control before the originals are taken.
			if (mOriginalHeight == 0)
				return;
			// Only the list box stretches, so 100 more pixels of page height makes it 254 high.
			int deltaHeight = this.Height - mOriginalHeight;
			this.mDependencies.Height = mOriginalDependenciesHeight + deltaHeight;
			int deltaWidth = this.Width - mOriginalWidth;
			this.mDependencies.Width = mOriginalDependenciesWidth + deltaWidth;
		}

		/// <summary>
		/// A null list throws at the foreach after it has been stored; calling Bind again replaces
		/// the previous items.
		/// </summary>
		public void Bind(List<Source> sources)
		{
			mSources = sources;
			mDependencies.Items.Clear();
			foreach (Source source in sources)
			{
				mDependencies.Items.Add(source.Location, CheckState.Checked);
			}
		}

		#region Properties

		public List<Source> IncludedSources
		{
			get
			{
				List<Source> result = new List<Source>();
				// Index i in the checked list is index i in mSources because Bind adds items in
				// list order; before Bind there are no items, so the result is empty.
				foreach(int i in mDependencies.CheckedIndices)
				{
					result.Add(mSources[i]);
				}
				return result;
			}
		}

		#endregion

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

		#region Component Designer generated code

		private void InitializeComponent()
		{
			this.mDependenciesLabel = new System.Windows.Forms.Label();
			this.mDependencies = new System.Windows.Forms.CheckedListBox();
			this.SuspendLayout();
			// 
			// mDependenciesLabel
			// 
			this.mDependenciesLabel.AutoSize = true;
			this.mDependenciesLabel.Location = new System.Drawing.Point(3, 11);
			this.mDependenciesLabel.Name = "mDependenciesLabel";
			this.mDependenciesLabel.Size = new System.Drawing.Size(71, 13);
			this.mDependenciesLabel.TabIndex = 0;
			this.mDependenciesLabel.Text = "Dependency:";
			// 
			// mDependencies
			// 
			this.mDependencies.FormattingEnabled = true;
			this.mDependencies.Location = new System.Drawing.Point(6, 27);
			this.mDependencies.Name = "mDependencies";
			this.mDependencies.Size = new System.Drawing.Size(328, 154);
			this.mDependencies.TabIndex = 1;
			// 
			// DependenciesPage
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.mDependencies);
			this.Controls.Add(this.mDependenciesLabel);
			this.Heading = "Include Dependencies";
			this.Name = "DependenciesPage";
			this.Size = new System.Drawing.Size(350, 193);
			this.Summary = "Select the dependencies listed below to also be included in the project.";
			this.Resize += new System.EventHandler(this.DependenciesPage_Resize);
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		#endregion

		#endregion

	}
}
