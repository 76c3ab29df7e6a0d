/*
 * Response data contract for a report tree. Reports map to "MetaDataResponse.ReportTree", the same
 * name as the node and root responses, and the base class adds the Exception member.
 */
using System.Collections.Generic;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.ReportNode {
    [DataContract]
    public class ReportTreeResponseDefinition : ResponseDefinitionBase {
        private List<SimpleReport> _reports;

        [DataMember(Name = "MetaDataResponse.ReportTree")]
        public List<SimpleReport> Reports {
            get { return _reports; }
            set { _reports = value; }
        }
    }
}
