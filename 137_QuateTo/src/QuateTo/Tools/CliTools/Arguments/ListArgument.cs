using System;
using System.Collections.Generic;
using System.Linq;

namespace QuateTo.Tools.CliTools.Arguments
{
    /// <summary>
    /// An item a <see cref="ListArgument"/> value may name.
    /// </summary>
    public interface IListItem
    {
        string Name { get; }

        bool IsMatch(string name);
    }

    /// <summary>
    /// A named list item, matched with or without regard to case.
    /// </summary>
    public class ListItem : IListItem
    {
        private readonly string _name;
        private readonly bool _ignoreCase;

        public ListItem(string name, bool ignoreCase)
        {
            _name = name;
            _ignoreCase = ignoreCase;
        }

        public string Name
        {
            get { return _name; }
        }

        public bool IsMatch(string name)
        {
            return string.Compare(_name, name, _ignoreCase) == 0;
        }
    }

    /// <summary>
    /// An argument whose value is a comma-separated list of item names, checked against its universe
    /// and its selection (one item or several).
    /// </summary>
    public abstract class ListArgument : Argument
    {
        private readonly ItemUniverse _universe;
        private readonly Selection _selection;

        protected ListArgument(ItemUniverse universe, Selection selection)
        {
            _universe = universe;
            _selection = selection;
        }

        /// <summary>
        /// The items the value names, in its order.
        /// </summary>
        public IEnumerable<IListItem> Items
        {
            get { return Value == null ? Enumerable.Empty<IListItem>() : _universe.Find(SplitValues(Value)).Where(item => item != null); }
        }

        public T Item<T>() where T : class, IListItem
        {
            return Items.OfType<T>().FirstOrDefault();
        }

        protected override bool IsValueValid(string value)
        {
            if (value == null)
            {
                return false;
            }
            IListItem[] items = _universe.Find(SplitValues(value)).ToArray();
            return items.All(item => item != null) && _selection.IsValid(items.Length);
        }

        public override object GetValue()
        {
            return Items.Select(item => item.Name).ToArray();
        }

        private static string[] SplitValues(string value)
        {
            return value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(v => v.Trim()).ToArray();
        }

        #region Universes and selections

        protected abstract class ItemUniverse
        {
            /// <summary>
            /// The item each name matches, or null for a name outside the universe.
            /// </summary>
            internal abstract IEnumerable<IListItem> Find(IEnumerable<string> names);
        }

        /// <summary>
        /// Only the items of Universe are accepted.
        /// </summary>
        protected abstract class ClosedUniverse : ItemUniverse
        {
            protected abstract IEnumerable<IListItem> Universe { get; }

            internal override IEnumerable<IListItem> Find(IEnumerable<string> names)
            {
                return names.Select(name => Universe.FirstOrDefault(item => item.IsMatch(name)));
            }
        }

        /// <summary>
        /// Any name is accepted.
        /// </summary>
        protected class OpenedUniverse : ItemUniverse
        {
            internal override IEnumerable<IListItem> Find(IEnumerable<string> names)
            {
                return names.Select(name => (IListItem)new ListItem(name, true));
            }
        }

        protected abstract class Selection
        {
            internal abstract bool IsValid(int count);
        }

        protected sealed class SingleSelection : Selection
        {
            internal override bool IsValid(int count)
            {
                return count == 1;
            }
        }

        protected sealed class MultiSelection : Selection
        {
            internal override bool IsValid(int count)
            {
                return count > 0;
            }
        }

        #endregion
    }
}
