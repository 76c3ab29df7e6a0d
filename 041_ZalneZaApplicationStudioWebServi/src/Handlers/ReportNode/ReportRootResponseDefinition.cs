/*
 * Response data contract for the report root. Its report list serializes as
 * "MetaDataResponse.ReportTree", matching the node and tree responses, and errors arrive through
 * the inherited Exception member.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode {
    [DataContract]
    public class ReportRootResponseDefinition : ResponseDefinitionBase {
        private List<SimpleReport> _reports;

        [DataMember(Name = "MetaDataResponse.ReportTree")]
        public List<SimpleReport> Reports {
            get { return _reports; }
            set { _reports = value; }
        }
    }
}
