/*
 * Declares a boolean command-line argument with the identifier "persist-security-info", which
 * accepts two long names and supplies its own help text.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    // Sets value of the corresponding SQL Server connection string part.
    internal class PersistSecInfoArg : BooleanArgument
    {
        #region Constants

        public static readonly new ArgId ID = ArgId.Create("persist-security-info");

        #endregion
        #region Fields

        /// <summary>
        /// Both spellings map to the same argument, so "persist-si" works as a shorter alias of
        /// "persistsecurityinfo".
        /// </summary>
        private static readonly String[] longNames = { "persistsecurityinfo", "persist-si" };

        #endregion
        #region Public proeprties

        protected override IEnumerable<String> LongNames { get { return longNames; } }

        public override String HelpDescription { get { return "Whether the data source can persist sensitive authentication information such as a password."; } }

        #endregion
    }
}
