/*
 * Declares the bis-ldap-port argument with the long name bisldapport; parsing and checking of the
 * port value come from PortArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisLdapPortArg :
        PortArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-ldap-port");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        private static readonly string[] LongNamesList =
            new string[] { "bisldapport" };
    }
}
