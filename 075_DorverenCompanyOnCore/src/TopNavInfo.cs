using System.Collections.Generic;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// The navigation built for a page: its entries, the applications behind them and the current site.
    /// </summary>
    public class TopNavInfo
    {
        public TopNavInfo()
        {
            NavInfos = new List<NavNodeInfo>();
            AppInfos = new List<ApplicationInfo>();
        }

        public List<NavNodeInfo> NavInfos { get; set; }

        public List<ApplicationInfo> AppInfos { get; set; }

        public string CurrentSiteName { get; set; }

        public bool IsCurrentSharepointApp { get; set; }
    }
}
