namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// struct to hold deployment list data
    /// </summary>
    public struct DorverenDeploymentListData
    {
        public string Title;
        public string LogicalId;
        public string ERPVersion;
        public string HostName;
        public string Port;
        public bool UseHttps;
        public string SiteURL;
    }
}
