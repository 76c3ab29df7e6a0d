/*
 * Console job that checks whether the target database objects exist. For SQL Server, it looks up
 * the catalog named by DbCatalogArg. For Oracle, it checks both the tablespace and the tablespace
 * user and returns a distinct error level for each missing combination. Any other provider, and
 * any exception raised while checking, produces a generic FailureResult. The argument hooks make
 * the tablespace user mandatory only when the provider is Oracle.
 */
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Console.ConsoleTools.Help;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using System;
using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Common.Database;
using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Database;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database.Connection;
using SolviTix.Repository.AdminTools.Help;

namespace SolviTix.Repository.AdminTools.Jobs
{

   class CheckDbExistJob : AdminToolsBaseJob
	{
      private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

		public CheckDbExistJob()
		{
         // The fixture is passed to the adjuster together with this job.
         _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] { DbProviderFixture.Shared.DbCatalogAndTablespace });
		}

		public static readonly JobId ID = JobId.Create("check-db-exist");

      public override string HelpDescription
		{
         get { return "Checks whether specific database exist"; }
		}
      
      public override GroupId Group
		{
         get { return KnownGroups.Database; }
		}

      /// <summary>
      /// These custom error levels apply only to the Oracle check. Example: the tablespace exists
      /// but the user does not, so the result level is 2.
      /// </summary>
      public const int ResultUserNotExist = 2;
      public const int ResultTablespaceNotExist = 3;
      public const int ResultUserAndTablespaceNotExist = 4;

		protected override void ExecuteJob()
		{
			try
			{
             var builder = new ConnectionStringBuilder(this).GetBuilder();
             IDatabaseManager admin = CommonDatabase.GetDatabaseManager(builder);
             // The provider is read directly from DbProviderArg, not from the adjuster.
             var providerType = GetArgument<DbProviderArg>().FirstItem;
             switch (providerType)
					{
						case ProviderType.Oracle:
                     CheckOracle(admin);
							break;
						case ProviderType.SqlServer:
                     CheckSqlServer(admin);
							break;
						// PostgreSQL and every other provider end here. The exception is caught
						// below and becomes a FailureResult.
						default:
                     throw new AdminToolsException(GetType(), "Unsupported value '{0}' of type {1}",
									providerType, typeof(ProviderType).Name);
					}
			}
			catch (Exception ex)
			{
            // This catch also covers failed casts and lookups inside CheckOracle and
            // CheckSqlServer.
            Result = new FailureResult(ex, "Connection failed.");
			}
		}

      private void CheckSqlServer(IDatabaseManager admin)
      {
         // The cast depends on the manager returned for a SQL Server builder implementing
         // ISqlServerManager.
         var sqlServerAdmin = (ISqlServerManager)admin;
         string databaseName = GetValue(ZalneZa.Common.Console.Arguments.Database.DbCatalogArg.ID);
         bool exist = sqlServerAdmin.DoesDatabaseExist(databaseName);
			if (exist)
			{
            Result = new SuccessResult("Database '{0}' found.", databaseName);
			}
			else
			{
            // A missing SQL Server database gives a plain FailureResult, not one of the custom
            // codes.
            Result = new FailureResult("Database '{0}' not found.", databaseName);
			}
      }

      private void CheckOracle(IDatabaseManager admin)
      {
         var oracleAdmin = (IOracleManager)admin;
         string tablespaceName = GetValue(ZalneZa.Common.Console.Arguments.Database.TablespaceNameArg.ID);
         // The tablespace name is used exactly as given; only the user name below is upper-cased.
         bool tempBi = oracleAdmin.DoesTablespaceExist(tablespaceName);
         string tablespaceUserName = GetValue(ZalneZa.Common.Console.Arguments.Database.TablespaceUserArg.ID);
         // Parameter for user existence check must be string in uppper case (Oracle identifier)
         tablespaceUserName = tablespaceUserName.ToUpper();
         bool tempBiUser = oracleAdmin.DoesUserExist(tablespaceUserName);
         // The four branches cover every combination of the two flags. The both-missing case is
         // tested before the single-missing cases so that it gets its own code, 4.
         if (tempBi && tempBiUser)
         {
            Result = new SuccessResult("Both tablespace '{0}' and user '{1}' found.", tablespaceName, tablespaceUserName);
         }
         else if (!tempBi && !tempBiUser)
         {
            string message = String.Format("Both tablespace '{0}' and user '{1}' NOT found.", tablespaceName, tablespaceUserName);
            Result = new CustomResult(ResultUserAndTablespaceNotExist, message);
         }
         else if (!tempBi)
         {
            string message = String.Format("Tablespace '{0}' NOT found.", tablespaceName);
            Result = new CustomResult(ResultTablespaceNotExist, message);
         }
         else // !tempBiUser
         {
            string message = String.Format("User '{0}' NOT found.", tablespaceUserName);
            Result = new CustomResult(ResultUserNotExist, message);
      }
      }


		protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.FillArguments(mandatoryArgs, optionalArgs);
			_argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
         // The tablespace user is added as mandatory for every provider here. AdjustArguments
         // removes it again unless the provider is Oracle.
         mandatoryArgs.Add(ZalneZa.Common.Console.Arguments.Database.TablespaceUserArg.ID);
      }

		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
			_argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
			// An unspecified provider also removes the requirement, so the user is required only
			// when Oracle is chosen explicitly.
			if (!_argumentsAdjuster.Provider.HasValue || ProviderType.Oracle != _argumentsAdjuster.Provider)
			{
				mandatoryArgs.Remove(ZalneZa.Common.Console.Arguments.Database.TablespaceUserArg.ID);
			}
		}
      protected override void DoBuildHelp(IJobDocument jobdoc)
      {
         base.DoBuildHelp(jobdoc);
         jobdoc.Notes.Add(new TextUnit("Error levels:"));
         // Level 0 comes from SuccessResult and level 1 from FailureResult; the other levels match
         // the constants above.
         jobdoc.Notes.Add(IndentUnit.One, new TextUnit("{0} : Both user and tablespace exist",0));
         jobdoc.Notes.Add(IndentUnit.One, new TextUnit("{0} : User doesn't exist", ResultUserNotExist));
         jobdoc.Notes.Add(IndentUnit.One, new TextUnit("{0} : Tablespace doesn't exist", ResultTablespaceNotExist));
         jobdoc.Notes.Add(IndentUnit.One, new TextUnit("{0} : Both user and tablespace doesn't exist", ResultUserAndTablespaceNotExist));
         jobdoc.Notes.Add(IndentUnit.One, new TextUnit("{0} : Any other error",1));
      }
	}
}
