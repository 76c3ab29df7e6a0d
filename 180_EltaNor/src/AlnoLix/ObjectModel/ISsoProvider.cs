using System;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Represents the interface for a single SSO provider
    /// </summary>
    public interface ISsoProvider
    {
        /// <summary>
        /// This is the key used by the ISsoProviders Guid indexer.
        /// </summary>
        Guid ID { get; }
        string Name { get; }
        string Description { get; }

        /// <summary>
        /// Custom covers every non-built-in provider.
        /// </summary>
        SsoType Type { get; }

        /// <summary>
        /// This is the same lookup pattern as IRepositoryObjectServiceProvider.Service, declared
        /// separately.
        /// </summary>
        T Service<T>() where T : class;
    }
}
