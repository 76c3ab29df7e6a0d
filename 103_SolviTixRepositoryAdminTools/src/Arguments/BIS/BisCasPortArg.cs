/*
 * Declares the bis-cas-port argument with the long name biscasport; parsing and checking of the
 * port value come from PortArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    class BisCasPortArg :
        PortArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("bis-cas-port");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        private static readonly string[] LongNamesList =
            new string[] { "biscasport" };
    }
}
