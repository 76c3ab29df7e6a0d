/*
 * Builds a flat list of TextUnit tokens for help output and tracks an indentation level that is
 * stamped onto lines as they are written. Line overloads prepend an indent unit when the level is
 * nonzero, append the given units with any IndentUnit rebased onto the current level, and close
 * every line with a break. Table, row, cell and header blocks are disposables that append an
 * opening marker on creation and the matching closing marker on disposal, so using blocks keep
 * them balanced. Indentation works the same way on the level, and FormatterContext temporarily
 * swaps the list and level underneath an existing builder.
 */
namespace ZalneZa.Common.Console.Help.Builders
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using TextUnits;
    using Validation;
    using ConsoleTools;

    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    internal class Builder : UnitBuilder
    {
        /// <summary>
        /// Token stream that every method appends to. FormatterContext can replace it, and its
        /// Dispose sets it to null, so it is not fixed for the builder's life.
        /// </summary>
        private List<TextUnit> _units;

        /// <summary>
        /// Current nesting level, raised and lowered by Indentation scopes; it is added onto
        /// IndentUnit values and emitted as an indent unit at the start of each indented line or
        /// table row.
        /// </summary>
        private int _indentation;

        internal Builder()
        {
            _units = new List<TextUnit>();
            _indentation = 0;
        }

        /// <summary>
        /// Shares the caller's list rather than copying it, so units appended here are visible to
        /// whoever holds the list.
        /// </summary>
        internal Builder(List<TextUnit> units, int indentation)
        {
            ArgumentValidator.IsNotNull("units", units);
            _units = units;
            _indentation = indentation;
        }

        public int Count
        {
            get
            {
                return _units.Count;
            }
        }

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private string DebuggerDisplay
        {
            get
            {
                // Shows -1 as the count once a FormatterContext has been disposed and left the
                // list null.
                return string.Format("Count = {0}, Indentation = {1}", _units != null ? _units.Count : -1, _indentation);
            }
        }

        /// <summary>
        /// Blank line: an empty unit plus a break, written without leading indentation even inside
        /// an Indentation scope.
        /// </summary>
        protected void Line()
        {
            LineNoIndent(new[] { TextUnit.Empty });
        }

        protected void Line(TextUnit unit)
        {
            Line(new[] { unit });
        }

        protected void Line(TextUnit unit1, TextUnit unit2)
        {
            Line(new[] { unit1, unit2 });
        }

        protected void Line(TextUnit unit1, TextUnit unit2, TextUnit unit3)
        {
            Line(new[] { unit1, unit2, unit3 });
        }

        protected void Line(TextUnit unit1, TextUnit unit2, TextUnit unit3, TextUnit unit4)
        {
            Line(new[] { unit1, unit2, unit3, unit4 });
        }

        /// <summary>
        /// Leading units are placed after the indent but are not rebased; only units in the
        /// trailing sequence go through the IndentUnit adjustment.
        /// </summary>
        protected void Line(TextUnit unit, IEnumerable<TextUnit> units)
        {
            Indent();
            _units.Add(unit);
            LineNoIndent(units);
        }

        protected void Line(TextUnit unit1, TextUnit unit2, IEnumerable<TextUnit> units)
        {
            Indent();
            _units.Add(unit1);
            _units.Add(unit2);
            LineNoIndent(units);
        }

        protected void Line(TextUnit unit1, TextUnit unit2, TextUnit unit3, IEnumerable<TextUnit> units)
        {
            Indent();
            _units.Add(unit1);
            _units.Add(unit2);
            _units.Add(unit3);
            LineNoIndent(units);
        }

        protected void Line(IEnumerable<TextUnit> units)
        {
            Indent();
            LineNoIndent(units);
        }

        /// <summary>
        /// Appends the units and a closing break without any leading indent. An IndentUnit inside
        /// the sequence is treated as relative: with the builder at level 1, IndentUnit(2) is
        /// stored as IndentUnit(3). Other units are added unchanged.
        /// </summary>
        private void LineNoIndent(IEnumerable<TextUnit> units)
        {
            foreach (var unit in units)
            {
                if (unit.Type == UnitType.Indentation)
                {
                    var newIndentation = ((IndentUnit)unit).Indentation;
                    _units.Add(new IndentUnit(newIndentation + _indentation));
                }
                else
                {
                    _units.Add(unit);
                }
            }

            _units.Add(ControlUnit.BreakLine);
        }

        /// <summary>
        /// Use in a using block: the level rises by one now and drops back on disposal, so every
        /// Line call inside gets one more level. Nested scopes must end in reverse order for the
        /// level to return to where it was.
        /// </summary>
        protected IDisposable Indentation()
        {
            return new IndentationImpl(this);
        }

        /// <summary>
        /// Level 0 adds nothing, so unindented lines carry no indent unit at all.
        /// </summary>
        private void Indent()
        {
            if (_indentation != 0)
            {
                _units.Add(UnitBuilder.Indentation(_indentation));
            }
        }

        protected static ControlUnit BreakLine()
        {
            return ControlUnit.BreakLine;
        }

        public IDisposable TableBlock(int columnCount, bool showBorder = false)
        {
            return new TableImpl(this, columnCount, showBorder);
        }
        
        /// <summary>
        /// The indent is emitted before the row-begin marker, so an indented row's token sequence
        /// starts with the indentation.
        /// </summary>
        public IDisposable TableRowBlock()
        {
            Indent();
            return new TableRowImpl(this);
        }
        
        protected IDisposable TableDataBlock(int colspanCount = 1)
        {
            return new TableDataImpl(this, FormattingFlags.None, colspanCount);
        }

        protected IDisposable TableDataBlock(FormattingFlags flags, int colspanCount = 1)
        {
            return new TableDataImpl(this, flags, colspanCount);
        }

        public IDisposable TableHeaderBlock(int colspanCount = 1)
        {
            return new TableHeaderImpl(this, colspanCount);
        }
        
        /// <summary>
        /// Same shape as TableRowBlock, but closes the row right after appending the given units,
        /// which are added as they are with no rebasing or breaks.
        /// </summary>
        internal void TableRow(IEnumerable<TextUnit> units)
        {
            Indent();

            using (new TableRowImpl(this))
            {
                _units.AddRange(units);
            }
        }

        internal void TableData(int colspanCount)
        {
            TableData(colspanCount, FormattingFlags.None, TextUnit.Empty);
        }

        internal void TableData(int colspanCount, FormattingFlags flags, TextUnit unit)
        {
            TableData(flags, colspanCount, new[] { unit });
        }

        internal void TableData(TextUnit unit)
        {
            TableData(FormattingFlags.None, 1, new[] { unit });
        }

        internal void TableData(FormattingFlags flags, TextUnit unit)
        {
            TableData(flags, 1, new[] { unit });
        }

        internal void TableData(IEnumerable<TextUnit> textUnits)
        {
            TableData(FormattingFlags.None, 1, textUnits);
        }

        /// <summary>
        /// Every TableData overload ends here: a begin marker carrying flags and colspan, the
        /// content, then the end marker. The single-unit overloads wrap their unit in a one-element
        /// array, and an omitted colspan means 1.
        /// </summary>
        internal void TableData(FormattingFlags flags, int colspanCount, IEnumerable<TextUnit> textUnits)
        {
            _units.Add(new TableDataBeginUnit(flags, colspanCount));
            _units.AddRange(textUnits);
            _units.Add(ControlUnit.TableDataEnd);
        }

        protected void TableHeader(int colspanCount, string text)
        {
            _units.Add(new TableHeaderBeginUnit(colspanCount));
            _units.Add(new TextUnit(text));
            _units.Add(ControlUnit.TableHeaderEnd);
        }

        /// <summary>
        /// Raw append with no indentation or break; null is rejected by the validator before
        /// anything is added.
        /// </summary>
        public void Unit(TextUnit unit)
        {
            ArgumentValidator.IsNotNull("unit", unit);
            _units.Add(unit);
        }

        public void Unit(IEnumerable<TextUnit> units)
        {
            ArgumentValidator.IsNotNull("units", units);
            _units.AddRange(units);
        }

        /// <summary>
        /// Base for the scope objects; it holds the owning builder so that Dispose can append the
        /// closing marker or restore the level.
        /// </summary>
        private abstract class DisposableBase : IDisposable
        {
            private readonly Builder _parent;

            protected DisposableBase(Builder parent)
            {
                _parent = parent;
            }

            protected Builder Parent
            {
                get { return _parent; }
            }

            public abstract void Dispose();
        }

        private sealed class TableImpl : DisposableBase
        {
            internal TableImpl(Builder parent, int columnsCount, bool showBorder = false)
                : base(parent)
            {
                parent._units.Add(new TableBeginUnit(columnsCount, showBorder));
            }

            public override void Dispose()
            {
                Parent._units.Add(ControlUnit.TableEnd);
            }
        }

        private sealed class TableRowImpl : DisposableBase
        {
            internal TableRowImpl(Builder parent)
                : base(parent)
            {
                parent._units.Add(ControlUnit.TableRowBegin);
            }

            public override void Dispose()
            {
                Parent._units.Add(ControlUnit.TableRowEnd);
            }
        }

        private sealed class TableDataImpl : DisposableBase
        {
            internal TableDataImpl(Builder parent, FormattingFlags flags, int colspanCount)
                : base(parent)
            {
                parent._units.Add(new TableDataBeginUnit(flags, colspanCount));
            }

            public override void Dispose()
            {
                Parent._units.Add(ControlUnit.TableDataEnd);
            }
        }

        private sealed class TableHeaderImpl : DisposableBase
        {
            internal TableHeaderImpl(Builder parent, int colspanCount = 1)
                : base(parent)
            {
                parent._units.Add(new TableHeaderBeginUnit(colspanCount));
            }

            public override void Dispose()
            {
                Parent._units.Add(ControlUnit.TableHeaderEnd);
            }
        }

        /// <summary>
        /// Changes only the level field and adds no units; the effect shows up in later Line and
        /// Indent calls.
        /// </summary>
        private sealed class IndentationImpl : DisposableBase
        {
            internal IndentationImpl(Builder parent)
                : base(parent)
            {
                parent._indentation += 1;
            }

            public override void Dispose()
            {
                Parent._indentation -= 1;
            }
        }

        /// <summary>
        /// Points an existing Builder at a given list and starting level for the life of a using
        /// block. Construction overwrites the parent's list and level; Dispose sets the list to
        /// null and the level to 0, so the parent cannot append again until it is given a new list.
        /// </summary>
        public sealed class FormatterContext : IDisposable
        {
            private readonly Builder _parent;

            internal FormatterContext(Builder parent)
                : this(parent, new List<TextUnit>(), 0)
            {
            }

            internal FormatterContext(Builder parent, List<TextUnit> units, int initialIndentation)
            {
                ArgumentValidator.IsNotNull("parent", parent);
                ArgumentValidator.IsNotNull("units", units);
                _parent = parent;
                _parent._units = units;
                _parent._indentation = initialIndentation;
            }

            /// <summary>
            /// Returns whatever list the parent currently holds, which is the one passed in until
            /// disposal.
            /// </summary>
            public List<TextUnit> Units
            {
                get
                {
                    return _parent._units;
                }
            }

            public void Dispose()
            {
                _parent._units = null;
                _parent._indentation = 0;
            }
        }
    }
}
