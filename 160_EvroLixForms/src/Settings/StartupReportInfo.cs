/*
 * Holds startup mode, start report and a modified flag for startup settings.
 */
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Forms.Settings
{
    public class StartupReportInfo
    {
        public StartupMode StartupMode { get; set; }

        public IReportBase StartReport { get; set; }

        public bool Modified { get; set; }
    }
}
