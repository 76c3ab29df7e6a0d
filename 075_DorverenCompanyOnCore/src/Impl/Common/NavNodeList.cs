namespace Dorveren.CompanyOn.Core.Impl.Common
{
    using System.Collections.Generic;
    using System.Web;
    using System.Xml.Serialization;

    /// <summary>
    /// This class holds all the navigation nodes
    /// </summary>
    public class NavNodeList
    {
        /// <summary>
        /// Gets or sets all the navigation nodes
        /// </summary>
        public List<NavNodeInfo> NavNodes { get; set; }
    }
}
