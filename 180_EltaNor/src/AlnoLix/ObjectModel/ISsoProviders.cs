using System;
using System.Collections.Generic;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Represents the interface for all SSO providers collection
    /// </summary>
    public interface ISsoProviders : IEnumerable<ISsoProvider>
    {
        /// <summary>
        /// Providers can be looked up by Guid, by name or by SsoType.
        /// </summary>
        int Count { get; }
        ISsoProvider this[Guid id] { get; }
        ISsoProvider this[string name] { get; }

        /// <summary>
        /// Lookup by type suits the built-in types. Several providers can share Custom.
        /// </summary>
        ISsoProvider this[SsoType type] { get; }
    }
}
