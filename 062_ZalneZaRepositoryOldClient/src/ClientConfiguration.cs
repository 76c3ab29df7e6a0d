/*
 * Gathers repository configurations from an ordered list of sources and exposes lookups over them.
 * The sources are the user and machine config files, plus the enterprise registry list and the
 * registration service unless the instance is built local-only, and each source is loaded once the
 * list is built. Registrations are read either from every configuration or from the merged current
 * one, depending on the running application, and in-memory temporary registrations are always
 * appended. Scope-based lookups take the first source with that scope, so the list must contain
 * the scope being asked for. Configuration and repository change events are passed on to every
 * registered service provider.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.OldClient.BlockAttribute;
using ZalneZa.Repository.OldClient.Configuration;
using ZalneZa.Repository.OldClient.ProcessConfig;
using ZalneZa.Repository.OldClient.Service;

namespace ZalneZa.Repository.OldClient
{
    /// <summary>
    /// Defines the configuration settings of the common object store for a single connection.
    /// Note: A connection is referencing a file but this might be read from different sources depending on the activation
    /// setting the file might be overruled by an other one.
    /// You can define more than one connection with a DECISION WARE COMMON OBJECT STORE MANAGEMENT CONSOLE.
    /// </summary>
    [PersistableType("BAE9324C-002E-3A0F-F9FC-0F1C3AFBEDAB")]
    public sealed class ClientConfiguration
    {
        /// <summary>
        /// Ordered list of sources. Enumeration and Refresh follow this order, and scope lookups
        /// use the first source whose Scope matches.
        /// </summary>
        private List<IConfigurationSource> _sources;

        private void Initialize(Boolean localOnly)
        {
            // Processes, ServiceProviders and TempConfiguration are created before the sources
            // below are loaded, so they already exist while Load runs.
            Processes = new Processes();
            ServiceProviders = new List<RepositoryServiceProvider>();
            TempConfiguration = new TemporaryConfiguration(this);

            _sources = new List<IConfigurationSource>();
            /*User configuration*/
            _sources.Add(new ConfigFileManager(this, true));
            /*Machine configuration*/
            _sources.Add(new ConfigFileManager(this, false));

            // Local-only instances hold just the two file sources, so enterprise and service
            // lookups find no source with that scope.
            if (!localOnly)
            {
                /*Enterprise configuration in registry under current user hive*/
                _sources.Add(new EnterpriseRegistryManager(this));
                /*RegistrationService configuration*/
                _sources.Add(new RegistrationServiceManager(this));
            }

            // Sources load only after the whole list is built, in list order: user, machine, then
            // enterprise and service.
            foreach (IConfigurationSource source in _sources) source.Load();
        }

        /// <summary>
        /// Initializes a new instance of the ClientConfiguration class.
        /// </summary>
        public ClientConfiguration()
        {
            // Loads only the user and machine file configurations and leaves Callback unset.
            Initialize(true);
        }

        /// <summary>
        /// Initializes a new instance of the ClientConfiguration class.
        /// </summary>
        /// <param name="callback">The callback to be used to react to configuration-changed events.</param>
        public ClientConfiguration(IOldClientCallback callback)
        {
            // A callback is required whenever the enterprise and service sources are included.
            ArgumentValidator.IsNotNull("callback", callback);
            Callback = callback;

            Initialize(false);
        }

        /// <summary>
        /// Uses caller-supplied file paths for the user and machine sources and always adds the
        /// enterprise and service sources. Unlike Initialize, it loads the sources before creating
        /// Processes, ServiceProviders and TempConfiguration.
        /// </summary>
        public ClientConfiguration(string userConfigPath, string machineConfigPath, IOldClientCallback callback)
        {
            Callback = callback;
            _sources = new List<IConfigurationSource>();
            /*User configuration*/
            _sources.Add(new ConfigFileManager(this, true, userConfigPath));
            /*Machine configuration*/
            _sources.Add(new ConfigFileManager(this, false, machineConfigPath));

            /*Enterprise configuration in registry under current user hive*/
            _sources.Add(new EnterpriseRegistryManager(this));
            /*RegistrationService configuration*/
            _sources.Add(new RegistrationServiceManager(this));

            foreach (IConfigurationSource source in _sources) source.Load();

            Processes = new Processes();
            ServiceProviders = new List<RepositoryServiceProvider>();
            TempConfiguration = new TemporaryConfiguration(this);
        }
        /// <summary>
        /// Returns the name of the configuration file. 
        /// </summary>
        /// <remarks>
        /// This name is used in the application context of shared processes as well as in the local application context. 
        /// The current implementation is returning a constant value. 
        /// </remarks>
        public static String ConfigurationFileName { get { return "CommonObjectStore.config"; } }

        /// <summary>
        /// Gets the callback used to react to configuration-changed events.
        /// </summary>
        internal IOldClientCallback Callback { get; private set; }

        /// <summary>
        /// Gets the list of server processes.
        /// </summary>
        public Processes Processes { get; private set; }

        /// <summary>
        /// Gets a IEnumerable of IRepositoryConfiguration objects that are originating from different configuration sources.
        /// </summary>
        public IEnumerable<IRepositoryConfiguration> Configurations
        {
            // Flattens each source's configurations in source order. The result is evaluated
            // lazily, so it reflects the sources at the time it is enumerated.
            get { return _sources.SelectMany(source => source, (source, configuration) => configuration); }
        }

        /// <summary>
        /// Gets the current user configuration.
        /// </summary>
        [PersistableProperty(5)]
        public IRepositoryConfiguration UserConfiguration
        {
            // For the user scope the name is ignored, and the first configuration of the user
            // source is returned.
            get { return GetConfiguration(ConfigurationScope.User, null); }
        }

        /// <summary>
        /// Gets the shared configuration.
        /// </summary>
        [PersistableProperty(6)]
        public IRepositoryConfiguration MachineConfiguration
        {
            get { return GetConfiguration(ConfigurationScope.Machine, null); }
        }

        /// <summary>
        /// Gets a collection of enterprise configurations.
        /// </summary>
        [PersistableProperty(7)]
        public IEnumerable<IRepositoryConfiguration> EnterpriseConfigurations
        {
            // Returns the enterprise source itself as the collection. First throws
            // InvalidOperationException if no enterprise source was added, as with the
            // parameterless constructor.
            get { return _sources.First(s => s.Scope == ConfigurationScope.Enterprise); }
        }

        /// <summary>
        /// Gets a collection of service configurations.
        /// </summary>
        public IEnumerable<IRepositoryConfiguration> ServiceConfigurations
        {
            // Same lookup for the service source, with the same exception when that source is
            // absent.
            get { return _sources.First(s => s.Scope == ConfigurationScope.Service); }
        }

        /// <summary>
        /// Gets the list of (temporary) repository registrations.
        /// </summary>
        public IEnumerable<IRepositoryRegistrationOld> RepositoryRegistrations
        {
            get
            {
                IEnumerable<IRepositoryRegistrationOld> registrations;

                // If components like the CommonObjectStoreAdmin are accessing the configuration
                // we are using all registrations of all configurations
                if (ApplicationContext.Descriptor.Equals(Applications.Get(ApplicationRealm.Repository, ApplicationType.Administration)) ||
                    ApplicationContext.Descriptor.Equals(Applications.Get(ApplicationRealm.Repository, ApplicationType.Service)))
                {
                    registrations = GetAllRegistrationsSafe();
                }
                // Otherwise we are accessing the currents configuration only. E.g. in Mosaic Desktop the
                // service doesn't exist and we don't need to get registrations from other sources.
                else
                {
                    registrations = GetCurrentConfiguration().Registrations;
                }

                // Temporary registrations always come last, so a name lookup finds a persisted
                // registration before a temporary one with the same name.
                return registrations.Concat(TempConfiguration.Registrations);
            }
        }

        /// <summary>
        /// Gets the definition of a registration with the specified name.
        /// </summary>
        /// <param name="name">The name of the registration.</param>
        /// <returns>
        /// An IRepositoryRegistrationOld object if the specified registration exists or null otherwise.
        /// </returns>
        public IRepositoryRegistrationOld GetRepositoryRegistration(String name)
        {
            // Compares Name without regard to case and returns the first hit in
            // RepositoryRegistrations order. For example, 'Sales' matches 'SALES', and a null name
            // matches only a registration whose Name is null.
            return RepositoryRegistrations.FirstOrDefault(registration => String.Compare(registration.Name, name, true) == 0);
        }

        /// <summary>
        /// Gets the repository registration for the given unique name
        /// </summary>
        /// <param name="uniqueName">The unique name.</param>
        public IRepositoryRegistrationOld GetRepositoryRegistrationByUniqueName(string uniqueName)
        {
            // Same first-match, case-insensitive search, applied to UniqueName.
            return
                RepositoryRegistrations.FirstOrDefault(
                    registration => String.Compare(registration.UniqueName, uniqueName, true) == 0);
        }

        /// <summary>
        /// Collects registrations eagerly so that an exception thrown while reading one
        /// configuration is caught here. That configuration is logged and skipped, and the
        /// registrations of the others are still returned.
        /// </summary>
        private IEnumerable<IRepositoryRegistrationOld> GetAllRegistrationsSafe()
        {
            var registrations = new List<IRepositoryRegistrationOld>();

            // Guard against corrupted registry, a file type wrongfully recognized as text file
            foreach (var configuration in Configurations)
            {
                try
                {
                    registrations.AddRange(configuration.Registrations);
                }
                catch (Exception e)
                {
                    ApplicationContext.Log.Error(GetType(), e, "Error loading configuration {0}.", configuration.Name);
                }
            }

            return registrations;
        }

        /// <summary>
        /// Gets the configuration with the specified scope and name.
        /// </summary>
        /// <param name="scope">The scope of the configuration.</param>
        /// <param name="name">The name of the configuration. This parameter is only used if the scope is Enterprise or Service.</param>
        /// <returns>The matching configuration or null.</returns>
        public IRepositoryConfiguration GetConfiguration(ConfigurationScope scope, String name)
        {
            switch (scope)
            {
                case ConfigurationScope.User:
                case ConfigurationScope.Machine:
                    // User and machine return the first configuration of their source, and the
                    // name argument is not used.
                    return _sources.First(s => s.Scope == scope).First();
                case ConfigurationScope.Enterprise:
                case ConfigurationScope.Service:
                    // Enterprise and service look up the configuration by name through the source
                    // indexer.
                    return _sources.First(s => s.Scope == scope)[name];
                default:
                    return null;
            }
        }

        /// <summary>
        /// Loads the configuration with the specified scope and name.
        /// </summary>
        /// <param name="scope">The scope of the configuration.</param>
        /// <param name="source">The name of the configuration. This parameter is only used if the scope is Enterprise or Service.</param>
        /// <returns>The loaded configuration or null if the scope is not supported or loading failed.</returns>
        public IRepositoryConfiguration LoadConfiguration(ConfigurationScope scope, String source)
        {
            Configuration.Configuration configuration;

            // Builds a standalone configuration that is not added to any source and has no
            // manager. For enterprise and service, the source string also serves as the name. Any
            // exception during construction or Load yields null.
            try
            {
                switch (scope)
                {
                    case ConfigurationScope.User:
                        configuration = new UserFileConfiguration(this, null, source);
                        break;
                    case ConfigurationScope.Machine:
                        configuration = new MachineFileConfiguration(this, null, source);
                        break;
                    case ConfigurationScope.Enterprise:
                        {
                            configuration = new EnterpriseConfiguration(this, null, source, source);
                            break;
                        }
                    case ConfigurationScope.Service:
                        {
                            configuration = new RegistrationServiceConfiguration(this, null, source, source);
                            break;
                        }
                    default:
                        return null;
                }

                configuration.Load();

                return configuration;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Adds a configuration for the specified scope. 
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="name">The configuration name.</param>
        /// <param name="description">The (optional) description.</param>
        /// <param name="source">The source. E.g. a file path.</param>
        /// <returns>
        /// The new configuration or null if the scope is not supported by this method.
        /// </returns>
        public IRepositoryConfiguration AddConfiguration(ConfigurationScope scope, String name, String description, String source)
        {
            // Only the enterprise and service sources accept new configurations. Other scopes
            // return null and change nothing.
            if (scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
            {
                var manager = _sources.First(s => s.Scope == scope);
                var configuration = manager.Add(name, source);
                // The description is applied only when the manager actually returned a
                // configuration.
                if (configuration != null) configuration.Description = description;

                return configuration;
            }

            return null;
        }

        /// <summary>
        /// Removes a configuration for the specified scope and name.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="name">The configuration name.</param>
        /// <param name="removeLinks">if set to <c>true</c> modifies all registrations which are resisiding in the deleted configuration.
        /// The <c>ConfigurationType</c> property is set to '[Missing]'.</param>
        public void RemoveConfiguration(ConfigurationScope scope, String name, Boolean removeLinks)
        {
            // Other scopes are ignored without an error.
            if (scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
            {
                _sources.First(s => s.Scope == scope).Remove(name, removeLinks);
            }
        }

        /// <summary>
        /// Reloads all configurations if necessary.
        /// </summary>
        public void Refresh()
        {
            // Delegates to every source in list order.
            foreach (IConfigurationSource source in _sources) source.Refresh();
        }

        /// <summary>
        /// Gets the merged user configuration of the current context.
        /// </summary>
        public IRepositoryConfiguration GetCurrentUserConfiguration()
        {
            // Casts the user configuration to the concrete Configuration type and returns its
            // merged form.
            return (UserConfiguration as Configuration.Configuration).Merge();
        }

        /// <summary>
        /// Gets the merged machine configuration of the current context.
        /// </summary>
        public IRepositoryConfiguration GetMachineConfiguration()
        {
            return (MachineConfiguration as Configuration.Configuration).Merge();
        }

        /// <summary>
        /// Gets the current configuration. This is the local find a repository conenction inside the current context.
        /// </summary>
        public IRepositoryConfiguration GetCurrentConfiguration()
        {
            // In service mode the merged machine configuration is used; otherwise the merged user
            // configuration is used.
            return IsServiceMode ? GetMachineConfiguration() : GetCurrentUserConfiguration();
        }

        /// <summary>
        /// Gets a special configuration that is stored in memory to register temporary repository connections.
        /// </summary>
        internal IRepositoryConfiguration TempConfiguration { get; private set; }

        /// <summary>
        /// Gets an repository service provider that can be used to access the repositories managed by this configuration.
        /// </summary>
        internal List<RepositoryServiceProvider> ServiceProviders { get; private set; }

        /// <summary>
        /// Notifies every registered service provider. With no providers this does nothing.
        /// </summary>
        internal void OnConfigurationChanged()
        {
            foreach (RepositoryServiceProvider serviceProvider in ServiceProviders) serviceProvider.OnConfigurationChanged();
        }

        internal void HandleRepositoryRegistrationChanged(RepositoryRegistrationNotification notification)
        {
            // Forwards the notification to each provider's RepositoryChange handler.
            foreach (RepositoryServiceProvider serviceProvider in ServiceProviders) serviceProvider.RepositoryChange.RepositoryRegistrationChanged(notification);
        }

        internal void TryDeactivateRepository(RepositoryRegistration cos, bool force = false)
        {
            // Asks every provider to disconnect the repository with cos.Id, passing force through
            // unchanged.
            foreach (RepositoryServiceProvider serviceProvider in ServiceProviders) serviceProvider.DisconnectRepository(cos.Id, force);
        }

        public Boolean IsServiceMode
        {
            get
            {
                // True when the application descriptor is of type RepositoryService, or when
                // Processes reports the current process as a server.
                return ApplicationContext.Descriptor.Type == ApplicationType.RepositoryService ||
                       Processes.IsCurrentProcessServer();
            }
        }

        #region nested types

        /// <summary>
        /// In-memory configuration for temporary registrations, reported with Machine scope.
        /// Loading and saving do nothing, so its registrations live only as long as this object.
        /// </summary>
        internal class TemporaryConfiguration : Configuration.Configuration
        {
            public TemporaryConfiguration(ClientConfiguration parent)
                : base(parent, ConfigurationScope.Machine, "TempConfigurationSource", "Memory")
            {
                // Starts with an empty registration collection owned by this configuration.
                _registrations = new RepositoryRegistrations(this);
            }

            protected override Configuration.Configuration CreateInstance(String name, String source)
            {
                // Returns this same instance instead of creating a new one.
                return this;
            }

            protected override void LoadInternal()
            {
            }

            protected override void SaveInternal()
            {
            }
        }
        #endregion
    }
}
