namespace AlnoLix.Tools.Configuration
{
	using AlnoLix.Resource;
	using AlnoLix.Tools.Log;
	using QuateTo.Resources;
	using ZalneZa.Common.Xml;
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.IO.IsolatedStorage;
	using System.Linq;
	using QuateTo.Tools;

	/// <summary>
	/// Handles the configuration of the Dynamic Warehouse core.
	/// </summary>
	public sealed class DWCoreConfiguration
	{
		#region Private members

		private static DWCoreConfiguration _instance;
		private List<IConfigurationSource> _sources;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the default configuration file name.
		/// </summary>
		public static string ConfigurationFileName { get { return "CommonObjectStore.config"; } }

		/// <summary>
		/// Gets the current instance of this class.
		/// </summary>
		public static DWCoreConfiguration Singleton
		{
			get
			{
				// The instance is created on first access and kept; there is no locking, so two
				// threads reading this at once can each build and load their own instance, and the
				// last assignment wins.
				DWCoreConfiguration theInstance = (_instance == null) ? new DWCoreConfiguration(false) : _instance;
				_instance = theInstance;
				return theInstance;
			}
		}

		/// <summary>
		/// Gets information about the BI products currently loaded on this machine
		/// </summary>
		public Processes Processes { get; private set; }

		/// <summary>
		/// Gets all configurations of the Dynamic Warehouse core.
		/// </summary>
		public IEnumerable<IRepositoryConfiguration> Configurations
		{
			get
			{
				return
					from source in _sources
					from configuration in source
					select configuration;
			}
		}

		/// <summary>
		/// Gets the current user's configuration.
		/// </summary>
		public IRepositoryConfiguration UserConfiguration
		{
			get { return this.GetConfiguration(ConfigurationScope.User, null); }
		}

		/// <summary>
		/// Gets the machine configuration.
		/// </summary>
		public IRepositoryConfiguration MachineConfiguration
		{
			get { return this.GetConfiguration(ConfigurationScope.Machine, null); }
		}

		/// <summary>
		/// Gets the Enterprise configurations.
		/// </summary>
		public IEnumerable<IRepositoryConfiguration> EnterpriseConfigurations
		{
			get { return _sources.First(s => s.Scope == ConfigurationScope.Enterprise); }
		}

		/// <summary>
		/// Gets the Service configurations.
		/// </summary>
		public IEnumerable<IRepositoryConfiguration> ServiceConfigurations
		{
			get { return _sources.First(s => s.Scope == ConfigurationScope.Service); }
		}

		/// <summary>
		/// Gets all repository registrations.
		/// </summary>
		public IEnumerable<IRepositoryRegistration> RepositoryRegistrations
		{
			get
			{
				return
					from source in _sources
					from configuration in source
					from registration in configuration.Registrations
					select registration;
			}
		}

		#endregion

		#region Construction

		/// <summary>
		/// When onlyLocal is true only the user and machine file sources are created, so Enterprise
		/// and Service lookups on such an instance fail in First with InvalidOperationException.
		/// </summary>
		private DWCoreConfiguration(bool onlyLocal)
		{
			_sources = new List<IConfigurationSource>();
			// The order of sources matters: Configurations and RepositoryRegistrations enumerate
			// them in list order, so user registrations come before machine ones, then Enterprise
			// and Service.
			_sources.Add(new ConfigFileManager(this, true));
			_sources.Add(new ConfigFileManager(this, false));

			if (!onlyLocal)
			{
				_sources.Add(new EnterpriseRegistryManager(this));
				_sources.Add(new RegistrationServiceManager(this));
			}

			// Every source is loaded before Processes is set, so code reached from Load must not
			// rely on Processes.
			foreach (var source in _sources)
				source.Load();

			this.Processes = new Processes();
		}

