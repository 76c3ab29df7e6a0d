/*
 * Turns a comma-separated argument value into typed list items, checked against a universe of
 * allowed items and a selection rule. The private constructor picks SingleSelection or
 * MultiSelection from the SelectionType, wraps the universe and gives it a converter, either the
 * caller's or one chosen from T. IsValueValid splits and converts a candidate value, failing when
 * any piece was dropped or when the item count breaks the selection rule. The read side (Items,
 * FirstItem, AsFlags, GetValue, RunService) parses Value and converts it through the same universe
 * on first use, then reuses both cached arrays.
 */
namespace ZalneZa.Common.CommandLine.Arguments
{
    #region Usings

    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection;

    using ZalneZa.Common.CommandLine.Logging;

    #endregion

    public abstract class ListArgument<T> : Argument
    {
        #region Static Fields

        private static readonly ILogger _logger = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Fields

        private readonly SelectionType _selectionType;
        private readonly Selection _selection;
        private readonly ItemUniverse _universe;
        /// <summary>
        /// Caches filled on first read by Values and ListItems; null means not yet computed, and
        /// nothing here clears them once they are set.
        /// </summary>
        private string[] _values;
        private IListItem<T>[] _listItems;

        #endregion

        #region Constructors

        /// <summary>
        /// Each plain value becomes an item named by its ToString text through ClosedUniverse.
        /// </summary>
        protected ListArgument(SelectionType selection, IEnumerable<T> universe, IListItemConverter<T> converter = null)
            : this(selection, new ClosedUniverse(universe), converter)
        {
        }

        protected ListArgument(SelectionType selection, IEnumerable<IListItem<T>> universe, IListItemConverter<T> converter)
            : this(selection, new ClosedUniverse(universe), converter)
        {
        }

        protected ListArgument(
            SelectionType selection,
            IEnumerable<T> universe,
            IListItemConverter<T> converter,
            RawArgument rawArg = null)
            : this(selection, new ClosedUniverse(universe), converter, rawArg)
        {
        }

        private ListArgument(SelectionType selection, ItemUniverse universe, IListItemConverter<T> converter = null, RawArgument rawArg = null)
        {
            _selectionType = selection;
            // Any SelectionType other than SingleSelection gets the multi rule, which only needs
            // one or more items.
            _selection = selection == SelectionType.SingleSelection ? (Selection)new SingleSelection() : new MultiSelection();
            _universe = universe;
            // The converter has to be in place before any ConvertValues call, since ConvertValues
            // calls it for every piece.
            _universe.Converter = converter ?? GetInternalConverter();
            _selection.Universe = _universe;
            // Only a non-null raw argument replaces the one the base class holds.
            if (rawArg != null)
            {
                RawArg = rawArg;
            }
        }

        #endregion

        #region Public Properties

        public T FirstItem
        {
            // With no converted items this yields default(T), e.g. 0 for int or null for string.
            get { return FirstListItem == null ? default(T) : FirstListItem.Value; }
        }

        public T[] Items
        {
            get { return ListItems.Select(item => item.Value).ToArray(); }
        }

        private IListItem<T> FirstListItem
        {
            get { return ListItems.Length > 0 ? ListItems[0] : null; }
        }

        private IListItem<T>[] ListItems
        {
            // Conversion runs once; pieces the converter rejects or the universe lacks are dropped
            // without notice, so Items can be shorter than the typed list.
            get { return _listItems ?? (_listItems = _universe.ConvertValues(Values)); }
        }

        public T AsFlags
        {
            get
            {
                CheckEnumerationTypeOrThrow();
                // ORs each item's value as an int; for items with values 1 and 4 the result is 5.
                // A non-enum T has already thrown ArgumentException on the line above.
                int flags = Items.Cast<object>().Aggregate(0, (current, item) => current | (int)item);
                return (T)(object)flags;
            }
        }

        private string[] Values
        {
            // Parsed once from Value and cached for later reads.
            get { return _values ?? (_values = ParseValue(Value)); }
        }
        #endregion

        #region Implementation

        private static string[] ParseValue(string value)
        {
            // Empty pieces are removed but whitespace is kept: "a,,b," gives a and b, while "a, b"
            // gives a and " b".
            var values = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return values;
        }

        protected override bool IsValueValid(string value)
        {
            string[] values = ParseValue(value);
            IListItem<T>[] convertedItems = _universe.ConvertValues(values);

            //// Verify conversion of values.
            bool isValid = true;
            // ConvertValues drops failed pieces, so a shorter result means at least one failed:
            // for int, "1,x,3" yields three strings but two items and is rejected.
            if (values.Length != convertedItems.Length)
            {
                isValid = false;
                _logger.Error("Some of specified values ('{0}') cannot be converted to specified type '{1}' or do not belong to item-universe", value, typeof(T).Name);
            }

            //// Verify selection-type.
            if (isValid && !_selection.IsValid(convertedItems))
            {
                // The selection rule is checked only after every piece converted, so one call logs
                // at most one of the two errors.
                isValid = false;
                _logger.Error("Number of items ({0}) doesn't match with selection-type '{1}'. Value:'{2}'", convertedItems.Length, _selection.GetType().Name, value);
            }

            return isValid;
        }

        /// <summary>
        /// An int T gets the integer converter, any enum gets the enum converter, and all other
        /// types get the string converter, whose (T)(object) cast works only when T can hold a
        /// string.
        /// </summary>
        private static IListItemConverter<T> GetInternalConverter()
        {
            IListItemConverter<T> converter = null;
            if (typeof(T) == typeof(int))
            {
                converter = new IntegerConverter();
            }
            else if (typeof(T).IsEnum)
            {
                converter = new EnumConverter();
            }
            else
            {
                converter = new StringConverter();
            }

            return converter;
        }

