/*
 * Marks where a table ends; it carries nothing beyond its unit type.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class TableEndUnit : ControlUnit
	{
		public TableEndUnit() : base(UnitType.TableEnd)
		{ }
	}
}
