/*
 * Adds line-oriented helpers to StringBuilder that split its text on Environment.NewLine, so the
 * separator they look for depends on the platform.
 */
using System;
using System.Text;

namespace ZalneZa.Common.Extenders
{
	public static class StringBuilderExtender
	{
		public static void AppendFormatLine(this StringBuilder builder, string format, params object[] args)
		{
			builder.AppendLine(String.Format(format, args));
		}

		public static string GetFirstLine(this StringBuilder builder)
		{
			var  result          = builder.ToString();
			bool containsNewLine = result.Contains(Environment.NewLine);

			return containsNewLine
				       ? result.Substring(0, result.IndexOf(Environment.NewLine)).Trim()
				       : result;
		}

		public static string ExcludeFirstLine(this StringBuilder builder)
		{
			var result = builder.ToString();
			int index  = result.IndexOf(Environment.NewLine);
			if (index < 0)
				return String.Empty;
			// The substring starts at the separator itself, and Trim removes it along with any
			// whitespace at either end.
			return result.Substring(index).Trim();
		}

		public static int GetLinesCount(this StringBuilder builder)
		{
			var result    = builder.ToString();
			// Starting one separator length below zero makes the first search begin at index 0.
			// With "\r\n", the text "a\r\nb" finds one separator and returns 2, and an empty
			// builder returns 1.
			int lastIndex = -Environment.NewLine.Length;
			int count     = 1;

			while (true)
			{
				lastIndex = result.IndexOf(Environment.NewLine, lastIndex + Environment.NewLine.Length);
				if (lastIndex < 0)
					break;
				count++;
			}

			return count;
		}
	}
}
