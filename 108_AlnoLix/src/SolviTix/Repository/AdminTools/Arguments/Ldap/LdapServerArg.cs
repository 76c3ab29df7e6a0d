/*
 * Declares the LDAP server argument, named ldapserver. It uses the same server-name rule as the
 * CAS server argument.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	/// <summary>
	/// LDAP server argument
	/// </summary>
	internal class LdapServerArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-server");

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

		private static readonly string[] longNames = new[]
		                                             {
		                                             	"ldapserver"
		                                             };

		/// <summary>
		/// Accepts exactly what ArgumentValueValidator.IsServerNameValid accepts and adds no checks
		/// of its own.
		/// </summary>
		protected override bool IsValueValid(string value)
		{
			return ArgumentValueValidator.IsServerNameValid(value);
		}
	}
}
