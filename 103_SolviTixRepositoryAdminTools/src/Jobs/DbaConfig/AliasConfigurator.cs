/*
 * Applies command-line settings to a repository project alias and its data source while keeping
 * both checked out for the duration. Configure checks out the data source and then the alias. It
 * then applies the alias name, authentication and subclass-specific settings, and writes them with
 * alias.Update. After that it checks the alias in, updates the data source and checks that in,
 * with try/finally blocks so check-ins happen even when a step throws. Each setting changes only
 * when its argument is present. Authentication settings go only to the first default data-source
 * setting, which is checked out and updated separately.
 */
using ZalneZa.Common;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.Log;
using ZalneZa.Repository.Metadata.Objects;
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using System;
using System.Reflection;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig
{
    internal abstract class AliasConfigurator
    {
        /// <summary>
        /// One logger is shared by all configurators and exposed to subclasses through Logger.
        /// </summary>
        private static readonly ILogger Log = ZalneZa.Common.Console.Log.Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        private readonly Job _job;

        private readonly ProjectDataSource _dataSource;
        private readonly ProjectAlias _alias;

        #region Abstract members

        /// <summary>
        /// Subclass hook that runs while both the data source and the alias are checked out, and
        /// before the alias is updated.
        /// </summary>
        protected abstract void ConfigureSpecific();

        #endregion

        #region Constructor

        protected AliasConfigurator(Job job, ProjectDataSource dataSource, ProjectAlias alias)
        {
            _job = job;

            _dataSource = dataSource;
            _alias = alias;
        }

        #endregion

        #region Class properties

        protected Job Job
        {
            get { return _job; }
        }

        protected ProjectDataSource DataSource
        {
            get { return _dataSource; }
        }

        protected ProjectAlias Alias
        {
            get { return _alias; }
        }

        protected ILogger Logger
        {
            get { return Log; }
        }

        #endregion

        #region Class members

        /// <summary>
        /// The nesting fixes the order: alias check-out happens inside the data-source check-out,
        /// and the alias is updated and checked in before the data source is updated.
        /// </summary>
        public void Configure()
        {
            var checkoutData = new CheckableManager(_dataSource);
            try
            {
                var checkoutAlias = new CheckableManager(_alias);
                try
                {
                    ConfigureAliasName();
                    ConfigureAuthentication();
                    ConfigureSpecific();

                    // Alias changes from all three steps are saved here, before its check-in in
                    // the finally block.
                    _alias.Update(true);
                }
                finally
                {
                    checkoutAlias.Dispose();
                }

                // The data source is updated only after the alias block has finished without an
                // exception. Its check-in still runs if this update throws.
                _dataSource.Update(true);
            }
            finally
            {
                checkoutData.Dispose();
            }
        }

        #endregion

        #region Auxilliaries

        private void ConfigureAliasName()
        {
            var aliasNameArg = _job.GetArgument<DBANewNameArg>();
            // A missing argument leaves the alias name unchanged.
            if (aliasNameArg != null)
            {
                Log.Debug("Configuring AliasName: '{0}' -> '{1}'", Alias.Name, aliasNameArg.Value);
                Alias.Name = aliasNameArg.Value;
            }
        }

        private void ConfigureAuthentication()
        {
            var authTypeArg = _job.GetArgument<DBAAuthArg>();
            var authUserArg = _job.GetArgument<DBAAuthUserArg>();
            var authPasswordArg = _job.GetArgument<DBAAuthPasswordArg>();
            var autoConnectArg = _job.GetArgument<DBAAutoConnectArg>();

            // When none of the four arguments is given, the settings are neither checked out nor
            // updated.
            if ((authTypeArg != null) || (authUserArg != null) || (authPasswordArg != null) || (autoConnectArg != null))
            {
                foreach (ProjectDataSourceSetting projDsSetting in DataSource.ProjectDataSourceSettings)
                {
                    // Non-default settings are skipped, and the break after the first default one
                    // means at most one setting is changed.
                    if (!projDsSetting.IsDefault)
                    {
                        continue;
                    }

                    var checkoutData = new CheckableManager(projDsSetting);
                    try
                    {
                        if (authTypeArg != null)
                        {
                            Log.Debug("Configuring authentication-type: '{0}' -> '{1}'",
                                      projDsSetting.DatabaseAuthenticationTypeEnum, authTypeArg.Type);
                            projDsSetting.DatabaseAuthenticationTypeEnum = authTypeArg.Type;
                        }

                        if (authUserArg != null)
                        {
                            Log.Debug("Configuring authentication-name: '{0}' -> '{1}'", projDsSetting.UserName,
                                      authUserArg.Value);
                            projDsSetting.UserName = authUserArg.Value;
                            // Setting a user name also turns on storing it, so the new name is
                            // kept.
                            projDsSetting.StoreUserName = true;
                        }

                        if (authPasswordArg != null)
                        {
                            // Neither the old nor the new password is written to the log.
                            Log.Debug("Configuring authentication-password: '****' -> '*****'");
                            projDsSetting.Password = authPasswordArg.Password;
                            projDsSetting.StorePassword = true;
                        }

                        if (autoConnectArg != null)
                        {
                            Log.Debug("Configuring auto-connect: '{0}' -> '{1}'", projDsSetting.DoConnect,
                                      autoConnectArg.IsTrue);
                            projDsSetting.DoConnect = autoConnectArg.IsTrue;
                        }

                        // The setting is saved before its own check-in in the finally block.
                        projDsSetting.Update(true);
                    }
                    finally
                    {
                        checkoutData.Dispose();
                    }

                    break;
                }
            }
        }

        #endregion
    }
}
