/*
 * Declares a single-choice argument, long name "dbarelationaldriver", whose value is one of three
 * RelationalDriver members and is handed back as that enum rather than as text.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using SolviTix.Repository.AdminTools.Help;
using AlnoLix.Tree;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    /// <summary>
    /// Implements "relational driver" argument
    /// </summary>
    internal class DBARelationalDriverArg : ListArgument<RelationalDriver>
    {
        #region public

        /// <summary>
        /// ODBC, OLEDB and Custom are the only choices; SelectionType.Single allows just one of
        /// them on a command line. No item converter is passed.
        /// </summary>
        public DBARelationalDriverArg()
            : base(SelectionType.Single, new[] {RelationalDriver.ODBC, RelationalDriver.OLEDB, RelationalDriver.Custom },
                  null)
        {
        }

        public static readonly ArgId ID = ArgId.Create("dba-relational-driver");

        #endregion

        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// With single selection, FirstItem is the one chosen driver.
        /// </summary>
        public RelationalDriver Type
        {
            get { return FirstItem; }
        }

        /// <summary>
        /// Returns the typed driver, so callers get a RelationalDriver instead of the raw argument
        /// text.
        /// </summary>
        public override object GetValue()
        {
            return Type;
        }

        #endregion

        #region private

        private static readonly string[] longNames = new[] {
            "dbarelationaldriver"
        };

        #endregion
    }
}
