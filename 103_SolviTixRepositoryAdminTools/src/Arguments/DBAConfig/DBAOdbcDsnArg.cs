/*
 * Defines the dba-odbc-dsn option for an ODBC data source name and adds an indented block of
 * examples to its help.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
	internal class DBAOdbcDsnArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("dba-odbc-dsn");

		public override string HelpDescription { get { return "ODBC data source name."; } }
		
		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);
			argdoc.Notes.Add(new ExampleUnit("Example:"));
			// Id.AsString fills {0}, so each example shows this option's own id. The sample names
			// contain spaces and are therefore quoted.
			argdoc.Notes.Add(new IndentUnit(1), new ExampleUnit(@"{0}=""Excel Files""", Id.AsString));
			argdoc.Notes.Add(new IndentUnit(1), new ExampleUnit(@"{0}=""dBASE Files""", Id.AsString));
			argdoc.Notes.Add(new IndentUnit(1), new ExampleUnit(@"{0}=""MS Access Database""", Id.AsString));
		}
	}
}
