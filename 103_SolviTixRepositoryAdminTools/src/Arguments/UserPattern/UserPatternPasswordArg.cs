/*
 * Defines the pattern-password option for the password of created users. It supplies an
 * empty-string default in place of any default from PasswordArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.UserPattern
{
	internal class UserPatternPasswordArg : PasswordArgument
	{
		public new static readonly ArgId ID = ArgId.Create("pattern-password");

		protected override string DefaultValue { get { return string.Empty; } }
		public override string HelpDescription { get { return "Password for the creating users"; } }
	}
}
