/*
 * Manages one SSO provider type: its entries stored per database interface version as
 * SsoProviderEntry objects, plus the assembly and provider information built from the current
 * entry. Load reads this type's entries through the manager's connection, keyed by version id. It
 * picks as current the entry for the connection's current database interface, falling back to the
 * entry with the highest interface version. Assembly and Provider are built lazily from the
 * current entry and cached until OnAssemblyUpdated clears them. Save inserts new entries and
 * checks out, updates and checks in existing ones. Load or Add must run before any member that
 * reads the current entry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Reflection;
using System.Diagnostics;

using ZalneZa.Common.Log;
using ZalneZa.Common.Application;
using AlnoLix.Common;
using AlnoLix.Global;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;
using AlnoLix;
using AlnoLix.Resource;
using AlnoLix.Tools.Assembly;

namespace ZalneZa.Repository.Sso
{
    internal class SsoProvider : IEnumerable<SsoProviderEntry>
    {
        #region Attributes

        private SsoProviderManager _manager;
        /// <summary>
        /// Keyed by database interface version id, so each version has at most one entry.
        /// </summary>
        private Dictionary<Guid, SsoProviderEntry> _entries;
        /// <summary>
        /// Stays null until Load, or an Add for the connection's current interface version, sets
        /// it.
        /// </summary>
        private SsoProviderEntry _current;
        private ISsoProviderInformation _provider;
        private Assembly _assembly;

        #endregion

        #region Constructors

        public SsoProvider(SsoProviderManager ssoManager, Guid type)
            : base()
        {
            _manager = ssoManager;
            ProviderType = type;
            _entries = new Dictionary<Guid, SsoProviderEntry>();
        }

        #endregion

        #region Properties

        public SsoProviderManager Manager
        {
            get
            {
                return _manager;
            }
        }

        public SsoDefinition.Provider Type
        {
            get
            {
                return SsoDefinition.GetProvider(ProviderType);
            }
        }

        public Guid ProviderType { get; private set; }

        public ISsoProviderInformation Provider
        {
            get
            {
                // Built once per cached lifetime. The old or new information class is chosen by
                // the current entry's implementation, then configured at once, so callers never
                // see an unconfigured instance.
                if (_provider == null)
                {
                    if (_current.Implementation == SsoImplementation.Old)
                    {
                        _provider = new SsoProviderInformationOld(_manager, this);
                    }
                    else
                    {
                        _provider = new SsoProviderInformation(_manager, this);
                    }
                    _provider.Service<ISsoProviderConfiguration>().Configure();
                }
                return _provider;
            }
        }

        public AssemblyName AssemblyFullName
        {
            get
            {
                return _current.AssemblyFullName;
            }
        }

        public Assembly Assembly
        {
            get
            {
                if (_assembly == null)
                {
                    LoadAssembly();
                }
                return _assembly;
            }
        }

        public String Configuration
        {
            get
            {
                return _current.Configuration;
            }
        }

        #endregion

        #region Methods

        public void Load()
        {
            // Filters stored entries by this provider type, with the type Guid upper-cased inside
            // the @@SSOType='…' expression.
            String filter = String.Format("@@{0}='{1}'", "SSOType", ProviderType.ToString().ToUpper());
            _entries.Clear();
            using (var entriesTable = _manager.Connection.SelectObjects("SsoProviderEntry", filter, String.Empty, false))
            {
                foreach (DataRow row in entriesTable.Rows)
                {
                    SsoProviderEntry entry = new SsoProviderEntry(this);
                    entry.Load(row);
                    // Two stored rows with the same version id make Dictionary.Add throw
                    // ArgumentException.
                    _entries.Add(entry.VersionId, entry);
                }
            }

            // Looks up the current interface version through IGeneralAdministration. If the
            // connection does not implement it, the cast yields null and this line throws.
            _entries.TryGetValue((_manager.Connection as IGeneralAdministration).CurrentDatabaseInterface.Id, out _current);
            if (_current == null)
            {
                // Falls back to the entry with the highest interface version. If no entries were
                // loaded, Last throws InvalidOperationException.
                _current = _entries.Values.OrderBy(entry => entry.InterfaceVersion.Version).Last();
            }
        }

        public void Save()
        {
            foreach (SsoProviderEntry entry in _entries.Values)
            {
                // An empty Id marks an entry never written to the database.
                if (entry.Id == Guid.Empty)
                {
                    // SelectBlanco supplies an empty table shaped for the object. When it returns
                    // null, the entry is skipped and keeps its empty Id.
                    using (DataTable blanco = _manager.Connection.SelectBlanco("SsoProviderEntry"))
                    {
                        if (blanco != null)
                        {
                            DataRow row = blanco.NewRow();
                            entry.Save(row);
                            blanco.Rows.Add(row);
                            String id = _manager.Connection.Insert("SsoProviderEntry", blanco);
                            _manager.Connection.Checkin("SsoProviderEntry", id, false, String.Empty);
                            // Storing the new id makes the next Save update this entry instead of
                            // inserting it again.
                            entry.Id = new Guid(id);
                        }
                    }
                }
                else
                {
                    Guid id = entry.Id;
                    String filter = id.ToString().ToUpper();
                    // The object is checked out before being read and updated. If the select does
                    // not return exactly one row, the update and check-in are skipped.
                    _manager.Connection.Checkout("SsoProviderEntry", filter, false, false);
                    using (DataTable select = _manager.Connection.SelectObject("SsoProviderEntry", filter, true))
                    {
                        if (select.Rows.Count == 1)
                        {
                            entry.Save(select.Rows[0]);
                            _manager.Connection.Update("SsoProviderEntry", filter, select);
                            _manager.Connection.Checkin("SsoProviderEntry", filter, false, String.Empty);
                        }
                    }
                }
            }
        }

        public SsoProviderEntry Add(IDatabaseInterfaceInfo version, SsoImplementation implementation, Assembly ssoAssembly)
        {
            // Returns null, changing nothing, when the version already has an entry.
            if (_entries.ContainsKey(version.Id))
            {
                return null;
            }
            var item = new SsoProviderEntry(this, SsoImplementation.New, ProviderType, version.Id);
            item.SetAssembly(implementation, ssoAssembly);
            _entries.Add(item.VersionId, item);
            // The current entry is filled only if none exists yet, and only when this version is
            // the connection's current interface.
            if (_current == null)
            {
                _entries.TryGetValue((_manager.Connection as IGeneralAdministration).CurrentDatabaseInterface.Id, out _current);
            }
            return item;
        }

        public SsoProviderEntry Add(IDatabaseInterfaceInfo version, SsoProviderEntry source)
        {
            if (_entries.ContainsKey(version.Id))
            {
                return null;
            }
            // Builds the new entry from an existing one, under the given version id.
            var item = new SsoProviderEntry(source, version.Id);
            _entries.Add(item.VersionId, item);
            if (_current == null)
            {
                _entries.TryGetValue((_manager.Connection as IGeneralAdministration).CurrentDatabaseInterface.Id, out _current);
            }
            return item;
        }

        /// <summary>
        /// Dropping both caches makes the next Assembly or Provider access reload the assembly and
        /// rebuild the information from the current entry.
        /// </summary>
        public void OnAssemblyUpdated()
        {
            _assembly = null;
            _provider = null;
        }

        public void Dispose()
        {
            if (_provider != null)
            {
                _provider.Dispose();
                _provider = null;
            }
            // After this call, enumeration and any method that reads the entries throw
            // NullReferenceException.
            _entries = null;
        }

        #endregion

        #region IEnumerable

        public IEnumerator<SsoProviderEntry> GetEnumerator()
        {
            return _entries.Values.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }

        #endregion

        #region Private

        /// <summary>
        /// First tries Assembly.Load by the entry's full name and accepts the result only on an
        /// exact name match. Otherwise it loads the stored assembly bytes up to five times,
        /// stopping at the first full-name match. The check against referenced assemblies only
        /// logs.
        /// </summary>
        private void LoadAssembly()
        {
            try
            {
                AssemblyName[] assemblies = Assembly.GetExecutingAssembly().GetReferencedAssemblies();
                AssemblyName assembly = assemblies.FirstOrDefault(a => a.FullName == _current.AssemblyFullName.FullName);
                if (assembly != null)
                {
                    ApplicationContext.Log.Info(GetType(), 100, "SSO provider assembly already in Process." + assembly.FullName);
                }

                try
                {
                    _assembly = Assembly.Load(_current.AssemblyFullName);
                    if (_assembly != null && _assembly.FullName == _current.AssemblyFullName.FullName)
                    {
                        ApplicationContext.Log.Info(GetType(), 100, "SSO provider assembly loaded from GAC : " + _assembly.FullName);
                        return;
                    }
                }
                catch { }

                // Each attempt logs a mismatched name and tries again. If all five mismatch,
                // control reaches the throw after the try.
                for (Int32 retry = 0; retry < 5; retry++)

                {
                    _assembly = Assembly.Load(_current.AssemblyStream);
                    if (_assembly.FullName == _current.AssemblyFullName.FullName)
                    {
                        ApplicationContext.Log.Info(GetType(), 100, "SSO provider assembly loaded from DB : " + _assembly.FullName);
                        return;
                    }
                        ApplicationContext.Log.Info(GetType(), 100, "Wrong SSO provider assembly loaded from DB : " + _assembly.FullName);
                }
            }
            catch (Exception inner)
            {
                // Any exception while loading from the stored bytes is wrapped, so callers see
                // only DWCoreSsoProviderNotLoaded.
                throw new DWCoreSsoProviderNotLoaded(inner);
            }
            // Reached only when no loaded copy had the expected full name.
            throw new DWCoreSsoProviderNotLoaded();
        }

        #endregion
    }
}
