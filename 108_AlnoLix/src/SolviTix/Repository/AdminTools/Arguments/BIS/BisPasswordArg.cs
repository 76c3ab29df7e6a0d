/*
 * Declares the BIS password argument with id bis-password and long name bispassword; it overrides
 * no value check, so parsing and checking come from PasswordArgument alone.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisPasswordArg : PasswordArgument
    {
        public static readonly ArgId ID = ArgId.Create("bis-password");

        private static readonly string[] LongNamesList = {"bispassword"};
        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }
    }
}
