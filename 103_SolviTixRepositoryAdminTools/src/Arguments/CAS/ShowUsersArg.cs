/*
 * Declares the show-users boolean flag with the long name showusers, overriding only its default.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class ShowUsersArg :
        BooleanArgument
    {
        public static readonly ArgId ID =
            ArgId.Create("show-users");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Defaults to the first entry of the base class's NoValues, so an unset flag takes a "no"
        /// value.
        /// </summary>
        protected override string DefaultValue
        {
            get { return NoValues[0]; }
        }

        private static readonly string[] LongNamesList =
            new string[] { "showusers" };
    }
}
