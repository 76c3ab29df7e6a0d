/*
 * Declares the argument with id DBAAuthUser, accepted as dba-auth-user or dbaauthuser, and adds no
 * value check of its own.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
    internal class DBAAuthUserArg : ZalneZa.Common.CommandLine.Argument
    {
        public static readonly ArgId ID = ArgId.Create("DBAAuthUser");

        private static readonly string[] longNames = new[] { "dba-auth-user", "dbaauthuser" };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }
    }
}
