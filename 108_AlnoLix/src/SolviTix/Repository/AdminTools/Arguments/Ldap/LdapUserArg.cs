/*
 * Declares the text argument "ldapuser" for the user name used against LDAP; a value is accepted
 * only if ArgumentValueValidator.IsUserNameValid approves it.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
    /// <summary>
    /// User argument to be used to connect to LDAP
    /// </summary>
    internal class LdapUserArg : Argument
    {
        #region public

        public static readonly ArgId ID = ArgId.Create("ldap-user");

        #endregion
        #region protected

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// The rule itself lives in the shared validator, so a change there affects every argument
        /// that calls IsUserNameValid.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsUserNameValid(value);
        }
        #endregion
        #region private

        private static readonly string[] longNames = new[] {
            "ldapuser"
        };

        #endregion
    }
}
