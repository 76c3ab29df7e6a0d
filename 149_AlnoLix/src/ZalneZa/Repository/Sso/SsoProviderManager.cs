/*
 * Registers, updates, reconciles and unregisters SSO provider assemblies against the database
 * interfaces reported by the connection. Both RegisterSsoProvider overloads build a path map per
 * provider version and pass it to GetProviderAssemblies, which loads and checks one assembly per
 * database interface. They then add and save a new provider, deleting it again if any step fails.
 * The provider collection is loaded lazily through ProvidersInternal and cached in _providers.
 * ProviderVersions.Singleton is process-wide state whose RootPath is set by registration and
 * update before built-in paths are resolved.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

using AlnoLix.Global;
using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace ZalneZa.Repository.Sso
{
    #region ISso
    /// <summary>
    /// Manages the registered sso providers.
    /// </summary>
    internal sealed class SsoProviderManager : ISsoProviderManager, IDisposable
    {
        #region data members

        /// <summary>
        /// Cached provider collection; it is null until ProvidersInternal first loads it. The
        /// rollback code reads this field directly, which works because ProvidersInternal has
        /// already filled it by the time a provider exists.
        /// </summary>
        private SsoProviders _providers;

        #endregion

        #region constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderManager"/> class.
        /// </summary>
        /// <param name="connection">The connection.</param>
        public SsoProviderManager(IDWCoreDataObject connection)
        {
            // Kept until Dispose. GetProviderAssemblies and EnsureSsoProviderDbConsistency cast it
            // to IDWCoreAdministration to list the database interfaces.
            Connection = connection;
        }
        #endregion
        
        #region ISsoProviderManager Members
        public ISsoProviderInformations Providers
        {
            get
            {
                return ProvidersInternal;
            }
        }
        public IEnumerable<ISsoProviderVersion> Versions
        {
            get
            {
                return ProviderVersions.Singleton;
            }
        }
        public ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths)
        {
            // An empty map is rejected with the same ArgumentNullException as a null one.
            if (paths == null || paths.Count == 0)
            {
                throw new ArgumentNullException("paths");
            }
            Guid type;
            // All assemblies are loaded and checked before anything is written; the provider type
            // GUID comes from the assembly for the current version.
            Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> assemblies = GetProviderAssemblies(paths, out type);
            
            // Duplicate check by provider type: a type that is already registered throws instead
            // of being added a second time.
            ISsoProviderInformation settings = ProvidersInternal[type];
            if (settings != null)
            {
                throw new DWCoreSsoProviderAlreadyRegistered(settings.Name);
            }
            SsoProvider provider = null;
            ISsoProviderInformation result;
            try
            {
                // From here on, any failure triggers a rollback: the partly added provider is
                // deleted and the original exception is wrapped in DWCoreSsoProviderNotRegistered.
                provider = ProvidersInternal.Add(type);
                foreach (KeyValuePair<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> item in assemblies)
                {
                    // One entry per database interface, carrying its assembly and whether that
                    // assembly implements the new or the old contract.
                    provider.Add(item.Key, item.Value.Item2, item.Value.Item1);
                }
                provider.Save();
                result = provider.Provider;
            }
            catch (Exception ex)
            {
                // Errors from the rollback delete are swallowed, so the caller sees the
                // registration failure rather than the cleanup failure.
                try
                {
                    if (provider != null)
                    {
                        _providers.Delete(provider);
                    }
                }
                catch
                {
                }
                throw new DWCoreSsoProviderNotRegistered(ex);
            }
            return result;
        }
        public ISsoProviderInformation RegisterSsoProvider(string path, string driverName)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            if (!Directory.Exists(path))
            {
                throw new DWCoreSsoProviderFileMissingException(string.Format("Directory doesn't exist:'{0}'", path));
            }
            if (string.IsNullOrEmpty(driverName))
            {
                throw new ArgumentNullException("driverName");
            }
            // check that the folder holds an assembly for the driver
            if (!SsoDefinition.GetDriverTypes(path).Any(driver => string.Equals(driver, driverName, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new DWCoreSsoProviderFileMissingException(string.Format("Assembly for driver '{0}' not found in folder '{1}'", driverName, path));
            }
            // Sets the shared root path before the built-in paths are resolved; the setting is
            // process-wide and remains even if registration later fails.
            ProviderVersions.Singleton.RootPath = path;
            Guid type;
            // Only provider versions for which this driver has a non-empty assembly path end up in
            // the map.
            Dictionary<ISsoProviderVersion, string> paths = GetBuiltInProviderPaths(driverName);
            Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> assemblies = GetProviderAssemblies(paths, out type);
            
            // Same duplicate check, add, save and rollback sequence as the overload that takes a
            // path map.
            ISsoProviderInformation settings = ProvidersInternal[type];
            if (settings != null)
            {
                throw new DWCoreSsoProviderAlreadyRegistered(settings.Name);
            }
            SsoProvider provider = null;
            ISsoProviderInformation result;
            try
            {
                provider = ProvidersInternal.Add(type);
                foreach (KeyValuePair<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> item in assemblies)
                {
                    provider.Add(item.Key, item.Value.Item2, item.Value.Item1);
                }
                provider.Save();
                result = provider.Provider;
            }
            catch (Exception ex)
            {
                try
                {
                    if (provider != null)
                    {
                        _providers.Delete(provider);
                    }
                }
                catch
                {
                }
                throw new DWCoreSsoProviderNotRegistered(ex);
            }
            return result;
        }

        public void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            try
            {
                SsoProvider ssoProvider = provider.Service<SsoProvider>();
                // Acts only when the provider has fewer entries than the connection has database
                // interfaces, for example 3 entries against 4 interfaces.
                if (ssoProvider.Count() < (Connection as IDWCoreAdministration).DatabaseInterfaces.Count())
                {
                    // The entry with the highest interface version serves as the template. Last
                    // throws on a provider with no entries, and that error surfaces as
                    // DWCoreSsoProviderNotUpdated.
                    SsoProviderEntry latest = ssoProvider.OrderBy(entry => entry.InterfaceVersion.Version).Last();
                    // Each interface newer than the template gets an entry copied from it. For
                    // example, entries up to version 3 with interfaces 4 and 5 present add two
                    // entries. Gaps below the newest entry are not filled.
                    foreach (IDatabaseInterfaceInfo db in (Connection as IDWCoreAdministration).DatabaseInterfaces.Where(v => v.Version > latest.InterfaceVersion.Version))
                    {
                        ssoProvider.Add(db, latest);
                    }
                    ssoProvider.Save();
                }
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderNotUpdated(provider.Name, ex);
            }
        }

        public void UpdateSsoProvider(ISsoProviderInformation provider, string path)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            // check provider assembly
            Assembly providerAssembly;
            Guid providerType;
            SsoImplementation implementation;
            // Validates the file and reads its provider type before any change, so a file of the
            // wrong type fails without touching stored entries.
            CheckProviderAssembly(path, out providerAssembly, out providerType, out implementation);
            if (provider.ProviderType != providerType)
            {
                throw new DWCoreSsoProviderDifferentType(provider.Name);
            }
            SsoProvider ssoProvider = provider.Service<SsoProvider>();
            // Downgrades are refused: an assembly older than the stored one throws, while an equal
            // version is accepted.
            if (ssoProvider.AssemblyFullName.Version > providerAssembly.GetName().Version)
            {
                throw new DWCoreSsoProviderOlderVersion(provider.Name, ssoProvider.AssemblyFullName.Version.ToString(), providerAssembly.GetName().Version.ToString());
            }
            try
            {
                // set root path of versions from path
                ProviderVersions.Singleton.SetRootPathFromProvider(path);
                // if already have a custom working path for versions
                if (ProviderVersions.Singleton.RootPath != null && provider.Type != SsoDefinition.Provider.Custom)
                {
                    // When a root path is known and the provider is not custom, assemblies for the
                    // built-in driver are rebuilt for each version, and every stored entry's
                    // assembly is replaced.
                    Dictionary<ISsoProviderVersion, string> paths = GetBuiltInProviderPaths(SsoDefinition.GetProviderName(provider.Type));
                    Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> assemblies = GetProviderAssemblies(paths, out providerType);
                    foreach (SsoProviderEntry entry in ssoProvider)
                    {
                        // Indexing throws when an entry's interface version has no assembly in the
                        // rebuilt map; the update then aborts as DWCoreSsoProviderNotUpdated.
                        Tuple<Assembly, SsoImplementation> assembly = assemblies[entry.InterfaceVersion];
                        entry.SetAssembly(assembly.Item2, assembly.Item1);
                    }
                }
                else
                {
                    // Otherwise, the one new assembly replaces only the entries inside the
                    // provider version range that contains the current database version; entries
                    // in other ranges keep their assemblies.
                    ProviderVersion version = ProviderVersions.Singleton.First(v => v.BelongsTo(DWCoreDefinition.DatabaseVersion));
                    foreach (SsoProviderEntry entry in ssoProvider.Where(entry => version.BelongsTo(entry.InterfaceVersion)))
                    {
                        entry.SetAssembly(implementation, providerAssembly);
                    }
                }
                ssoProvider.OnAssemblyUpdated();
                ssoProvider.Save();
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderNotUpdated(provider.Name, ex);
            }
        }
        public void UnregisterSsoProvider(ISsoProviderInformation provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            try
            {
                // Goes through ProvidersInternal, so the collection is loaded first if it has not
                // been loaded yet.
                ProvidersInternal.Delete(provider.Service<SsoProvider>());
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderNotUnregistered(ex);
            }
        }
        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            // Only drops the connection reference; the cached _providers collection is kept.
            Connection = null;
        }

        #endregion

        #region Internals
        internal IDWCoreDataObject Connection
        {
            get;
            private set;
        }

        /// <summary>
        /// Applies one configuration string to each entry, looked up by the entry's interface
        /// version. A missing key throws and is rethrown as DWCoreSsoProviderNotSaved, so every
        /// entry needs a configuration. Returns true on success and never returns false.
        /// </summary>
        internal bool UpdateSsoProviderConfiguration(ISsoProviderInformation provider, Dictionary<IDatabaseInterfaceInfo, string> configurations)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }
            try
            {
                SsoProvider prv = provider.Service<SsoProvider>();
                // save
                foreach (SsoProviderEntry entry in prv)
                {
                    entry.ChangedConfiguration(configurations[entry.InterfaceVersion]);
                }
                prv.Save();
                return true;
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderNotSaved(provider.Name, ex);
            }
        }
        #endregion

        #region private members

        private SsoProviders ProvidersInternal
        {
            get
            {
                if (_providers == null)
                {
                    try
                    {
                        // Reading Count right after construction forces the collection to load
                        // now, so load errors surface here as DWCoreSsoProviderNotLoaded.
                        _providers = new SsoProviders(this);
                        // force loading of the providers
                        int count = _providers.Count;
                    }
                    catch (Exception ex)
                    {
                        throw new DWCoreSsoProviderNotLoaded(ex);
                    }
                }
                return _providers;
            }
        }

        /// <summary>
        /// Loads the file with Assembly.LoadFile and decides which contract it implements. The new
        /// contract is checked first, then the old one, and type receives the provider GUID from
        /// the check that succeeds.
        /// </summary>
        private static void CheckProviderAssembly(string path, out Assembly assembly, out Guid type, out SsoImplementation implementation)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("Path");
            }
            if (!File.Exists(path))
            {
                throw new DWCoreSsoProviderFileMissingException(string.Format("File doesn't exist: '{0}'", path));
            }
            try
            {
                assembly = Assembly.LoadFile(path);
            }
            catch (Exception ex)
            {
                throw new DWCoreSsoProviderFileNotValidException(ex);
            }
            // Defaults to New; it switches to Old only when the new-contract check fails and the
            // old one passes.
            implementation = SsoImplementation.New;
            if (!SsoProviderInformation.CheckAssembly(assembly, out type))
            {
                if (!SsoProviderInformationOld.CheckAssembly(assembly, out type))
                {
                    throw new DWCoreSsoProviderFileNotImplemented(string.Format("location:'{0}' assembly:'{1}' GAC:{2}", assembly.Location, assembly.FullName, assembly.GlobalAssemblyCache));
                }
                implementation = SsoImplementation.Old;
            }
        }

        /// <summary>
        /// Maps each provider version to this driver's assembly path for the version's lower bound
        /// (From). Versions with no path are left out, so the map can be empty.
        /// </summary>
        private Dictionary<ISsoProviderVersion, string> GetBuiltInProviderPaths(string driver)
        {
            Dictionary<ISsoProviderVersion, string> paths = new Dictionary<ISsoProviderVersion, string>();
            foreach (ISsoProviderVersion version in ProviderVersions.Singleton)
            {
                string path = ProviderVersions.Singleton.GetVersionAssembly(version.From, driver);
                if (!string.IsNullOrEmpty(path))
                {
                    paths.Add(version, path);
                }
            }
            return paths;
        }

        private Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> GetProviderAssemblies(Dictionary<ISsoProviderVersion, string> paths, out Guid providerType)
        {
            // the assembly of the current version is required
            string path = null;
            // The current version's assembly is required: a missing key, a null path or a
            // nonexistent file each end in DWCoreSsoProviderFileMissingException.
            if (paths.ContainsKey(ProviderVersions.Singleton.Current))
            {
                path = paths[ProviderVersions.Singleton.Current];
                if (path == null || !File.Exists(path))
                {
                    path = null;
                }
            }
            if (path == null)
            {
                throw new DWCoreSsoProviderFileMissingException();
            }
            Assembly assembly;
            Guid type;
            SsoImplementation implementation;
            CheckProviderAssembly(path, out assembly, out type, out implementation);
            providerType = type;

            // Cache keyed by file path, so several database interfaces in the same version range
            // share one loaded and checked assembly.
            Dictionary<string, Tuple<Assembly, SsoImplementation>> loaded = new Dictionary<string, Tuple<Assembly, SsoImplementation>>();
            Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> assemblies = new Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>>();
            string currentPath = path;
            loaded.Add(path, new Tuple<Assembly, SsoImplementation>(assembly, implementation));

            foreach (IDatabaseInterfaceInfo version in (Connection as IDWCoreAdministration).DatabaseInterfaces)
            {
                // First throws if no provider version covers this interface.
                ISsoProviderVersion providerVersion = ProviderVersions.Singleton.First(v => v.BelongsTo(version));
                path = null;
                if (paths.ContainsKey(providerVersion))
                {
                    path = paths[providerVersion];
                    if (path == null || !File.Exists(path))
                    {
                        path = null;
                    }
                }
                Tuple<Assembly, SsoImplementation> item;
                if (path != null)
                {
                    if (!loaded.TryGetValue(path, out item))
                    {
                        try
                        {
                            CheckProviderAssembly(path, out assembly, out type, out implementation);
                        }
                        catch (Exception)
                        {
                            // A failed check does not stop registration. The entry is marked Old
                            // and keeps whatever assembly and type values were last written, which
                            // may come from an earlier file.
                            implementation = SsoImplementation.Old;
                        }
                        // Mixing provider types is refused, but an empty GUID on either side skips
                        // the comparison.
                        if (type != Guid.Empty && providerType != Guid.Empty && type != providerType)
                        {
                            throw new DWCoreSsoProviderRegisterDifferentTypes(currentPath, path);
                        }
                        item = new Tuple<Assembly, SsoImplementation>(assembly, implementation);
                        loaded.Add(path, item);
                    }
                }
                else
                {
                    // Interfaces without their own file fall back to the current version's
                    // assembly. For example, if only the current version has a path, every
                    // interface gets that one assembly.
                    item = loaded[currentPath];
                }
                assemblies.Add(version, new Tuple<Assembly, SsoImplementation>(item.Item1, item.Item2));
            }
            return assemblies;
        }

        #endregion
    }
    #endregion
}
