#region Using

using System;

#endregion

namespace ZalneZa.Repository.Contracts
{
    /// <summary>
    /// Contracts for Repositories.
    /// </summary>
    public static class RepositoryContracts
    {
        /// <summary>
        /// Version of the repository change contract
        /// </summary>
        public const string RepositoryChangeContractVersion = "1.0";

        /// <summary>
        /// RepositoryChange contract name.
        /// </summary>
        public const string RepositoryChangeContract = "RepositoryChange";

        /// <summary>
        /// RepositoryRegistry contract name.
        /// </summary>
        public const string RepositoryRegistryContract = "RepositoryRegistry";

        /// <summary>
        /// RepositoryRegistryAdmin contract name.
        /// </summary>
        public const string RepositoryRegistryAdminContract = "RepositoryRegistryAdmin";

        /// <summary>
        /// RepositoryAccess contract name.
        /// </summary>
        public const string RepositoryAccessContract = "RepositoryAccess";

        /// <summary>
        /// RepositoryAdministration contract name.
        /// </summary>
        public const string RepositoryAdministrationContract = "RepositoryAdministration";
    }
}
