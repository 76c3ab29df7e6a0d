/*
 * Settings page for the calculation mode, a client-side cache and a server-side cache. The
 * constructor builds the controls and widens the server size range. It fills the period list,
 * defaulting to one month, then syncs which controls are enabled. LoadSettings copies the current
 * settings into the controls, and SaveSettings writes the control values back. The remove button
 * works out a cutoff date from the chosen count and period and asks the client cache to drop
 * objects older than that date.
 */
using System;
using System.Windows.Forms;
using QuateTo.Controls;
using EltaNor.Common.Extenders;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EvroLix.Forms.Resources;
namespace EvroLix.Forms.Settings
{
    public partial class CalculationControl : OnVisionSettingsControl
    {
        public enum PeriodTypes
        {
            Days,
            Weeks,
            Months
        }

        public CalculationControl()
        {
            InitializeComponent();
            // The designer caps this box at 512. Raising the cap lets a larger stored cache size
            // load without being clamped to 512.
            udServerCacheSize.Maximum = int.MaxValue;
            InitializeClientCache();

            UpdateGui();
        }

        private void InitializeClientCache()
        {
            cbClientCachePeriod.Items.Add(new EnumNodeItem<PeriodTypes>(PeriodTypes.Days, Strings.PeriodDays));
            cbClientCachePeriod.Items.Add(new EnumNodeItem<PeriodTypes>(PeriodTypes.Weeks, Strings.PeriodWeeks));
            cbClientCachePeriod.Items.Add(new EnumNodeItem<PeriodTypes>(PeriodTypes.Months, Strings.PeriodMonths));

            udClientCacheCount.Value = 1;
            cbClientCachePeriod.SelectedItem = cbClientCachePeriod.FindItem<EnumNodeItem<PeriodTypes>>((x) =>
                                                                                {
                                                                                    return x.Value == PeriodTypes.Months;
                                                                                });
        }

        public override void LoadSettings()
        {
            // Any mode other than Automatic is shown as manual.
            if (Settings.CalculationMode == CalculationMode.Automatic)
                rbAutoCalculate.Checked = true;
            else
                rbCalcManually.Checked = true;

            cbClientCacheEnabled.Checked = ApplicationConnection.OlapSubSystem.ClientCache.Active;
            cbServerCacheEnabled.Checked = ApplicationConnection.ReportCatalog.UserSettings.UseCache;
            if (ApplicationConnection.ReportCatalog.UserSettings.UseCache)
            {
                // Setting NumericUpDown.Value outside Minimum..Maximum throws, so out-of-range
                // stored sizes are clamped first. For example, a stored 0 shows as 1.
                if (ApplicationConnection.ReportCatalog.UserSettings.CacheSize > udServerCacheSize.Maximum)
                    udServerCacheSize.Value = udServerCacheSize.Maximum;
                else if (ApplicationConnection.ReportCatalog.UserSettings.CacheSize < udServerCacheSize.Minimum)
                    udServerCacheSize.Value = udServerCacheSize.Minimum;
                else
                    udServerCacheSize.Value = ApplicationConnection.ReportCatalog.UserSettings.CacheSize;
            }
        }

        public override void SaveSettings()
        {
            this.Settings.CalculationMode = rbAutoCalculate.Checked ?
                                                         CalculationMode.Automatic :
                                                         CalculationMode.Manual;

            //! проставим только настройку режима
            ApplicationConnection.ReportCatalog.RealReporting.Settings.UseClientListCache = cbClientCacheEnabled.Checked;

            ApplicationConnection.ReportCatalog.UserSettings.UseCache = cbServerCacheEnabled.Checked;
            // When the server cache is disabled, the stored size is left as it was.
            if (cbServerCacheEnabled.Checked)
                ApplicationConnection.ReportCatalog.UserSettings.CacheSize = (int)udServerCacheSize.Value;

        }

        private void OnClientCacheRemoveClick(object sender, EventArgs e)
        {
            decimal count = udClientCacheCount.Value;
            // The list is drop-down only and starts with Months selected, so a selection is
            // present for this cast.
            PeriodTypes type = ((EnumNodeItem<PeriodTypes>)cbClientCachePeriod.SelectedItem).Value;
            DateTime date = DateTime.Now;
            // Example with count 3: Days gives now minus 3 days, Weeks gives now minus 21 days,
            // and Months calls AddMonths(-3).
            switch (type)
            {
                case PeriodTypes.Days:
                    date = date.AddDays((double)(count * -1));
                    break;
                case PeriodTypes.Weeks:
                    date = date.AddDays((double)(count * 7 * -1));
                    break;
                case PeriodTypes.Months:
                    date = date.AddMonths((int)(count * -1));
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // Every cached object whose date falls before the cutoff is removed, and the returned
            // count is shown to the user.
            int removed = ApplicationConnection.OlapSubSystem.ClientCache.RemoveUnusedObjects((x) => x < date);
            ApplicationConnection.Parent.Messages.Information(Strings.ClientCacheRemovedObjectsInfo, removed);
        }

        private void OnServerCacheEnabledCheckedChanged(object sender, EventArgs e)
        {
            UpdateGui();
        }

        /// <summary>
        /// The size box and its label are enabled only while the server cache box is checked. This
        /// runs on construction and on each change of that box.
        /// </summary>
        private void UpdateGui()
        {
            txServerCacheSize.Enabled = cbServerCacheEnabled.Checked;
            udServerCacheSize.Enabled = cbServerCacheEnabled.Checked;
        }
    }
}
