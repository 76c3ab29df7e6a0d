using System.Runtime.Serialization;

namespace SolviTix.Reporting.Scheduler
{
    /// <summary>A reporting catalog: the repository registration, the project and the catalog, by name.</summary>
    [DataContract]
    public class CatalogInfo
    {
        [DataMember]
        public string Repository { get; set; }

        [DataMember]
        public string Project { get; set; }

        [DataMember]
        public string Catalog { get; set; }
    }
}
