/*
 * Carries a repository-info response's project list as a data contract, on top of
 * ResponseDefinitionBase.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using ZalneZa.ApplicationStudio.WebServices.DataContracts.CosObjectModel;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo 
{
    [DataContract]
    public class RepositoryInfoResponseDefinition : ResponseDefinitionBase
    {
        private List<SimpleProject> projects;

        /// <summary>
        /// Serializers use this dotted name rather than the property name, so renaming the property
        /// leaves the wire format unchanged.
        /// </summary>
        [DataMember(Name = "MetaDataResponse.ProjectInfo")]
        public List<SimpleProject> Projects
        {
            // Returns the stored list itself, which is null until set.
            get
            {
                return this.projects;
            }
            set
            {
                this.projects = value;
            }
        }
    }
}
