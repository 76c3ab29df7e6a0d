using System;
using System.Collections;
using System.Collections.Generic;

namespace EltaNor.Common
{
    /// <summary>
    /// Values keyed by name that keep the order in which they were first put; reachable by key
    /// and by position, and enumerated as values.
    /// </summary>
    public class LinkedDictionary<TKey, TValue> : IEnumerable<TValue>
    {
        private readonly Dictionary<TKey, TValue> values;
        private readonly List<TKey> keys = new List<TKey>();

        public LinkedDictionary()
            : this(EqualityComparer<TKey>.Default)
        {
        }

        /// <summary>
        /// Keys compare with the comparer given (the OLAP collections ignore case).
        /// </summary>
        public LinkedDictionary(IEqualityComparer<TKey> comparer)
        {
            values = new Dictionary<TKey, TValue>(comparer);
        }

        public int Count
        {
            get { return keys.Count; }
        }

        /// <summary>
        /// An index out of range gives the default value.
        /// </summary>
        public TValue this[int index]
        {
            get { return (index >= 0 && index < keys.Count) ? values[keys[index]] : default(TValue); }
        }

        /// <summary>
        /// An unknown key gives the default value.
        /// </summary>
        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                return values.TryGetValue(key, out value) ? value : default(TValue);
            }
        }

        /// <summary>
        /// Adds the value, or replaces the value of a key already there in its place.
        /// </summary>
        public void Put(TKey key, TValue value)
        {
            if (!values.ContainsKey(key))
                keys.Add(key);
            values[key] = value;
        }

        public void Clear()
        {
            keys.Clear();
            values.Clear();
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            foreach (TKey key in keys)
                yield return values[key];
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
