/*
 * Defines the cos-folder option, also accepted as cos-config-folder or cosconfigfolder. It names
 * the folder holding the client configuration file, and a value passes only if that directory
 * exists.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Repository.OldClient;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class CosConfigFolderArg : Argument
	{
		public new static readonly ArgId ID = ArgId.Create("cos-folder");

		protected override IEnumerable<string> LongNames { get { return longNames; } }
		/// <summary>
		/// The file name comes from ClientConfiguration, so the help text follows that constant.
		/// </summary>
		public override string HelpDescription { get { return "Folder which contains file " + ClientConfiguration.ConfigurationFileName; } }

		private static readonly string[] longNames = new[] { "cos-config-folder", "cosconfigfolder" };
		protected override Boolean IsValueValid(String v)
		{
			return ArgumentValueValidator.IsDirExist(v);
		}
	}
}
