/*
 * Reads the database server version and writes it to a file. ConnectionStringBuilder.Create
 * derives the connection string and database type from this job's arguments. That pair is passed
 * to DatabaseAdministration, whose Version property supplies the text. The mandatory arguments are
 * the helper's DB connection set plus FilenameArg. Any exception is turned into a FailureResult.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.ConsoleTools;
using AlnoLix.ServerLibrary;
using System;
using System.IO;
using System.Collections.Generic;

using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Common;


namespace SolviTix.Repository.AdminTools.Jobs
{
    internal class GetDbVersionJob : Job
    {
        public static readonly JobId ID = JobId.Create("get-db-version");
        private static readonly string[] altNames = new[] { "getdbversion", "get-version" };

        protected override IEnumerable<string> AlternateNames { get { return altNames; } }

        protected override System.Collections.Generic.IEnumerable<ArgId> MandatoryArgs
        {
            get
            {
                // The output file name is passed as the extra mandatory argument, on top of the
                // connection arguments.
                ArgId[] args = new[] {FilenameArg.ID};
                return new ArgumentsHelper(this).DBConnectionMandatoryArgs(args);
            }
        }

        protected override System.Collections.Generic.IEnumerable<ArgId> OptionalArgs
        {
            get
            {
                return new ArgumentsHelper(this).DBConnectionOptionalArgs(null);
            }
        }

        public override string HelpDescription
        {
            get
            {
                return "Finds out info about server.";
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
                ConnectionStringBuilder cs = ConnectionStringBuilder.Create(this);
                // The third argument is passed as an empty string.
                var sa = AlnoLix.ServerLibrary.Administration.DatabaseAdministration(cs.ConnectionString, cs.DBType, string.Empty);

                string version = sa.Version;
                string filename = GetValue(FilenameArg.ID);
                // File.WriteAllText creates the file, or overwrites an existing one, with only the
                // version text.
                System.IO.File.WriteAllText(filename, version);

                Result = new SuccessResult("Version '{0}' has been successfully written to file '{1}'", version, filename);
            }
            catch (Exception e)
            {
                Result = new FailureResult(e);
            }
        }
    }
}
