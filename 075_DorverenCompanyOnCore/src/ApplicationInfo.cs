using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// An application deployment as the navigation and drill-back code use it: its logical id and
    /// the methods of its Applications list row.
    /// </summary>
    public class ApplicationInfo
    {
        public string LogicalId { get; set; }

        public DrillbackMethod DrillbackMethod { get; set; }

        public FavoritesMethod FavoritesMethod { get; set; }

        public NavigationMethod NavigationMethod { get; set; }

        public AppInitMessage AppInitMessage { get; set; }

        public string TargetUrl { get; set; }

        public string AppContext { get; set; }

        public bool IsSharepointApp { get; set; }
    }
}
