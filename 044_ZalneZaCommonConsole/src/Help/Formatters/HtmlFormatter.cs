using System;

using ZalneZa.Common.Console.Help.Builders;
using ZalneZa.Common.Console.Help.TextUnits;

namespace ZalneZa.Common.Console.Help.Formatters
{
	/// <summary>
	/// Emits help as a plain HTML page with a bordered table; jobs and groups in bold, arguments and
	/// examples as code.
	/// </summary>
	internal class HtmlFormatter : MarkupFormatter
	{
		private const string Head = "<html>{0}" +
		                            "\t<head>{0}" +
		                            "\t\t<title>{1}</title>{0}" +
		                            "\t</head>{0}" +
		                            "\t<body>{0}" +
		                            "\t\t<table border=\"1\">";

		private const string Tail = "\t\t</table>{0}" +
		                            "\t</body>{0}" +
		                            "</html>";

		internal HtmlFormatter(bool innerHtmlOnly, int initialIndent)
			: base(new DorverenWikiBuilder(), innerHtmlOnly, initialIndent)
		{ }

		protected override string FormattedHead
		{
			get { return String.Format(Head, Environment.NewLine, GetTextSafe(new TextUnit(Title), false)); }
		}

		protected override string FormattedTail
		{
			get { return String.Format(Tail, Environment.NewLine); }
		}

		protected override string GetAttributes(TableCellBeginUnit unit)
		{
			return string.Empty;
		}

		protected override string FormatTextUnit(TextUnit unit)
		{
			switch (unit.Flags)
			{
				case FormattingFlags.Job:
				case FormattingFlags.Group:
					return String.Format("<b>{0}</b>", GetTextSafe(unit, false));

				case FormattingFlags.Argument:
				case FormattingFlags.Example:
					return String.Format("<code>{0}</code>", GetTextSafe(unit, true));

				default:
					return GetTextSafe(unit, false);
			}
		}
	}
}
