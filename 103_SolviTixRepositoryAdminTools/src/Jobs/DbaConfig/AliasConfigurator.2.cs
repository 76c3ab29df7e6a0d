/*
 * Applies job arguments to a project alias and its data source. It changes the alias name, updates
 * the authentication fields of the default data source setting, then runs the subclass step. Each
 * object is changed inside its own CheckableManager scope. The alias is updated before its scope
 * closes, and the data source is updated after that but inside its own scope, so subclass changes
 * to DataSource are saved too.
 */
using SolviTix.Repository.AdminTools.Arguments.DBAConfig;
using QuateTo.Tools.CliTools.Jobs;
using QuateTo.Tools.CliTools.Logging;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Jobs.DBAConfig {
	internal abstract class AliasConfigurator {
		private readonly Job _job;
		private readonly ProjectDataSource _dataSource;
		private readonly ProjectAlias _alias;

		protected AliasConfigurator (Job job, ProjectDataSource dataSource, ProjectAlias alias) {
			_job = job;
			_dataSource = dataSource;
			_alias = alias;
		}

		protected Job Job { get { return _job; } }
		protected ProjectDataSource DataSource { get { return _dataSource; } }
		protected ProjectAlias Alias { get { return _alias; } }

		public void Configure () {
			using ( new CheckableManager (_dataSource) ) {
				using ( new CheckableManager (_alias) ) {
					ConfigureAliasName ();
					ConfigureAuthentication ();
					ConfigureSpecific ();
					// Must run inside the alias scope, before it is disposed.
					_alias.Update (true);
				}
				_dataSource.Update (true);
			}
		}

		private void ConfigureAliasName () {
			DBANewNameArg newName = _job.GetArgument<DBANewNameArg> ();
			// An argument that was not supplied comes back null and leaves the name unchanged.
			if ( newName != null ) {
				Logger.Debug ("Configuring AliasName: '{0}' -> '{1}'", Alias.Name, newName.Value);
				Alias.Name = newName.Value;
			}
		}

		private void ConfigureAuthentication () {
			DBAAuthArg authType = _job.GetArgument<DBAAuthArg> ();
			DBAAuthUserArg authName = _job.GetArgument<DBAAuthUserArg> ();
			DBAAuthPasswordArg authPassword = _job.GetArgument<DBAAuthPasswordArg> ();
			DBAAutoConnectArg autoConnect = _job.GetArgument<DBAAutoConnectArg> ();

			// Only the first setting marked IsDefault is changed; the break stops after it. If no
			// setting is default, nothing changes. Giving a user name or a password also turns on
			// its matching Store flag.
			if ( authType != null || authName != null || authPassword != null || autoConnect != null ) {
				foreach ( ProjectDataSourceSetting dsSetting in DataSource.ProjectDataSourceSettings ) {
					if ( dsSetting.IsDefault ) {
						using ( new CheckableManager (dsSetting) ) {
							if ( authType != null ) {
								Logger.Debug ("Configuring authentication-type: '{0}' -> '{1}'", dsSetting.DatabaseAuthenticationTypeEnum, authType.Type);
								dsSetting.DatabaseAuthenticationTypeEnum = authType.Type;
							}

							if ( authName != null ) {
								Logger.Debug ("Configuring authentication-name: '{0}' -> '{1}'", dsSetting.UserName, authName.Value);
								dsSetting.UserName = authName.Value;
								dsSetting.StoreUserName = true;
							}

							if ( authPassword != null ) {
								// The password values are never written to the log.
								Logger.Debug ("Configuring authentication-password: '***' -> '***'");
								dsSetting.Password = authPassword.Password;
								dsSetting.StorePassword = true;
							}

							if ( autoConnect != null ) {
								Logger.Debug ("Configuring auto-connect: '{0}' -> '{1}'", dsSetting.DoConnect, autoConnect.IsTrue);
								dsSetting.DoConnect = autoConnect.IsTrue;
							}

							dsSetting.Update (true);
							break;
						}
					}
				}
			}
		}

		protected abstract void ConfigureSpecific ();
	}
}
