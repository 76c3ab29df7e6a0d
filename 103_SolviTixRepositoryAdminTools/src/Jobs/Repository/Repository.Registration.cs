/*
 * Creates, updates, removes or exports a named repository registration kept in the client
 * configuration sources, driven entirely by the parsed arguments. ProceedRegistration first
 * resolves or creates the target source through EnsureSource, which stores it in _configuration
 * for the later steps. It then searches every source for the name and, depending on the addOnly
 * and changeOnly flags, either fails or dispatches to CreateRegistration or UpdateRegistration.
 * Create and update refuse a database whose repository mode is Soa or SoaInUse, save the provider
 * and full connection string, and then mark the database NonSoa. Every outcome is reported through
 * one JobResult held in _result.
 */
using System;
using System.Linq;
using System.Reflection;

using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Database.Connection;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Common.Database;

namespace SolviTix.Repository.AdminTools.Jobs.Repository
{
	using System.IO;

	using ZalneZa.Repository.Common.Metadata.Administration;
	using ZalneZa.Repository.OldClient;
	using ZalneZa.Repository.OldClient.Configuration;
    using ZalneZa.Common.Security;
    using SolviTix.Repository.AdminTools.Arguments.Repository;
    using SolviTix.Repository.AdminTools.Jobs.Internal;

    internal class RegistrationWorker
	{
		/// <summary>
		/// Exported files get this extension appended unless the given name already ends with it,
		/// compared without regard to case.
		/// </summary>
		private const string RegistrationFileExtension = ".CosReg";
		private const ConfigurationScope DefaultScope = ConfigurationScope.User;
		private static readonly ILogger Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
		private readonly IArgumentProvider _arguments;
		private readonly ClientConfiguration _configurations;
		/// <summary>
		/// Target source chosen by EnsureSource; GetRegistration, CreateRegistration and
		/// UpdateRegistration all read it, so EnsureSource must run first.
		/// </summary>
		private IRepositoryConfiguration _configuration;
		private JobResult _result;
		
		internal RegistrationWorker(IArgumentProvider arguments)
		{
			_arguments = arguments;
			_configurations = ApplicationContext.Configuration;
		}

		/// <summary>
		/// Write-once guard: a second assignment through this setter throws, so each code path sets
		/// at most one result.
		/// </summary>
		private JobResult Result
		{
			set
			{
				if (_result != null)
				{
					throw new Exception("Result has already been set");
				}

				_result = value;
			}
		}

		/// <summary>
		/// addOnly turns an existing name into a failure and changeOnly turns a missing one into a
		/// failure; with both false the call acts as an upsert.
		/// </summary>
		public JobResult ProceedRegistration(bool addOnly, bool changeOnly)
		{
			if (EnsureSource())
			{
				string id = _arguments.GetValue(RepositoryNameArg.ID);

                if (this.ExistRegistration() == false)
                {
                    if (changeOnly)
                    {
                        this.Result = new FailureResult("Repository registration '{0}' doesn't exists.", id);
                    }
                    else
                    {
                        this.CreateRegistration();
                    }
                }
                else
                {
                    if (addOnly)
                    {
                        this.Result = new FailureResult("Repository registration '{0}' already exists.", id);
                    }
                    else
                    {
                        this.UpdateRegistration();
                    }
                }

                // Runs whenever the source was resolved, including after a failure result was set
                // above.
                SsoProviderRegistrationHelper.SynchronizeAuthenticationSystems(id);
            }
            // When EnsureSource fails, it or CreateSource has already set the failure returned
            // here.
            return _result;
		}

		/// <summary>
		/// Only the first source that holds the name is changed and saved; the loop stops there, so
		/// copies in later sources stay.
		/// </summary>
		public JobResult RemoveRegistration()
		{
			string id = _arguments.GetValue(RepositoryNameArg.ID);

			foreach (IRepositoryConfiguration configuration in _configurations.Configurations)
			{
				IRepositoryRegistrationOld registration = configuration.Registrations[id];
				if (registration != null)
				{
					configuration.Registrations.Remove(id);
					configuration.Save();
					// The parent is printed as "<null>" when the registration has no parent
					// configuration.
					Result = new SuccessResult("Repository registration '{0}' was removed from configuration '{1}'", registration.Name, registration.Parent == null ? "<null>" : registration.Parent.Name);
					break;
				}
			}

			// No source contained the name, so nothing was removed.
			if (_result == null)
			{
				Result = new FailureResult("Repository registration '{0}' doesn't exist.", id);
			}

			return _result;
		}

