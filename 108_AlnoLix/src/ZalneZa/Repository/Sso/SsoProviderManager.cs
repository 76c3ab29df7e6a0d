/*
 * Registers, updates, reconciles and unregisters SSO provider assemblies against the database
 * interface versions that the connection reports. For registration, a map from provider versions
 * to assembly files goes to GetProviderAssemblies, which checks each file through
 * CheckProviderAssembly. It returns one assembly and implementation pair per database interface,
 * and these pairs are stored on a new SsoProvider entry and saved. ProvidersInternal builds the
 * provider collection lazily from this manager, and every operation shares it; when a registration
 * fails, the half-built entry is deleted before a wrapped exception is thrown. The built-in
 * registration overload and UpdateSsoProvider both set the root path on the shared
 * ProviderVersions singleton before per-version assembly paths are resolved.
 */
namespace ZalneZa.Repository.Sso
{
    using AlnoLix.ServerAPI.Database;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    /// <summary>
    /// DWCore sso provider manager implementation.
    /// </summary>
    internal sealed class SsoProviderManager : ISsoProviderManager, IDisposable
    {
        /// <summary>
        /// The loaded providers.
        /// </summary>
        private SsoProviders _providers;

        /// <summary>
        /// Initializes a new instance of the <see cref="SsoProviderManager"/> class.
        /// Create class by passed database conection interface.
        /// </summary>
        /// <param name="connection"> Connection to database created by user. </param>
        public SsoProviderManager(IDWCoreDataObject connection)
        {
            // GetProviderAssemblies and EnsureSsoProviderDbConsistency cast this object with "as"
            // to IGeneralAdministration to read its database interfaces.
            this.Connection = connection;
        }

        /// <summary>
        /// Gets the database connection.
        /// </summary>
        internal IDWCoreDataObject Connection { get; private set; }

        /// <summary>
        /// Gets basic provider. that basic allows app to functional with NONE SSO authentication.
        /// </summary>
        public ISsoProviderInformation BasicProvider
        {
            // Comes from a static instance, not from the provider collection, so reading it never
            // loads anything from the database.
            get { return BasicSsoProvider.Instance; }
        }

        /// <summary>
        /// Gets all informations about registered providers.
        /// </summary>
        public ISsoProviderInformations Providers
        {
            // The first read triggers the lazy load in ProvidersInternal, so this getter can throw
            // DWCoreSsoProviderNotLoaded.
            get { return ProvidersInternal; }
        }

        /// <summary>
        /// Gets all provider versions.
        /// </summary>
        public IEnumerable<ISsoProviderVersion> Versions
        {
            // Enumerates the same singleton whose RootPath the built-in registration and the
            // update path change.
            get { return ProviderVersions.Singleton; }
        }

        /// <summary>
        /// Registers the new SSO provider to database.
        /// </summary>
        /// <param name="paths"> All assembly files to register. </param>
        /// <returns> New registered provider with informations. </returns>
        public ISsoProviderInformation RegisterSsoProvider(Dictionary<ISsoProviderVersion, string> paths)
        {
            // An empty dictionary is rejected with the same exception as a null one.
            if (paths == null || paths.Count == 0)
            {
                throw new ArgumentNullException("paths");
            }

            Guid type;
            // Every referenced assembly is loaded and checked before anything is written; the
            // provider type GUID comes from the file mapped to the current provider version.
            var registry = this.GetProviderAssemblies(paths, out type);
            // The indexer yields null when no provider of that type is loaded; a non-null result
            // means the type is already registered.
            var registered = this.ProvidersInternal[type];

            if (registered != null)
            {
                throw new DWCoreSsoProviderAlreadyRegistered(registered.Name);
            }

            SsoProvider provider = null;
            try
            {
                // Add creates the entry in the shared collection, so from here on any failure must
                // remove it again; that is why provider is declared outside the try.
                provider = this.ProvidersInternal.Add(type);
                foreach (var kvp in registry)
                {
                    // Each database interface gets its own entry; Item2 is the SsoImplementation
                    // kind and Item1 the loaded Assembly.
                    provider.Add(kvp.Key, kvp.Value.Item2, kvp.Value.Item1);
                }

                // Nothing reaches the database before Save, so an exception thrown earlier in the
                // loop leaves only the in-memory entry to delete.
                provider.Save();
                return provider.Provider;
            }
            catch (System.Exception exception)
            {
                // Errors during cleanup are swallowed, so the caller sees the registration failure
                // wrapped around the original exception and not the deletion error.
                try
                {
                    if (provider != null)
                    {
                        _providers.Delete(provider);
                    }
                }
                catch { }

                throw new DWCoreSsoProviderNotRegistered(exception);
            }
        }

