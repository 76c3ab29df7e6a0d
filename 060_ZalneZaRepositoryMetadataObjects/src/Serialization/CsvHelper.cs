using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace ZalneZa.Repository.Metadata.Objects.Serialization
{
    ///<summary>
    ///Utility to help with parsing and generating csv files.
    ///</summary>
    internal class CsvHelper
    {
        ///<summary>
        /// Comma single character delimiter for file
        ///</summary>
        public const char CommaDelimiter = ',';

        ///<summary>
        /// Tab delimiter for file
        ///</summary>
        public const char TabDelimiter = '\t';

        ///<summary>
        ///csv settings to use for current helper
        ///</summary>
        private CsvSettings _csv;

        ///<summary>
        /// string where current line is stored
        ///</summary>
        private string _csvLine;

        private List<string> _values;
        private bool _wasRead;

        ///<summary>
        /// stream to read
        ///</summary>
        private StreamReader _reader;

        ///<summary>
        /// Constructor for parser. You should specify streamreader.
        ///</summary>
        ///<param name="reader">Stream, which you need to parse. You should initialize it yourself before passing to parser</param>
        public CsvHelper(StreamReader reader)
        {
            _reader = reader;
        }

        ///<summary>
        /// Constructor for building lines with the given settings.
        ///</summary>
        public CsvHelper(CsvSettings settings)
        {
            _csv = settings;
        }

        ///<summary>
        /// Current settings
        ///</summary>
        public CsvSettings Settings
        {
            // Null until the first non-empty line is parsed; Build, EncodeValue and DecodeValue
            // need it set.
            get { return _csv; }
        }
        
        
        ///<summary>
        /// Parses NEXT line, searching for csv values. If end of stream is reached - returns null.
        ///</summary>
        ///<returns>List of csv values in line. Note: null means end of csv file or an empty line.</returns>
        public List<string> ParseNextLine()
        {
            _csvLine = _reader.ReadLine();
            // An empty line is reported the same way as end of stream, so callers cannot tell them
            // apart.
            if (string.IsNullOrEmpty(_csvLine))
            {
                return null;
            }
            // Settings are detected from the first non-empty line only and kept for every later
            // line.
            if (_csv == null)
            {
                InitializeSettings(_csvLine);
            }
             // Leading whitespace is trimmed before splitting, except tabs when they are the
             // separator; trailing whitespace is kept in the last value.
             _csvLine = _csv.Separator == TabDelimiter ? _csvLine.TrimStart(' ') : _csvLine.TrimStart();
            _wasRead = false;
            _values = new List<string>();
            char currentChar = '\0';
            var currentFieldStart = 0;
            int currentIndex = -1;
            var quotedMode = false;
            var escapedMode = false;
            foreach (var c in _csvLine)
            {
                currentChar = c;
                currentIndex++;
                _wasRead = true;
                if (quotedMode)
                {
                    // An escape char counts only when a quote char follows it; with the default
                    // settings both are '"', so a doubled quote inside a quoted field stays in
                    // quoted mode.
                    if (!escapedMode &&
                        currentChar == _csv.EscChar &&
                        currentIndex + 1 < _csvLine.Length &&
                        _csvLine[currentIndex + 1] == _csv.QChar)
                    {
                        escapedMode = true;
                    }
                    else
                    {
                        // Quoted mode ends on a quote char unless the previous char opened an
                        // escape; for "a""b" the middle pair keeps the field open.
                        quotedMode = escapedMode || currentChar != _csv.QChar;
                        escapedMode = false;
                    }
                }
                else if (currentChar == _csv.Separator)
                {
                    AddValue(currentFieldStart, currentIndex - currentFieldStart);
                    currentFieldStart = currentIndex + 1;
                }
                else if ((_csv.UseQuote) && (currentChar == _csv.QChar))
                {
                    quotedMode = true;
                    // The field keeps its start, so text before the quote in the same field stays.
                }
            }
            // A line ending in a separator still yields a trailing entry, so "a,b," gives three
            // values, the last one null.
            _wasRead |= (currentIndex == _csvLine.Length - 1) &&
                       ((currentChar == _csv.Separator));
            // Adds the last field; its length counts the current char, unlike fields closed by a
            // separator.
            AddValue(currentFieldStart, currentIndex - currentFieldStart + 1);
            return _values;
        }

        ///<summary>
        /// Adds csv value from line
        ///</summary>
        private void AddValue(int start, int length)
        {
            // A field is added only when at least one char was read since the last separator,
            // except for the trailing separator case in ParseNextLine.
            if (_wasRead)
            {
                string value = null;
                // Empty fields are stored as null, not as an empty string.
                if (length > 0)
                {
                    value = _csvLine.Substring(start, length);
                    value = DecodeValue(value);
                }
                _values.Add(value);
                _wasRead = false;
            }
        }

        ///<summary>
        /// Clears value from quotes and escape chars, if neccessary
        ///</summary>
        public string DecodeValue(string value)
        {
            value = value ?? string.Empty;
            string escString = string.Format("{0}{1}", _csv.EscChar, _csv.QChar);
            // Only values that both start and end with the quote char are unquoted; a single quote
            // char is left as is.
            bool quited = value.Length >= 2 && value[0] == _csv.QChar && value[value.Length - 1] == _csv.QChar;
            string retVal;
            if (quited)
            {
                //Clearing from quotes
                value = value.Substring(1, value.Length - 2);
                retVal = value.Replace(escString, _csv.QChar.ToString());
                if (!_csv.Unquote)
                {
                    // With Unquote off the escapes are still removed, but the outer quotes are put
                    // back.
                    retVal = string.Format("{0}{1}{0}", _csv.QChar, retVal);
                }
            }
            else
            {
                retVal = value;
            }
            return retVal;
        }

        ///<summary>
        ///Builds csv line, using passed values
        ///</summary>
        ///<returns> line, ready for csv parsing</returns>
        public string Build(string[] array)
        {
            var builder = new StringBuilder();
            foreach (var val in array)
            {
                builder.Append(EncodeValue(val));
                builder.Append(_csv.Separator);
            }
            // Drops the separator added after the last value; an empty array gives an empty
            // string.
            if (builder.Length > 0 && builder[builder.Length - 1] == _csv.Separator)
            {
                builder.Remove(builder.Length - 1, 1);
            }
            return builder.ToString();
        }

        ///<summary>
        /// Encodes value for usage in csv using current settings: fix quotes, delimeters and so on
        ///</summary>
        /// <param name="text">Value to encode</param>
        ///<returns>Value, ready for usage in csv</returns>
        public string EncodeValue(string text)
        {
            text = text ?? string.Empty;
            string retVal;
            string escString = string.Format("{0}{1}", _csv.EscChar, _csv.QChar);
            if (_csv.UseQuote)
            {
                string val = text.Replace(_csv.QChar.ToString(), escString);
                // Empty and null values are written without quotes, so they read back as null.
                retVal = string.IsNullOrEmpty(val) ? 
                    val : 
                    string.Format("{0}{1}{0}", _csv.QChar, val);
            }
            else
            {
                retVal = text;
            }
            return retVal;
        }

        ///<summary>
        /// Initializes settings for csv, based on line (thus we make first attempt to find tabs, and if u don't find them - use commas.)
        ///</summary>
        private void InitializeSettings (string line)
        {
            if (!string.IsNullOrEmpty(line))
            {
                line = line.Trim();
                // Any tab in the line selects tab separation; otherwise default comma settings are
                // used.
                if (line.IndexOf(TabDelimiter) > -1)
                {
                    _csv = new CsvSettings(TabDelimiter);
                }
                else
                {
                    _csv = new CsvSettings();
                }
            }
        }
    }
}