		public JobResult ExportRegistration()
		{
			string id = _arguments.GetValue(RepositoryNameArg.ID);
			string filename = _arguments.GetValue(Arguments.ImportExport.FilenameArg.ID);

			// For example, "backup" becomes "backup.CosReg", while "old.cosreg" is left as it is.
			if (!filename.EndsWith(RegistrationFileExtension, StringComparison.InvariantCultureIgnoreCase))
			{
				filename += RegistrationFileExtension;
			}

			foreach (IRepositoryConfiguration cfg in _configurations.Configurations)
			{
				IRepositoryRegistrationOld reg = cfg.Registrations[id];
				if (reg != null)
				{
					string directory = Path.GetDirectoryName(filename);
					// When the filename has no directory part, the entry assembly's folder is
					// used, or the drive root when that folder is null. CreateDirectory does
					// nothing if the folder already exists.
					directory = string.IsNullOrWhiteSpace(directory) ? (Path.GetDirectoryName(Assembly.GetEntryAssembly().Location) ?? "c:\\") : directory;
					Directory.CreateDirectory(directory);

					try
					{
						using (StreamWriter stream = new StreamWriter(filename))
						{
							stream.Write(reg.Export());
							stream.Close();
						}

						Result = new SuccessResult("Registration of repository '{0}' was successfully exported to '{1}'", id, filename);
					}
					catch (Exception e)
					{
						// Any I/O error while writing is turned into a failure result, so the
						// exception does not propagate.
						Result = new FailureResult(e, "Error: writing file:{0}", filename);
					}

					// Export stops at the first source holding the name, whether the write
					// succeeded or not.
					break;
				}
			}

			if (_result == null)
			{
				Result = new FailureResult("Repository registration '{0}' doesn't exist.", id);
			}

			return _result;
		}

		/// <summary>
		/// Resolves the target source from the scope and name arguments, where the name defaults to
		/// the scope's text. Creates it only for Service (which needs admin credentials) or
		/// Machine scope; any other missing scope yields a failure result.
		/// </summary>
		private bool EnsureSource()
		{
			ConfigurationScope scope = _arguments.GetValue(SourceScopeArg.ID, DefaultScope);
			string name = _arguments.GetValue(SourceNameArg.ID, scope.ToString());

			_configuration = _configurations.GetConfiguration(scope, name);
			if(_configuration == null)
			{
				Log.Info("Source '{0}' (scope:{1}) doesn't exist. Creating new..", name, scope);

				if (scope == ConfigurationScope.Service)
				{
					string adminUser = _arguments.GetValue(SourceAdminUserArg.ID, null);
					string adminPassword = _arguments.GetValue(SourceAdminPasswordArg.ID, null);

					if (adminUser != null && adminPassword != null)
					{
						_configuration = CreateSource();
						if (_configuration != null)
						{
							// The password passed on is taken from the typed argument's Password
							// property. The plain string read above only serves the null check and
							// the message.
							adminPassword = _arguments.GetArgument<SourceAdminPasswordArg>().Password;
							_configuration.SetAdministrationAccess(adminUser, adminPassword);
						}
					}
					else
					{
						Result = new FailureResult("Can't create source in scope {0}. Administration information hasn't been specified ({1}:{2}, {3}:{4})", scope, SourceUriArg.ID.AsString, SourceAdminUserArg.ID.AsString, adminUser, SourceAdminPasswordArg.ID.AsString, adminPassword);
					}
				}
				else if( scope == ConfigurationScope.Machine)
				{
					_configuration = CreateSource();
				}
				else
				{
					Result = new FailureResult("Can only create {0} and {1} source. Requested:{2}", ConfigurationScope.Machine, ConfigurationScope.Service, scope);
				}

				// Logged for every creation attempt, including the scopes that are refused.
				Log.Info("Source '{0}' (scope:{1}) {2} created", name,scope, (_configuration == null) ? "was NOT" : "was successfully");
			}

			return (_configuration != null);
		}

