/*
 * Attaches an existing database file, under the job name attach-database or the aliases attach-db
 * and attachdb. It requires the file name and catalog plus the database connection arguments.
 * Drop-existing and shrink are optional. At run time, the selected provider builds an admin
 * connection and that connection attaches the file. Any exception is reported as a failure result
 * instead of being thrown.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.ConsoleTools;
using ZalneZa.Common.ConsoleTools.Help;
using ZalneZa.Common.Utility;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using SolviTix.Repository.AdminTools.Common;
using SolviTix.Repository.AdminTools.Help;
using SolviTix.Repository.AdminTools.Jobs.AdminConnection;
using System;
using System.Collections.Generic;
using Argument = ZalneZa.Common.CommandLine.Argument;

namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class DatabaseAttachJob : Job
    {
        public static readonly JobId ID = JobId.Create("attach-database");

        private static readonly string[] altNames = {"attach-db", "attachdb"};
        /// <summary>
        /// Caches the mandatory list on first read, so the helper runs only once per job instance.
        /// </summary>
        private IEnumerable<ArgId> _mandatoryArgs;
        /// <summary>
        /// Caches the optional list in the same way.
        /// </summary>
        private IEnumerable<ArgId> _optionalArgs;

        protected override IEnumerable<string> AlternateNames
        {
            get { return altNames; }
        }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                if (_mandatoryArgs == null)
                {
                    var argsFirst = new[]
                        {
                            FilenameArg.ID,
                            DBCatalogArg.ID,
                        };
                    // The helper receives this job and the two ids above, and the list it returns
                    // is what gets cached.
                    _mandatoryArgs = new ArgumentsHelper(this).DBConnectionMandatoryArgs(argsFirst);
                }
                return _mandatoryArgs;
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                if (_optionalArgs == null)
                {
                    var argsFirst = new[]
                        {
                            DropExistingArg.ID,
                            DBShrinkArg.ID
                        };
                    // Built once from the drop-existing and shrink ids and the helper's optional
                    // connection arguments.
                    _optionalArgs = new ArgumentsHelper(this).DBConnectionOptionalArgs(argsFirst);
                }
                return _optionalArgs;
            }
        }

        public override String HelpDescription
        {
            get { return "Attaches existing database file."; }
        }

        public override GroupId Group
        {
            get { return KnownGroups.Database; }
        }

        protected override void DoExecute()
        {
            try
            {
                // The ProviderArg runs the connection builder for whichever provider was selected,
                // and the result is the admin object used to attach.
                var dba = GetArgument<ProviderArg>().RunService(new DbAdminConnectionBuilder(this));

                dba.AttachDatabase();

                Result = new SuccessResult("Database has been successfully attached");
            }
            catch (Exception ex)
            {
                Result = new FailureResult(ex);
            }
        }

        /// <summary>
        /// Calls base.Configure first and only then sets the file-exists check on FilenameArg. A
        /// missing file is refused during argument validation, before DoExecute runs.
        /// </summary>
        protected override void Configure()
        {
            base.Configure();

            SetArgValidator(FilenameArg.ID, ArgumentValueValidator.IsFileExist);
        }
    }
}
