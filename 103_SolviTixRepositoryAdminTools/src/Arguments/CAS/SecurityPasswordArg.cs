/*
 * Declares the security-password argument, a PasswordArgument whose only additions are its id and
 * the long name securitypassword; reading and handling of the value come from the base class.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class SecurityPasswordArg :
        PasswordArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("security-password");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }
        private static readonly string[] LongNamesList =
            new string[] { "securitypassword" };
    }
}
