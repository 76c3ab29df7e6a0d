/*
 * Defines the source-scope option as a single choice among ConfigurationScope values. It passes no
 * item list and a comma separator to the base, and both Scope and GetValue return the selected
 * scope.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Repository.OldClient.Configuration;

namespace SolviTix.Repository.AdminTools.Arguments.Repository
{
	internal class SourceScopeArg : ListArgument<ConfigurationScope>
	{
		public new static readonly ArgId ID = ArgId.Create("source-scope");

		public SourceScopeArg()
			: base(SelectionType.Single, null, ",")
		{
		}

		public ConfigurationScope Scope { get { return FirstItem; } }

		/// <summary>
		/// Without a value the scope falls back to Machine.
		/// </summary>
		protected override String DefaultValue { get { return ConfigurationScope.Machine.ToString(); } }

		/// <summary>
		/// Boxes the selected scope, so generic callers receive a ConfigurationScope rather than
		/// text.
		/// </summary>
		public override Object GetValue()
		{
			return Scope;
		}
	}
}
