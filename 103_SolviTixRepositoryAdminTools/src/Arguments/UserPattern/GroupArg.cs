/*
 * Defines the group option, which names the basic group for newly created users. With no value
 * given, it defaults to an empty string.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.UserPattern
{
	internal class GroupArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("group");
		protected override string DefaultValue { get { return string.Empty; } }
		public override string HelpDescription { get { return "basic group to which newly created users are assigned"; } }
	}
}
