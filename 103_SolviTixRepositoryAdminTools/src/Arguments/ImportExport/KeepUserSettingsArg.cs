/*
 * Defines the keep-user-settings boolean option, whose default is the first string in the base
 * class's NoValues.
 */
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.ImportExport
{
	internal class KeepUserSettingsArg : BooleanArgument
	{
		public new static readonly ArgId ID = ArgId.Create("keep-user-settings");

		protected override string DefaultValue { get { return NoValues[0]; } }
	}
}
