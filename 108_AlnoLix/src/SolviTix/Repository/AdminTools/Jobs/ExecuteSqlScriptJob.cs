/*
 * Runs an SQL script file against a database through a provider-specific admin connection. The
 * argument lists come from ArgumentsHelper's DB catalog sets, with the script file added to the
 * mandatory ones. At execution time, ProviderArg dispatches DbAdminConnectionBuilder to the chosen
 * provider and gets back a DbAdminConnection, which then runs the file. Any exception along that
 * path becomes a FailureResult.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using System;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;
using ZalneZa.Common.CommandLine.Arguments.Services;
using SolviTix.Repository.AdminTools.Jobs.AdminConnection;
using System.Collections.Generic;
using SolviTix.Repository.AdminTools.Arguments;
using SolviTix.Repository.AdminTools.Common;


namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class ExecuteSqlScriptJob : Job
    {
        public static readonly JobId ID = JobId.Create("execute-sql");
        private static readonly string[] altNames = new[] { "executesql", "Execute-Sql-Script", "execute-script" };

        protected override IEnumerable<string> AlternateNames { get { return altNames; } }

        protected override IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // The helper combines its DB catalog mandatory set with ScriptFileArg.ID, so the
                // script path is required together with the catalog connection arguments.
                return new ArgumentsHelper(this).DBCatalogMandatoryArgs(new[] { ScriptFileArg.ID });
            }
        }

        protected override IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                // Null means no extra optional arguments are added beyond the helper's catalog
                // set.
                return new ArgumentsHelper(this).DBCatalogOptionalArgs(null);
            }
        }

        public override string HelpDescription
        {
            get
            {
                return "Executes SQL script file";
            }
        }

        public override ZalneZa.Common.ConsoleTools.Help.GroupId Group
        {
            get
            {
                return SolviTix.Repository.AdminTools.Help.KnownGroups.Database;
            }
        }

        protected override void DoExecute()
        {
            try
            {
                // RunService calls the builder's method for the selected provider and returns the
                // connection that the builder produced.
                DbAdminConnection adm = GetArgument<ProviderArg>().RunService(new DbAdminConnectionBuilder(this));

                string filename = GetValue(ScriptFileArg.ID);
                
                adm.RunSqlScript(filename);

                Result = new SuccessResult("Script has been successfully executed");
            }
            catch (Exception e)
            {
                Result = new FailureResult(e);
            }
        }
    }
}