        /// <summary>
        /// Registers the new SSO provider to database.
        /// </summary>
        /// <param name="path"> Path to provider assembly. </param>
        /// <param name="driverName"> Name of built-in driver to LDAP. </param>
        /// <returns> New registered provider with informations. </returns>
        public ISsoProviderInformation RegisterSsoProvider(string path, string driverName)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("path");
            }
            // Here path is a folder, while in the dictionary overload the values are file paths.
            if (!System.IO.Directory.Exists(path))
            {
                throw new DWCoreSsoProviderFileMissingException(
                    string.Format("Directory doesn't exist:'{0}'",
                        path));
            }
            if (string.IsNullOrEmpty(driverName))
            {
                throw new ArgumentNullException("driverName");
            }
            // The folder must offer a driver whose name matches driverName, ignoring case; for
            // example "ldap" matches a driver named "LDAP".
            if (!SsoDefinition.GetDriverTypes(path).Any(driver =>
                    string.Equals(driver, driverName, StringComparison.InvariantCultureIgnoreCase)))
            {
                throw new DWCoreSsoProviderFileMissingException(
                    string.Format("Assembly for driver '{0}' not found in folder '{1}'",
                        driverName,
                        path));
            }

            // The root path has to be on the shared singleton before GetBuiltInProviderPaths asks
            // it for per-version assemblies, and it stays set after this method returns.
            ProviderVersions.Singleton.RootPath = path;
            // Versions with no assembly for this driver are left out of the map, and
            // GetProviderAssemblies then falls back to the current version's file for them.
            var provider = GetBuiltInProviderPaths(driverName);
            Guid guid;
            var nextAssembly = this.GetProviderAssemblies(provider, out guid);
            var registeredProvider = this.ProvidersInternal[guid];

            if (registeredProvider != null)
            {
                throw new DWCoreSsoProviderAlreadyRegistered(registeredProvider.Name);
            }

