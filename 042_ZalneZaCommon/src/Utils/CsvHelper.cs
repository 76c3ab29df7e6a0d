/*
 * Splits one delimited text line into field strings and joins field strings back into a line,
 * using the separator, quote and escape characters of a CsvSettings. Parse walks the line once,
 * tracking whether it is inside quotes, and hands each field's span to AddValue, which cuts it out
 * and runs it through DecodeValue. Build runs each value through EncodeValue and joins the results
 * with the separator.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.Common.Utils
{
    public class CsvHelper
    {
        /// <summary>
        /// Parse keeps its working state in these fields, so one instance can parse only one line
        /// at a time.
        /// </summary>
        private string _csvLine;
        private List<string> _values;
        /// <summary>
        /// Tells AddValue that a field is pending; it is set on every character, so adjacent
        /// separators still produce an empty field.
        /// </summary>
        private bool _wasRead;

        public CsvHelper()
            : this(new CsvSettings(separator: ','))
        {
        }

        public CsvHelper(CsvSettings settings)
        {
            Settings = settings ?? new CsvSettings();
        }

        public CsvSettings Settings { get; private set; }

        public string[] Parse(string line)
        {
            // A null or empty line yields no fields, not one empty field.
            if (string.IsNullOrEmpty(line))
            {
                return new string[] { };
            }

            _wasRead = false;
            _csvLine = line;
            _values = new List<string>();

            char chr = '\0';
            int start = 0;
            var i = -1;
            var isQuoted = false;
            var isPotentiallyEscape = false;
            var isDoubleQuoteEscape = false;
            foreach (var it in _csvLine)
            {
                chr = it;
                i++;

                _wasRead = true;

                if (isQuoted)
                {
                    if (!isPotentiallyEscape && chr == Settings.EscChar)
                    {
                        // An escape char counts only when a quote follows it; with the defaults
                        // both are the double quote, so the first quote of a pair starts the
                        // escape and the second is kept as text.
                        if (i + 1 < _csvLine.Length && _csvLine[i + 1] == Settings.QuoteChar)
                        {
                            isPotentiallyEscape = true;
                            continue;
                        }
                    }

                    // A quote ending an escape pair keeps the field quoted; any other quote closes
                    // it, and separators split fields only while unquoted.
                    isQuoted = isPotentiallyEscape || !(chr == Settings.QuoteChar);
                    isPotentiallyEscape = false;
                }
                else if (chr == Settings.Separator)
                {
                    AddValue(start, i - start);
                    start = i + 1;
                }
                else if (Settings.UseQuote && chr == Settings.QuoteChar)
                {
                    // The value keeps its start, so text before the quote in the same field stays.
                    isQuoted = true;
                }
            }

            // A trailing separator has already cleared the pending flag in AddValue, so it is set
            // again here to add the final empty field: "a," gives "a" and "".
            _wasRead |= i == _csvLine.Length - 1 && chr == Settings.Separator;

            AddValue(start, (i - start) + 1);

            return _values.ToArray();
        }

        private void AddValue(int start, int length)
        {
            if (_wasRead)
            {
                var value = _csvLine.Substring(start, length);
                value = DecodeValue(value);
                _values.Add(value);

                _wasRead = false;
            }
        }

        public string DecodeValue(string value)
        {
            value = value ?? string.Empty;

            var doubleQuoteEscape = string.Format("{0}{1}", Settings.EscChar, Settings.QuoteChar);

            var isQuoted = value.Length >= 2 &&
                           value[0] == Settings.QuoteChar && value[value.Length - 1] == Settings.QuoteChar;
            string result;
            if (isQuoted)
            {
                // The outer quotes go and each escape+quote pair becomes one quote, so "a""b"
                // decodes to a"b; with Unquote off the outer quotes are put back.
                value = value.Substring(1, value.Length - 2);
                result = value.Replace(doubleQuoteEscape, Settings.QuoteChar.ToString());

                if (!Settings.Unquote)
                {
                    result = string.Format("{0}{1}{2}", Settings.QuoteChar, result, Settings.QuoteChar);
                }
            }
            else
            {
                result = value;
            }

            return result;
        }

        public string Build(string[] array)
        {
            var line = new System.Text.StringBuilder();

            foreach (var it in array)
            {
                line.Append(EncodeValue(it));
                line.Append(Settings.Separator);
            }

            // Every value is followed by a separator, so the last one is dropped; an empty array
            // gives an empty string.
            if (line.Length > 0 && line[line.Length - 1] == Settings.Separator)
            {
                line.Remove(line.Length - 1, 1);
            }

            return line.ToString();
        }

        public string EncodeValue(string text)
        {
            text = text ?? string.Empty;

            string value;

            var doubleQuoteEscape = string.Format("{0}{1}", Settings.EscChar, Settings.QuoteChar);
            if (Settings.UseQuote)
            {
                // Non-empty text is quoted with inner quotes escaped, while null or empty text
                // stays empty, so ["a", ""] builds as "a", and parses back to two fields.
                var valueQuoted = text.Replace(Settings.QuoteChar.ToString(), doubleQuoteEscape);
                if (string.IsNullOrEmpty(valueQuoted))
                {
                    value = valueQuoted;
                }
                else
                {
                    value = string.Format("{0}{1}{2}", Settings.QuoteChar, valueQuoted, Settings.QuoteChar);
                }
            }
            else
            {
                value = text;
            }
            return value;
        }
    }
}
