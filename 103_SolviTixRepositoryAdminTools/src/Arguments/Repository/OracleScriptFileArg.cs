/*
 * Defines the oracle-file option, also accepted as OracleScriptFile, oracle-script or
 * oraclescript. A value is accepted only when it names an existing file.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class OracleScriptFileArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("oracle-file");
		private static readonly string[] AltNames = new[] { "OracleScriptFile", "oracle-script", "oraclescript" };

		protected override IEnumerable<String> LongNames { get { return AltNames; } }

		protected override Boolean IsValueValid(String v)
		{
			return ArgumentValueValidator.IsFileExist(v);
		}
	}
}
