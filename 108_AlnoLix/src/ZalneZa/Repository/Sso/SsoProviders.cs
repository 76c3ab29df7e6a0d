/*
 * Lazily reads the stored "SsoProviderEntry" objects through the manager's connection and groups
 * them by their SSOType guid into one SsoProvider per type. It then exposes them by position, by
 * type guid or by provider kind. Every accessor calls Load first, so the cache is built on first
 * use and rebuilt after Refresh clears it. Add and Delete change the cache, and Delete also
 * removes each stored entry from the connection.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.Tools;
using Torvodex.DWClient.Configuration;
using System.Linq;

namespace ZalneZa.Repository.Sso
{
    internal class SsoProviders : ISsoProviderInformations
    {
        private SsoProviderManager _manager = null;
        /// <summary>
        /// Cache keyed by provider type guid; null means it has not been loaded yet.
        /// </summary>
        private Dictionary<Guid, SsoProvider> _providers = null;

        public SsoProviders(SsoProviderManager ssoManager)
        {
            _manager = ssoManager;
        }

        #region ISsoProviderInformations Members

        public int Count
        {
            get
            {
                Load();
                return _providers.Count;
            }
        }

        /// <summary>
        /// An index outside 0..Count-1 makes ElementAt throw ArgumentOutOfRangeException rather
        /// than return null.
        /// </summary>
        public ISsoProviderInformation this[int index]
        {
            get
            {
                Load();
                var item = _providers.Values.ElementAt(index);

                if (item == null)
                    return null;

                return item.Provider;
            }
        }

        /// <summary>
        /// The key is the type guid used by Load and Add, not an entry id; an unknown guid yields
        /// null.
        /// </summary>
        public ISsoProviderInformation this[Guid id]
        {
            get
            {
                Load();
                SsoProvider item = null;

                _providers.TryGetValue(id, out item);

                if (item == null)
                    return null;

                return item.Provider;
            }
        }

        public ISsoProviderInformation this[SsoDefinition.Provider type]
        {
            get
            {
                Load();
                // Maps each cached type guid to a provider kind and returns the first match, or
                // null if none matches.
                var item = _providers.Values.FirstOrDefault(p => SsoDefinition.GetProvider(p.ProviderType) == type);

                if (item == null)
                    return null;

                return item.Provider;
            }
        }

        /// <summary>
        /// The next accessor reloads everything from the connection.
        /// </summary>
        public void Refresh()
        {
            _providers = null;
        }

        public IEnumerator<ISsoProviderInformation> GetEnumerator()
        {
            Load();
            return _providers.Values.Select(p => p.Provider).GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            Load();
            return GetEnumerator();
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Only providers already loaded are disposed; the cache field itself stays set.
        /// </summary>
        public void Dispose()
        {
            if (_providers != null)
            {
                foreach (SsoProvider item in _providers.Values)
                {
                    item.Dispose();
                }
            }
        }

        #endregion

        /// <summary>
        /// Dictionary.Add throws ArgumentException if this type is already cached, for example
        /// after it was loaded from storage.
        /// </summary>
        public SsoProvider Add(Guid type)
        {
            Load();
            var result = new SsoProvider(_manager, type);
            _providers.Add(type, result);
            return result;
        }

        public void Delete(SsoProvider provider)
        {
            Load();

            foreach (SsoProviderEntry entry in provider)
            {
                // Entries with an empty id are skipped, so only entries with an id are deleted
                // from the connection.
                if (entry.Id == Guid.Empty)
                    continue;

                // The connection is given the upper-case string form of the guid.
                var id = entry.Id.ToString().ToUpper();
                // For each entry, checkout, delete and checkin run in this order.
                _manager.Connection.Checkout("SsoProviderEntry", id, false, false);
                _manager.Connection.Delete("SsoProviderEntry", id, false);
                _manager.Connection.Checkin("SsoProviderEntry", id, false, String.Empty);
            }

            // Removal is by type key; if the provider is not cached, nothing happens.
            _providers.Remove(provider.ProviderType);
        }


        private void Load()
        {
            if (_providers == null)
            {
                _providers = new Dictionary<Guid, SsoProvider>();
                using (var objects = _manager.Connection.SelectObjects("SsoProviderEntry", String.Empty, String.Empty, false))
                {
                    foreach (DataRow row in objects.Rows)
                    {
                        // Several rows can share one SSOType. Only the first creates and loads a
                        // provider, so later rows of that type are skipped.
                        var type = DWConvertion.ToGuid(row["SSOType"]);

                        if (!_providers.ContainsKey(type))
                        {
                            var sso = new SsoProvider(_manager, type);
                            sso.Load();
                            _providers.Add(type, sso);
                        }
                    }
                }
            }
        }
    }
}
