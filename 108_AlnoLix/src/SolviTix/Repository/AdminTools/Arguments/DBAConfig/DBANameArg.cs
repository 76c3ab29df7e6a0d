/*
 * Declares the argument with id dba-name, accepted under the long name dbaname, and rejects blank
 * values.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBANameArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("dba-name");

        private static readonly string[] longNames = new string[] { "dbaname" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Null, empty and whitespace-only values such as "   " are all refused.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
