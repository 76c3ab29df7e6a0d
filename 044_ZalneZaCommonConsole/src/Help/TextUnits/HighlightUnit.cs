/*
 * A text unit with the Highlight flag, built from plain text or from a format string and its
 * arguments.
 */
namespace ZalneZa.Common.Console.Help.TextUnits
{
	public sealed class HighlightUnit : TextUnit
	{
		public HighlightUnit(string text)
			: base(FormattingFlags.Highlight, text)
		{ }

		public HighlightUnit(string format, params object[] args)
			: base(FormattingFlags.Highlight, format, args)
		{ }
	}
}
