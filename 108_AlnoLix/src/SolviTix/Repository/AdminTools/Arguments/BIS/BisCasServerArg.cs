/*
 * Defines a command-line argument under the long name "biscasserver" whose value must pass the
 * shared server-name check.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Arguments.Services;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisCasServerArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("bis-cas-server");

        private static readonly string[] LongNamesList = new[] { "biscasserver" };

        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Rejects any value that the shared server-name validator refuses, so the BIS CAS server
        /// name is checked at parse time rather than on first connection.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }
    }
}