            // Same rollback pattern as the dictionary overload: the entry is deleted if adding
            // assemblies or saving fails.
            SsoProvider p = null;
            try
            {
                p = this.ProvidersInternal.Add(guid);
                foreach (var kvp in nextAssembly)
                {
                    p.Add(kvp.Key, kvp.Value.Item2, kvp.Value.Item1);
                }

                p.Save();
                return p.Provider;
            }
            catch (System.Exception ex)
            {
                try
                {
                    if (p != null)
                    {
                        _providers.Delete(p);
                    }
                }
                catch { }

                throw new DWCoreSsoProviderNotRegistered(ex);
            }
        }

        /// <summary>
        /// Ensures consistency of SSO provider configuration in DB repository.
        /// </summary>
        /// <param name="provider"> DWCore provider to ensure. </param>
        public void EnsureSsoProviderDbConsistency(ISsoProviderInformation provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            // The cast must succeed for the interface count below to be read.
            var database = this.Connection as IGeneralAdministration;
            try
            {
                var p = provider.Service<SsoProvider>();
                // Entries are added only when the provider has fewer entries than the database has
                // interfaces; an equal or higher count skips the update and the save.
                if (p.Count() < database.DatabaseInterfaces.Count())
                {
                    // Ordering by version and taking Last picks the highest interface already
                    // configured; for example, entries for 1 and 2 with interfaces 1 to 4 give
                    // latest = 2, and 3 and 4 are then added based on entry 2. If p is empty, Last
                    // throws and the exception is wrapped below.
                    var latest = p.OrderBy(entry => entry.InterfaceVersion.Version).Last();
                    // Only interfaces newer than latest are added; lower versions with no entry
                    // stay without one.
                    Func<IDatabaseInterfaceInfo, bool> filter = v => { return v.Version > latest.InterfaceVersion.Version; };
                    foreach (var version in database.DatabaseInterfaces.Where(filter))
                    {
                        p.Add(version, latest);
                    }

                    p.Save();
                }
            }
            catch (System.Exception exception)
            {
                throw new DWCoreSsoProviderNotUpdated(provider.Name, exception);
            }
        }

        /// <summary>
        /// Updates the SSO provider.
        /// </summary>
        /// <param name="provider"> SSO provider to update. </param>
        /// <param name="path"> Path to updated provider. </param>
        public void UpdateSsoProvider(ISsoProviderInformation provider, string path)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            Assembly assembly;
            Guid type;
            SsoImplementation implementation;

            // Checks the file and reads its provider type and implementation kind before anything
            // changes; a missing or non-provider file throws here.
            CheckProviderAssembly(path, out assembly, out type, out implementation);
            // An update has to keep the provider type GUID that was registered.
            if (provider.ProviderType != type)
            {
                throw new DWCoreSsoProviderDifferentType(provider.Name);
            }

            var p = provider.Service<SsoProvider>();
            // Only downgrades are refused; an equal version passes, so the same assembly can be
            // applied again.
            if (p.AssemblyFullName.Version > assembly.GetName().Version)
            {
                throw new DWCoreSsoProviderOlderVersion(provider.Name,
                    p.AssemblyFullName.Version.ToString(),
                    assembly.GetName().Version.ToString());
            }

            try
            {
                // update assemblies
                ProviderVersions.Singleton.SetRootPathFromProvider(path);

                // update repository configurations
                if (ProviderVersions.Singleton.RootPath != null && provider.Type != SsoDefinition.Provider.Custom)
                {
                    // Built-in providers re-resolve assemblies for every version from the new root
                    // path; type is overwritten by the out parameter but not compared again.
                    var set = GetBuiltInProviderPaths(SsoDefinition.GetProviderName(provider.Type));
                    var paths = this.GetProviderAssemblies(set, out type);
                    foreach (var entry in p)
                    {
                        // If an entry's interface version is not among the connection's
                        // interfaces, the indexer throws KeyNotFoundException, which ends up
                        // wrapped as DWCoreSsoProviderNotUpdated.
                        var setup = paths[entry.InterfaceVersion];
                        entry.SetAssembly(setup.Item2, setup.Item1);
                    }
                }
                else
                {
                    // For custom providers, or when no root path is set, the new assembly is
                    // applied only to entries in the provider version that the current database
                    // version belongs to; First throws if no version matches.
                    var version = ProviderVersions.Singleton
                        .First(v => v.BelongsTo(AlnoLix.Global.DWCoreDefinition.DatabaseVersion));

                    foreach (var entry in p)
                    {
                        if (version.BelongsTo(entry.InterfaceVersion))
                        {
                            entry.SetAssembly(implementation, assembly);
                        }
                    }
                }

                // assembly property update
                p.OnAssemblyUpdated();

                // save DB data
                p.Save();
            }
            catch (System.Exception exception)
            {
                throw new DWCoreSsoProviderNotUpdated(provider.Name, exception);
            }
        }

        /// <summary>
        /// Unregisters the SSO provider.
        /// </summary>
        /// <param name="provider"> SSO provider to delete. </param>
        public void UnregisterSsoProvider(ISsoProviderInformation provider)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            try
            {
                // Deleting through ProvidersInternal loads the collection first if it has not been
                // loaded yet.
                this.ProvidersInternal.Delete(provider.Service<SsoProvider>());
            }
            catch (System.Exception exception)
            {
                throw new DWCoreSsoProviderNotUnregistered(exception);
            }
        }

        /// <summary>
        /// Release stuff.
        /// </summary>
        public void Dispose()
        {
            // Only the connection reference is dropped; the cached provider collection stays in
            // _providers.
            this.Connection = null;
        }

        /// <summary>
        /// Updates the SSO provider configuration.
        /// </summary>
        /// <param name="provider"> SSO provider to update. </param>
        /// <param name="configurations"> New provider configurations. </param>
        /// <returns> A value indicating whether the operation was successful. </returns>
        internal bool UpdateSsoProviderConfiguration(ISsoProviderInformation provider, Dictionary<IDatabaseInterfaceInfo, string> configurations)
        {
            if (provider == null)
            {
                throw new ArgumentNullException("provider");
            }

            try
            {
                var p = provider.Service<SsoProvider>();
                foreach (var entry in p)
                {
                    // Every entry needs a configuration for its interface version; a missing key
                    // throws before Save, and the error is wrapped, so the method returns true or
                    // throws and never returns false.
                    entry.ChangedConfiguration(configurations[entry.InterfaceVersion]);
                }

                p.Save();
                return true;
            }
            catch (System.Exception exception)
            {
                throw new DWCoreSsoProviderNotSaved(provider.Name, exception);
            }
        }

        /// <summary>
        /// Creates or gets providers instance.
        /// </summary>
        /// <returns> Instance of providers. </returns>
        private SsoProviders ProvidersInternal
        {
            get
            {
                if (_providers == null)
                {
                    try
                    {
                        // The collection receives this manager, which gives it access to
                        // Connection.
                        _providers = new SsoProviders(this);
                        // Reading Count forces the load inside this try, so load errors are
                        // wrapped here rather than showing up at a later use.
                        var count = _providers.Count; // force load providers
                    }
                    catch (System.Exception exception)
                    {
                        throw new DWCoreSsoProviderNotLoaded(exception);
                    }
                }

                return _providers;
            }
        }

        /// <summary>
        /// Gets the provider assembly and checks valid provider contract.
        /// </summary>
        /// <param name="path"> Path to file. </param>
        /// <param name="assembly"> Loaded assembly from file. </param>
        /// <param name="type"> Provider type. </param>
        /// <param name="implementation"> Provider implementation version. </param>
        private static void CheckProviderAssembly(string path, out Assembly assembly, out Guid type, out SsoImplementation implementation)
        {
            if (string.IsNullOrEmpty(path))
            {
                throw new ArgumentNullException("Path");
            }
            if (!System.IO.File.Exists(path))
            {
                throw new DWCoreSsoProviderFileMissingException(
                    string.Format("File doesn't exist: '{0}'",
                        path));
            }

            try
            {
                // Assembly.LoadFile loads from this exact path, and any failure to load becomes
                // DWCoreSsoProviderFileNotValidException.
                assembly = Assembly.LoadFile(path);
            }
            catch (System.Exception exception)
            {
                throw new DWCoreSsoProviderFileNotValidException(exception);
            }

            // The current contract is tried first and the old one only if that fails;
            // implementation records which of the two matched.
            implementation = SsoImplementation.New;
            if (!SsoProviderInformation.CheckAssembly(assembly, out type))
            {
                if (!SsoProviderInformationOld.CheckAssembly(assembly, out type))
                {
                    // The message carries the location, the full name and the GAC flag of the
                    // assembly that matched neither contract.
                    throw new DWCoreSsoProviderFileNotImplemented(
                        string.Format("location:'{0}' assembly:'{1}' GAC:{2}",
                            assembly.Location,
                            assembly.FullName,
                            assembly.GlobalAssemblyCache));
                }

                implementation = SsoImplementation.Old;
            }
        }

        /// <summary>
        /// Gets the built-in provider assemblies from version assembly DLL.
        /// </summary>
        /// <param name="driver"> Driver name. </param>
        /// <returns> A dictionary of required assemblies; </returns>
        private Dictionary<ISsoProviderVersion, string> GetBuiltInProviderPaths(string driver)
        {
            var paths = new Dictionary<ISsoProviderVersion, string>();
            foreach (var version in ProviderVersions.Singleton)
            {
                // Each version's assembly is looked up by its From value and the driver name; a
                // null or empty result leaves that version out.
                var path = ProviderVersions.Singleton.GetVersionAssembly(version.From, driver);
                if (!string.IsNullOrEmpty(path))
                {
                    paths.Add(version, path);
                }
            }

            return paths;
        }

        /// <summary>
        /// Gets the provider assemblies for DB registration.
        /// </summary>
        /// <param name="paths"> The paths with assemblies. </param>
        /// <param name="providerType"> The provider type. </param>
        /// <returns> A dictionary of required assemblies; </returns>
        private Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>> GetProviderAssemblies(Dictionary<ISsoProviderVersion, string> paths, out Guid providerType)
        {
            string path = null;
            // The current provider version must map to an existing file; that file sets the
            // provider type and serves as the fallback for every interface without a usable file
            // of its own.
            if (paths.ContainsKey(ProviderVersions.Singleton.Current))
            {
                path = paths[ProviderVersions.Singleton.Current];
                if (path == null || !System.IO.File.Exists(path))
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
            var loadedAssemblies = new Dictionary<string, Tuple<Assembly, SsoImplementation>>();
            var returnAssemblies = new Dictionary<IDatabaseInterfaceInfo, Tuple<Assembly, SsoImplementation>>();

            var defaultPath = path;
            // The cache is keyed by path, so a file shared by several interfaces is loaded and
            // checked only once.
            loadedAssemblies.Add(path, new Tuple<Assembly, SsoImplementation>(assembly, implementation));
            // Produces exactly one result entry per database interface that the connection
            // reports.
            foreach (var version in (this.Connection as IGeneralAdministration).DatabaseInterfaces)
            {
                path = null;
                // Looks up the first provider version the interface belongs to; First throws
                // InvalidOperationException if none does.
                if (paths.ContainsKey(ProviderVersions.Singleton.First(v => { return v.BelongsTo(version); })))
                {
                    path = paths[ProviderVersions.Singleton.First(v => { return v.BelongsTo(version); })];
                    if (path == null || !System.IO.File.Exists(path))
                    {
                        path = null;
                    }
                }

                Tuple<Assembly, SsoImplementation> target;
                if (path != null)
                {
                    if (!loadedAssemblies.TryGetValue(path, out target))
                    {
                        try
                        {
                            // A failed check does not stop registration; the interface is then
                            // recorded with the Old implementation kind.
                            CheckProviderAssembly(path, out assembly, out type, out implementation);
                        }
                        catch (System.Exception)
                        {
                            implementation = SsoImplementation.Old;
                        }

                        // The type comparison is skipped when either GUID is empty; a second file
                        // with a different non-empty type aborts with both paths named.
                        if (type != Guid.Empty && providerType != Guid.Empty && type != providerType)
                        {
                            throw new DWCoreSsoProviderRegisterDifferentTypes(defaultPath, path);
                        }

                        target = new Tuple<Assembly, SsoImplementation>(assembly, implementation);
                        loadedAssemblies.Add(path, target);
                    }
                }
                else
                {
                    // With no usable file of its own, the interface reuses the assembly and
                    // implementation kind loaded from the current version's file.
                    target = loadedAssemblies[defaultPath];
                }

                // A fresh tuple is stored for each interface, even when several interfaces share
                // one cached assembly.
                returnAssemblies.Add(version, new Tuple<Assembly, SsoImplementation>(target.Item1, target.Item2));
            }

            return returnAssemblies;
        }
    }
}
