/*
 * Defines the database server argument, reachable through three long names and the short name "s",
 * and checks its value with the shared server-name validator.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
    internal class DBServerArg : Argument
    {
        /// <summary>
        /// The ID is "server-name", not any of the command-line spellings below.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("server-name");

        private static readonly string[] longNames = new[] { "db-server", "server", "dbserver" };
        private static readonly string[] shortNames = new[] { "s" };

        protected override IEnumerable<string> LongNames { get { return longNames; } }
        protected override IEnumerable<string> ShortNames { get { return shortNames; } }

        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }
    }
}
