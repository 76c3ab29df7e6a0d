/*
 * Caches the SSO providers of a repository in a dictionary keyed by SSO type Guid, filled lazily
 * from SsoProviderEntry rows the first time any member needs it. The lookups by position, by type
 * Guid and by provider kind, and enumeration, each call Load first and return the provider's
 * Provider object. Add changes only the cache, while Delete also removes the stored entries.
 * Refresh drops the cache so the next access reloads from the connection, and Dispose disposes the
 * providers currently cached.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace ZalneZa.Repository.Sso
{
    internal class SsoProviders : ISsoProviderInformations
    {
        #region Members

        private SsoProviderManager _manager;
        /// <summary>
        /// Null means not loaded yet; Load creates the dictionary and Refresh resets it to null.
        /// </summary>
        private Dictionary<Guid, SsoProvider> _providers;
        
        #endregion //Members

        #region Constructors

        public SsoProviders(SsoProviderManager ssoManager)
        {
            _manager = ssoManager;
        }//public SsoProviders(...)
        #endregion //Constructors

        #region ISsoProviderInformations Members

        public int Count
        {
            get
            {
                Load();
                return _providers.Count;
            }//get
        }

        public ISsoProviderInformation this[int index]
        {
            get
            {
                Load();
                // Position follows the dictionary's enumeration order, not any stored order; an
                // index outside 0 to Count-1 makes ElementAt throw ArgumentOutOfRangeException.
                SsoProvider provider = _providers.Values.ElementAt(index);
                if (provider == null) return null;
                return provider.Provider;
            }//get
        }//public ISsoProviderInformation this[int index]

        public ISsoProviderInformation this[Guid id]
        {
            get
            {
                Load();
                SsoProvider provider;
                // A missing Guid leaves provider null, so the indexer returns null rather than
                // throwing.
                _providers.TryGetValue(id, out provider);
                if (provider == null) return null;
                return provider.Provider;
            }//get
        }//public ISsoProviderInformation this[Guid id]

        public ISsoProviderInformation this[SsoDefinition.Provider type]
        {
            get
            {
                Load();
                // Maps each cached provider's type Guid to a provider kind and returns the first
                // match, or null when no provider maps to the requested kind.
                SsoProvider provider = _providers.Values.FirstOrDefault(p => SsoDefinition.GetProvider(p.ProviderType) == type);
                if (provider == null) return null;
                return provider.Provider;
            }//get
        }//public ISsoProviderInformation this[SsoDefinition.Provider type]

        public void Refresh()
        {
            // Cached providers are not disposed here; the next Load builds new instances in their
            // place.
            _providers = null;
        }//public void Refresh()

        #endregion //ISsoProviderInformations Members

        #region IEnumerable<> Members

        public IEnumerator<ISsoProviderInformation> GetEnumerator()
        {
            Load();
            return _providers.Values.Select(p => p.Provider).GetEnumerator();
        }//public IEnumerator<ISsoProviderInformation> GetEnumerator()

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            Load();
            // The generic method calls Load again; that second call finds the cache filled and
            // does nothing.
            return GetEnumerator();
        }//System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()

        #endregion //IEnumerable<> Members

        #region IDisposable Members

        public void Dispose()
        {
            // Does nothing when nothing has been loaded; the dictionary itself is kept after its
            // providers are disposed.
            if (_providers != null)
            {
                foreach (SsoProvider provider in _providers.Values)
                {
                    provider.Dispose();
                }//foreach(...)
            }//if(...)
        }//public void Dispose()

        #endregion //IDisposable Members

        #region Internal Methods

        /// <summary>
        /// Add a new sso provider
        /// </summary>
        /// <param name="type">Sso type</param>
        /// <returns>Definition object</returns>
        public SsoProvider Add(Guid type)
        {
            Load();
            SsoProvider newProvider = new SsoProvider(_manager, type);
            // Dictionary.Add throws ArgumentException when a provider for this type is already
            // cached, whether it was loaded from the store or added earlier.
            _providers.Add(type, newProvider);
            return newProvider;
        }//public SsoProvider Add(Guid type)

        /// <summary>
        /// Deletes the specified provider
        /// </summary>
        /// <param name="provider"></param>
        public void Delete(SsoProvider provider)
        {
            Load();
            foreach (SsoProviderEntry entry in provider)
            {
                // Entries with an empty Id are skipped. Every other entry goes through checkout,
                // delete and checkin, in that order, with its Id in upper case.
                if (entry.Id != Guid.Empty)
                {
                    //Delete entry
                    string sId = entry.Id.ToString().ToUpper();
                    this._manager.Connection.Checkout("SsoProviderEntry", sId, false, false);
                    this._manager.Connection.Delete("SsoProviderEntry", sId, false);
                    this._manager.Connection.Checkin("SsoProviderEntry", sId, false, string.Empty);
                }
            }//foreach(...)

            // The cache entry is removed by ProviderType, so it is found only when that value
            // equals the Guid key used in Add or Load.
            _providers.Remove(provider.ProviderType);
        }//public void Delete(SsoProvider provider)

        #endregion //Internal Methods

        #region Private Methods

        private void Load()
        {
            if (_providers == null)
            {
                _providers = new Dictionary<Guid, SsoProvider>();
                // Selects the SsoProviderEntry objects with empty string arguments; several rows
                // may share one SSOType.
                using (DataTable dtblProviders = _manager.Connection.SelectObjects("SsoProviderEntry", string.Empty, string.Empty, false))
                {
                    foreach (DataRow row in dtblProviders.Rows)
                    {
                        Guid type = AlnoLix.Tools.DWConvertion.ToGuid(row["SSOType"]);
                        // Rows with a type already seen are skipped, so each type gets one
                        // SsoProvider, and that provider's own Load runs once here.
                        if (!_providers.ContainsKey(type))
                        {
                            SsoProvider provider = new SsoProvider(_manager, type);
                            provider.Load();
                            _providers.Add(type, provider);
                        }//if(...)
                    }//foreach(...)
                }//using(...)
            }//if (_providers == null)
        }//private void Load()

        #endregion //Private Methods
    }//internal class SsoProviders : ISsoProviderInformations
}
