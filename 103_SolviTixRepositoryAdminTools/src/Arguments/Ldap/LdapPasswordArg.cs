/*
 * Declares the ldap-password option. All behaviour beyond its id comes from PasswordArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	internal class LdapPasswordArg : PasswordArgument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-password");
	}
}
