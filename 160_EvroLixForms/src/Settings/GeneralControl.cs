/*
 * Shows four check boxes and a code page number for the general settings, copying the values from
 * Settings into the controls in LoadSettings and back in SaveSettings. The controls hold the
 * edited values between the two calls, so SaveSettings writes whatever they show; called before
 * LoadSettings, it would store four unchecked boxes and code page 0.
 */
using System.Windows.Forms;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// The general settings of the report catalog for designers: version history, automatic saving
    /// of lists and reports, the splash screen and the code page of converted reports.
    /// </summary>
    public class GeneralControl : OnVisionSettingsControl
    {
        private readonly CheckBox cbVersionHistory = new CheckBox { Text = "Keep version history", AutoSize = true };
        private readonly CheckBox cbSaveLists = new CheckBox { Text = "Save lists automatically", AutoSize = true };
        private readonly CheckBox cbSaveReports = new CheckBox { Text = "Save reports automatically", AutoSize = true };
        private readonly CheckBox cbSplash = new CheckBox { Text = "Show splash screen", AutoSize = true };
        private readonly NumericUpDown nudCodePage = new NumericUpDown { Minimum = 0, Maximum = 65535 };

        public GeneralControl()
        {
            FlowLayoutPanel panel = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            panel.Controls.AddRange(new Control[] { cbVersionHistory, cbSaveLists, cbSaveReports, cbSplash, new Label { Text = "Conversion code page", AutoSize = true }, nudCodePage });
            Controls.Add(panel);
        }

        public override void LoadSettings()
        {
            cbVersionHistory.Checked = Settings.UseVersionHistory;
            cbSaveLists.Checked = Settings.SaveListsAutomatically;
            cbSaveReports.Checked = Settings.SaveReportsAutomatically;
            cbSplash.Checked = Settings.EnableSplashing;
            // Assigning a Value outside Minimum to Maximum throws ArgumentOutOfRangeException, so
            // the stored number is clamped first: -1 loads as 0 and 70000 as 65535, and a later
            // SaveSettings writes the clamped value back.
            nudCodePage.Value = System.Math.Max(0, System.Math.Min(65535, Settings.ConversionCodePage));
        }

        public override void SaveSettings()
        {
            Settings.UseVersionHistory = cbVersionHistory.Checked;
            Settings.SaveListsAutomatically = cbSaveLists.Checked;
            Settings.SaveReportsAutomatically = cbSaveReports.Checked;
            Settings.EnableSplashing = cbSplash.Checked;
            // The explicit cast from decimal to int drops any fractional part of Value.
            Settings.ConversionCodePage = (int)nudCodePage.Value;
        }
    }
}
