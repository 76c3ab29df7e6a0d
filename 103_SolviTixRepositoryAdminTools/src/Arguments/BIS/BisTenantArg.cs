/*
 * Declares the bis-tenant argument with the long name bistenant, accepting any tenant text that is
 * not blank.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisTenantArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-tenant");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Rejects null, empty and whitespace-only values, so "  " fails while "a b" passes.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !string.IsNullOrWhiteSpace(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "bistenant" };
    }
}
