#region Using

using System;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// IRepositoryServiceFactory
    /// </summary>
    public interface IRepositoryServiceFactory : IRepositoryAccessFactory, IDisposable
    {
        /// <summary>
        /// Gets the (basic) repository service.
        /// </summary>
        /// <returns>The (basic) repository service.</returns>
        IRepositoryService GetRepositoryService();

        /// <summary>
        /// Gets the repository service administration.
        /// </summary>
        /// <returns>The administration repository service.</returns>
        IRepositoryServiceAdmin GetRepositoryServiceAdministration();
    }
}
