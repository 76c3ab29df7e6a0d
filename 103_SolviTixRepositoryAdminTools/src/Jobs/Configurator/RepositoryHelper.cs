/*
 * Registers a named repository in the machine-wide configuration, or points an existing
 * registration at a new database connection. CreateRepository asks the provider argument to run a
 * vendor-specific service that picks the database name. It builds the connection from the same
 * arguments, then adds and saves a registration only when the name is not yet taken, optionally
 * storing machine-level login credentials. ChangeRepository requires an existing registration and
 * overwrites its connection settings. Both report a duplicate or missing name as a FailureResult.
 */
using System;
using SolviTix.Repository.AdminTools.Common;
using QuateTo.Tools.Authentication;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Common;
using AlnoLix.Tools.Configuration;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.Repository;
namespace SolviTix.Repository.AdminTools.Jobs.Configurator
{
	internal static class RepositoryHelper
	{
		/// <summary>
		/// Reads the database name from a different argument for each provider variant; its Result
		/// becomes the database name stored by CreateRepository.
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
				this.Result = arguments.GetValue(DBInitCatalogArg.ID);
			}
			public override void RunOracle()
			{
				// Oracle prefers the TNS argument and falls back to the server argument, so with
				// no TNS argument given the DBServerArg value is used.
				ArgId id = (!arguments.IsPresent(TNSArg.ID)) ? DBServerArg.ID : TNSArg.ID;
				this.Result = arguments.GetValue(id);
			}
		}
		public static JobResult CreateRepository(IArgumentProvider arguments)
		{
			JobResult result;
			string databaseName = arguments.GetArgument<ProviderArg>().RunService(new RepositoryHelper.GetDatabaseNameService(arguments));
			ConnectionStringBuilder connectionStringBuilder = ConnectionStringBuilder.Create(arguments);
			string repositoryName = arguments.GetValue(RepositoryNameArg.ID);
			IRepositoryConfiguration machineConfiguration = DWCoreConfiguration.Singleton.MachineConfiguration;
			IRepositoryRegistration repositoryRegistration = machineConfiguration.Registrations[repositoryName];
			// A null lookup means the name is free; an existing registration is left untouched.
			if (repositoryRegistration == null)
			{
				machineConfiguration.Registrations.Add(repositoryName, ConfigurationFactory.CreateDatabase(databaseName, connectionStringBuilder.DBType, connectionStringBuilder.ConnectionString));
				machineConfiguration.Save();
				// AllUsersArg counts as false when absent; when true, Kerberos credentials with
				// automatic login and the Admin user name are saved for the new repository at
				// machine level.
				if (arguments.GetValue(AllUsersArg.ID, false))
				{
					new AuthenticationCredentials("COS", repositoryName)
					{
						Authentication = AuthenticationType.Kerberos,
						SsoProviderType = Guid.Empty,
						UserName = "Admin",
						Password = string.Empty,
						SavePassword = true,
						AutomaticLogin = true
					}.SaveMachine();
				}
				result = new SuccessResult("Repository registration '{0}' has been created", new object[]
				{
					repositoryName
				});
			}
			else
			{
				result = new FailureResult("Repository registration '{0}' already exists.", new object[]
				{
					repositoryName
				});
			}
			return result;
		}
		public static JobResult ChangeRepository(IArgumentProvider arguments)
		{
			JobResult result;
			ConnectionStringBuilder connectionStringBuilder = ConnectionStringBuilder.Create(arguments);
			string repositoryName = arguments.GetValue(RepositoryNameArg.ID);
			IRepositoryConfiguration machineConfiguration = DWCoreConfiguration.Singleton.MachineConfiguration;
			IRepositoryRegistration repositoryRegistration = machineConfiguration.Registrations[repositoryName];
			// Only the connection string and database type change; the database name chosen at
			// creation is kept as it was.
			if (repositoryRegistration != null)
			{
				repositoryRegistration.Database.ConnectionString = connectionStringBuilder.ConnectionString;
				repositoryRegistration.Database.Type = connectionStringBuilder.DBType;
				machineConfiguration.Save();
				result = new SuccessResult("Repository registration '{0}' has been changed", new object[]
				{
					repositoryName
				});
			}
			else
			{
				result = new FailureResult("There is no such a repository registration: {0}", new object[]
				{
					repositoryName
				});
			}
			return result;
		}
	}
}
