/*
 * Defines a base type for repository timing settings. Derived classes supply four per-instance
 * TimeSpan values, and static min/max pairs for the same four settings are shared by all of them
 * and filled by the static constructor before first use.
 */
using System;


namespace ZalneZa.Repository.Common.Metadata.Administration
{
    public abstract class RepositorySettings
    {
        /// <summary>
        /// The setters are internal, so only code in this assembly can move a bound after startup,
        /// and any change is seen by every user of the type.
        /// </summary>
        public static TimeSpan MinInactiveRepositoryTimeout { get; internal set; }
        public static TimeSpan MinInactiveRepositoryActivationTimeout { get; internal set; }
        public static TimeSpan MinTransactionTimeout { get; internal set; }
        public static TimeSpan MinObjectInCacheLifetime { get; internal set; }
        public static TimeSpan MaxInactiveRepositoryTimeout { get; internal set; }
        public static TimeSpan MaxInactiveRepositoryActivationTimeout { get; internal set; }
        public static TimeSpan MaxTransactionTimeout { get; internal set; }
        public static TimeSpan MaxObjectInCacheLifetime { get; internal set; }

        public abstract TimeSpan InactiveRepositoryTimeout { get; set; }

        public abstract TimeSpan InactiveRepositoryActivationTimeout { get; set; }

        public abstract TimeSpan TransactionTimeout { get; set; }

        public abstract TimeSpan ObjectInCacheLifetime { get; set; }

        /// <summary>
        /// Each minimum is below its maximum: transaction timeout runs from 10 seconds to 20
        /// minutes, cache lifetime from 5 seconds to 10 minutes, and both inactivity timeouts from
        /// 1 minute to 12 hours.
        /// </summary>
        static RepositorySettings()
        {
            MinInactiveRepositoryActivationTimeout = TimeSpan.FromMinutes(1);
            MinInactiveRepositoryTimeout = TimeSpan.FromMinutes(1);
            MinTransactionTimeout = TimeSpan.FromSeconds(10);
            MinObjectInCacheLifetime = TimeSpan.FromSeconds(5);

            MaxInactiveRepositoryActivationTimeout = TimeSpan.FromHours(12);
            MaxInactiveRepositoryTimeout = TimeSpan.FromHours(12);
            MaxTransactionTimeout = TimeSpan.FromMinutes(20);
            MaxObjectInCacheLifetime = TimeSpan.FromMinutes(10);
        }
    }
}
