/*
 * Detaches a database catalog from SQL Server on the local machine, following the same checks as
 * the attach job but without any file argument. ExecuteJob first requires the server argument to
 * name the local host, then requires the SQL Server provider, and then calls DetachDatabaseFile
 * with the catalog name. Each branch stores a Success or Failure result. Arguments come only from
 * the base class and the DatabaseArgumentsAdjuster, since this job declares no mandatory or
 * optional arguments of its own.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Common;
using ZalneZa.Common.Console.Common.Database;
using DatabaseArgumentsAdjuster = ZalneZa.Common.Console.Common.Database.DatabaseArgumentsAdjuster;
using ZalneZa.Common.Console.ConsoleTools;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Extenders;
using SolviTix.Repository.AdminTools.Jobs.Internal;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class DatabaseDetachJob : AdminToolsBaseJob
    {
        public static readonly JobId ID = JobId.Create("detach-database");
        private static readonly string[] AltNames = new[] {"detach-db", "detachdb"};

        private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

        public DatabaseDetachJob()
        {
            // The adjuster is bound to this job and the SQL Server catalog fixture, and it
            // supplies the server, catalog and provider arguments read in ExecuteJob.
            _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] {DbProviderFixture.SqlServer.DbCatalog});
        }

        #region Overridden members

        protected override IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        public override string HelpDescription
        {
            get { return "Detaches database"; }
        }

        public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
        {
            get { return Help.KnownGroups.Database; }
        }

        protected override void ExecuteJob()
        {
            var serverName = GetValue(DbServerArg.ID);
            // A non-local server name goes straight to the failure branch, with no provider lookup
            // or connection.
            if (HostnameResolver.IsLocalhostName(serverName))
            {
                var dbCatalog = GetValue(DbCatalogArg.ID);

                var dbProvider = GetArgument<DbProviderArg>().FirstItem;
                // Only SQL Server is handled, and any other first provider item produces a failure
                // that names the provider.
                if (dbProvider == ProviderType.SqlServer)
                {
                    try
                    {
                        var connStringBuilder = new ConnectionStringBuilder(this).GetBuilder();
                        // Connection building and the cast are both inside the try, so a wrong
                        // manager type or a connection error becomes a FailureResult.
                        var databaseManager = (ISqlServerManager) CommonDatabase.GetDatabaseManager(connStringBuilder);
                        // Only the catalog name is passed, so the detach is identified by catalog
                        // and not by file path.
                        databaseManager.DetachDatabaseFile(dbCatalog);

                        Result = new SuccessResult("Database has been successfully detached.");
                    }
                    catch (Exception ex)
                    {
                        Result = new FailureResult(ex, "Failed to detach database.");
                    }
                }
                else
                {
                    Result = new FailureResult("Database detach is not supported with current database provider: {0}",
                                               dbProvider);
                }
            }
            else
            {
                // The failure lists the host names that count as local.
                Result =
                    new FailureResult(
                        "Database can only be detached from local machine. '{0}' doesn't identify local machine. (e.g.: {1})",
                        serverName,
                        HostnameResolver.LocalHostnames.ToList(", ", " or "));
            }
        }

        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.FillArguments(mandatoryArgs, optionalArgs);

            // Base arguments go in first and the adjuster's database arguments are added
            // afterwards.
            _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
        }

        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                                IArgumentCollection optionalArgs)
        {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

            // The adjuster runs after the base adjustment, against the same registry and
            // collections.
            _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        #endregion
    }
}
