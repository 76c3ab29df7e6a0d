/*
 * Defines the sso-group-members option as a multi-select list of strings. Its help explains the
 * @ALL wildcard for registering every group of the provider.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;

namespace SolviTix.Repository.AdminTools.Arguments.SSO
{
	internal class SsoGroupMembersArg : ListArgument<string>
	{
		public new static readonly ArgId ID = ArgId.Create("sso-group-members");

		public SsoGroupMembersArg()
			: base(SelectionType.Multi)
		{
		}

		public override string HelpDescription { get { return "Comma separated list of groups of specified provider to register."; } }
		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);
			// The wildcard literal appears here and again in the example below, so both must
			// change together.
			argdoc.Notes.Add(new TextUnit("Wildcard '{0}' can be used to register ALL groups of specified provider.", "@ALL"));
			argdoc.Notes.Add(new TextUnit("Example: "), new ExampleUnit("--{0}={1}", Id.AsString, "@ALL"));
		}
	}
}
