/*
 * Opens a table data (td) or header (th) cell, carrying a colspan count and the formatting flags
 * that markup formatters read for cell attributes. Constructors without a count use 1, and the
 * count-only one passes no flags. The plain-text formatter widens a cell by the next ColspanCount
 * - 1 column widths, so a count of zero or less acts like 1 there. The count is not otherwise
 * checked.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public abstract class TableCellBeginUnit : ControlUnit
	{
		public const int DefaultColspanCount = 1;

		
		private readonly int _colspanCount;

		public abstract string TagName { get; }

		internal TableCellBeginUnit(UnitType type, int colspanCount)
			: base(type)
		{
			_colspanCount = colspanCount;
		}

		internal TableCellBeginUnit(UnitType type, FormattingFlags flags)
			: base(type, flags)
		{
			_colspanCount = DefaultColspanCount;
		}

		internal TableCellBeginUnit(UnitType type, FormattingFlags flags, int colspanCount)
			: base(type, flags)
		{
			_colspanCount = colspanCount;
		}

		public int ColspanCount
		{
			get { return _colspanCount; }
		}
	}


	public sealed class TableDataBeginUnit : TableCellBeginUnit
	{
		public TableDataBeginUnit(int colspanCount = DefaultColspanCount)
			: base(UnitType.TableDataBegin, colspanCount)
		{ }

		public TableDataBeginUnit(FormattingFlags flags, int colspanCount = DefaultColspanCount)
			: base(UnitType.TableDataBegin, flags, colspanCount)
		{ }

		public override string TagName
		{
			get { return "td"; }
		}
	}


	public sealed class TableHeaderBeginUnit : TableCellBeginUnit
	{
		public TableHeaderBeginUnit(int colspanCount = DefaultColspanCount)
			: base(UnitType.TableHeaderBegin, colspanCount)
		{ }

		public TableHeaderBeginUnit(FormattingFlags flags, int colspanCount = DefaultColspanCount)
			: base(UnitType.TableHeaderBegin, flags, colspanCount)
		{ }

		public override string TagName
		{
			get { return "th"; }
		}
	}
}
