/*
 * Declares the yes/no argument "shrinkdb" for requesting that the database file(s) be shrunk, with
 * its own help line.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
    internal class DBShrinkArg : BooleanArgument
    {
        #region public

        /// <summary>
        /// Id used to look up this flag.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("shrink-db");

        public override string HelpDescription
        {
            get { return "Shrinks size of database file(s)."; }
        }

        #endregion
        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }
        #endregion

        #region private

        private static readonly string[] LongNamesList = new[] {"shrinkdb"};

        #endregion
    }
}
