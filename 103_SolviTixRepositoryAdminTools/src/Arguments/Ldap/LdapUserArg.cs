/*
 * Defines the ldap-user option. A value is accepted only when the shared validator judges it a
 * valid user name.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	internal class LdapUserArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-user");

		protected override bool IsValueValid(string value)
		{
			return ArgumentValueValidator.IsUserNameValid(value);
		}
	}
}
