/*
 * Defines a password argument, accepted on the command line as "ldap-password".
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
    internal class LdapPasswordArg : PasswordArgument
    {
        /// <summary>
        /// The ID "LdapPassword" is separate from the long name that users type.
        /// </summary>
        public static readonly ArgId ID = ArgId.Create("LdapPassword");

        private static readonly string[] longNames = new[] { "ldap-password" };

        protected override System.Collections.Generic.IEnumerable<string> LongNames { get { return longNames; } }
    }
}
