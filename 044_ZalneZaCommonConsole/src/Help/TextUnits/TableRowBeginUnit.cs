/*
 * Marks the start of a table row; it carries only its unit type.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class TableRowBeginUnit : ControlUnit
	{
		public TableRowBeginUnit()
			: base(UnitType.TableRowBegin)
		{ }
	}
}
