/*
 * Empty user control used as a base for option tabs; Bind takes an ISettings and does nothing
 * here, so derived tabs override it to load their settings.
 */
namespace Jaltetor.TechWriter
{
	using System.ComponentModel;
	using Jaltetor.TechWriter.Common;

	/// <summary>
	/// Summary description for OptionsTab.
	/// </summary>
	public class OptionsTab : System.Windows.Forms.UserControl
	{
		#region Member Variables

		private System.ComponentModel.IContainer components = null;
		#endregion

		#region Construction and Cleanup

		public OptionsTab()
		{
			InitializeComponent();
		}

		public virtual void Bind(Jaltetor.TechWriter.Common.ISettings project)
		{
			// Intentionally Left As Noop
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing );

		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
	};
}
