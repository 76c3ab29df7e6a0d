/*
 * Shows three check boxes in a group box and ties them to the user settings' three OLAP pane
 * flags: LoadSettings copies each flag into its box, and SaveSettings writes each box back to its
 * flag.
 */
using System.Windows.Forms;

namespace EltaNor.Forms.Settings
{
	public partial class DatabasePaneControl : ReportingSettingsControl
	{
		public DatabasePaneControl()
		{
			InitializeComponent();
		}

		public override void LoadSettings()
		{
			this.chbShowSets.Checked = Settings.ShowSetsInOlapPane;
			this.chbShowCalculation.Checked = Settings.ShowCalculationsInOlapPane;
			this.chbShowLevels.Checked = Settings.ShowLevelsInOlapPane;
		}

		public override void SaveSettings()
		{
			this.Settings.ShowSetsInOlapPane = this.chbShowSets.Checked;
			this.Settings.ShowCalculationsInOlapPane = this.chbShowCalculation.Checked;
			this.Settings.ShowLevelsInOlapPane = this.chbShowLevels.Checked;
		}
	}
}
