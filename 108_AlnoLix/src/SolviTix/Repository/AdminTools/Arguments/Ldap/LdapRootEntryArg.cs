/*
 * Declares the argument with id LdapRootEntry, accepted as ldap-root, ldaproot or ldap-root-entry.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;
using System;
using System.Collections.Generic;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
    internal class LdapRootEntryArg : ZalneZa.Common.CommandLine.Argument
    {
        public static readonly ArgId ID = ArgId.Create("LdapRootEntry");

        private static readonly string[] longNames = new string[]{"ldap-root", "ldaproot", "ldap-root-entry"};

        protected override IEnumerable<string> LongNames
        {
            get { return longNames; }
        }

        /// <summary>
        /// Only null and empty are refused, so a whitespace-only value such as " " is accepted
        /// here, unlike the blank checks in DBANameArg.
        /// </summary>
        protected override bool IsValueValid(string value)
        {
            return !String.IsNullOrEmpty(value);
        }
    }
}
