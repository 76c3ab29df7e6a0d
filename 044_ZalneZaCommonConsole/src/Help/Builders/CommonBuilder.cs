/*
 * Collects help text as a list of TextUnit tokens and supports tables that nest through disposable
 * scopes. Table, TableRow and TableData each push a scope object onto a stack; while any scope is
 * open, added units are buffered in the innermost one instead of the shared list. Disposing a
 * scope pops it, wraps its buffer in begin and end markers, and hands the result to the scope now
 * on top, or, when none is left, to the internal Builder, which appends into the same list. Write
 * passes that list to a formatter, and Reset empties it.
 */
namespace ZalneZa.Common.Console.Help.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;

    using ConsoleTools;
    using Extenders;
    using TextUnits;
    using Validation;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class CommonBuilder
    {
        /// <summary>
        /// Open table scopes, innermost on top; Add routes units to the top entry.
        /// </summary>
        private readonly Stack<Stackable> _stack;
        /// <summary>
        /// Appends into _units directly, since it is built over the same list.
        /// </summary>
        private Builder _fmt;
        private readonly List<TextUnit> _units;

        public CommonBuilder()
        {
            _units = new List<TextUnit>();
            _stack = new Stack<Stackable>();
            _fmt = new Builder(_units, 0);
        }
        
        internal IReadOnlyList<TextUnit> Units
        {
            // Read-only view over the live list, so later additions appear through it too.
            get { return _units.AsReadOnly(); }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                return string.Format("Count = {0}, StackCount = {1}", _fmt.Count, _stack.Count);
            }
        }

        public void Write(IWriter writer, IFormatter formatter)
        {
            ArgumentValidator.IsNotNull("writer", writer);
            ArgumentValidator.IsNotNull("formatter", formatter);
            // The context points the shared Builder at this builder's own list. Its Dispose sets
            // the Builder's list to null and its indent to 0, so _fmt is created again afterwards
            // to keep taking units.
            using (var context = new Builder.FormatterContext(_fmt, _units, 0))
            {
                formatter.Write(writer, context.Units);
            }
            _fmt = new Builder(_units, 0);
        }

        public void Reset()
        {
            _units.Clear();
        }

        /// <summary>
        /// The returned scope must be disposed before its enclosing scope; rows and cells opened
        /// inside it are collected in its buffer and emitted together when it ends.
        /// </summary>
        public IDisposable Table(int columnCount, bool showBorder = false)
        {
            Stackable tbl = new TableImpl(this, columnCount, showBorder);
            _stack.Push(tbl);
            return tbl;
        }

        public IDisposable TableRow()
        {
            Stackable row = new TableRowImpl(this);
            _stack.Push(row);
            return row;
        }

        public IDisposable TableData(int colspanCount = 1)
        {
            Stackable data = new TableDataImpl(this, colspanCount);
            _stack.Push(data);
            return data;
        }

        public void Text(string text)
        {
            Add(new TextUnit(text));
        }

        public void Job(JobId id, bool toUpper = false)
        {
            ArgumentValidator.IsNotNull("id", id);
            Add(new JobUnit(id, toUpper));
        }

        public void Argument(ArgId id, bool toUpper = false)
        {
            ArgumentValidator.IsNotNull("id", id);
            Add(new ArgUnit(id, toUpper));
        }
        
        public void Example(string format, params object[] args)
        {
            Add(new ExampleUnit(format, args));
        }

        /// <summary>
        /// Emits a whole cell at once through Add, so inside an open row the three units join that
        /// row's buffer.
        /// </summary>
        public void TableData(int colspanCount, string text)
        {
            Add(new TableDataBeginUnit(colspanCount));
            Add(new TextUnit(text));
            Add(ControlUnit.TableDataEnd);
        }

        public void TableData(string text)
        {
            Add(ControlUnit.TableDataBegin);
            Add(new TextUnit(text));
            Add(ControlUnit.TableDataEnd);
        }

        /// <summary>
        /// Adds one complete cell per string, in order; an empty sequence adds nothing.
        /// </summary>
        public void TableData(IEnumerable<string> texts)
        {
            foreach (var text in texts)
            {
                Add(ControlUnit.TableDataBegin);
                Add(new TextUnit(text));
                Add(ControlUnit.TableDataEnd);
            }
        }

        public void TableHeader(string text)
        {
            Add(ControlUnit.TableHeaderBegin);
            Add(new TextUnit(text));
            Add(ControlUnit.TableHeaderEnd);
        }

        public void TableHeader(IEnumerable<string> texts)
        {
            foreach (var text in texts)
            {
                Add(ControlUnit.TableHeaderBegin);
                Add(new TextUnit(text));
                Add(ControlUnit.TableHeaderEnd);
            }
        }

        /// <summary>
        /// Units go to the innermost open scope when there is one, otherwise straight into the
        /// shared list through the Builder, which rejects null.
        /// </summary>
        private void Add(TextUnit unit)
        {
            var s = _stack.Count > 0 ? _stack.Peek() : null;
            if (s != null)
            {
                s.Add(unit);
            }
            else
            {
                _fmt.Unit(unit);
            }
        }

        private void Add(IEnumerable<TextUnit> units)
        {
            var s = _stack.Count > 0 ? _stack.Peek() : null;
            if (s != null)
            {
                s.Add(units);
            }
            else
            {
                _fmt.Unit(units);
            }
        }

        /// <summary>
        /// Buffer for one table scope. Dispose pops the stack before calling DoDispose, so
        /// DoDispose's Peek finds the enclosing scope rather than this one. This relies on scopes
        /// being disposed in reverse order of opening, since Pop removes whatever is on top.
        /// </summary>
        private abstract class Stackable : IDisposable
        {
            private readonly CommonBuilder _parent;
            private readonly List<TextUnit> _data;

            protected Stackable(CommonBuilder parent)
            {
                _parent = parent;
                _data = new List<TextUnit>();
            }

            protected CommonBuilder Parent
            {
                get { return _parent; }
            }

            protected List<TextUnit> Data
            {
                get { return _data; }
            }

            public void Add(TextUnit unit)
            {
                _data.Add(unit);
            }

            public void Add(IEnumerable<TextUnit> texts)
            {
                foreach (var t in texts)
                {
                    _data.Add(t);
                }
            }

            public void Dispose()
            {
                _parent._stack.Pop();
                DoDispose();
            }

            protected abstract void DoDispose();
        }

        private class TableImpl : Stackable
        {
            private readonly int _columnCount;
            private readonly bool _showBorder;

            internal TableImpl(CommonBuilder parent, int columnCount, bool showBorder)
                : base(parent)
            {
                _columnCount = columnCount;
                _showBorder = showBorder;
            }

            /// <summary>
            /// Example: a table holding one row. The row is disposed first and adds row-begin, its
            /// cells and row-end to this table's buffer. When the table is then disposed with no
            /// outer scope, the Builder writes table-begin, the buffer and table-end into the list;
            /// inside an outer scope, the same three parts go to that scope's buffer instead.
            /// </summary>
            protected override void DoDispose()
            {
                Stackable s;
                if ((s = Parent._stack.Count > 0 ? Parent._stack.Peek() : null) != null)
                {
                    s.Add(new TableBeginUnit(_columnCount, _showBorder));
                    s.Add(Data);
                    s.Add(new TableEndUnit());
                }
                else
                {
                    using (Parent._fmt.TableBlock(_columnCount, _showBorder))
                    {
                        Parent._fmt.Unit(Data);
                    }
                }
            }
        }

        private class TableRowImpl : Stackable
        {
            internal TableRowImpl(CommonBuilder parent)
                : base(parent)
            {
            }

            /// <summary>
            /// At the outermost level, the Builder writes the row with its own indentation prefix
            /// and row markers.
            /// </summary>
            protected override void DoDispose()
            {
                Stackable s;
                if ((s = Parent._stack.Count > 0 ? Parent._stack.Peek() : null) != null)
                {
                    s.Add(new TableRowBeginUnit());
                    s.Add(Data);
                    s.Add(new TableRowEndUnit());
                }
                else
                {
                    Parent._fmt.TableRow(Data);
                }
            }
        }

        private class TableDataImpl : Stackable
        {
            private readonly int _colspanCount;

            internal TableDataImpl(CommonBuilder parent, int colspanCount)
                : base(parent)
            {
                _colspanCount = colspanCount;
            }

            /// <summary>
            /// Nested cells keep their colspan in the begin marker. At the outermost level, the
            /// buffer goes through the Builder's TableData, which adds its own begin and end
            /// markers.
            /// </summary>
            protected override void DoDispose()
            {
                Stackable s;
                if ((s = Parent._stack.Count > 0 ? Parent._stack.Peek() : null) != null)
                {
                    s.Add(new TableDataBeginUnit(_colspanCount));
                    s.Add(Data);
                    s.Add(new TableDataEndUnit());
                }
                else
                {
                    Parent._fmt.TableData(Data);
                }
            }
        }
    }
}
