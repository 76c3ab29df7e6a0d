/*
 * Builds indented help text in a StringBuilder. Indentation is a depth counter, written as four
 * spaces per level at the start of each formatted line. AppendPara returns a disposable scope that
 * raises the depth and lowers it again on Dispose, so lines written inside a using block sit one
 * level deeper. Table rows are collected between ColumnsBegin and ColumnsEnd and written only at
 * ColumnsEnd, once every column's width is known. ToString returns everything written so far.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace ZalneZa.Common.CommandLine.Help
{
    public class HelpBuilder
    {
        #region Nested types

        public delegate string StringParser<in T>(T obj);

        private sealed class Para : IDisposable
        {
            public Para(HelpBuilder parent)
            {
                this.parent = parent;
                parent._indentation++;
            }

            void IDisposable.Dispose()
            {
                parent._indentation--;
            }

            readonly HelpBuilder parent;
        }

        #endregion

        #region Con(De)stuctors

        public HelpBuilder()
        {
            _sb = new StringBuilder();
            _indentation = 0;
        }

        #endregion

        #region Member functions

        public int Length
        {
            get { return _sb.Length; }
        }

        /// <summary>
        /// Writes a bare line break with no indentation, for blank lines.
        /// </summary>
        public void AppendLine()
        {
            _sb.AppendLine();
        }

        public void AppendLine(string format, params object[] args)
        {
            WriteIndentation();
            // A null args array is replaced with an empty one, because AppendFormat throws on null
            // args. Braces in the format must still be doubled, as in String.Format.
            _sb.AppendFormat(format, args ?? new object[] {});
            _sb.AppendLine();
        }

        public IDisposable AppendPara(string format, params object[] args)
        {
            AppendLine(format, args ?? new object[] {});
            return AppendPara();
        }

        public IDisposable AppendPara()
        {
            return new Para(this);
        }

        public void ColumnsBegin(int count)
        {
            _columnsCount = count;
            _columns = new List<string[]>();
        }

        public void AppendRow(string[] columnTexts)
        {
            // Rows added outside a ColumnsBegin/ColumnsEnd pair are dropped without notice, since
            // _columns is null then.
            if (_columns != null)
            {
                _columns.Add(columnTexts);
            }
        }

        public void ColumnsEnd()
        {
            // Find column sizes.
            int[] sizes = new int[_columnsCount];
            // Example: rows {"-v","verbose"} and {"--name","set name"} give widths 6 and 8, so
            // every first-column cell is padded to 8 characters.
            foreach (var columnTexts in _columns)
            {
                for (int i = 0; i < columnTexts.Length; i++)
                {
                    sizes[i] = Math.Max(sizes[i], columnTexts[i].Length);
                }
            }

            // Then print.
            foreach (var columnTexts in _columns)
            {
                WriteIndentation();
                for (int i = 0; i < columnTexts.Length; i++)
                {
                    // Each cell is padded to its column's widest text plus two spaces. The cell
                    // text is appended verbatim, so braces in it are kept as written.
                    _sb.Append(columnTexts[i].PadRight(sizes[i] + 2));
                }
                _sb.AppendLine();
            }

            // Reset.
            _columnsCount = 0;
            _columns = null;
        }

        private void WriteIndentation()
        {
            _sb.Append(new string(' ', _indentation * TabSize));
        }

        public override string ToString()
        {
            return _sb.ToString();
        }

        #endregion

        #region Data members

        private const int TabSize = 4;
        private readonly StringBuilder _sb;
        private int _indentation;
        private int _columnsCount;
        private List<string[]> _columns;

        #endregion
    }
}
