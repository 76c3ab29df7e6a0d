/*
 * Response data contract listing projects under the JSON member "MetaDataResponse.ProjectInfo".
 * The base class supplies the Exception member that reports a failure.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo {
    [DataContract]
    public class ProjectInfoResponseDefinition : ResponseDefinitionBase {
        private List<SimpleProject> _projects;

        [DataMember(Name = "MetaDataResponse.ProjectInfo")]
        public List<SimpleProject> Projects {
            get { return _projects; }
            set { _projects = value; }
        }
    }
}
