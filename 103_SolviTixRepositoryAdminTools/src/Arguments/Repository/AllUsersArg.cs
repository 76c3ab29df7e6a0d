/*
 * Declares the all-users boolean option, using the default and parsing of BooleanArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class AllUsersArg : BooleanArgument
	{
		public new static readonly ArgId ID = ArgId.Create("all-users");
	}
}
