/*
 * Declares the boolean argument with id show-users, accepted under the long name showusers.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    internal class ShowUsersArg : BooleanArgument
    {
        public static readonly ArgId ID = ArgId.Create("show-users");

        private static readonly string[] LongNamesList = new string[] { "showusers" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// When the argument is not given, its value is the first entry of the inherited NoValues
        /// list.
        /// </summary>
        protected override string DefaultValue
        {
            get { return NoValues[0]; }
        }
    }
}
