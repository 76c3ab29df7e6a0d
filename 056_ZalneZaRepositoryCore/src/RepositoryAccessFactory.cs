using ZalneZa.Common;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata.Administration;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Defines an access factory for repositories.<br />
    /// This might create the actual repository access.
    /// </summary>
    public sealed class RepositoryAccessFactory : EasyDispose, IRepositoryAccessFactory
    {
        private readonly IRepositoryRegistrationProvider _registrationProvider;
        private readonly IReplicationProvider _replicationProvider;

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryAccessFactory" /> class.
        /// </summary>
        /// <param name="registrationProvider">The registration provider.</param>
        /// <param name="replicationProvider">The replication provider.</param>
        /// <exception cref="ArgumentNullException">registrationProvider</exception>
        public RepositoryAccessFactory(IRepositoryRegistrationProvider registrationProvider, IReplicationProvider replicationProvider)
        {
            // Only the registration provider is required; the replication provider may be null and
            // is passed on unchanged.
            ArgumentValidator.IsNotNull("registrationProvider", registrationProvider);

            _registrationProvider = registrationProvider;
            _replicationProvider = replicationProvider;
        }

        /// <summary>
        /// Connects to a repository.
        /// </summary>
        /// <param name="descriptor">The connection descriptor.</param>
        /// <returns>The repository connection result holding the access and connection status.</returns>
        public RepositoryConnectionResult ConnectRepository(RepositoryConnectionDescriptor descriptor)
        {
            // The access is returned inside the result even when authentication fails, and the
            // caller owns its disposal.
            var repository = new RepositoryAccess(_registrationProvider, _replicationProvider);

            // descriptor is not checked here; validation is left to RepositoryAccess.Connect.
            UserAuthentication status = repository.Connect(descriptor);

            return new RepositoryConnectionResult(repository, status);
        }
    }
}
