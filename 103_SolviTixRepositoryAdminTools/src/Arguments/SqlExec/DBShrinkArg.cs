/*
 * Declares the shrink-db boolean option with a help description. Parsing and defaults come from
 * BooleanArgument.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
	internal class DBShrinkArg : BooleanArgument
	{
		public new static readonly ArgId ID = ArgId.Create("shrink-db");

		public override string HelpDescription { get { return "Shrinks size of database file(s)."; } }
	}
}
