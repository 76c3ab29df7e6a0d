/*
 * Declares the script-file argument, reachable by the long name scriptfile or the short name f,
 * with a fixed help description. A value is accepted only when the file-existence validator
 * confirms the given path, so a path to a missing file fails this argument's own check.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    /// <summary>
    /// Argument definiton ScriptFileArg
    /// </summary>
    internal class ScriptFileArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("script-file");

        private static readonly string[] longNames  = new[] { "scriptfile"  };
        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        private static readonly string[] shortNames = new[] { "f" };
        protected override System.Collections.Generic.IEnumerable<string> ShortNames
        {
            get { return shortNames; }
        }

        public override string HelpDescription
        {
            get { return "Script file creating database."; }
        }

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsFileExist(value);
        }
    }
}
