namespace EvroLix.Forms.ContentPackageWizard
{
	/// <summary>
	/// Wizard page that adds nothing to its base page. The shared page data is passed by reference
	/// and, with both structure modes, goes straight to the base constructor.
	/// </summary>
	internal class ReportsPage : StructureBaseControl
	{
		private System.ComponentModel.IContainer components = null;
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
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
			this.components = new System.ComponentModel.Container();
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		}
		#endregion
		internal ReportsPage(ref WizardPagesData pageData, EltaNor.Common.IApplicationConnection sourceConnection,
			EltaNor.Controls.ReportingStructureMode modeFolder, EltaNor.Controls.ReportingStructureMode modeReport) :
			base(ref pageData, sourceConnection, modeFolder, modeReport)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();
		}
	}
}
