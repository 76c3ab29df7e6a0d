/*
 * Declares the use-existing boolean switch, reachable under three long names and described in help
 * as allowing repository creation in an existing database.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
	internal class CreateInExistingArg : BooleanArgument
	{
		public new static readonly ArgId ID = ArgId.Create("use-existing");

		private static readonly string[] LongNamesList = new[]
		                                                 {
			                                                 "useexisting",
                                                             "create-in-existing-db",
                                                             "createinexistingdb",
		                                                 };

		/// <summary>
		/// There is no DefaultValue override, unlike EnlistArg, so the default comes from
		/// BooleanArgument.
		/// </summary>
		protected override IEnumerable<string> LongNames
		{
			get { return LongNamesList; }
		}

		public override string HelpDescription
		{
			get { return "Allows to create repository in existing database."; }
		}
	}
}
