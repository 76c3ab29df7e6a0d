/*
 * Defines the dba-relational-driver option as a single choice among RelationalDriver values. The
 * chosen item is exposed both as Type and through GetValue.
 */
using System;
using ZalneZa.Common.Console;
using ZalneZa.Common.Console.Arguments;
using ZalneZa.Repository.Metadata.Objects;

namespace SolviTix.Repository.AdminTools.Arguments.DBAConfig
{
	internal class DBARelationalDriverArg : ListArgument<RelationalDriver>
	{
		public new static readonly ArgId ID = ArgId.Create("dba-relational-driver");

		public DBARelationalDriverArg() : base(SelectionType.Single) { }

		public RelationalDriver Type { get { return FirstItem; } }

		/// <summary>
		/// With no value given, the option resolves to RelationalDriver.Unknown.
		/// </summary>
		protected override String DefaultValue { get { return RelationalDriver.Unknown.ToString(); } }

		/// <summary>
		/// Returns the selected enum boxed as Object, so generic callers get a RelationalDriver
		/// rather than the raw text.
		/// </summary>
		public override Object GetValue()
		{
			return Type;
		}
	}
}
