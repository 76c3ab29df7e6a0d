/*
 * Pairs a name with a value for list arguments. Equality and hashing look only at the name,
 * compared case-insensitively with the invariant culture. Items named "Realm" and "REALM" are
 * therefore equal even when their values differ, and the debugger shows only the name.
 */
using System;
using System.Diagnostics;

// ReSharper disable CheckNamespace

namespace ZalneZa.Common.Console.Arguments
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ListItem<TValue> : IListItem<TValue>, IEquatable<IListItem<TValue>>
    {
        private readonly string _name;
        private readonly TValue _value;

        public ListItem(string name, TValue value = default(TValue))
        {
            _name = name;
            _value = value;
        }

        public string Name => _name;

        public TValue Value => _value;

        private string DebuggerDisplay
        {
            get
            {
                return Name;
            }
        }

        public override bool Equals(object obj)
        {
            // An object that is not an IListItem becomes null through as, so it compares unequal.
            var equals = Equals(obj as IListItem<TValue>);

            return equals;
        }

        public bool Equals(IListItem<TValue> other)
        {
            if (other == null)
            {
                return false;
            }

            var equals = string.Equals(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);

            return equals;
        }

        public override int GetHashCode()
        {
            // A null name hashes to 0. Otherwise the hash uses the same comparer as Equals, so
            // equal items get equal hashes.
            return Name == null ? 0 : StringComparer.InvariantCultureIgnoreCase.GetHashCode(Name);
        }
    }
}
