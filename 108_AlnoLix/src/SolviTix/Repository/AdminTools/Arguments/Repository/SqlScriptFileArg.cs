/*
 * Defines a filename argument for an SQL script, accepted under five long names, and requires the
 * file to exist.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.ImportExport;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class SqlScriptFileArg : FilenameArg
    {
        public static readonly ArgId ID = ArgId.Create("sql-file");
        
        private static readonly string[] longNames = new[] { "sqlfile", "sql-script-file", "SqlScriptFile", 
            "sql-script", "sqlscript" };

        protected override IEnumerable<string> LongNames { get { return longNames; } }

        /// <summary>
        /// The argument is valid only when the path names an existing file, so a missing script is
        /// reported during parsing.
        /// </summary>
        protected override bool IsValueValid(string v)
        {
            return ArgumentValueValidator.IsFileExist(v);
        }
    }
}
