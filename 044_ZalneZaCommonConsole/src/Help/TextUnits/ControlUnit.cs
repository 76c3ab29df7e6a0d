/*
 * Holds the shared control units that mark line breaks and table boundaries in help text. Each is
 * built once as a static readonly instance of ControlUnit or of a type derived from it.
 */
using System;
using System.Diagnostics;

namespace ZalneZa.Common.Console.Help.TextUnits
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public class ControlUnit : TextUnit
	{
		public static readonly ControlUnit BreakLine = new ControlUnit(UnitType.BreakLine);
		public static readonly ControlUnit TableEnd = new TableEndUnit();
		public static readonly ControlUnit TableRowBegin = new TableRowBeginUnit();
		public static readonly ControlUnit TableRowEnd = new TableRowEndUnit();
		public static readonly ControlUnit TableDataBegin = new TableDataBeginUnit(1);
		public static readonly ControlUnit TableDataEnd = new TableDataEndUnit();
		public static readonly ControlUnit TableHeaderBegin = new TableHeaderBeginUnit(1);
		public static readonly ControlUnit TableHeaderEnd = new TableHeaderEndUnit();

		/// <summary>
		/// Internal constructors keep new control units from being created outside this assembly.
		/// </summary>
		internal ControlUnit(UnitType type) : base(type)
		{
		}

		internal ControlUnit(UnitType type, FormattingFlags flags) : base(type, flags)
		{
		}

		/// <summary>
		/// Supplies the summary that the DebuggerDisplay attribute shows, such as the type and
		/// flags, and is hidden from the debugger's member list.
		/// </summary>
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		private string DebuggerDisplay
		{
			get
			{
				return String.Format("{0}, Flags = {1}", Type, Flags);
			}
		}
	}

}
