using System.Windows.Forms;
using EltaNor.Forms.Settings;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// The settings of the full report view: the common view flags, sheet protection and whether
    /// calculation errors are shown.
    /// </summary>
    public class ReportViewControl : ViewCommonControl
    {
        private readonly CheckBox cbProtectSheet = new CheckBox { Text = "Protect sheet", AutoSize = true, Dock = DockStyle.Bottom };
        private readonly CheckBox cbCalculationErrors = new CheckBox { Text = "Show calculation errors", AutoSize = true, Dock = DockStyle.Bottom };

        public ReportViewControl()
        {
            Controls.Add(cbProtectSheet);
            Controls.Add(cbCalculationErrors);
        }

        public override void LoadSettings()
        {
            LoadView(Settings.ReportView);
            cbProtectSheet.Checked = Settings.ReportView.ProtectSheet;
            cbCalculationErrors.Checked = Settings.ReportView.ShowCalculationErrors;
        }

        public override void SaveSettings()
        {
            SaveView(Settings.ReportView);
            Settings.ReportView.ProtectSheet = cbProtectSheet.Checked;
            Settings.ReportView.ShowCalculationErrors = cbCalculationErrors.Checked;
        }
    }

    /// <summary>
    /// The settings of the quick view: the common view flags, the element size limit and whether
    /// data filters are ignored.
    /// </summary>
    public class QuickViewControl : ViewCommonControl
    {
        private readonly CheckBox cbRestrictSize = new CheckBox { Text = "Restrict element size", AutoSize = true, Dock = DockStyle.Bottom };
        private readonly NumericUpDown nudSize = new NumericUpDown { Minimum = 1, Maximum = 1000000, Dock = DockStyle.Bottom };
        private readonly CheckBox cbIgnoreFilters = new CheckBox { Text = "Ignore data filters", AutoSize = true, Dock = DockStyle.Bottom };

        public QuickViewControl()
        {
            Controls.Add(cbRestrictSize);
            Controls.Add(nudSize);
            Controls.Add(cbIgnoreFilters);
            cbRestrictSize.CheckedChanged += (s, e) => nudSize.Enabled = cbRestrictSize.Checked;
        }

        public override void LoadSettings()
        {
            LoadView(Settings.QuickView);
            cbRestrictSize.Checked = Settings.QuickView.RestrictElementSize;
            nudSize.Value = System.Math.Max(nudSize.Minimum, System.Math.Min(nudSize.Maximum, Settings.QuickView.RestrictedElementSize));
            nudSize.Enabled = cbRestrictSize.Checked;
            cbIgnoreFilters.Checked = Settings.QuickView.IgnoreDataFilers;
        }

        public override void SaveSettings()
        {
            SaveView(Settings.QuickView);
            Settings.QuickView.RestrictElementSize = cbRestrictSize.Checked;
            Settings.QuickView.RestrictedElementSize = (int)nudSize.Value;
            Settings.QuickView.IgnoreDataFilers = cbIgnoreFilters.Checked;
        }
    }

    /// <summary>
    /// The page of a settings group node (Views), which holds no settings of its own.
    /// </summary>
    public class EmptyControl : SettingsControl
    {
    }
}
