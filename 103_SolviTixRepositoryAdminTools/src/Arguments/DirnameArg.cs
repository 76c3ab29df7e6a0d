/*
 * Defines the Dirname option, also accepted under the long names directory and dir. It accepts
 * only values the shared validator treats as a filename.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments
{
	internal class DirnameArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("Dirname");
		private static readonly string[] LongNamesList = new[] { "directory", "dir" };

		protected override IEnumerable<String> LongNames { get { return LongNamesList; } }

		protected override Boolean IsValueValid(String v)
		{
			return ArgumentValueValidator.IsFilename(v);
		}
	}
}
