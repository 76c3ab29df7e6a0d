/*
 * Defines a command-line argument under the long name "securityuser" whose value must pass the
 * shared user-name check.
 */
using AlnoLix.Tools.Localization;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using ZalneZa.Common.CommandLine.Arguments.Services;
using ZalneZa.Common.CommandLine.Help;

namespace SolviTix.Repository.AdminTools.Arguments.CAS
{
    internal class SecurityUserArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("security-user");

        private static readonly string[] LongNamesList = new[] { "securityuser" };

        protected override System.Collections.Generic.IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// Accepts a value only when ArgumentValueValidator.IsUserNameValid returns true for it, so
        /// a malformed user name fails during argument parsing.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }
    }
}
