/*
 * Declares the command-line argument with id "bis-tenant", written "bistenant", whose value is
 * valid unless it is null, empty or only whitespace.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisTenantArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("bis-tenant");

        private static readonly string[] LongNamesList = new[] {"bistenant"};

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// A value of spaces only, such as "   ", is rejected.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }
    }
}
