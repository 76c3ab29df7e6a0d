/*
 * Declares the security-user argument with the long name securityuser, accepting a value only when
 * it passes the user-name check.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class SecurityUserArg :
        Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("security-user");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Delegates entirely to ArgumentValueValidator.IsUserNameValid, so its rules decide which
        /// names pass.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "securityuser" };
    }
}
