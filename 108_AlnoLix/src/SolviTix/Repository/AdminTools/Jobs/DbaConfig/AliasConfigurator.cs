/*
 * Applies settings from a job's command-line arguments to a project data source and one of its
 * aliases. Configure opens CheckableManager scopes for the data source and then the alias. It
 * renames the alias, updates authentication on the data source's default setting, runs the
 * subclass's ConfigureSpecific step, and then calls Update(true) on the alias and after that on
 * the data source. A setting changes only when its argument was given, and each change made here
 * is logged at debug level, with the password value left out of the log.
 */
using System;
using System.Reflection;

using ZalneZa.Common.CommandLine.Logging;
using ZalneZa.Common.ConsoleTools;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    /// <summary>
    /// Subclasses supply ConfigureSpecific; the job, data source and alias passed in are held in
    /// readonly fields for the object's lifetime.
    /// </summary>
    internal abstract class AliasConfigurator
    {
        #region Constructor

        protected AliasConfigurator(Job job, ProjectDataSource dataSource, ProjectAlias alias)
        {
            _job = job;
            _dataSource = dataSource;
            _alias = alias;
        }

        #endregion

        // actual configuration
        protected abstract void ConfigureSpecific();

        /// <summary>
        /// ConfigureSpecific runs after the name and authentication have been applied and before
        /// either Update call.
        /// </summary>
        public void Configure()
        {
            // The nested using blocks dispose the alias scope right after the alias Update, and
            // only then is the data source updated and its scope disposed.
            using (new CheckableManager(_dataSource, OperationType.None))
            {
                using (new CheckableManager(_alias, OperationType.None))
                {
                    ConfigureAliasName();
                    ConfigureAuthentication();

                    ConfigureSpecific();

                    _alias.Update(true);
                }
                _dataSource.Update(true);
            }
        }

        private void ConfigureAliasName()
        {
            // A null result means no rename, and the alias keeps its current name.
            var nameArg = _job.GetArgument<DBANewNameArg>();
            if (nameArg != null)
            {
                _logger.Debug("Configuring AliasName: '{0}' -> '{1}'", Alias.Name, nameArg.Value);
                Alias.Name = nameArg.Value;
            }
        }

        private void ConfigureAuthentication()
        {
            var authArg = _job.GetArgument<DBAAuthArg>();
            var userArg = _job.GetArgument<DBAAuthUserArg>();
            var passwordArg = _job.GetArgument<DBAAuthPasswordArg>();
            var autoConnArgs = _job.GetArgument<DBAAutoConnectArg>();
            // Settings are scanned only when at least one of the four authentication arguments is
            // given.
            if ((authArg != null) || (userArg != null) || (passwordArg != null) || (autoConnArgs != null))
            {
                foreach (ProjectDataSourceSetting _setting in DataSource.ProjectDataSourceSettings)
                {
                    // Only the first default setting is changed, because the break after its
                    // Update ends the loop.
                    if (_setting.IsDefault)
                    {
                        using (new CheckableManager(_setting, OperationType.None))
                        {
                            if (authArg != null)
                            {
                                _logger.Debug("Configuring authentication-type: '{0}' -> '{1}'",
                                    _setting.DatabaseAuthenticationTypeEnum, authArg.Type);
                                _setting.DatabaseAuthenticationTypeEnum = authArg.Type;
                            }
                            if (userArg != null)
                            {
                                _logger.Debug("Configuring authentication-name: '{0}' -> '{1}'", _setting.UserName, userArg.Value);
                                _setting.UserName = userArg.Value;
                                // Giving a user name also turns StoreUserName on; the password
                                // branch sets StorePassword in the same way.
                                _setting.StoreUserName = true;
                            }
                            if (passwordArg != null)
                            {
                                _logger.Debug("Configuring authentication-password");
                                _setting.Password = passwordArg.Password;
                                _setting.StorePassword = true;
                            }
                            if (autoConnArgs != null)
                            {
                                _logger.Debug("Configuring auto-connect: '{0}' -> '{1}'", _setting.DoConnect, autoConnArgs.IsTrue);
                                _setting.DoConnect = autoConnArgs.IsTrue;
                            }
                            // Update(true) runs inside the setting's own scope, before the break
                            // leaves the loop.
                            _setting.Update(true);
                            break;
                        }
                    }
                }
            }
        }

        protected Job Job { get { return _job; } }
        protected ProjectDataSource DataSource { get { return _dataSource; } }
        protected ProjectAlias Alias { get { return _alias; } }
        protected ILogger Logger { get { return _logger; } }

        #region Fields

        /// <summary>
        /// A single logger is shared by all instances and subclasses. It is named after
        /// AliasConfigurator, because GetCurrentMethod in a static field initializer returns this
        /// class's static constructor.
        /// </summary>
        private static readonly ILogger _logger = ZalneZa.Common.CommandLine.Logging.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Job _job;
        private readonly ProjectDataSource _dataSource;
        private readonly ProjectAlias _alias;

        #endregion
    }
}
