/*
 * Gathers repository configurations from four sources (user file, machine file, enterprise
 * registry and registration service) and answers lookups over them. The constructor creates every
 * source and loads it. LINQ then queries the sources in that fixed order, so searches such as
 * GetRepositoryRegistration return the earliest match. Scope-specific members reach their source
 * through First, and Refresh refreshes every source in the same order. The compatibility-mode
 * method copies the user and machine files to other paths and returns a disposable that deletes
 * those copies. The custom methods pick the user or machine configuration for the running process
 * and merge it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Application;

namespace AlnoLix.Tools.Configuration
{
    public sealed class DWCoreConfiguration
    {
        public static string ConfigurationFileName
        {
            get { return "CommonObjectStore.config"; }
        }

        /// <summary>
        /// Built lazily on the first Singleton read, with all four sources loaded.
        /// </summary>
        private static DWCoreConfiguration _instance;
        #region Singleton property
        public static DWCoreConfiguration Singleton
        {
            get
            {
                DWCoreConfiguration instance = _instance;
                if (instance == null)
                    _instance = instance = new DWCoreConfiguration(false);
                return instance;
            }
        }

        #endregion
        #region Constructor
        /// <summary>
        /// When onlyLocal is true, only the two file sources exist, so members that look up the
        /// enterprise or service source with First throw InvalidOperationException on such an
        /// instance. Every source is loaded before Processes is set.
        /// </summary>
        private DWCoreConfiguration(bool onlyLocal)
        {
            _sources = new List<IConfigurationSource>();
            _sources.Add(new ConfigFileManager(this, true));
            _sources.Add(new ConfigFileManager(this, false));
            if(!onlyLocal)
            {
                _sources.Add(new EnterpriseRegistryManager(this));
                _sources.Add(new RegistrationServiceManager(this));
            }

            foreach(IConfigurationSource source in _sources)
                source.Load();

            Processes = new Processes();
        }

        /// <summary>
        /// Works like the full private setup, except that the file sources read from the given user
        /// and machine paths.
        /// </summary>
        public DWCoreConfiguration(string userConfigPath, string machineConfigPath)
        {
            _sources = new List<IConfigurationSource>();
            _sources.Add(new ConfigFileManager(this, true, userConfigPath));
            _sources.Add(new ConfigFileManager(this, false, machineConfigPath));
            _sources.Add(new EnterpriseRegistryManager(this));
            _sources.Add(new RegistrationServiceManager(this));

            foreach (IConfigurationSource source in _sources)
                source.Load();

            Processes = new Processes();
        }

        #endregion

        public Processes Processes { get; private set; }

        #region Dynamic data members
        private List<IConfigurationSource> _sources;

        #endregion

        #region Public methods
        /// <summary>
        /// Each source enumerates its own configurations, and this flattens them in source order,
        /// so user entries come before machine, enterprise and service ones.
        /// </summary>
        public IEnumerable<IRepositoryConfiguration> Configurations
        {
            get { return _sources.SelectMany(
                    source => source,
                    (source, configuration) => configuration); }
        }

        public IRepositoryConfiguration UserConfiguration
        {
            get 
            { 
                return GetConfiguration(ConfigurationScope.User, null); 
            }
        }

        public IRepositoryConfiguration MachineConfiguration
        {
            get
            {
                return GetConfiguration(ConfigurationScope.Machine, null);
            }
        }

        /// <summary>
        /// The enterprise source is itself the enumeration of its configurations, so it is returned
        /// directly.
        /// </summary>
        public IEnumerable<IRepositoryConfiguration> EnterpriseConfigurations
        {
            get
            {
                return _sources.First(s => s.Scope == ConfigurationScope.Enterprise);
            }
        }

        public IEnumerable<IRepositoryConfiguration> ServiceConfigurations
        {
            get
            {
                return _sources.First(s => s.Scope == ConfigurationScope.Service);
            }
        }

        /// <summary>
        /// Flattens every configuration's Registrations in source order. The anonymous pair adds
        /// nothing, so the result is all registrations of all configurations.
        /// </summary>
        public IEnumerable<IRepositoryRegistration> RepositoryRegistrations
        {
            get { return _sources.SelectMany(
                    source => source,
                    (source, configuration) => new { source, configuration }).SelectMany(
                    a => a.configuration.Registrations,
                    (a, registration) => registration); 
            }
        }

        /// <summary>
        /// Matches Name case-insensitively, and the first hit in source order wins; for example, a
        /// user-file registration hides a machine one with the same name. Returns null when nothing
        /// matches.
        /// </summary>
        public IRepositoryRegistration GetRepositoryRegistration(string name)
        {
            return RepositoryRegistrations.FirstOrDefault(registration => String.Compare(registration.Name, name, true) == 0);
        }

        public IRepositoryRegistration GetRepositoryRegistrationByUniqueName(string uniqueName)
        {
            return RepositoryRegistrations.FirstOrDefault(registration => String.Compare(registration.UniqueName, uniqueName, true) == 0);
        }

        /// <summary>
        /// For User and Machine, name is ignored and the source's first configuration is returned.
        /// Enterprise and Service sources are indexed by name. Any other scope yields null.
        /// </summary>
        public IRepositoryConfiguration GetConfiguration(ConfigurationScope scope, String name)
        {
            switch(scope)
            {
                case ConfigurationScope.User:
                case ConfigurationScope.Machine:
                    return _sources.First(s => s.Scope == scope).First();
                case ConfigurationScope.Enterprise:
                case ConfigurationScope.Service:
                    return _sources.First(s => s.Scope == scope)[name];
            }
            return null;
        }

        /// <summary>
        /// Builds and loads a configuration object of the type that matches scope, passing source
        /// twice for the enterprise and service types. Any exception thrown while building or
        /// loading is swallowed and null is returned, as it is for an unknown scope.
        /// </summary>
        public IRepositoryConfiguration LoadConfiguration(ConfigurationScope scope, String source)
        {
            try
            {
                Configuration configuration = null;
                switch (scope)
                {
                    case ConfigurationScope.User:
                        configuration = new UserFileConfiguration(this, null, source);
                        break;
                    case ConfigurationScope.Machine:
                        configuration = new MachineFileConfiguration(this, null, source);
                        break;
                    case ConfigurationScope.Enterprise:
                        configuration = new EnterpriseConfiguration(this, null, source, source);
                        break;
                    case ConfigurationScope.Service:
                        configuration = new RegistrationServiceConfiguration(this, null, source, source);
                        break;
                    default:
                        return null;
                }

                configuration.Load();
                return configuration;
            }
            catch (Exception) { }

            return null;
        }

        /// <summary>
        /// Only the enterprise and service sources accept additions, and other scopes return null.
        /// The description is set only when Add returned a configuration.
        /// </summary>
        public IRepositoryConfiguration AddConfiguration(ConfigurationScope scope, String name, String description, String source)
        {
            if(scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
            {
                IConfigurationSource configurationSource = _sources.First(s => s.Scope == scope);
                var configuration = configurationSource.Add(name, source);
                if(configuration != null)
                    configuration.Description = description;
                return configuration;
            }
            return null;
        }

        /// <summary>
        /// Removal also applies only to the enterprise and service scopes; other scopes do nothing.
        /// </summary>
        public void RemoveConfiguration(ConfigurationScope scope, String name, bool removeLinks)
        {
            if (scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
            {
                IConfigurationSource configurationSource = _sources.First(s => s.Scope == scope);
                configurationSource.Remove(name, removeLinks);
            }
        }
        #region Compatibility mode methods

        /// <summary>
        /// Owns the copies made by RunConfigurationCompatibilityMode. Dispose deletes each path and
        /// ignores deletion errors, then clears the list, so a second Dispose does nothing.
        /// </summary>
        private class CompatibilityModeRestorer : IDisposable
        {
            public CompatibilityModeRestorer()
            {
                TemporaryFiles = new List<string>();
            }

            public List<string> TemporaryFiles { get; private set; }

            public void Dispose()
            {
                foreach (string temporaryFile in TemporaryFiles)
                    try { File.Delete(temporaryFile); }
                    catch { }

                TemporaryFiles.Clear();
            }
        }

        /// <summary>
        /// For each of the user and machine configurations whose Source lacks the fixed versioned
        /// folder segment, copies its file over the path that GetConfigurationPath gives for that
        /// scope and records the copy for deletion. Both configurations are expected to be
        /// FileConfiguration instances, because Source is read without a null check. A failed copy
        /// is logged and skipped, so the returned object may own zero, one or two files; disposing
        /// it removes them.
        /// </summary>
        public IDisposable RunConfigurationCompatibilityMode()
        {
            FileConfiguration userConfiguration = UserConfiguration as FileConfiguration;
            FileConfiguration machineConfiguration = MachineConfiguration as FileConfiguration;

            CompatibilityModeRestorer restorer = new CompatibilityModeRestorer();

            if (userConfiguration.Source.IndexOf("\\TORVODEX\\DWCore\\5.0") < 0)
            {
                try
                {
                    string target = ConfigFileManager.GetConfigurationPath(true, true, true);
                    File.Copy(userConfiguration.FullSourcePath, target, true);
                    restorer.TemporaryFiles.Add(target);
                }
                catch(Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, "Cannot run compatibility mode.");
                }
            }

            if (machineConfiguration.Source.IndexOf("\\TORVODEX\\DWCore\\5.0") < 0)
            {
                try
                {
                    string target = ConfigFileManager.GetConfigurationPath(false, true, true);
                    File.Copy(machineConfiguration.FullSourcePath, target, true);
                    restorer.TemporaryFiles.Add(target);
                }
                catch (Exception ex)
                {
                    ApplicationContext.Log.Error(this.GetType(), ex, "Cannot run compatibility mode.");
                }
            }

            return restorer;
        }
        #endregion

        public void Refresh()
        {
            foreach (IConfigurationSource source in _sources)
                source.Refresh();
        }

        #region Custom configurations methods
        /// <summary>
        /// Casts to Configuration and returns the result of Merge, not the stored configuration
        /// itself.
        /// </summary>
        public IRepositoryConfiguration GetCurrentUserConfiguration()
        {
            return (UserConfiguration as Configuration).Merge();
        }

        public IRepositoryConfiguration GetMachineConfiguration()
        {
            return (MachineConfiguration as Configuration).Merge();
        }

        /// <summary>
        /// Services and processes that Processes reports as a server get the merged machine
        /// configuration; all others get the merged user configuration.
        /// </summary>
        public IRepositoryConfiguration GetCurrentConfiguration()
        {
            if (ApplicationContext.Descriptor.Type == ApplicationType.Service || Processes.IsCurrentProcessServer())
                return GetMachineConfiguration();
            return GetCurrentUserConfiguration();
        }
        #endregion
        #endregion
        #region Internal methods
        /// <summary>
        /// Returns a new instance with only the two file sources, separate from Singleton.
        /// </summary>
        internal static DWCoreConfiguration GetInstanceForLog()
        {
            return new DWCoreConfiguration(true);
        }
        #endregion 
    }
}
