using System;
using System.Diagnostics;

namespace ZalneZa.Common.Console.Help
{
    /// <summary>
    /// Kind of a help unit: text, or a layout control (line break, indentation, table parts).
    /// </summary>
    public enum UnitType
    {
        Text,
        BreakLine,
        Indentation,
        TableBegin,
        TableEnd,
        TableRowBegin,
        TableRowEnd,
        TableDataBegin,
        TableDataEnd,
        TableHeaderBegin,
        TableHeaderEnd
    }

    /// <summary>
    /// Style a formatter gives to a unit (color on the console, markup in html).
    /// </summary>
    public enum FormattingFlags
    {
        None,
        Job,
        Argument,
        Example,
        Group,
        Highlight
    }

    /// <summary>
    /// A piece of help text with its style; formatters render lists of units.
    /// </summary>
    [DebuggerDisplay("{Type}: {Text}")]
    public class TextUnit
    {
        public static readonly TextUnit Empty = new TextUnit(string.Empty);

        private readonly UnitType _type;
        private readonly FormattingFlags _flags;
        private readonly string _text;
        private readonly ConsoleColor? _foreColor;

        protected TextUnit(UnitType type)
            : this(type, FormattingFlags.None)
        {
        }

        protected TextUnit(UnitType type, FormattingFlags flags)
        {
            _type = type;
            _flags = flags;
            _text = string.Empty;
        }

        public TextUnit(FormattingFlags flags, string text)
        {
            _type = UnitType.Text;
            _flags = flags;
            _text = text;
        }

        public TextUnit(FormattingFlags flags, string format, params object[] args)
            : this(flags, string.Format(format, args))
        {
        }

        public TextUnit(string text)
            : this(FormattingFlags.None, text)
        {
        }

        public TextUnit(string format, params object[] args)
            : this(FormattingFlags.None, format, args)
        {
        }

        [Obsolete]
        public TextUnit(ConsoleColor foreColor, string text)
            : this(text)
        {
            _foreColor = foreColor;
        }

        [Obsolete]
        public TextUnit(ConsoleColor foreColor, string format, params object[] args)
            : this(format, args)
        {
            _foreColor = foreColor;
        }

        public UnitType Type
        {
            get { return _type; }
        }

        public FormattingFlags Flags
        {
            get { return _flags; }
        }

        public string Text
        {
            get { return _text; }
        }

        public T Cast<T>() where T : TextUnit
        {
            return (T)this;
        }

        /// <summary>
        /// Writes the unit to the console in its color (line break for a break unit).
        /// </summary>
        public void WriteConsole()
        {
            if (_type == UnitType.BreakLine)
            {
                System.Console.WriteLine();
                return;
            }
            if (_foreColor.HasValue)
                System.Console.ForegroundColor = _foreColor.Value;
            System.Console.Write(_text);
            System.Console.ResetColor();
        }
    }
}
