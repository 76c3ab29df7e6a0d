/*
 * Response data contract listing report catalogs under the JSON member
 * "MetaDataResponse.ReportCatalogInfo". Failure details come from the Exception member inherited
 * from the base class.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo {
    [DataContract]
    public class ReportCatalogInfoResponseDefinition : ResponseDefinitionBase {
        private List<SimpleReportCatalog> _catalogs;

        [DataMember(Name = "MetaDataResponse.ReportCatalogInfo")]
        public List<SimpleReportCatalog> Catalogs {
            get { return _catalogs; }
            set { _catalogs = value; }
        }
    }
}
