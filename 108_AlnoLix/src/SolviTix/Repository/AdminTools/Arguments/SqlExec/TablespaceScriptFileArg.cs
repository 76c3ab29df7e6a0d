/*
 * Defines the argument that points at a tablespace script file. It is known by one id and four
 * long names, and a value is accepted only when the shared validator reports that the file exists.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    /// <summary>
    /// Provides file with tablespace definition.
    /// </summary>
    internal class TablespaceScriptFileArg : Argument
    {
        #region Fields

        public static readonly ArgId ID = ArgId.Create("tablespace-file");

        private static readonly string[] longNames = 
        {
            "TablespaceScriptFile" 
            , "ts-file"
            , "tablespace-script"
            , "tablespace-script-file"
        };

        #endregion Fields

        #region Properties

        /// <summary>
        /// List of long names.
        /// </summary>
        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }

        public override string HelpDescription { get { return "Script file creating user's tablespace (e.g. 'Create Oracle Custom Schema.sql'.)"; } }

        #endregion Properties

        #region Methods

        protected override bool IsValueValid(string value)
        {
            // Existence is checked when the value is validated, so this check does not cover a
            // file that is removed between validation and the moment the script is read.
            return ArgumentValueValidator.IsFileExist(value);
        }

        #endregion Methods
    }
}
