using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	/// <summary>
	/// Password of the source administrator, masked like other password options.
	/// </summary>
	internal class SourceAdminPasswordArg : PasswordArgument
	{
		public new static readonly ArgId ID = ArgId.Create("source-admin-password");

		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);
			// The help states this is needed only when a Service scope source is created.
			argdoc.Notes.Add(new TextUnit("Only required when creating new {0} source", ConfigurationScope.Service));
		}
	}
}
