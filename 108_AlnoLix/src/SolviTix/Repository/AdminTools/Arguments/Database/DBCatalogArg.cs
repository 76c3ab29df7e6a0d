/*
 * Declares the argument with id database-name for the catalog name. It is accepted as db-name,
 * db-catalog or databasename, and blank values are refused.
 */
using ZalneZa.Common.CommandLine;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class DBCatalogArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("database-name");
        
        /// <summary>
        /// The id string itself is not one of these long names.
        /// </summary>
        private static readonly string[] longNames = new[] { "db-name", "db-catalog", "databasename" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        public override string HelpDescription
        {
            get { return "Name of the catalog (database)."; }
        }

        /// <summary>
        /// Null, empty and whitespace-only values are refused.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
