/*
 * Registers a repository database in a configuration source from command-line arguments.
 * ProceedRegistration loads the shared configuration set first and then makes sure the target
 * source exists, creating a Service or Enterprise source when asked. It then creates or updates
 * the named registration. Which one happens depends on whether any source already holds that name
 * and on the add-only and change-only flags. Outcomes go into _result, mostly through the Result
 * setter, which refuses a second assignment.
 */
using System.Linq;
using System.Reflection;

using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Logging;

using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
using SolviTix.Repository.AdminTools.Common;

using AlnoLix.ServerLibrary;
using AlnoLix.ServerLibrary.SqlRepository;
using AlnoLix.Tools.Configuration;
using AlnoLix.Tools.SSO;

namespace SolviTix.Repository.AdminTools.Jobs.Repository
{
    /// <summary>
    /// RegistrationWorker
    /// </summary>
    internal class RegistrationWorker
    {
        /// <summary>
        /// Picks the database name stored with a new registration: the initial catalog for SQL
        /// Server. For Oracle it takes the TNS value when given, otherwise the server name.
        /// </summary>
        private class GetDatabaseNameService : ProviderArgService<string>
        {
            private readonly IArgumentProvider arguments;

            public GetDatabaseNameService(IArgumentProvider arguments)
            {
                this.arguments = arguments;
            }

            public override void RunMicrosoft()
            {
                Result = arguments.GetValue(DBInitCatalogArg.ID);
            }

            public override void RunOracle()
            {
                // TNS wins over the server when both are present, the same preference
                // OracleBuilder uses for its data source.
                ArgId id = arguments.IsPresent(TNSArg.ID) ? TNSArg.ID : DBServerArg.ID;
                Result = arguments.GetValue(id);
            }
        }

        private static readonly ILogger _logger = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>
		/// Used when no scope argument is given. The source name then defaults to the scope's text,
		/// so the default name is Machine.
		/// </summary>
		private const ConfigurationScope DefaultScope = ConfigurationScope.Machine;

        private readonly IArgumentProvider arguments;

        /// <summary>
        /// Assigned by LoadConfigurations. EnsureSource, CreateSource and ExistRegistration
        /// dereference it, so ProceedRegistration must load it before anything else.
        /// </summary>
        private DWCoreConfiguration _sources;

        /// <summary>
        /// The source chosen or created by EnsureSource; new registrations are looked up, added and
        /// saved only in this source.
        /// </summary>
        private IRepositoryConfiguration _source;

        private JobResult _result;

        internal RegistrationWorker(IArgumentProvider arguments)
        {
            this.arguments = arguments;
        }

        /// <summary>
        /// Write-only guard: a second assignment throws, so each path may record at most one
        /// outcome through this property.
        /// </summary>
        private JobResult Result
        {
            set
            {
                if (_result != null)
                {
                    throw new System.Exception("Result has already been set");
                }
                _result = value;
            }
        }

        /// <summary>
        /// addOnly fails when the name already exists, and changeOnly fails when it does not; with
        /// both false the call creates or updates as needed. When EnsureSource returns false, every
        /// branch that led there has already recorded a failure, and that failure is returned.
        /// </summary>
        public JobResult ProceedRegistration(bool addOnly, bool changeOnly)
        {
            LoadConfigurations();
            if (EnsureSource())
            {
                if (!ExistRegistration())
                {
                    if (changeOnly)
                    {
                        string repositoryName = arguments.GetValue(RepositoryNameArg.ID);
                        Result = new FailureResult("Repository registration '{0}' doesn't exists.", repositoryName);
                    }
                    else
                    {
                        CreateRegistration();
                    }
                }
                else if (addOnly)
                {
                    string repositoryName = arguments.GetValue(RepositoryNameArg.ID);
                    Result = new FailureResult("Repository registration '{0}' already exists.", repositoryName);
                }
                else
                {
                    UpdateRegistration();
                }
            }
            return _result;
        }

        private void LoadConfigurations()
        {
            _logger.Debug("Loading sources and registrations...");
            _sources = DWCoreConfiguration.Singleton;
            _logger.Debug("Loading sources and registrations... OK");
        }

        /// <summary>
        /// Makes sure that the source exists (creates it if specifed through argument)
        /// </summary>
        /// <returns>if work can continue</returns>
        private bool EnsureSource()
        {
            // CreateSource resolves scope and name the same way, so both refer to the same source.
            // With neither argument given, both yield scope Machine and name Machine.
            ConfigurationScope scope = arguments.GetValue(SourceScopeArg.ID, DefaultScope);
            string sourceName = arguments.GetValue(SourceNameArg.ID, scope.ToString());
            _source = _sources.GetConfiguration(scope, sourceName);

            // A missing source is created only for Service scope, which also needs admin user and
            // password, or for Enterprise scope. Any other scope, including the Machine default,
            // records a failure.
            if (_source == null)
            {
                _logger.Info("Source '{0}' (scope:{1}) doesn't exist. Creating new..", sourceName, scope);
                if (scope == ConfigurationScope.Service)
                {
                    string username = arguments.GetValue(SourceAdminUserArg.ID, null);
                    string password = arguments.GetValue(SourceAdminPasswordArg.ID, null);
                    if (username != null && password != null)
                    {
                        // If CreateSource returns null it has already recorded a failure, and
                        // admin access is skipped. Otherwise the password is re-read from
                        // SourceAdminPasswordArg.Password before it is applied together with the
                        // user name.
                        _source = CreateSource();
                        password = arguments.GetArgument<SourceAdminPasswordArg>().Password;
                        if (_source != null)
                        {
                            _source.SetAdministrationAccess(username, password);
                        }
                    }
                    else
                    {
                        Result = new FailureResult(
                            "Can't create source in scope {0}. Administration information hasn't been specified ({1}:{2}, {3}:{4})",
                            scope,
                            SourceUriArg.LongName, SourceAdminUserArg.LongName, username,
                            SourceAdminPasswordArg.LongName, password);
                    }
                }
                else if (scope == ConfigurationScope.Enterprise)
                {
                    _source = CreateSource();
                }
                else
                {
                    Result = new FailureResult(
                        "Can only create {0} and {1} source. Requested:{2}",
                        ConfigurationScope.Enterprise,
                        ConfigurationScope.Service,
                        scope);
                }
                // This log line is written whether or not creation worked; callers act only on the
                // return value below.
                _logger.Info("Source '{0}' (scope:{1}) {2} created", sourceName, scope, _source != null ? "was successfully" : "was NOT");
            }
            return _source != null;
        }

