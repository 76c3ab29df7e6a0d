/*
 * Console job that tests whether the configured database accepts a login. ExecuteJob always tries
 * the main database user. When both tablespace-user arguments are given, it also tries the
 * tablespace user through the same ConnectionStringBuilder with a fixture applied. The two
 * outcomes are mapped to the error levels 0 to 3 described in the help notes. TryConnection
 * catches every failure and reports it as false. The argument hooks offer the tablespace arguments
 * only for Oracle or an unspecified provider.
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

   class CheckDbConnectionJob : AdminToolsBaseJob
	{
      private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

		public CheckDbConnectionJob()
		{
         // The adjuster contributes the standard database connection arguments and records the
         // chosen provider, which AdjustArguments reads.
         _argumentsAdjuster = new DatabaseArgumentsAdjuster(this);
		}

      public static readonly JobId ID = JobId.Create("check-db-connection");

      public override string HelpDescription
		{
			get { return "Checks whether the connection to specific database is possible."; }
		}

		public override GroupId Group
		{
         get { return KnownGroups.Database; }
		}

	   protected override void ExecuteJob()
		{
		   string testedUserId;
		   var connection = new ConnectionStringBuilder(this);
         // The main user is always tested, whatever the tablespace arguments say.
         bool isDbOK = TryConnection(connection, out testedUserId);

         // Both the tablespace user and its password must be present. With only one of them, the
         // job behaves as if neither were given.
         if (IsPresent(ZalneZa.Common.Console.Arguments.Database.TablespaceUserArg.ID) && IsPresent(ZalneZa.Common.Console.Arguments.Database.TablespacePasswordArg.ID))
         {
            string testedTsUserId;
            // The TablespaceUser fixture makes the builder use the tablespace credentials in place
            // of the main ones.
            bool isTsOK = TryConnection(connection, out testedTsUserId, ConnectionStringBuilder.KnownFixtures.TablespaceUser);
            if (isDbOK)
            {
               if (isTsOK)
               {
                  // Per the help notes, SuccessResult gives level 0 and FailureResult gives level
                  // 1. The two CustomResult codes fill in levels 3 and 2.
                  Result = new SuccessResult("Connection succeeded ('{0}' and '{1}')", testedUserId, testedTsUserId);
               } else
               {
                  Result = new CustomResult(3, "Connection succeeded for '{0}' and failed for '{1}'", testedUserId, testedTsUserId);
               }
            } else
            {
               if (isTsOK)
               {
                  Result = new FailureResult("Connection failed for '{0}' and succeeded for '{1}'", testedUserId, testedTsUserId);
               } else
               {
                  Result = new CustomResult(2, "Connection failed ('{0}' and '{1}')", testedUserId, testedTsUserId);
               }
            }
         } else
         {
            // Only the success message names the user; the failure message does not.
            Result = isDbOK ? new SuccessResult("Connection succeeded for '{0}'.", testedUserId) : new FailureResult("Connection failed");
      }
      }

		/// <summary>
		/// With building connection string builder, tries connection
		/// </summary>
		/// <param name="connectionStringBuilder"> Builds the connection to test </param>
		/// <param name="fixtures"> To modify the connection arguments to test </param>
      /// <param name="testedUserId"> The user id that has been tested during connection attempt </param>
      private bool TryConnection(ConnectionStringBuilder connectionStringBuilder, out string testedUserId,
         params ConnectionStringBuilder.IFixture[] fixtures)
      {
         // Set before the try block so the out parameter has a value even if GetBuilder throws;
         // the log and result then show ''.
         testedUserId = String.Empty;

         try
         {
            IConnectionStringBuilder builder = connectionStringBuilder.GetBuilder(fixtures);
            testedUserId = builder.UserId;
            // A SQL Server builder with no user id is shown as "<integrated security>"; this only
            // changes the text used in logs and results.
            if ((testedUserId == null) && (builder.ProviderType == ProviderType.SqlServer) &&
               (builder as ISqlConnectionStringBuilder) != null)
            {
               testedUserId = "<integrated security>";
            }
            Logger.Info("Establishing connection. User '{0}'...", testedUserId);
            IDatabaseManager admin = CommonDatabase.GetDatabaseManager(builder);
            // Any exception from building the manager or connecting is caught below and turned
            // into false, so this method never throws.
            admin.TryConnection(true);
            Logger.Info("Establishing connection. User '{0}'... success", testedUserId);
            return true;
         }
         catch (Exception e)
         {
            Logger.Error(e, "Establishing connection. User '{0}'... failed", testedUserId);
            return false;
         }
		}

		protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.FillArguments(mandatoryArgs, optionalArgs);
			_argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
         // The tablespace arguments start out as optional for every provider. AdjustArguments
         // removes them once a provider other than Oracle is known.
         optionalArgs.AddRange(new[] { TablespaceUserArg.ID, TablespacePasswordArg.ID });
		}

		protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
		{
			base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
			_argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
			// When no provider was given, both tablespace arguments stay optional.
			if (_argumentsAdjuster.Provider.HasValue)
			{
				if (ProviderType.Oracle != _argumentsAdjuster.Provider) {
               optionalArgs.RemoveRange(new[] { TablespaceUserArg.ID, TablespacePasswordArg.ID });
				}
			}
		}

	   /// <summary>
	   /// These notes document the exit codes that ExecuteJob produces.
	   /// </summary>
	   protected override void DoBuildHelp(IJobDocument jobdoc)
	   {
	      base.DoBuildHelp(jobdoc);
	      jobdoc.Notes.Add(new TextUnit("Error levels:"));
	      jobdoc.Notes.Add(IndentUnit.One, new TextUnit("0 : db-user succeeded and tablespace-user succeeded or not tested"));
	      jobdoc.Notes.Add(IndentUnit.One, new TextUnit("1 : db-user failed    and tablespace-user succeeded or not tested"));
	      jobdoc.Notes.Add(IndentUnit.One, new TextUnit("2 : db-user failed    and tablespace-user failed"));
	      jobdoc.Notes.Add(IndentUnit.One, new TextUnit("3 : db-user succeeded and tablespace-user failed"));
	      jobdoc.Notes.Add(new TextUnit("There is no option for testing user tablespace-user and not testing db-user (db-user is always tested)"));
	   }

   }
}
