/*
 * Defines the help argument: it matches the long name taken from its ID and the short names "h"
 * and "?", and it accepts any value.
 */
namespace ZalneZa.Common.Console.ConsoleTools.Arguments
{
	using System.Collections.Generic;

	internal class HelpArg : Argument
	{
		public static readonly ArgId ID = ArgId.Create("help");

		internal static readonly string[] LongNamesList = new[] { ID.AsString };
		private static readonly string[] ShortNamesList = new[] { "h", "?" };

		protected override IEnumerable<string> ShortNames { get { return ShortNamesList; } }

		protected override bool IsValueValid(string value) { return true; }
	}
}
