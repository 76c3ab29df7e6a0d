namespace ZalneZa.Common.Utils
{
    using System;
    using System.Collections.Generic;
    using System.Text;

    /// <summary>
    /// <![CDATA[
    /// This helper class provides parsing&build methods for comma-separated lines 
    /// (or with other separator char sepecified) with optional enclosing on quotes
    /// 
    /// Example of generic csv line: 
    /// Parsed     | Original
    /// aaaa       | "aaaa"
    /// 12         | "12"
    /// b"b"       | "b""b"
    /// ,"aa,b,"   | ",""aa,b,"""  // 4 values: empty+",""aa"+"b,""+""
    /// aa,"b,c d" | "aa,""b","c d"""
    /// "a""b"     | """a""""b"""
    /// a""b       | "a""""b"
    /// aa"""b  attention: Invalid CSV, should be a""""bc: opening and closing quotes are mandatory here
    /// aa"a       |  "aa""a" - we have opening and closing quotes
    /// """aa      | """""aa"  - we have opening and closing quotes
    /// 
    /// In this file the following symbols are used:
    ///    * - quote character
    ///    \ - esc char for quote character in quoted string. In CSV it's equal to *
    ///    | - opening or closing quote
    ///
    /// Helpful examples for more details about csv format:
    /// http://en.wikipedia.org/wiki/Comma-separated_values 
    ///
    /// Usage example:
    /// var editor = new CsvHelper();
    /// var values = editor.Parse(" line to parse  ");
    /// var line = editor.Build(values);
    /// ]]>
    /// </summary>
    public class CsvHelper
    {
        /// <summary>
        /// Parse stores per-call state in these fields, so one instance must not parse on two
        /// threads at once.
        /// </summary>
        private string _csvLine;
        private List<string> _values;
        /// <summary>
        /// Set once a character of the current field is read; AddValue emits a field only when it
        /// is set, so a separator with nothing after it emits no empty field unless the
        /// trailing-separator check below sets it.
        /// </summary>
        private bool _wasRead;

        /// <summary>
        /// Instantiates CsvHelper class using default underlying setting, see <see cref="CsvSettings"/>
        /// </summary>
        public CsvHelper()
            : this(new CsvSettings(',', true, '"', '"', true))
        {
        }

        /// <summary>
        /// Instantiates CsvHelper class using default underlying setting, see <see cref="CsvSettings"/>
        /// </summary>
        /// <param name="settings">An instance of <see cref="CsvSettings"/> to use</param>
        public CsvHelper(CsvSettings settings)
        {
            // A null settings argument falls back to the same defaults as the parameterless
            // constructor.
            Settings = settings ?? new CsvSettings(',', true, '"', '"', true);
        }

        /// <summary>
        /// Get an instance of current csv settings
        /// </summary>
        public CsvSettings Settings { get; private set; }

        /// <summary>
        /// Parse a single line using default settings 
        /// </summary>
        /// <param name="line">Line to parse</param>
        /// <returns>An array of string, one for a value</returns>
        public string[] Parse(string line)
        {
            if (string.IsNullOrEmpty(line))
            {
                // Null and empty both give zero values, not one empty value.
                return new string[0];
            }

            _wasRead = false;
            _csvLine = line;
            _values = new List<string>();

            // needed to handle trailing separators
            // we check it is if last given character has been the separator we need to create "" value after the loop ends
            char prevChar = (char)0;
            int start = 0;
            int pos = -1;
            bool insideQuotes = false;
            bool wasPrevQuote = false;

            CharEnumerator charEnumerator = _csvLine.GetEnumerator();
            while (charEnumerator.MoveNext())
            {
                var c = charEnumerator.Current;
                prevChar = c; // take note of what is the given char currently
                pos++;

                _wasRead = true;

                if (insideQuotes)
                {
                    // the next string should start from quote (there may be escaped)
                    if (!wasPrevQuote && c == Settings.EscChar && pos + 1 < _csvLine.Length && _csvLine[pos + 1] == Settings.QuoteChar)
                    {
                        wasPrevQuote = true;
                        continue;
                    }

                    // A quote not preceded by an escape ends the quoted section; any other char
                    // keeps it open.
                    insideQuotes = wasPrevQuote || c != Settings.QuoteChar;
                    wasPrevQuote = false;
                }
                else
                {
                    if (c == Settings.Separator)
                    {
                        AddValue(start, pos - start);
                        start = pos + 1;
                        continue;
                    }

                    if (Settings.UseQuote && c == Settings.QuoteChar)
                    {
                        insideQuotes = true;

                        // we should include opening & closing quotes
                        // we preserve quotes in all strings, consider:
                        // 111;"aa";b"1"c;"1"2"3";abc
                        // 
                        // The second field starts from not-first position and has closing quotes. 
                        // Without preserving we could consider it is a raw string; 
                        // however this way we'll skip the setting UseQuote/quote strings. I.e.  111;aa;b"1"c;"1"2"3";abc
                        // The fourth field is variuos assemble of strings, start and closing chars are quotes
                        // return "1"2"3"; instead of 1"2"3 (without change) or "1"23 (with removing first and last quote)
                        // The value keeps its start, so text before the quote in the same field stays.
                    }
                }
            }

            // A line ending in a separator yields a final empty value, e.g. "a," gives ["a", ""].
            _wasRead |= pos == _csvLine.Length - 1 && prevChar == Settings.Separator;

            // pos is the last index, so the length runs to the end of the line.
            AddValue(start, pos - start + 1);

            return _values.ToArray();
        }

        private void AddValue(int start, int length)
        {
            if (_wasRead)
            {
                string val = _csvLine.Substring(start, length);
                val = DecodeValue(val);
                _values.Add(val);
                _wasRead = false;
            }
        }

        /// <summary>
        /// Decode the given value using default settings
        /// </summary>
        /// <param name="value">Raw non-decoded valuw</param>
        /// <returns>Decoded value</returns>
        public string DecodeValue(string value)
        {
            value = value ?? string.Empty;
            string set = string.Format("{0}{1}", Settings.EscChar, Settings.QuoteChar);
            // Only a value both starting and ending with the quote char counts as quoted; a lone
            // quote char does not.
            bool wasQuoted = value.Length >= 2 && value[0] == Settings.QuoteChar && value[value.Length - 1] == Settings.QuoteChar;
            if (wasQuoted)
            {
                // remove usual quotes, and remove ESC char from escaped double-quote
                value = value.Substring(1, value.Length - 2);

                // Escape-plus-quote pairs become single quotes, e.g. a""b becomes a"b with default
                // settings.
                var postProcessed = value.Replace(set, Settings.QuoteChar.ToString());
                if (!Settings.Unquote)
                {
                    // With Unquote off, escapes are still decoded but the outer quotes are put
                    // back.
                    postProcessed = string.Format("{0}{1}{2}", Settings.QuoteChar, postProcessed, Settings.QuoteChar);
                }

                return postProcessed;
            }

            return value;
        }

        /// <summary>
        /// Make string to be save in CSV
        /// </summary>
        /// <param name="array">Array of string to build a line for</param>
        /// <returns>String line created for given strings, i.e. properly encoded and separated</returns>
        public string Build(string[] array)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var text in array)
            {
                sb.Append(EncodeValue(text));
                sb.Append(Settings.Separator);
            }

            // Drops the separator added after the last value; an empty array gives an empty
            // string.
            if (sb.Length > 0 && sb[sb.Length - 1] == Settings.Separator)
            {
                sb.Remove(sb.Length - 1, 1);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Make string to be save in CSV
        /// </summary>
        /// <param name="text">What string to make for</param>
        /// <returns>String line created for given string, i.e. properly encoded</returns>
        public string EncodeValue(string text)
        {
            text = text ?? string.Empty;

            string set = string.Format("{0}{1}", Settings.EscChar, Settings.QuoteChar);
            if (Settings.UseQuote)
            {
                var res = text.Replace(Settings.QuoteChar.ToString(), set);
                // An empty or null value is written as nothing, not as two quotes, so it parses
                // back as empty.
                if (string.IsNullOrEmpty(res))
                {
                    return res;
                }

                // Every nonempty value is quoted, needed or not, so separators inside it survive.
                res = string.Format("{0}{1}{2}", Settings.QuoteChar, res, Settings.QuoteChar);
                return res;
            }

            return text;
        }
    }
}
