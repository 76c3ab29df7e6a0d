/*
 * Declares the boolean argument with id ReplaceDriver, accepted as replace-driver or
 * replacedriver. Unlike ShowUsersArg, it keeps the inherited default value.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
    internal class ReplaceDriverArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create("ReplaceDriver");

        private static readonly string[] longNames = new string[]
            {
                "replace-driver",
                "replacedriver",
            };

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }
    }
}