		/// <summary>
		/// Initializes a new instance of Configuration. 
		/// </summary>
		public DWCoreConfiguration(string userConfigPath, string machineConfigPath)
		{
			_sources = new List<IConfigurationSource>();
			_sources.Add(new ConfigFileManager(this, true, userConfigPath));
			_sources.Add(new ConfigFileManager(this, false, machineConfigPath));
			_sources.Add(new EnterpriseRegistryManager(this));
			_sources.Add(new RegistrationServiceManager(this));

			foreach (var source in _sources)
				source.Load();

			this.Processes = new Processes();
		}

		#endregion

		#region IRepositoryManager implementation

		/// <summary>
		/// Returns a repository registration corresponding to the specified name
		/// </summary>
		/// <param name="name">name of the registration to return</param>
		public IRepositoryRegistration GetRepositoryRegistration(string name)
		{
			// Name matching ignores case, and the first match in source order wins when the same
			// name exists in several scopes.
			return this.RepositoryRegistrations.FirstOrDefault(registration => string.Compare(registration.Name, name, true) == 0);
		}

		/// <summary>
		/// Returns a configuration by its corresponding scope and name
		/// </summary>
		/// <param name="scope">configuration scope</param>
		/// <param name="name">configuration name (for Enterprise configurations only)</param>
		public IRepositoryConfiguration GetConfiguration(ConfigurationScope scope, string name)
		{
			switch (scope)
			{
				case ConfigurationScope.User:
				case ConfigurationScope.Machine:
					// User and Machine sources are expected to hold exactly one configuration;
					// First throws if the source is empty.
					return _sources.First(s => s.Scope == scope).First();
				case ConfigurationScope.Enterprise:
				case ConfigurationScope.Service:
					// For Enterprise and Service the name selects one of several configurations;
					// what a missing name yields depends on the source indexer.
					return _sources.First(s => s.Scope == scope)[name];
			}
			return null;
		}

