/*
 * Defines the source-uri option and documents how its value depends on the source scope: a service
 * address for Service, or a configuration folder for Enterprise.
 */
using System;
using System.IO;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class SourceUriArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("source-uri");

		protected override Boolean IsValueValid(String value)
		{
			// Either a valid URI or an existing directory is accepted; the scope is not consulted,
			// so a folder passes for a Service source too.
			return ArgumentValueValidator.IsUriValid(value) || Directory.Exists(value);
		}

		protected override void DoBuildHelp(IArgumentDocument argdoc)
		{
			base.DoBuildHelp(argdoc);

			// Each highlight unit is built once and reused across the notes, so the scope names
			// render the same way every time.
			var scopePublicUnit = new HighlightUnit(ConfigurationScope.Service.ToString());
			var scopePersonalUnit = new HighlightUnit(ConfigurationScope.Enterprise.ToString());

			argdoc.Notes.Add(new TextUnit("Only required when creating new "), scopePublicUnit, new TextUnit(" or "), scopePersonalUnit, new TextUnit(" source"));
			// The example strings are shown only in help text and are never passed through
			// IsValueValid.
			argdoc.Notes.Add(new TextUnit("If "), scopePublicUnit, new TextUnit(" then value should be url-address of the service, e.g. "), new ExampleUnit(@"http://example.com:8080"));
			argdoc.Notes.Add(new TextUnit("If "), scopePersonalUnit, new TextUnit(" then value should be configuration folder, e.g. "), new ExampleUnit(@"\\computername\configurationfolder"), new TextUnit(" or "), new ExampleUnit(@"c:\configurationfolder"));
		}
	}
}
