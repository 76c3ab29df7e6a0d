/*
 * Defines the ldap-server option. A value is accepted only when the shared validator judges it a
 * valid server name.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	internal class LdapServerArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-server");

		protected override bool IsValueValid(string value)
		{
			return ArgumentValueValidator.IsServerNameValid(value);
		}
	}
}
