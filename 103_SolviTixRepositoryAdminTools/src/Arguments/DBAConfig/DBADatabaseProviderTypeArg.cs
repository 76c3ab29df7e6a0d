/*
 * Defines the dba-database-provider-type option. Its help lists the name of every entry in
 * DatabaseProviderTypeDescription.All and notes that an empty value picks the default type.
 */
using System;
using System.Linq;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Extenders;
using ZalneZa.Repository.Metadata.Objects;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
	internal class DBADatabaseProviderTypeArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("dba-database-provider-type");

		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);

			// The names are read when help is built, so the list follows whatever All holds at
			// that moment, joined into one string.
			String values = DatabaseProviderTypeDescription.All.Select(descr => descr.Name).ToList(", ");

			argdoc.Notes.Add(new HighlightUnit("Available values: "), new TextUnit(values));
			argdoc.Notes.Add(new TextUnit("Use empty value to use default type ("), new TextUnit("Default"), new TextUnit(")"));
		}
	}
}
