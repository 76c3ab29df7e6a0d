/*
 * Wraps a value of type T with a function that produces its display name, so ToString shows that
 * name while Equals, GetHashCode and the == and != operators all compare the wrapped values
 * instead.
 */
using System;

namespace ZalneZa.Common.UserInterface
{
    public class NodeItem<T>
    {
        private T _value;

        private Func<T, string> _getName;

        public NodeItem(T itemValue, Func<T, string> getItemName)
        {
            _value = itemValue;
            _getName = getItemName;
        }

        public string Name
        {
            get
            {
                // The name function runs again on every read; no result is cached.
                return _getName(_value);
            }
        }

        public T Value
        {
            get
            {
                return _value;
            }
        }

        public override string ToString()
        {
            return Name;
        }

        public override int GetHashCode()
        {
            return this._value.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            NodeItem<T> objectToCompareTo = obj as NodeItem<T>;
            if (objectToCompareTo == null)
            {
                return false;
            }
            else
            {
                return _value.Equals(objectToCompareTo._value);
            }
        }

        /// <summary>
        /// Reference checks come first, so two nulls compare equal and a single null returns false
        /// before Equals is ever called.
        /// </summary>
        public static bool operator ==(NodeItem<T> a, NodeItem<T> b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(NodeItem<T> lhs, NodeItem<T> rhs)
        {
            return (!(lhs == rhs));
        }

    }
}
