/*
 * An enumerable, disposable set of provider informations that can be indexed by position, by Guid
 * or by provider type.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.Repository.Sso {

    public interface ISsoProviderInformations : IEnumerable<ISsoProviderInformation>, IDisposable {

        int Count { get; }
        ISsoProviderInformation this[int index] { get; }
        ISsoProviderInformation this[Guid id] { get; }
        ISsoProviderInformation this[SsoDefinition.Provider type] { get; }

        void Refresh();
    }
}
