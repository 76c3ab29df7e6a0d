/*
 * Declares the cas-server argument with the long name casserver, accepting a value only when it
 * passes the server-name check.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    class CasServerArg : Argument
    {
        public static readonly ArgId ID =
            ArgId.Create("cas-server");

        protected override IEnumerable<string> LongNames
        {
            get
            {
                return LongNamesList;
            }
        }

        /// <summary>
        /// Delegates entirely to ArgumentValueValidator.IsServerNameValid, so its rules decide
        /// which host names pass.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }

        private static readonly string[] LongNamesList =
            new string[] { "casserver" };
    }
}