        /// <summary>
        /// Process arguments and creates new source
        /// </summary>
        /// <returns></returns>
        private IRepositoryConfiguration CreateSource()
        {
            // Creating any source requires the source URI argument. Without it a failure is
            // recorded and null is returned.
            ConfigurationScope scope = arguments.GetValue(SourceScopeArg.ID, DefaultScope);
            string sourceName = arguments.GetValue(SourceNameArg.ID, scope.ToString());
            string sourceUri = arguments.GetValue(SourceUriArg.ID, null);
            IRepositoryConfiguration result;
            if (sourceUri != null)
            {
                // Adds the configuration under the resolved scope and name with the given URI. Its
                // description defaults to empty text.
                result = _sources.AddConfiguration(scope, sourceName, string.Empty, sourceUri);
                result.Description = arguments.GetValue(SourceDescriptionArg.ID, string.Empty);
            }
            else
            {
                result = null;
                Result = new FailureResult("Can't create source of type {0}. Source hasn't been specified (argument:{1})", scope, SourceUriArg.LongName);
            }
            return result;
        }

        private void CreateRegistration()
        {
            string repositoryName = arguments.GetValue(RepositoryNameArg.ID);
            IRepositoryRegistration registration = GetRegistration();
            if (registration == null)
            {
                _logger.Debug("Creating registration '{0}'..", repositoryName);

                // The database name comes from GetDatabaseNameService, and the type and connection
                // string come from a ConnectionStringBuilder over the same arguments. The full
                // ConnectionString is stored, not the NoPassword form.
                string databaseName = arguments.GetArgument<ProviderArg>().RunService(new GetDatabaseNameService(arguments));

                ConnectionStringBuilder csb = ConnectionStringBuilder.Create(arguments);
                _source.Registrations.Add(repositoryName, ConfigurationFactory.CreateDatabase(databaseName, csb.DBType, csb.ConnectionString));
                // The source is saved before the optional credentials step, so the registration is
                // already persisted if that step throws.
                _source.Save();

                // With the all-users flag, machine-level credentials for this repository are
                // saved. They use basic authentication, user Admin, an empty password, password
                // saving and automatic login on, and an empty SSO provider id.
                bool allUsers = arguments.GetValue(AllUsersArg.ID, false);
                if (allUsers)
                {
                    AuthenticationCredentials ac = new AuthenticationCredentials("COS", repositoryName)
                                                       {
                                                           Authentication = AuthenticationType.BasicAuthentication,
                                                           SsoProviderType = System.Guid.Empty,
                                                           UserName = "Admin",
                                                           Password = string.Empty,
                                                           SavePassword = true,
                                                           AutomaticLogin = true
                                                       };

                    ac.SaveMachine();
                }

                Result = new SuccessResult("Repository registration '{0}' has been created", repositoryName);
                _logger.Debug("Creating registration '{0}... succeeded'", repositoryName);
            }
            else
            {
                Result = new FailureResult("Repository registration '{0}' already exists.", repositoryName);
            }
        }

        /// <summary>
        /// Rewrites the database type and connection string of an existing registration in _source,
        /// then saves the source. It writes _result directly, so the once-only check of the Result
        /// setter is not applied.
        /// </summary>
        private void UpdateRegistration()
        {
            // A name held only by another source passes ExistRegistration but is not found here,
            // and that case ends in the failure branch.
            IRepositoryRegistration registration = GetRegistration();
            if (registration != null)
            {
                var csb = ConnectionStringBuilder.Create(arguments);
                registration.Database.Type = csb.DBType;
                registration.Database.ConnectionString = csb.ConnectionString;
                _source.Save();
                _result = new SuccessResult("Registration '{0}' has been updated.", registration.Name);
            }
            else
            {
                string name = arguments.GetValue(RepositoryNameArg.ID);
                _result = new FailureResult("Can't find registration {0}. Cannot update.", name);
            }
        }

        private bool ExistRegistration()
        {
            _sources.Refresh();

            string repositoryName = arguments.GetValue(RepositoryNameArg.ID);

            foreach (var source in _sources.Configurations)
            {
                // Names compare case-insensitively across every source, so Repo1 matches an
                // existing repo1 in any scope.
                if (source.Registrations.Any(registration => string.Compare(repositoryName, registration.Name, true) == 0))
                {
                    _logger.Debug("Registration '{0}' already exist (scope:{1} source-name:{2})", repositoryName, source.Type, source.Name);
                    return true;
                }                
            }
            return false;
        }

        private IRepositoryRegistration GetRegistration()
        {
            string repositoryName = arguments.GetValue(RepositoryNameArg.ID);

            // Uses the indexer of _source only; callers test the result for null before using it.
            IRepositoryRegistration item = _source.Registrations[repositoryName];    
            return item;
        }
    }
}
