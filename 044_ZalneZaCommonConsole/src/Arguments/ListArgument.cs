using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Console.Log;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Console.Arguments
{
    /// <summary>
    /// Base class for all list-type arguments.
    /// </summary>
    /// <typeparam name="T">Item-type of list.</typeparam>
    public abstract class ListArgument<T> : Argument
    {
        #region Nested Types

        /// <summary>Provides integer to item-list converter.</summary>
        private class IntegerConverter : IListItemConverter<T>
        {
            /// <summary>Try converting a string into item of type <c>T</c>.</summary>
            /// <param name="value">String to convert.</param>
            /// <param name="item">If successful, the result.</param>
            /// <returns>Is conversation successful?</returns>
            public bool TryConvert(string value, out IListItem<T> item)
            {
                item = null;
                int v;

                bool success = false;
                if (int.TryParse(value, out v))
                {
                    // The original text is kept as the item name. The double cast unboxes an int,
                    // so it only works when T is int, which is the only case where
                    // GetInternalConverter picks this converter. Out-of-range, empty or null input
                    // makes TryParse fail, and the result is false with a null item.
                    item = new ListItem<T>(value, (T)(object)v);
                    success = true;
                }

                return success;
            }
        }

        /// <summary>Provides string to item-list converter.</summary>
        private class StringConverter : IListItemConverter<T>
        {
            /// <summary>Try converting a string into item of type <c>T</c>.</summary>
            /// <param name="value">String to convert.</param>
            /// <param name="item">If successful, the result.</param>
            /// <returns>Is conversation successful?</returns>
            public bool TryConvert(string value, out IListItem<T> item)
            {
                // Always reports success. The cast succeeds only when T is string or a base type
                // of it, so any other T needs an explicit converter.
                item = new ListItem<T>(value, (T)(object)value);
                return true;
            }
        }

        /// <summary>Provides enum to item-list converter.</summary>
        private class EnumConverter : IListItemConverter<T>
        {
            /// <summary>Try converting a string into item of type <c>T</c>.</summary>
            /// <param name="value">String to convert.</param>
            /// <param name="item">If successful, the result.</param>
            /// <returns>Is conversation successful?</returns>
            public bool TryConvert(string value, out IListItem<T> item)
            {
                // A null item from the builder means the value was not recognised.
                item = ListItemBuilder.FromString<T>(value);
                return item != null;
            }
        }

        /// <summary>Base class for all universe-providing implementations.</summary>
        private abstract class ItemUniverseBase : IItemUniverse, IEnumerable<string>, IEnumerable<IListItem<T>>
        {
            #region Properties

            /// <summary>Number of possible entries in universe (-1 for unlimited).</summary>
            public abstract int Count { get; }

            /// <summary>Converter for string to item of type <c>T</c>.</summary>
            public IListItemConverter<T> Converter { get; internal set; }

            #endregion

            #region Methods

            /// <summary>Add item to universe (e.g. for usage of value with special meaning, e.g. 'default').</summary>
            /// <param name="item">Item to add.</param>
            /// <returns>Was adding successful?</returns>
            public abstract bool Add(string item);

            /// <summary>Remove item to universe.</summary>
            /// <param name="item">Item to remove.</param>
            /// <returns>Was removing successful?</returns>
            public abstract bool Remove(string item);

            /// <summary>Remove given items to universe.</summary>
            /// <param name="items">Items to remove (may be empty).</param>
            /// <returns>Was removing successful?</returns>
            public bool Remove(IReadOnlyList<string> items)
            {
                // Items are already strings, so the identity conversion is used.
                var succ = Remove(items, item => item);
                return succ;
            }

            /// <summary>Remove given items to universe.</summary>
            /// <typeparam name="TItem">Type of items, that are convertible to string.</typeparam>
            /// <param name="items">Items to remove (may be empty).</param>
            /// <param name="converter">Converter to use.</param>
            /// <returns>Was removing successful?</returns>
            public bool Remove<TItem>(IReadOnlyList<TItem> items, Func<TItem, string> converter)
            {
                ArgumentValidator.IsNotNull("items", items);
                ArgumentValidator.IsNotNull("converter", converter);

                // With an empty list the result is true. One failing item does not stop the
                // others; the result is true only if every removal succeeded.
                var success = true;
                foreach (var item in items)
                {
                    try
                    {
                        var itemStr = converter(item);
                        success &= Remove(itemStr);
                    }
                    catch (Exception e)
                    {
                        // A throwing converter or Remove is logged and counted as a failure
                        // instead of aborting the loop.
                        Log.Error(
                            e, "Failed to remove item '{0}' (of type '{1}') from '{2}'",
                            item != null ? item.ToString() : "<null>",
                            item != null ? item.GetType().Name : "<null>",
                            GetType().Name);

                        success = false;
                    }
                }

                return success;
            }

            /// <summary>Is specified item valid for this universe?</summary>
            /// <param name="item">Item to validate.</param>
            /// <returns>Is item valid?</returns>
            protected virtual bool IsValid(IListItem<T> item)
            {
                var found = false;
                // A linear search using the item's Equals, so validity depends on how IListItem
                // equality is defined.
                foreach (var i in this)
                {
                    if (i.Equals(item))
                    {
                        found = true;
                        break;
                    }
                }

                return found;
            }

            /// <summary>Convert given string-items into valid non-<c>null</c> list.</summary>
            /// <param name="values">Strings to convert (not <c>null</c>).</param>
            /// <returns>Converted items.</returns>
            public List<IListItem<T>> ConvertValues(IEnumerable<string> values)
            {
                var resultList = new List<IListItem<T>>();

                IListItem<T> item;
                foreach (var value in values)
                {
                    // Values that fail to convert or lie outside the universe are silently
                    // dropped; order and duplicates are kept. Callers detect the drops by
                    // comparing counts, as IsValueValid does.
                    if (Converter.TryConvert(value, out item) && IsValid(item))
                    {
                        resultList.Add(item);
                    }
                }

                return resultList;
            }

            /// <summary>Prepare help-documentation for universe information.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal abstract void BuildHelp(IArgumentDocument argdoc);

            /// <summary>Append some default-value information to documentation (if set).</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            protected void BuildHelpAppendDefaultValue(IArgumentDocument argdoc)
            {
                // The note appears only for an optional argument that uses a non-empty default.
                if (!argdoc.IsMandatory && argdoc.IsDefaultValue && !string.IsNullOrEmpty(argdoc.DefaultValue))
                {
                    var unit = new Help.Impl.TextUnits();
                    unit.Add(new HighlightUnit("Default value: "));
                    unit.Add(new TextUnit(argdoc.DefaultValue));

                    argdoc.Notes.Add(unit);
                }
            }

            /// <summary>Typed access to contents.</summary>
            /// <returns>Enumerator of values of expected type.</returns>
            public abstract IEnumerator<IListItem<T>> GetEnumerator();

            /// <summary>Typed access to values as strings.</summary>
            /// <returns>Enumerator of values as strings.</returns>
            IEnumerator<string> IEnumerable<string>.GetEnumerator()
            {
                // The string view of the universe is the items' Name values.
                return ((IEnumerable<IListItem<T>>)this).Select(item => item.Name).GetEnumerator();
            }

            /// <summary>Typed access to contents.</summary>
            /// <returns>Enumerator of values of expected type.</returns>
            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        /// <summary>Universe (with opened set of values).</summary>
        private class OpenedUniverse : ItemUniverseBase
        {
            #region Members

            /// <summary>Items excluded from universe.</summary>
            private List<IListItem<T>> _excludedFromUniverse;

            #endregion

            #region Properties

            /// <summary>Number of possible entries in universe (-1 for unlimited).</summary>
            public override int Count
            {
                // -1 marks an unlimited universe.
                get { return -1; }
            }

            #endregion

            #region Methods

            /// <summary>Add item to universe (e.g. for usage of value with special meaning, e.g. 'default').</summary>
            /// <param name="name">Item to add.</param>
            /// <returns>Was adding successful?</returns>
            public override bool Add(string name)
            {
                // An open universe accepts any value, so there is nothing to add; the call always
                // reports false.
                return false;
            }

            /// <summary>Remove item to universe.</summary>
            /// <param name="name">Item to remove.</param>
            /// <returns>Was removing successful?</returns>
            public override bool Remove(string name)
            {
                if (_excludedFromUniverse == null)
                {
                    _excludedFromUniverse = new List<IListItem<T>>();
                }

                // An exclusion is stored with default(T) as its value. Whether it matches a
                // converted item in IsValid depends on IListItem equality. This always reports
                // true, and repeated names are stored again.
                _excludedFromUniverse.Add(new ListItem<T>(name, default(T)));
                return true;
            }

            /// <summary>Is specified item valid for this universe?</summary>
            /// <param name="item">Item to validate.</param>
            /// <returns>Is item valid?</returns>
            protected override bool IsValid(IListItem<T> item)
            {
                // With nothing excluded, every converted item is valid.
                return _excludedFromUniverse == null || !_excludedFromUniverse.Contains(item);
            }

            /// <summary>Prepare help-documentation for universe information.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal override void BuildHelp(IArgumentDocument argdoc)
            {
                BuildHelpAppendDefaultValue(argdoc);
            }

            /// <summary>Typed access to contents.</summary>
            /// <returns>Enumerator of values of expected type.</returns>
            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                // Enumerates nothing, which is why IsValid is overridden: the base search over
                // this enumeration would reject every item.
                return Enumerable.Empty<IListItem<T>>().GetEnumerator();
            }

            #endregion
        }

        /// <summary>Universe (with closed set of pre-defined values).</summary>
        private class ClosedUniverse : ItemUniverseBase
        {
            #region Members

            /// <summary>The actual universe.</summary>
            private readonly List<IListItem<T>> _universe;

            #endregion

            #region Constructor

            /// <summary>Ctor.</summary>
            /// <param name="universe">Universe to use (not <c>null</c>).</param>
            internal ClosedUniverse(IEnumerable<IListItem<T>> universe)
            {
                _universe = universe.ToList();
            }

            /// <summary>Ctor.</summary>
            /// <param name="universe">Universe to use (not <c>null</c>).</param>
            internal ClosedUniverse(IEnumerable<T> universe)
            {
                // Item names come from ToString(), so a null element in the universe throws here.
                _universe = universe.Select(item => new ListItem<T>(item.ToString(), item)).Cast<IListItem<T>>().ToList();
            }

            #endregion

            #region Properties

            /// <summary>Number of possible entries in universe (-1 for unlimited).</summary>
            public override int Count
            {
                get { return _universe.Count; }
            }

            #endregion

            #region Methods

            /// <summary>Add item to universe (e.g. for usage of value with special meaning, e.g. 'default').</summary>
            /// <param name="name">Item to add.</param>
            /// <returns>Was adding successful?</returns>
            public override bool Add(string name)
            {
                // Added entries carry default(T). For example, Add("all") on an int universe
                // yields an item named "all" whose value is 0.
                _universe.Add(new ListItem<T>(name, default(T)));
                return true;
            }

            /// <summary>Remove item to universe.</summary>
            /// <param name="name">Item to remove.</param>
            /// <returns>Was removing successful?</returns>
            public override bool Remove(string name)
            {
                var found = false;
                foreach (var item in _universe)
                {
                    if (string.Equals(item.Name, name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // The break right after Remove is required, because changing a List while
                        // a foreach runs over it throws on the next step. Only the first
                        // case-insensitive match is removed.
                        found = _universe.Remove(item);
                        break;
                    };
                }

                return found;
            }

            /// <summary>Prepare help-documentation for universe information.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal override void BuildHelp(IArgumentDocument argdoc)
            {
                var unit = new Help.Impl.TextUnits();
                unit.Add(new HighlightUnit("Available values: "));
                unit.Add(new TextUnit(_universe.Select(item => item.Name).ToList(", ")));

                argdoc.Notes.Add(unit);

                BuildHelpAppendDefaultValue(argdoc);
            }

            /// <summary>Typed access to contents.</summary>
            /// <returns>Enumerator of values of expected type.</returns>
            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                return _universe.Cast<IListItem<T>>().GetEnumerator();
            }

            #endregion
        }

        /// <summary>Universe (from enums).</summary>
        private class EnumUniverse : ItemUniverseBase
        {
            #region Members

            /// <summary>Effectively derived set of values.</summary>
            private readonly List<IListItem<T>> _universe;

            #endregion

            #region Constructor

            /// <summary>Ctor.</summary>
            public EnumUniverse()
            {
                // Checked first, so a non-enum T fails with CommonConsoleException before the
                // universe is built.
                CheckEnumerationTypeOrThrow();
                _universe = ListItemBuilder.FromEnum<T>();
            }

            #endregion

            #region Properties

            /// <summary>Number of possible entries in universe (-1 for unlimited).</summary>
            public override int Count
            {
                get { return _universe.Count; }
            }

            #endregion

            #region Methods

            /// <summary>Add item to universe (e.g. for usage of value with special meaning, e.g. 'default').</summary>
            /// <param name="name">Item to add.</param>
            /// <returns>Was adding successful?</returns>
            public override bool Add(string name)
            {
                // The enum's members form a fixed set; adding is always refused.
                return false;
            }

            /// <summary>Remove item to universe.</summary>
            /// <param name="name">Item to remove.</param>
            /// <returns>Was removing successful?</returns>
            public override bool Remove(string name)
            {
                var found = false;
                foreach (var item in _universe)
                {
                    if (string.Equals(item.Name, name, StringComparison.InvariantCultureIgnoreCase))
                    {
                        // As in ClosedUniverse, the break keeps the modified list from being
                        // enumerated further.
                        found = _universe.Remove(item);
                        break;
                    };
                }

                return found;
            }

            /// <summary>Prepare help-documentation for universe information.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal override void BuildHelp(IArgumentDocument argdoc)
            {
                var unit = new Help.Impl.TextUnits();
                unit.Add(new HighlightUnit("Available values: "));
                unit.Add(new TextUnit(_universe.Select(item => item.Name).ToList(", ")));

                argdoc.Notes.Add(unit);

                BuildHelpAppendDefaultValue(argdoc);
            }

            /// <summary>Typed access to contents.</summary>
            /// <returns>Enumerator of values of expected type.</returns>
            public override IEnumerator<IListItem<T>> GetEnumerator()
            {
                return _universe.Cast<IListItem<T>>().GetEnumerator();
            }

            #endregion
        }

        /// <summary>Validator and writing help text for selection-type.</summary>
        private abstract class Selection
        {
            #region Members

            /// <summary>Associated item-universe.</summary>
            private ItemUniverseBase _universe;

            #endregion

            #region Properties

            /// <summary>Associated item-universe.</summary>
            internal ItemUniverseBase Universe
            {
                get { return _universe; }
                set { _universe = value; }
            }

            #endregion

            #region Methods

            /// <summary>Check consistency on given argument.</summary>
            /// <param name="items">Items to check.</param>
            /// <returns>Is argument valid?</returns>
            public abstract bool IsValid(IReadOnlyList<IListItem<T>> items);

            /// <summary>Prepare help-documentation for selection-type.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal abstract void BuildHelp(IArgumentDocument argdoc);

            #endregion
        }

        /// <summary>Contract class for <see cref="Selection"/>.</summary>
        private abstract class SelectionContractClass : Selection
        {
            #region Methods

            /// <summary>Check consistency on given argument.</summary>
            /// <param name="items">Items to check.</param>
            /// <returns>Is argument valid?</returns>
            public override bool IsValid(IReadOnlyList<IListItem<T>> items)
            {
                return false;
            }

            #endregion
        }

        /// <summary>Validator and writing help text for selection-type (single-select).</summary>
        private sealed class SingleSelection : Selection
        {
            #region Methods

            /// <summary>Check consistency on given argument.</summary>
            /// <param name="items">Items to check.</param>
            /// <returns>Is argument valid?</returns>
            public override bool IsValid(IReadOnlyList<IListItem<T>> items)
            {
                // Exactly one item: both "a,b" and an empty list fail.
                var valid = items.Count == 1;
                return valid;
            }

            /// <summary>Prepare help-documentation for selection-type.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal override void BuildHelp(IArgumentDocument argdoc)
            {
                var unit = new Help.Impl.TextUnits();
                unit.Add(new HighlightUnit("Selection Type: "));
                unit.Add(new TextUnit("Single value"));

                argdoc.Notes.Add(unit);
            }

            #endregion
        }

        /// <summary>Validator and writing help text for selection-type (multi-select).</summary>
        private sealed class MultiSelection : Selection
        {
            #region Methods

            /// <summary>Check consistency on given argument.</summary>
            /// <param name="items">Items to check.</param>
            /// <returns>Is argument valid?</returns>
            public override bool IsValid(IReadOnlyList<IListItem<T>> items)
            {
                // At least one item; an empty list fails.
                var valid = items.Count > 0;
                return valid;
            }

            /// <summary>Prepare help-documentation for selection-type.</summary>
            /// <param name="argdoc">Argument document to fill.</param>
            internal override void BuildHelp(IArgumentDocument argdoc)
            {
                var unit = new Help.Impl.TextUnits();
                unit.Add(new HighlightUnit("Selection Type: "));
                unit.Add(new TextUnit("Multiple values"));

                argdoc.Notes.Add(unit);
            }

            #endregion
        }

        #endregion

        #region Statics

        /// <summary>Standard-separator for default-values.</summary>
        public const string DefaultValueSeparator = ",";

        /// <summary>Logger.</summary>
        private static readonly ILogger Log = Logger.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        #endregion

        #region Members

        /// <summary>Selection-type for current argument.</summary>
        private readonly SelectionType _selectionType;

        /// <summary>Item-selection logic for arguments.</summary>
        private readonly Selection _selection;

        /// <summary>Item-universe logic for arguments.</summary>
        private readonly ItemUniverseBase _universe;

        /// <summary>Current-value-separator.</summary>
        private readonly string _valueSeparator;

        /// <summary>Cached value.</summary>
        private List<string> _values;

        /// <summary>Cached value.</summary>
        private List<IListItem<T>> _listItems;

        #endregion

        #region Properties

        /// <summary>First item of this list (throws if unsupported or missing value).</summary>
        public T FirstItem
        {
            get
            {
                var listItem = FirstListItem;

                T firstItem;
                // A missing item throws only for value types; reference types return null instead.
                if (listItem == null)
                {
                    if (typeof(T).IsValueType)
                    {
                        throw new CommonConsoleException(
                            GetType(), "No value or unsupported value specified for argument '{0}'. Value = '{1}'",
                            Id.AsString, RawArg.Value);
                    }

                    firstItem = default(T);
                }
                else
                {
                    firstItem = listItem.Value;
                }

                return firstItem;
            }
        }

        /// <summary>Items of this list as objects.</summary>
        public T[] Items
        {
            // The array is rebuilt on every read.
            get { return ListItems.Select(item => item.Value).ToArray(); }
        }

        /// <summary>Item-universe to use.</summary>
        public IItemUniverse ItemUniverse
        {
            get { return _universe; }
        }

        /// <summary>First item of this list (throws if unsupported or missing value).</summary>
        private IListItem<T> FirstListItem
        {
            get
            {
                var list = ListItems;
                // A null or empty list yields null.
                var item = (list == null || list.Count == 0) ? null : list[0];
                return item;
            }
        }

        /// <summary>Item-list for this argument.</summary>
        private IReadOnlyList<IListItem<T>> ListItems
        {
            get
            {
                if (_listItems == null)
                {
                    // Filled on first access and kept afterwards. Besides this getter, only
                    // CombineValue extends it.
                    _listItems = _universe.ConvertValues(Values);
                }

                return _listItems;
            }
        }

        /// <summary>Current value-separator.</summary>
        protected string ValueSeparator
        {
            get { return _valueSeparator; }
        }

        /// <summary>Is parsing value containing the value-separator allowed?</summary>
        protected virtual bool AllowSeparatedValues
        {
            get { return true; }
        }

        /// <summary>Valid raw values as entered.</summary>
        private IReadOnlyList<string> Values
        {
            get
            {
                if (_values == null)
                {
                    // Value is null when nothing was bound and there is no default, or when a
                    // rejected value was replaced by a null default.
                    if (Value == null)
                    {
                        throw new CommonConsoleException(
                            GetType(), new ArgumentNullException("Value"),
                            "Nor value nor default-value set for argument '{0}'", LongNames.First());
                    }

                    _values = ParseValue(Value, _valueSeparator);
                }

                return _values;
            }
        }

        #endregion

        #region Constructors

        /// <summary>Ctor (universe of all values of enumeration <c>T</c>; any value for another <c>T</c>).</summary>
        /// <param name="selection">Type of selection (single or multiple items allowed).</param>
        /// <param name="converter">The item-converter to apply to item-universe (<c>null</c> for internal).</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        protected ListArgument(SelectionType selection, IListItemConverter<T> converter = null,
            string valueSeparator = DefaultValueSeparator)
            : this(selection, typeof(T).IsEnum ? new EnumUniverse() : new OpenedUniverse(), converter, null, valueSeparator)
        {
        }

        /// <summary>Ctor.</summary>
        /// <param name="selection">Type of selection (single or multiple items allowed).</param>
        /// <param name="universe">The closed universe to use (not <c>null</c>).</param>
        /// <param name="converter">The item-converter to apply to item-universe (<c>null</c> for internal).</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        protected ListArgument(SelectionType selection, IEnumerable<T> universe, IListItemConverter<T> converter = null,
            string valueSeparator = DefaultValueSeparator)
            : this(selection, new ClosedUniverse(universe), converter, null, valueSeparator)
        {
        }

        /// <summary>Ctor.</summary>
        /// <param name="selection">Type of selection (single or multiple items allowed).</param>
        /// <param name="universe">The closed universe to use (not <c>null</c>).</param>
        /// <param name="converter">The item-converter to apply to item-universe.</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        protected ListArgument(SelectionType selection, IEnumerable<IListItem<T>> universe, IListItemConverter<T> converter,
            string valueSeparator = DefaultValueSeparator)
            : this(selection, new ClosedUniverse(universe), converter, null, valueSeparator)
        {
        }

        /// <summary>Ctor.</summary>
        /// <param name="selection">Type of selection (single or multiple items allowed).</param>
        /// <param name="universe">The closed universe to use (not <c>null</c>).</param>
        /// <param name="converter">The item-converter to apply to item-universe.</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        /// <param name="rawArg">Raw-argument to bind to.</param>
        protected ListArgument(SelectionType selection, IEnumerable<T> universe, IListItemConverter<T> converter,
            string valueSeparator = DefaultValueSeparator, RawArgument rawArg = null)
            : this(selection, new ClosedUniverse(universe), converter, rawArg, valueSeparator)
        {
        }

        /// <summary>Ctor.</summary>
        /// <param name="selection">Type of selection (single or multiple items allowed).</param>
        /// <param name="universe">The universe to use (not <c>null</c>).</param>
        /// <param name="converter">The item-converter to assign to item-universe.</param>
        /// <param name="rawArg">Raw-argument to bind to.</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        private ListArgument(SelectionType selection, ItemUniverseBase universe,
            IListItemConverter<T> converter = null, RawArgument rawArg = null,
            string valueSeparator = DefaultValueSeparator)
        {
            ArgumentValidator.IsNotNull("universe", universe);

            _selectionType = selection;

            // Any selection type other than Single is treated as multi-select.
            _selection = (selection == SelectionType.Single) ?
                new SingleSelection() : new MultiSelection();

            _universe = universe;
            // The converter has to be in place before RawArg is assigned below, because validation
            // calls ConvertValues.
            _universe.Converter = converter ?? GetInternalConverter();
            _selection.Universe = _universe;

            // A null or empty separator falls back to ",".
            _valueSeparator = string.IsNullOrEmpty(valueSeparator) ? DefaultValueSeparator : valueSeparator;

            // Assigned last: the setter runs IsValueValid, which needs _universe, _selection and
            // _valueSeparator to be set already.
            if (rawArg != null)
            {
                RawArg = rawArg;
            }
        }

        #endregion

        #region Methods

        /// <summary>Combine this argument with another instance (especially for multi-value arguments).</summary>
        /// <param name="rawArg">The another instance (not <c>null</c>).</param>
        internal override void CombineValue(RawArgument rawArg)
        {
            // For single selection nothing happens, so the first binding is kept, unlike the base
            // class where the last one wins.
            if (_selectionType == SelectionType.Multi)
            {
                // The cache is built from the current value first, so the new items are appended
                // after the existing ones.
                if (_listItems == null)
                {
                    _listItems = _universe.ConvertValues(Values);
                }

                // The appended items are not checked against the selection rule here, and
                // duplicates are kept.
                var vals = ParseValue(rawArg.Value, _valueSeparator);
                _listItems.AddRange(_universe.ConvertValues(vals));

                // For example, a current value "a,b" combined with "c" gives "a,b,c", which is
                // then revalidated through the RawArg setter.
                var value = string.Format("{0}{1}{2}", Value, _valueSeparator, rawArg.Value);

                // Keeps the incoming argument's name and its long/short flag.
                rawArg = RawArgument.Create(rawArg.Name, rawArg.IsLongName, value);
                RawArg = rawArg;
            }
        }

        /// <summary>Strip separated values.</summary>
        /// <param name="value">Value to strip up (not <c>null</c>).</param>
        /// <param name="valueSeparator">Value-separator to apply for values-list (or <c>null</c> for standard).</param>
        /// <returns>Value-strings as a list.</returns>
        private List<string> ParseValue(string value, string valueSeparator)
        {
            List<string> values;

            if (AllowSeparatedValues)
            {
                // Empty segments are dropped before trimming, so whitespace-only segments survive
                // as empty strings. For example, "a,,b" gives "a","b", but "a, ,b" gives
                // "a","","b".
                var vs = value.Split(new[] { valueSeparator }, StringSplitOptions.RemoveEmptyEntries);
                values = new List<string>(vs.Length);

                for (int i = 0; i < vs.Length; i++)
                {
                    values.Add(vs[i].Trim());
                }
            }
            else
            {
                // The whole value becomes one item, with no splitting and no trimming.
                values = new List<string>(1) { value };
            }

            return values;
        }

        /// <summary>Is specified value valid?</summary>
        /// <param name="value">Value to validate.</param>
        /// <returns>Is value valid?</returns>
        protected override bool IsValueValid(string value)
        {
            // A value is valid only if every parsed part converts and belongs to the universe, and
            // the count fits the selection type. For an int list, "1,x" gives 2 parts but 1 item,
            // so it is invalid.
            var values = ParseValue(value, _valueSeparator);
            var items = _universe.ConvertValues(values);

            var succ = true;
            if (values.Count != items.Count)
            {
                succ = false;
                Log.Error(
                    "Some of specified values ('{0}') cannot be converted to specified type '{1}' or do not belong to item-universe. Argument: '{2}'",
                    value, typeof(T).Name, Id.AsString);
            }

            // The selection check runs only after conversion succeeded, so at most one error is
            // logged.
            if (succ && !_selection.IsValid(items))
            {
                succ = false;
                Log.Error(
                    "Number of items ({0}) doesn't match with selection-type '{1}'. Value: '{2}'. Argument: '{3}'",
                    items.Count, _selection.GetType().Name, value, Id.AsString);
            }

            return succ;
        }

        /// <summary>Get a default converter dependent on used type <c>T</c>.</summary>
        private static IListItemConverter<T> GetInternalConverter()
        {
            IListItemConverter<T> converter;
            // The match is on the exact type int; enums get the enum converter; every other T
            // falls through to the string converter.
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

        /// <summary>Typed access to argument value.</summary>
        /// <remarks>Absolutely required to avoid generics.</remarks>
        public override object GetValue()
        {
            // A single selection returns the first T; a multi selection returns the whole T[];
            // with no items the result is null.
            if (Items.Length > 0)
            {
                return (_selectionType == SelectionType.Single) ? Items[0] : Items;
            }

            return null;
        }

        /// <summary>Prepare help-documentation for expected type.</summary>
        /// <param name="argdoc">Argument document to fill.</param>
        protected override void DoBuildHelp(IArgumentDocument argdoc)
        {
            // The order fixes the order of the notes: universe information (available values, then
            // the default) comes before the selection type.
            base.DoBuildHelp(argdoc);
            _universe.BuildHelp(argdoc);
            _selection.BuildHelp(argdoc);
        }

        /// <summary>Check if given type <c>T</c> is an enumeration type.</summary>
        internal static void CheckEnumerationTypeOrThrow()
        {
            // Used by EnumUniverse, so a non-enum T fails as soon as the universe is constructed.
            if (!typeof(T).IsEnum)
            {
                throw new CommonConsoleException(
                    typeof(ListArgument<T>), string.Format("Specified type is not enumeration: {0}", typeof(T).Name));
            }
        }

        #endregion
    }
}
