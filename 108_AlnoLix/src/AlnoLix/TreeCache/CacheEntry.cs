/*
 * Pairs a key with a value as a mutable value type. ToString prints both, for example "Key = 5,
 * Value = abc". Because it is a struct, setting Key or Value on a copy leaves the original entry
 * unchanged.
 */
using System;

namespace AlnoLix.TreeCache
{
    /// <summary>
    /// This is the actual cache entry.
    /// </summary>
    internal struct CacheEntry
    {
        private object _key;
        private object _value;

        public object Key
        {
            get { return _key; }
            set { _key = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public override string ToString()
        {
            return String.Format("Key = {0}, Value = {1}", Key, Value);
        }
    }
}
