using System;
using ZalneZa.Common.Descriptors;

namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Descriptors of server settings, each giving a setting key with its lower and upper bound.
    /// </summary>
    public class RepositorySettingDescriptors
    {
        /// <summary>
        /// Gets the descriptor of setting value that determinates how long is accepted
        /// that inactive opened repository stays enqueued. When this timeout is suppassed,
        /// repository is removed from queue an <i>unloaded</i> - it means database definition
        /// and metadata are unloaded from memory and needs to be loaded again during next request
        /// for the same repository.
        /// </summary>
        public static readonly TimeSettingDescriptor InactiveRepositoryTimeout =
            new TimeSettingDescriptor("REP_MDUNLOAD_TIMEOUT", TimeSpan.FromMinutes(1), TimeSpan.FromHours(12));

        /// <summary>
        /// Gets the descriptor of setting value that determinates how long is accepted
        /// that unused database context stays enqueued. When this timeout is suppassed,
        /// context is removed from queue en <i>unloaded</i> - it means database access
        /// along another inaccessable resources.
        /// </summary>
        public static readonly TimeSettingDescriptor InactiveRepositoryActivationTimeout =
            new TimeSettingDescriptor("REP_DBUNLOAD_TIMEOUT", TimeSpan.FromMinutes(1), TimeSpan.FromHours(12));

        /// <summary>
        /// Gets the descriptor of setting value that determinates how long is accepted
        /// that transaction waiting for this request. When this timeout is suppassed,
        /// transaction is aborted and operation made inside will be rolled back.
        /// </summary>
        public static readonly TimeSettingDescriptor TransactionTimeout =
            new TimeSettingDescriptor("REP_TRANSACTION_TIMEOUT", TimeSpan.FromSeconds(10), TimeSpan.FromMinutes(20));

        /// <summary>
        /// Gets the descriptor of setting value that determinates how many database
        /// recovery attempts can be made before client completely fails.
        /// </summary>
        public static readonly IntSettingDescriptor DatabaseRecoveryAttempts =
            new IntSettingDescriptor("REP_DBRECOVERY_ATTEMPTS", 0, 100);

        /// <summary>
        /// Gets descriptor of setting value that determinates how many seconds can pass
        /// between attempts to recover from database connection lost.
        /// </summary>
        public static readonly TimeSettingDescriptor DatabaseRecoveryInterval =
            new TimeSettingDescriptor("REP_DBRECOVERY_RETRYINTERVAL", 1, 600);

        /// <summary>
        /// Gets descriptor of setting value that determines how long - in seconds - server
        /// caches user ticket along with all relevant information to speed up next logons
        /// made within this timeout after last one. Setting to zero completely prohibits
        /// caching - then all tickets are new with full rights set so do not forget to propagate
        /// ticket to overall architecture with proper destruction timeout.
        /// </summary>
        public static readonly TimeSettingDescriptor RepositoryTicketCacheTimeout =
            new TimeSettingDescriptor("REP_TICKETCACHE_LIFETIME", TimeSpan.Zero, TimeSpan.FromHours(1));
    }
}