        public override object GetValue()
        {
            // Single selection boxes the first item and multi selection returns the whole T[]
            // array; with no items both give null.
            return Items.Length == 0 ? null : (_selectionType == SelectionType.SingleSelection ? (object)Items[0] : Items);
        }

        public TResult RunService<TResult>(IArgumentService<TResult> service)
        {
            // Needs at least one converted item, as the service runs against the first item only.
            TResult result = FirstListItem.Execute(service);
            return result;
        }

        internal static void CheckEnumerationTypeOrThrow()
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException(string.Format("Specified type is not enumeration: {0}", typeof(T).Name));
            }
        }

        #endregion

        #region Item universe definition

        private abstract class ItemUniverse : IEnumerable<IListItem<T>>
        {
            public IListItemConverter<T> Converter { get; internal set; }

            protected virtual bool IsValid(IListItem<T> item)
            {
                // Membership is decided by the items' Equals or, where the converter keeps the typed
                // text as the name, by the item's value.
                bool isValid = this.Any(unitem => unitem.Equals(item) || Equals(unitem.Value, item.Value));
                return isValid;
            }

            /// <summary>
            /// Keeps input order and silently skips values the converter rejects or the universe does not contain.
            /// </summary>
            public IListItem<T>[] ConvertValues(IEnumerable<string> values)
            {
                var items = new List<IListItem<T>>();
                foreach (var value in values)
                {
                    IListItem<T> item;
                    // IsValid is asked only after a successful conversion, so it never sees the
                    // null item a rejected piece leaves behind.
                    if (Converter.TryConvert(value, out item) && IsValid(item))
                    {
                        items.Add(item);
                    }
                }

                // Order follows the input and duplicates are kept, so "a,a" gives two items and
                // fails single selection.
                return items.ToArray();
            }

            #region IEnumerable implementation

            public abstract IEnumerator<IListItem<T>> GetEnumerator();

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        private class ClosedUniverse : ItemUniverse
        {
            #region Fields

            private readonly IListItem<T>[] _universe;

            #endregion

            #region Constructors

            internal ClosedUniverse(IEnumerable<IListItem<T>> universe)
            {
                // Copies the items into an array, so later changes to the source sequence do not
                // alter the universe.
                _universe = universe.ToArray();
            }

            internal ClosedUniverse(IEnumerable<T> universe)
            {
                // Items are named by ToString, e.g. the int 5 becomes an item named "5" with value
                // 5, which the membership test compares by Equals.
                _universe = universe.Select(item => new ListItem<T>(item.ToString(), item)).Cast<IListItem<T>>().ToArray();
            }

            #endregion

            #region Implementation

            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                return _universe.Cast<IListItem<T>>().GetEnumerator();
            }

            #endregion
        }

        private class OpenedUniverse : ItemUniverse
        {
            private static readonly IEnumerable<IListItem<T>> EmptyEnumerable = new IListItem<T>[0];

            protected override bool IsValid(IListItem<T> item)
            {
                // Accepts every converted item while enumerating as empty, so membership never
                // limits this universe.
                return true;
            }

            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                return EmptyEnumerable.GetEnumerator();
            }
        }

        private class EnumUniverse : ItemUniverse
        {
            #region Fields

            private readonly IListItem<T>[] _universe;

            #endregion

            #region Constructors

            public EnumUniverse()
            {
                // A non-enum T throws ArgumentException here, before any items are built by
                // ListItemBuilder.FromEnum.
                CheckEnumerationTypeOrThrow();
                _universe = ListItemBuilder.FromEnum<T>();
            }

            #endregion

            #region Implementation

            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                return _universe.Cast<IListItem<T>>().GetEnumerator();
            }

            #endregion
        }

        #endregion

        #region Selection type definition

        private abstract class Selection
        {
            internal ItemUniverse Universe { get; set; }

            public abstract bool IsValid(IListItem<T>[] items);
        }

        private abstract class SelectionContractClass : Selection
        {
            public override bool IsValid(IListItem<T>[] items)
            {
                return false;
            }
        }

        private sealed class SingleSelection : Selection
        {
            public override bool IsValid(IListItem<T>[] items)
            {
                // Exactly one item: "a,b" fails even when both pieces convert.
                bool isValid = items.Length == 1;
                return isValid;
            }
        }

        private sealed class MultiSelection : Selection
        {
            public override bool IsValid(IListItem<T>[] items)
            {
                // One or more items; an empty or all-comma value fails.
                return items.Length > 0;
            }
        }

        #endregion

        #region Converters

        private class IntegerConverter : IListItemConverter<T>
        {
            public bool TryConvert(string value, out IListItem<T> item)
            {
                item = null;
                bool isValid = false;
                int intvalue;
                if (int.TryParse(value, out intvalue))
                {
                    // int.TryParse allows surrounding whitespace, so " 3" gives an item named " 3"
                    // with value 3; the cast holds because this converter is picked only for an
                    // int T.
                    item = new ListItem<T>(value, (T)(object)intvalue);
                    isValid = true;
                }

                return isValid;
            }
        }

        private class StringConverter : IListItemConverter<T>
        {
            public bool TryConvert(string value, out IListItem<T> item)
            {
                // Never fails: the name and the value are both the raw piece.
                item = new ListItem<T>(value, (T)(object)value);
                return true;
            }
        }

        private class EnumConverter : IListItemConverter<T>
        {
            public bool TryConvert(string value, out IListItem<T> item)
            {
                item = ListItemBuilder.FromString<T>(value);
                // A null from FromString marks text that names no member, and the piece is then
                // dropped.
                return item != null;
            }
        }

        #endregion
    }
}
