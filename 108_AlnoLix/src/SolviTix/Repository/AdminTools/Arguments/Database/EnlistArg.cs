/*
 * Declares the enlist boolean switch, which defaults to the first entry of the base class's
 * NoValues list, so leaving it out means no.
 */
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Database
{
	internal class EnlistArg : BooleanArgument
	{
		public new static readonly ArgId ID = ArgId.Create("enlist");

		protected override string DefaultValue
		{
			get { return NoValues[0]; }
		}

		public override string HelpDescription
		{
			get { return "Whether the database server connection pooler automatically enlists the connection in the creation thread's current transaction context."; }
		}
	}
}
