/*
 * Response data contract holding the reports returned for a report node. The list is serialized
 * under "MetaDataResponse.ReportTree", the same member name that the root and tree responses use.
 * Errors come from the base Exception member.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode {
    [DataContract]
    public class ReportNodeResponseDefinition : ResponseDefinitionBase {
        private List<SimpleReport> _reports;

        [DataMember(Name = "MetaDataResponse.ReportTree")]
        public List<SimpleReport> Reports {
            get { return _reports; }
            set { _reports = value; }
        }
    }
}
