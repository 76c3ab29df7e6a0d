/*
 * Defines the sql-file option, also accepted as sql-script-file, SqlScriptFile, sql-script or
 * sqlscript. A value is accepted only when it names an existing file.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class SqlScriptFileArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("sql-file");
		private static readonly string[] AltNames = new[] { "sql-script-file", "SqlScriptFile", "sql-script", "sqlscript" };

		protected override IEnumerable<String> LongNames { get { return AltNames; } }

		protected override Boolean IsValueValid(String v)
		{
			return ArgumentValueValidator.IsFileExist(v);
		}
	}
}
