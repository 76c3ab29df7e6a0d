/*
 * Renders help as an HTML page whose body is one bordered table, styled so job cells show yellow
 * and group cells blue. It passes a DorverenWikiBuilder, the inner-HTML-only switch and the
 * starting indent to MarkupFormatter. It overrides the page head and tail, the cell attribute hook
 * and the per-unit text hook.
 */
using System;

using ZalneZa.Common.Console.Help.Builders;
using ZalneZa.Common.Console.Help.TextUnits;

namespace ZalneZa.Common.Console.Help.Formatters
{
	internal class DorverenWikiFormatter : MarkupFormatter
	{
		/// <summary>
		/// Format slots: {0} is the newline and {1} the title. Doubled braces yield literal CSS
		/// braces. The table is left open here for Tail to close.
		/// </summary>
		private const string Head = "<html>{0}" +
		                            "\t<head>{0}" +
		                            "\t\t<title>{1}</title>{0}" +
		                            "\t\t<style>{0}" +
		                            "\t\t\t.highlight-blue {{ background-color:lightblue; }}{0}" +
		                            "\t\t\t.highlight-yellow {{ background-color:lightyellow; }}{0}" +
		                            "\t\t</style>{0}" +
		                            "\t</head>{0}" +
		                            "\t<body>{0}" +
		                            "\t\t<table border=\"1\">";

		private const string Tail = "\t\t</table>{0}" +
		                            "\t</body>{0}" +
		                            "</html>";


		internal DorverenWikiFormatter(bool innerHtmlOnly, int initialIndent)
			: 
			base(new DorverenWikiBuilder(), innerHtmlOnly, initialIndent)
		{ }

		protected override string FormattedHead
		{
			get
			{
				return String.Format(Head, Environment.NewLine, Title);
			}
		}

		protected override string FormattedTail
		{
			get
			{
				return String.Format(Tail, Environment.NewLine);
			}
		}

		/// <summary>
		/// Only cells whose flags equal Job or Group exactly get a class and colour attribute; any
		/// other value gets an empty string.
		/// </summary>
		protected override string GetAttributes(TableCellBeginUnit unit)
		{
			string ret = string.Empty;
			switch (unit.Flags)
			{
				case FormattingFlags.Job:
					ret = " class=\"highlight-yellow\" data-highlight-colour=\"yellow\"";
					break;

				case FormattingFlags.Group:
					ret = " class=\"highlight-blue\" data-highlight-colour=\"blue\"";
					break;
			}

			return ret;
		}

		protected override string FormatTextUnit(TextUnit unit)
		{
			string ret;
			switch (unit.Flags)
			{
				case FormattingFlags.Job:
					// The text fills both slots: once as the anchor macro's name, then again as
					// visible text after the macro.
					ret = String.Format("<ac:macro ac:name=\"anchor\"><ac:default-parameter>{0}</ac:default-parameter></ac:macro>{0}", GetTextSafe(unit, false));
					break;

				case FormattingFlags.Argument:
					ret = GetTextSafe(unit, false);
					break;

				case FormattingFlags.Example:
					ret = GetTextSafe(unit, false);
					break;

				case FormattingFlags.Group:
					ret = GetTextSafe(unit, false);
					break;

				case FormattingFlags.Highlight:
					ret = GetTextSafe(unit, false);
					break;
				default:
					ret = GetTextSafe(unit, false);
					break;
			}

			return ret;
		}
	}
}
