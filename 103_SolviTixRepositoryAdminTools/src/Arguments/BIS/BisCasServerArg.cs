/*
 * Declares the bis-cas-server argument with the long name biscasserver, accepting a value only
 * when it passes the server-name check.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisCasServerArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-cas-server");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }
        /// <summary>
        /// Delegates entirely to ArgumentValueValidator.IsServerNameValid, so its rules decide
        /// which host names pass.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "biscasserver" };
    }
}
