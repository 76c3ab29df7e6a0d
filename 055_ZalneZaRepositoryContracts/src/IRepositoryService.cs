#region Using

using System.Collections.Generic;
using System.ServiceModel;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Service.Common;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// IRepositoryService service contract (basic service methods).
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Allowed)]
    public interface IRepositoryService : IApplicationContract, IApplicationStateFullContract
    {
        /// <summary>
        /// Gets the the repository descriptor for the current opened repository.
        /// </summary>
        /// <returns>The repository descriptor.</returns>
        [OperationContract]
        RepositoryDescriptor GetRepositoryDescriptor();

        /// <summary>
        /// Get all registered repositories on the current server.
        /// </summary>
        /// <returns>List of RepositoryRegistrationAdminInfo.</returns>
        [OperationContract]
        List<RepositoryRegistrationAdminInfo> GetRepositories();
    }
}
