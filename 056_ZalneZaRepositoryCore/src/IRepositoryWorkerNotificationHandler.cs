using ZalneZa.Common;
using ZalneZa.Repository.Contracts.DataContracts;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// Defines methods which are called from a repository worker in order to inform the responsible repository about a pending action.
    /// </summary>
    public interface IRepositoryWorkerNotificationHandler
    {
        /// <summary>
        /// Initiates an invalidation of the specified SSO provider.
        /// </summary>
        /// <param name="providerId">The SSO provider to invalidate.</param>
        /// <param name="changeType">Type of the change.</param>
        void SsoProviderChanged(ObjectId providerId, SsoProviderChangeType changeType);

        /// <summary>
        /// Notifies the repository that the SSO objects need to be invalidated.
        /// </summary>
        void InvalidateSsoProviders();
    }
}
