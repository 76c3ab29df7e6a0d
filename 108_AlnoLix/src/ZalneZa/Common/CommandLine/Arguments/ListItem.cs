/*
 * A named item that carries an optional value. Two items are equal when their names match ignoring
 * case, and the value plays no part: items named "Fast" and "fast" compare equal even if their
 * values differ. The debugger view shows only the name.
 */
using System;
using System.Diagnostics;

namespace ZalneZa.Common.CommandLine.Arguments
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class ListItem<TValue> : IListItem<TValue>, IEquatable<IListItem<TValue>>
    {
        public ListItem(string name, TValue value = default(TValue))
        {
            _name = name;
            _value = value;
        }

        public string Name { get { return _name; } }

        public TValue Value { get { return _value; } }

        private string DebuggerDisplay { get { return Name; } }

        /// <summary>
        /// Virtual; this version ignores the service and returns default(TResult), which is null
        /// for reference types and 0 for numbers.
        /// </summary>
        public virtual TResult Execute<TResult>(IArgumentService<TResult> service)
        {
            return default(TResult);
        }

        public override bool Equals(object obj)
        {
            // An object that is not an IListItem becomes null through the as cast, and the typed
            // overload reports that as unequal.
            bool equals = Equals(obj as IListItem<TValue>);
            return equals;
        }

        public bool Equals(IListItem<TValue> other)
        {
            if (other == null)
            {
                return false;
            }

            bool equals = String.Equals(Name, other.Name, StringComparison.InvariantCultureIgnoreCase);
            return equals;
        }

        public override int GetHashCode()
        {
            return Name.GetHashCode();
        }

        private readonly string _name;
        private readonly TValue _value;
    }
}
