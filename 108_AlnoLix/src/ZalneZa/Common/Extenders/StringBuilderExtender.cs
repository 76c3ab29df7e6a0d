using System;
using System.Linq;
using System.Text;

namespace ZalneZa.Common.Extenders
{
    public static class StringBuilderExtender
    {
        public static void AppendFormatLine(this StringBuilder builder, string format, params object[] args)
        {
            builder.AppendLine(string.Format(format, args));
        }

        /// <summary>
        /// Gets first line of the output.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <returns>First line.</returns>
        public static string GetFirstLine(this StringBuilder builder)
        {
            var consoleOut = builder.ToString();

            if (consoleOut.Contains(Environment.NewLine))
            {
                // Trim is applied only when a newline exists; single-line output comes back
                // untrimmed.
                return consoleOut.Substring(0, consoleOut.IndexOf(Environment.NewLine)).Trim();
            }

            return consoleOut;
        }

        /// <summary>
        /// Excludes first line from string builder.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <returns>Output without its first line.</returns>
        public static string ExcludeFirstLine(this StringBuilder builder)
        {
            string consoleOut = builder.ToString();
            int index = consoleOut.IndexOf(Environment.NewLine);
            if (index < 0)
            {
                return string.Empty;
            }

            // The substring starts at the newline itself, so Trim strips it along with any leading
            // whitespace of the second line.
            return consoleOut.Substring(index).Trim();
        }

        /// <summary>
        /// Gets number of lines of the output.
        /// </summary>
        /// <param name="builder">Builder.</param>
        /// <returns>Number of lines.</returns>
        public static int GetLinesCount(this StringBuilder builder)
        {
            var consoleOut = builder.ToString();

            // Starting at minus the newline length makes the first search begin at index 0. Empty
            // text counts as one line, and a trailing newline adds one: "a\r\nb\r\n" gives 3.
            int startIndex = -Environment.NewLine.Length;
            int count = 1;
            while (true)
            {
                startIndex = consoleOut.IndexOf(Environment.NewLine, startIndex + Environment.NewLine.Length);

                if (startIndex < 0)
                {
                    return count;
                }

                count++;
            }
        }
    }
}
