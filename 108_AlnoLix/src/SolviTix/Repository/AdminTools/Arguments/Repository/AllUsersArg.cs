/*
 * Defines a boolean command-line flag that is accepted under the long name "allusers".
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine;


namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
    internal class AllUsersArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create("all-users");
        
        private static readonly string[] longNames = new[] { "allusers" };

        protected override IEnumerable<string> LongNames { get { return longNames; } }
    }
}
