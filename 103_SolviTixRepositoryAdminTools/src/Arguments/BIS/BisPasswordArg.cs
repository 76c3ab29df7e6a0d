/*
 * Declares the bis-password argument with the long name bispassword; reading and handling of the
 * password come from PasswordArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisPasswordArg :
        PasswordArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-password");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        private static readonly string[] LongNamesList =
            new string[] { "bispassword" };
    }
}
