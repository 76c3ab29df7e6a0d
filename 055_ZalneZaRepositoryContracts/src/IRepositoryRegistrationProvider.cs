#region Using

using ZalneZa.Repository.Contracts.DataContracts;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// The repository registration provider interface.
    /// </summary>
    public interface IRepositoryRegistrationProvider
    {
        /// <summary>
        /// Gets the registration for the passed repository.
        /// </summary>
        /// <param name="repositoryId">The repository id.</param>
        /// <returns>A RepositoryRegistrationAdminInfo.</returns>
        RepositoryRegistrationAdminInfo GetRegistration(ZalneZa.Common.ObjectId repositoryId);

        /// <summary>
        /// Connects the repository.
        /// </summary>
        /// <param name="connectionDescriptor">The connection descriptor.</param>
        /// <returns>The repository connection result.</returns>
        RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor connectionDescriptor);

        /// <summary>
        /// Disconnects the repository.
        /// </summary>
        /// <param name="registrationId">The registration id.</param>
        void DisconnectRepository(ZalneZa.Common.ObjectId registrationId);
    }
}
