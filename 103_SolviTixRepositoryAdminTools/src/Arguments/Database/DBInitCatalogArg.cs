/*
 * Defines the command-line argument for the database catalog name. It can be given under any of
 * three long names, and any value that is not blank passes validation.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class DBInitCatalogArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("DBInitCatalog");
        /// <summary>
        /// All three spellings resolve to the same ID, so "--init-database" and "--db-init-catalog"
        /// set the same value.
        /// </summary>
        private static readonly string[] longNames = {"db-init-catalog", "init-catalog", "init-database"};

        public DBInitCatalogArg()
        {
        }

        /// <summary>
        /// Builds the argument from a parsed raw argument; the base class receives it unchanged.
        /// </summary>
        internal DBInitCatalogArg(RawArgument rawArg) : base(rawArg)
        {
        }

        public override ArgId Id
        {
            get { return ID; }
        }

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        #region Options

        /// <summary>
        /// Null, empty and whitespace-only values such as "  " fail; anything else passes.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        #endregion

        #region Documentation

        public override string HelpDescription
        {
            get { return "Name of the database associated with the connection."; }
        }

        #endregion
    }
}
