/*
 * Declares the command-line argument with id bis-ldap-server, accepted under the single long name
 * bisldapserver.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.BIS
{
    internal class BisLdapServerArg : Argument
    {
        public static readonly ArgId ID = ArgId.Create("bis-ldap-server");

        /// <summary>
        /// The one accepted spelling has no hyphens, unlike the id.
        /// </summary>
        private static readonly string[] LongNamesList = new string[] { "bisldapserver" };

        protected override IEnumerable<string> LongNames
        {
            get { return LongNamesList; }
        }

        /// <summary>
        /// A value is accepted only when the shared server-name validator accepts it.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return ArgumentValueValidator.IsServerNameValid(value);
        }
    }
}