		/// <summary>
		/// Returns a configuration by its corresponding scope and source
		/// </summary>
		/// <param name="scope">configuration scope</param>
		/// <param name="source">source for the specified scope (name for Enterprise/Service configurations or file path for the User/Machine)</param>
		public IRepositoryConfiguration LoadConfiguration(ConfigurationScope scope, string source)
		{
			Configuration configuration = null;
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
						// The source string is passed as both name and source of the new
						// configuration.
						configuration = new EnterpriseConfiguration(this, null, source, source);
						break;
					case ConfigurationScope.Service:
						configuration = new RegistrationServiceConfiguration(this, null, source, source);
						break;
					default:
						return null;
				}
				// Load failures are swallowed below and reported only as a null return.
				configuration.Load();
				return configuration;
			}
			catch (Exception)
			{
				// Not important as load result is tested in user interface
			}
			return null;
		}

		/// <summary>
		/// Adds an (Enterprise/Service) configuration
		/// </summary>
		/// <param name="scope">scope (must be Enterprise or Service)</param>
		/// <param name="name">name of the configuration to add (must be unique)</param>
		/// <param name="description">description of the configuration to add</param>
		/// <param name="source">source of the configuration</param>
		public IRepositoryConfiguration AddConfiguration(ConfigurationScope scope, string name, string description, string source)
		{
			if (scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
			{
				var configurationSource = _sources.First(s => s.Scope == scope);
				// The description is set only when the source returns a configuration; a null
				// result is passed back unchanged.
				var configuration = configurationSource.Add(name, source); 
				if (configuration != null)
					configuration.Description = description;
				return configuration;
			}
			return null;
		}

		/// <summary>
		/// Removes an Enterprise configuration
		/// </summary>
		/// <param name="scope">scope (must be Enterprise or Service)</param>
		/// <param name="name">Enterprise configuration name</param>
		public void RemoveConfiguration(ConfigurationScope scope, string name)
		{
			if (scope == ConfigurationScope.Enterprise || scope == ConfigurationScope.Service)
			{
				var configurationSource = _sources.First(s => s.Scope == scope);
				configurationSource.Remove(name);
			}
		}

		/// <summary>
		/// Instruct the DWCore to load configurations compatible with 5.0.4.0.
		/// </summary>
		/// <returns>An object used to autocorrect all changes made to the configuration files once disposed.</returns>
		/// <remarks>Use this method when DWCore must use the 5.0.4.0 configuration file.
		/// This is helpful when DWCore is installed with another Dynamic Warehouse products which use the 5.0.4.0 configuration file.
		/// When the object returned by this method is disposed, DWCore will use its own configuration; restoring the machine to its original state.
		/// </remarks>
		public IDisposable RunConfigurationCompatibilityMode()
		{
			FileConfiguration userConfiguration = UserConfiguration as FileConfiguration;
			FileConfiguration machineConfiguration = MachineConfiguration as FileConfiguration;
			CompatibilityModeRestorer restorer = new CompatibilityModeRestorer();

			// A user file already under the 5.0 folder needs no copy; otherwise it is copied to
			// the compatibility path and that copy is recorded for deletion on dispose.
			if (userConfiguration.Source.IndexOf("\\TORVODEX\\DWCore\\5.0") < 0)
			{
				try
				{
					string pathThemporaryDefinition = ConfigFileManager.GetConfigurationPath(true, true, true);
					// Overwrite is allowed, so an existing file at the compatibility path is
					// replaced.
					File.Copy(userConfiguration.FullSourcePath, pathThemporaryDefinition, true);
					restorer.TemporaryFiles.Add(pathThemporaryDefinition);
				}
				catch(Exception exp)
				{
					// A failed copy is logged and skipped; the restorer then holds only the copies
					// that succeeded.
					LOG.WriteError(exp);
				}
			}

			if(machineConfiguration.Source.IndexOf("\\TORVODEX\\DWCore\\5.0") < 0)
			{
				try
				{
					string pathThemporaryDefinition = ConfigFileManager.GetConfigurationPath(false, true, true);
					File.Copy(machineConfiguration.FullSourcePath, pathThemporaryDefinition, true);
					restorer.TemporaryFiles.Add(pathThemporaryDefinition);
				}
				catch (Exception exp)
				{
					LOG.WriteError(exp);
				}
			}

			return restorer;
		}
		#endregion

		/// <summary>
		/// Refreshes all configurations from the data source.
		/// </summary>
		public void Refresh()
		{
			foreach (var source in _sources)
				source.Refresh();
		}

		/// <summary>
		/// Gets the current user's configuration.
		/// </summary>
		/// <returns>A read-only configuration</returns>
		public IRepositoryConfiguration GetCurrentUserConfiguration()
		{
			// Returns the merged result rather than the editable user configuration.
			return (this.UserConfiguration as Configuration).Merge();
		}

		/// <summary>
		/// Gets the machine configuration.
		/// </summary>
		/// <returns>A read-only configuration</returns>
		public IRepositoryConfiguration GetMachineConfiguration()
		{
			return (this.MachineConfiguration as Configuration).Merge();
		}

		public IRepositoryConfiguration GetCurrentConfiguration()
		{
			// Services and server processes use the machine configuration; every other process
			// uses the current user's.
			if (ZalneZaApplications.Current.Type == ZalneZaApplicationType.Service || Processes.IsCurrentProcessServer())
				return this.GetMachineConfiguration();
			return this.GetCurrentUserConfiguration();
		}

		internal static DWCoreConfiguration GetInstanceForLog()
		{
			// Builds a separate, file-only instance that is never stored in the singleton.
			return new DWCoreConfiguration(true);
		}

		private class CompatibilityModeRestorer : IDisposable
		{
			public CompatibilityModeRestorer()
			{
				TemporaryFiles = new List<string>();
			}

			public List<string> TemporaryFiles { get; private set; }

			public void Dispose()
			{
				// Each deletion is attempted independently; a failure on one file does not stop
				// the others and is ignored.
				foreach (string path in TemporaryFiles)
				{
					try
					{
						File.Delete(path);
					}
					catch (Exception)
					{
					}
				}
				// Clearing makes a second Dispose call do nothing.
				TemporaryFiles.Clear();
			}
		}
	}
}
