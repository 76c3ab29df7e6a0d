namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// One entry of the workspace navigation, serialized for the client script.
    /// </summary>
    public class NavNodeInfo
    {
        public int Id { get; set; }

        public string Title { get; set; }

        public string SiteName { get; set; }

        public string TargetUrl { get; set; }

        public string IconUrl { get; set; }

        public string LogicalId { get; set; }
    }
}
