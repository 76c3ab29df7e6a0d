/*
 * Declares the argument with id bis-user, accepted under the long name bisuser.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisUserArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("bis-user");

        private static readonly string[] LongNamesList = new string[] { "bisuser" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// A value is accepted only when the shared user-name validator accepts it.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }
    }
}
