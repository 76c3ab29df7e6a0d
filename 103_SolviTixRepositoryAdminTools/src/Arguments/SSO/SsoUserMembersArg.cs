/*
 * Defines the sso-user-members option as a multi-select string list. Its help describes the value
 * as comma-separated users of the chosen provider.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
	internal class SsoUserMembersArg : ListArgument<string>
	{
		public new static readonly ArgId ID = ArgId.Create("sso-user-members");

		public SsoUserMembersArg()
			: base(SelectionType.Multi)
		{
		}

		public override string HelpDescription { get { return "Comma separated list of users of specified provider to register."; } }
	}
}
