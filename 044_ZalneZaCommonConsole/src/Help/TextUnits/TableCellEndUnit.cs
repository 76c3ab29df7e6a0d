/*
 * Closes a table cell. The data and header subclasses pair with their begin counterparts through
 * the matching unit type and td or th tag name.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public abstract class TableCellEndUnit : ControlUnit
	{
		internal TableCellEndUnit(UnitType type)
			: base(type)
		{ }

		public abstract string TagName { get; }
	}

	public sealed class TableDataEndUnit : TableCellEndUnit
	{
		public TableDataEndUnit() : base(UnitType.TableDataEnd)
		{ }

		public override string TagName
		{
			get { return "td"; }
		}
	}

	public sealed class TableHeaderEndUnit : TableCellEndUnit
	{
		public TableHeaderEndUnit() : base(UnitType.TableHeaderEnd)
		{ }

		public override string TagName
		{
			get { return "th"; }
		}
	}
}
