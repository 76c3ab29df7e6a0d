/*
 * Marks the end of a table row; it carries only its unit type.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class TableRowEndUnit : ControlUnit
	{
		public TableRowEndUnit()
			: base(UnitType.TableRowEnd)
		{ }
	}
}
