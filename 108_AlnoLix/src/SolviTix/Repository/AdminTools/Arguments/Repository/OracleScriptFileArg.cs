/*
 * Defines a filename argument for an Oracle script, accepted under four long names, and requires
 * the file to exist.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using ZalneZa.Common.CommandLine.Arguments;


namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class OracleScriptFileArg : FilenameArg
    {
        public static readonly ArgId ID = ArgId.Create("oracle-file");
        
        private static readonly string[] longNames = new[] { "OracleScriptFile", "oraclefile", "oracle-script", "oraclescript" };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// A path that does not exist as a file makes the argument invalid, so the script is
        /// confirmed to exist before any job runs.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFileExist(v);
        }
    }
}