		/// <summary>
		/// Reads scope and name with the same defaults as EnsureSource, so the source it adds
		/// matches the one that was looked up. A URI argument is required; without it, this sets a
		/// failure and returns null.
		/// </summary>
		private IRepositoryConfiguration CreateSource()
		{
			IRepositoryConfiguration cfg;
			ConfigurationScope scope = _arguments.GetValue(SourceScopeArg.ID, DefaultScope);
			string name = _arguments.GetValue(SourceNameArg.ID, scope.ToString());
			string uri = _arguments.GetValue(SourceUriArg.ID, null);

			if (uri != null)
			{
				cfg = _configurations.AddConfiguration(scope, name, string.Empty, uri);
				cfg.Description = _arguments.GetValue(SourceDescriptionArg.ID, string.Empty);
			}
			else
			{
				cfg = null;
				Result = new FailureResult("Can't create source of type {0}. Source hasn't been specified (argument:{1})", scope, SourceUriArg.ID.AsString);
			}

			return cfg;
		}
		/// <summary>
		/// The SOA check runs before anything is saved, so a refusal leaves the configuration
		/// unchanged. The order is: add the registration, save, optionally store machine-wide
		/// credentials, then set the mode to NonSoa.
		/// </summary>
		private void CreateRegistration()
		{
			string registrationName = this._arguments.GetValue(RepositoryNameArg.ID);
			IRepositoryRegistrationOld registration = this.GetRegistration();
			
            // Only the resolved source is checked here, whereas ExistRegistration searches all
            // sources.
            if (registration == null)
			{
                Log.Debug("Creating registration '{0}'..", registrationName);

				IConnectionStringBuilder csb = new ConnectionStringBuilder(this._arguments)
					.GetBuilder();

				if (this.CheckRepositoryMode(csb) == false)
				{
					this.Result = new FailureResult("Cannot create Repository registration '{0}', because the database is being used in SOA.", registrationName);
					return;
				}

				this._configuration.Registrations.Add(registrationName, csb.ProviderType, csb.GetFull());
				this._configuration.Save();

				// With the all-users flag, machine-level credentials are saved for this
				// registration: basic authentication, user "Admin", an empty password and
				// automatic login.
				if (this._arguments.GetValue<bool>(AllUsersArg.ID, false))
				{
                    new QuateTo.Tools.Authentication.AuthenticationCredentials(
                        "COS", registrationName)
                    {
                        Authentication = QuateTo.Tools.Authentication.AuthenticationType.BasicAuthentication,
                        SsoProviderType = Guid.Empty,
                        UserName = "Admin",
                        Password = string.Empty,
                        SavePassword = true,
                        AutomaticLogin = true
                    }.SaveMachine();
				}

				this.SetRepositoryMode(csb);
				this.Result = new SuccessResult("Repository registration '{0}' has been created", registrationName);

			    Log.Debug("Creating registration '{0}... succeeded'", registrationName);
			}
			else
			{
				this.Result = new FailureResult("Repository registration '{0}' already exists.", registrationName);
			}
		}

		private void UpdateRegistration()
		{
			// Looks only in the resolved source. A name found by ExistRegistration in a different
			// source therefore ends in the "Can't find registration" failure.
			IRepositoryRegistrationOld registration = this.GetRegistration();

			if (registration != null)
			{
				IConnectionStringBuilder csb = new ConnectionStringBuilder(this._arguments)
					.GetBuilder();

				if (this.CheckRepositoryMode(csb) == false)
				{
					this.Result = new FailureResult("Cannot update Repository registration '{0}', because the database is being used in SOA.", registration.Name);
					return;
				}

				registration.Provider = csb.ProviderType;
				registration.ConnectionString = csb.GetFull();
				this._configuration.Save();

				this.SetRepositoryMode(csb);
				// Assigns the field directly instead of using the Result setter, so the write-once
				// check is not applied here.
				this._result = new SuccessResult("Registration '{0}' has been updated.", registration.Name);
			}
			else
			{
				string registrationName = this._arguments.GetValue(RepositoryNameArg.ID);
				this._result = new FailureResult("Can't find registration {0}. Cannot update.", registrationName);
			}
		}

        /// <summary>
        /// Matches names across every source without regard to case, and stops at the first source
        /// that has one. The configurations are refreshed before the scan.
        /// </summary>
        private bool ExistRegistration()
        {
            bool rs = false;
            this._configurations.Refresh();

            string repositoryName = this._arguments.GetValue(RepositoryNameArg.ID);

            foreach (IRepositoryConfiguration config in this._configurations.Configurations)
            {
                IRepositoryRegistrations registrations = config.Registrations;

                if (registrations.Any(registration =>
                    string.Equals(repositoryName, registration.Name, StringComparison.InvariantCultureIgnoreCase)))
                {
                    Log.Debug("Registration '{0}' already exist (scope:{1} source-name:{2})", repositoryName, config.Type, config.Name);
                    rs = true;
                    break;
                }
            }

            return rs;
        }

		private IRepositoryRegistrationOld GetRegistration()
		{
			string registrationName = this._arguments.GetValue(RepositoryNameArg.ID);
			// A null result means the name is not registered in this source; the callers test for
			// that.
			IRepositoryRegistrationOld registration = this._configuration.Registrations[registrationName];

			return registration;
		}

		private bool CheckRepositoryMode(IConnectionStringBuilder csb)
		{
			RepositoryMode mode = ApplicationContext.Manager.Service<IRepositorySchemaAccess>().GetRepositoryMode(csb);
			// Only the Soa and SoaInUse modes block changes; any other mode returned for the
			// database allows them.
			return mode != RepositoryMode.Soa && mode != RepositoryMode.SoaInUse;
		}

		private void SetRepositoryMode(IConnectionStringBuilder csb)
		{
			// Called only after a successful save, so the database is recorded as NonSoa once a
			// registration points to it.
			ApplicationContext.Manager.Service<IRepositorySchemaAccess>().SetRepositoryMode(csb, RepositoryMode.NonSoa);
		}
	}
}
