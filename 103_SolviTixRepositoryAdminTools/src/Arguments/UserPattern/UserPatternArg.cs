/*
 * Declares the pattern-user option for the pattern of created users. It has no value check of its
 * own.
 */
using ZalneZa.Common.Console;

namespace SolviTix.Repository.AdminTools.Arguments.UserPattern
{
	internal class UserPatternArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("pattern-user");

		public override string HelpDescription { get { return "pattern for the creating users"; } }
	}
}
