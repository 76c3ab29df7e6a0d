/*
 * Holds a repository's SSO providers keyed by provider type Guid, always starting with a default
 * provider built from null information under Guid.Empty. One constructor reads providers from a
 * live connection's Root, the other from the static list for a repository name, and both add them
 * after the default. Lookups by Guid use the key, while lookups by name and SSO type scan the
 * values and return the first match.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using ZalneZa.Repository.Sso;
using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    internal class SsoProviders : ISsoProviders
    {
        private Dictionary<Guid, SsoProvider> providers;

        public SsoProviders(COSConnection connection)
        {
            // add default provider
            providers = new Dictionary<Guid, SsoProvider>();
            providers.Add(Guid.Empty, new SsoProvider(null));

            foreach (ISsoProviderInformation provider in connection.Root.SsoManagement.Providers)
            {
                // Dictionary.Add throws ArgumentException on a repeated provider type, including
                // one reporting Guid.Empty, so duplicates make construction fail.
                providers.Add(provider.ProviderType, new SsoProvider(provider));
            }
        }

        public SsoProviders(string repositoryName)
        {
            // add default provider
            providers = new Dictionary<Guid, SsoProvider>();
            providers.Add(Guid.Empty, new SsoProvider(null));

            foreach (ISsoProviderInformation provider in Root.GetCustomSsoProviders(repositoryName))
            {
                providers.Add(provider.ProviderType, new SsoProvider(provider));
            }
        }

        public int Count
        {
            get
            {
                return providers.Count;
            }
        } // Count

        public ISsoProvider this[Guid id]
        {
            get
            {
                SsoProvider provider;

                // An unknown id leaves provider null, so the indexer returns null instead of
                // throwing.
                providers.TryGetValue(id, out provider);

                return provider;
            }
        } // this[Guid]
               
        public ISsoProvider this[string name]
        {
            get
            {
                // Names compare ignoring case; when several match, the first in dictionary value
                // order wins, and no match gives null.
                return providers.Values.FirstOrDefault(p => string.Compare(p.Name, name, true) == 0);
            }
        } // this[string]

        public ISsoProvider this[SsoType type]
        {
            get
            {
                return providers.Values.FirstOrDefault(p => p.Type == type);
            }
        } // this[SsoType]
       
        #region IEnumerable<ISsoProvider> Members

        public IEnumerator<ISsoProvider> GetEnumerator()
        {
            return providers.Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return providers.Values.GetEnumerator();
        }
        #endregion
    }
}
