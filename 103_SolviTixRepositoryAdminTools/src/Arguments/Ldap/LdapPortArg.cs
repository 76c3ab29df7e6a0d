/*
 * Declares the ldap-port option and relies entirely on PortArgument for parsing and validation.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Ldap
{
	internal class LdapPortArg : PortArgument
	{
		public new static readonly ArgId ID = ArgId.Create("ldap-port");
	}
}
