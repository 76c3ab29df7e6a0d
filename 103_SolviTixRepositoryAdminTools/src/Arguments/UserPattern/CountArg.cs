/*
 * Declares the count option for how many users to create. IntegerArgument parses and checks the
 * value.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.UserPattern
{
	internal class CountArg : IntegerArgument
	{
		public new static readonly ArgId ID = ArgId.Create("count");

		public override string HelpDescription { get { return "count of the creating users"; } }
	}
}
