/*
 * Marks the start of a table and carries its column count and whether a border is drawn. The
 * plain-text formatter sizes its column-width array from this count, so every row must stay within
 * that many columns.
 */
using System.Diagnostics;

namespace ZalneZa.Common.Console.Help.TextUnits
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class TableBeginUnit : ControlUnit
	{
		private readonly int _columnsCount;
		private readonly bool _showBorder;

		public TableBeginUnit(int columnsCount, bool showBorder = false)
			: base(UnitType.TableBegin)
		{
			_columnsCount = columnsCount;
			_showBorder = showBorder;
		}

		public int ColumnsCount
		{
			get { return _columnsCount; }
		}

		public bool ShowBorder
		{
			get { return _showBorder; }
		}

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay
		{
			get { return string.Format("{0}, Columns = {1}, ShowBorder = {2}, Flags = {3}", Type, _columnsCount, _showBorder, Flags); }
		}
	}
}
