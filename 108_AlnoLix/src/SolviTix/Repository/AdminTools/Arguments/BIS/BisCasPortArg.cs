/*
 * Defines the integer command-line argument for the BIS CAS port, with id bis-cas-port and long
 * name biscasport. A value is accepted only when the shared server-port validator approves its
 * text.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    /// <summary>
    /// Argument definiton BisCasPortArg
    /// </summary>
    internal class BisCasPortArg : IntegerArgument
    {
        public static readonly ArgId ID = ArgId.Create("bis-cas-port");

        private static readonly string[] LongNamesList = new[] { "biscasport" };
        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Replaces the base value check: the raw text goes straight to the port validator, and its
        /// verdict is returned.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerPortValid(value);
        }
    }
}
