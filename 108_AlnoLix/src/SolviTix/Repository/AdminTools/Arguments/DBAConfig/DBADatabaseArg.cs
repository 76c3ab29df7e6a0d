/*
 * Declares a plain command-line argument with the identifier "dba-database", recognized by the
 * single long name "dbadatabase", with no validation or help text of its own.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    // Specifies DBA database name.
    internal class DBADatabaseArg : Argument
    {
        #region Constants

        /// <summary>
        /// The new modifier hides the base class ID, so DBADatabaseArg.ID yields this identifier.
        /// </summary>
        public static readonly new ArgId ID = ArgId.Create("dba-database");

        #endregion
        #region Fields

        private static readonly String[] longNames = { "dbadatabase" };

        #endregion
        #region Public properties

        protected override IEnumerable<String> LongNames { get { return longNames; } }

        #endregion
    }
}
