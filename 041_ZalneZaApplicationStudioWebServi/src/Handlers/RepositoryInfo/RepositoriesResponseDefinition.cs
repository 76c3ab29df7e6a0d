/*
 * Data contract for a response carrying a list of repository names, serialized under the member
 * name MetaDataResponse.RepositoryInfo.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ZalneZa.ApplicationStudio.WebServices.DataContracts.Handlers.RepositoryInfo
{
    [DataContract]
    public class RepositoriesResponseDefinition : ResponseDefinitionBase
    {
        #region ModuleDependencies

        [DataMember(Name = "MetaDataResponse.RepositoryInfo")]
        public List<string> Repositories { get; set; }

        #endregion

    }
}
