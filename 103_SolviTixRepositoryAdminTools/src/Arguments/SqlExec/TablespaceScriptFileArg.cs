/*
 * Defines the tablespace-file option, also accepted as TablespaceScriptFile, ts-file,
 * tablespace-script or tablespace-script-file. A value passes only when it names an existing file,
 * and the help cites a sample script name.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;

namespace SolviTix.Repository.AdminTools.Arguments.SqlExec
{
	internal class TablespaceScriptFileArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("tablespace-file");
		private static readonly string[] longNames = new[] { "TablespaceScriptFile", "ts-file", "tablespace-script", "tablespace-script-file" };

		protected override IEnumerable<String> LongNames { get { return longNames; } }

		public override string HelpDescription { get { return "Script file creating user's tablespace (e.g. 'Create Oracle Custom Schema.sql'.)"; } }

		protected override Boolean IsValueValid(String value)
		{
			return ArgumentValueValidator.IsFileExist(value);
		}
	}
}
