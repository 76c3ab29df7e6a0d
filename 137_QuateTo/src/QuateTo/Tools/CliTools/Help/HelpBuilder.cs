using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace QuateTo.Tools.CliTools.Help
{
    /// <summary>
    /// Accumulates indented help text. Each AppendPara scope raises the indentation by four spaces
    /// until it is disposed.
    /// </summary>
    public class HelpBuilder
    {
        private const int TabSize = 4;
        private readonly StringBuilder _sb = new StringBuilder();
        private int _indentation;

        private sealed class Para : IDisposable
        {
            private readonly HelpBuilder _parent;

            public Para(HelpBuilder parent)
            {
                _parent = parent;
                _parent._indentation++;
            }

            void IDisposable.Dispose()
            {
                _parent._indentation--;
            }
        }

        public void AppendLine(string format, params object[] args)
        {
            _sb.Append(new string(' ', _indentation * TabSize));
            _sb.AppendFormat(format, args ?? new object[0]);
            _sb.AppendLine();
        }

        public IDisposable AppendPara(string format, params object[] args)
        {
            AppendLine(format, args);
            return AppendPara();
        }

        public IDisposable AppendPara()
        {
            return new Para(this);
        }

        /// <summary>
        /// Joins the values with ", ", each in single quotes when <paramref name="quote"/> is set.
        /// </summary>
        public static string GetStringList(IEnumerable<string> values, bool quote)
        {
            return string.Join(", ", values.Select(v => quote ? "'" + v + "'" : v));
        }

        public override string ToString()
        {
            return _sb.ToString();
        }
    }
}
