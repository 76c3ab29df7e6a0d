using EltaNor.Forms.Settings;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.Settings
{
    /// <summary>
    /// A settings page of the desktop client: reads and writes the report catalog's settings and
    /// knows the startup report.
    /// </summary>
    public class OnVisionSettingsControl : SettingsControl
    {
        public StartupReportInfo StartupReportInfo { get; set; }

        protected IReportCatalogSettings Settings
        {
            get { return ApplicationConnection.ReportCatalog.RealReporting.Settings; }
        }
    }
}
