/*
 * Attaches an existing database file to a SQL Server catalog on the local machine. ExecuteJob
 * checks three things in turn: the server argument must name the local host, the provider must be
 * SQL Server, and the attach call must succeed. Each branch records its outcome in Result.
 * Argument setup runs the base class first and then a DatabaseArgumentsAdjuster built for the SQL
 * Server catalog. That adjuster contributes the server, catalog and provider arguments that
 * ExecuteJob reads, alongside the mandatory file name.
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
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Jobs.Internal;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class DatabaseAttachJob : AdminToolsBaseJob
    {
        /// <summary>
        /// Primary job name; the alternate names below are accepted as well.
        /// </summary>
        public static readonly JobId ID = JobId.Create("attach-database");
        private static readonly string[] AltNames = new[] {"attach-db", "attachdb"};

        private readonly DatabaseArgumentsAdjuster _argumentsAdjuster;

        public DatabaseAttachJob()
        {
            // The adjuster gets this job and the SQL Server catalog fixture, and argument filling
            // and adjusting are delegated to it after the base class has run.
            _argumentsAdjuster = new DatabaseArgumentsAdjuster(this, new[] {DbProviderFixture.SqlServer.DbCatalog});
        }

        #region Overridden members

        protected override IEnumerable<string> AlternateNames
        {
            get { return AltNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            // The file name is the only mandatory argument, and Configure makes it also pass an
            // existence check.
            get { return new[] {FilenameArg.ID}; }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get { return new[] {DropExistingArg.ID, DBShrinkArg.ID}; }
        }

        public override string HelpDescription
        {
            get { return "Attaches existing database file. Not supported on oracle"; }
        }

        public override ZalneZa.Common.Console.ConsoleTools.Help.GroupId Group
        {
            get { return Help.KnownGroups.Database; }
        }

        protected override void ExecuteJob()
        {
            // The server is checked before anything else, so a remote server name fails without
            // any connection attempt or provider check.
            var serverName = GetValue(DbServerArg.ID);
            if (HostnameResolver.IsLocalhostName(serverName))
            {
                var dbCatalog = GetValue(DbCatalogArg.ID);
                var filepath = GetValue(FilenameArg.ID);

                // Only the first provider item is compared, so the job proceeds only when that
                // item is SQL Server.
                var dbProvider = GetArgument<DbProviderArg>().FirstItem;
                if (dbProvider == ProviderType.SqlServer)
                {
                    try
                    {
                        var connStringBuilder = new ConnectionStringBuilder(this).GetBuilder();
                        // The connection is built from this job's own arguments. The cast to
                        // ISqlServerManager sits inside the try, so a manager of another type ends
                        // as a FailureResult instead of escaping the job.
                        var databaseManager = (ISqlServerManager) CommonDatabase.GetDatabaseManager(connStringBuilder);
                        databaseManager.AttachDatabaseFile(dbCatalog, filepath);

                        Result = new SuccessResult("Database has been successfully attached.");
                    }
                    catch (Exception ex)
                    {
                        Result = new FailureResult(ex, "Failed to attach database.");
                    }
                }
                else
                {
                    Result = new FailureResult("Database attach is not supported with current database provider: {0}",
                                               dbProvider);
                }
            }
            else
            {
                // The message lists the host names accepted as local, so the user can re-run with
                // one of them.
                Result =
                    new FailureResult(
                        "Database can only be attached on local machine. '{0}' doesn't identify local machine. (e.g.: {1})",
                        serverName,
                        HostnameResolver.LocalHostnames.ToList(", ", " or "));
            }
        }

        protected override void Configure()
        {
            base.Configure();

            // Calling base.Configure first keeps the inherited validators, and this one adds the
            // rule that the file name must point to an existing file.
            SetArgValidator(FilenameArg.ID, ArgumentValueValidator.IsFileExist);
        }

        protected override void FillArguments(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
        {
            base.FillArguments(mandatoryArgs, optionalArgs);

            // Base arguments are filled first, and the adjuster then adds its database arguments
            // to the same collections.
            _argumentsAdjuster.FillArguments(mandatoryArgs, optionalArgs);
        }

        protected override void AdjustArguments(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                                IArgumentCollection optionalArgs)
        {
            base.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);

            // Same order as FillArguments: the base adjustment first, then the adjuster's changes
            // against the registry.
            _argumentsAdjuster.AdjustArguments(argumentRegistry, mandatoryArgs, optionalArgs);
        }

        #endregion
    }
}
