/*
 * Declares a multi-select list argument for role names, reachable as inforroles or roles.
 */
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using ZalneZa.Common.CommandLine.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
	/// <summary>
	/// Multi-select list argument holding Dorveren role names, given as a comma separated list.
	/// </summary>
	internal class DorverenRolesArg : ListArgument<string>
	{
		public new static readonly ArgId ID = ArgId.Create("dorveren-roles");

        /// <summary>
        /// Only the selection mode is passed to the base. Unlike ProviderArg, no fixed item list or
        /// converter is given.
        /// </summary>
        public DorverenRolesArg()
            : base(SelectionType.Multi)
		{}

		protected override IEnumerable<string> LongNames
		{
			get { return longNames; }
		}

		public override string HelpDescription
		{
			get { return "Comma separated list of Dorveren role names"; }
		}

		private static readonly string[] longNames = new[]
		                                             {
		                                             	"inforroles",
														"roles"
		                                             };
	}
}
