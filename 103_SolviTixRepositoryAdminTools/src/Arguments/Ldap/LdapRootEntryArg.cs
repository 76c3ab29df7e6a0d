/*
 * Defines the ldap-root-entry option, also accepted as ldap-root or ldaproot. Only a null or empty
 * value is rejected.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	internal class LdapRootEntryArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-root-entry");

		private static readonly String[] longNames = new[] { "ldap-root", "ldaproot" };

		protected override IEnumerable<String> LongNames { get { return longNames; } }

		/// <summary>
		/// Whitespace-only text passes this check, unlike the check in RepositoryCatalogArg.
		/// </summary>
		protected override Boolean IsValueValid(String value)
		{
			return !String.IsNullOrEmpty(value);
		}
	}
}
