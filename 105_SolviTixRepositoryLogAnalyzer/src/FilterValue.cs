/*
 * Wraps a filter value of any type, or, when built without an argument, an "<All>" entry that
 * shows that caption. The "<All>" entry sorts ahead of every wrapped value.
 */
using System;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents a value that wraps filters data related with the <see cref="LogEntry"/> fields
    /// of the different types.
    /// </summary>
    public class FilterValue : IComparable
    {
        private object _value;
        private string _caption;

        public FilterValue(object val)
        {
            _value = val;
        }

        public FilterValue()
        {
            _caption = "<All>";
        }

        public V Value<V>()
        {
            return (V)_value;
        }

        public bool IsAllValue
        {
            get
            {
                return _caption != null;
            }
        }

        public override string ToString()
        {
            return _caption ?? _value.ToString();
        }

        /// <summary>
        /// The "&lt;All&gt;" entry is placed first: it returns -1 when it is the receiver and 1
        /// when it is the argument. Otherwise the wrapped value's own IComparable decides, so both
        /// values must be of comparable types.
        /// </summary>
        public int CompareTo(object other)
        {
            if (_caption != null)
            {
                return -1;
            }
            if ((other as FilterValue)._caption != null)
            {
                return 1;
            }
            return (_value as IComparable).CompareTo((other as FilterValue)._value);
        }
    }
}
