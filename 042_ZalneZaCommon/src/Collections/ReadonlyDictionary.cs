/*
 * Wraps an IDictionary so that callers can read it but not change it through this type. Every read
 * member forwards to the wrapped dictionary, and every mutating member throws
 * NotSupportedException. The dictionary is held by reference, not copied, so changes made to it
 * elsewhere show through the wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Common.Collections
{
    [Obsolete("Use System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>")]
    public class ReadonlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        private const string MessageOnNotSupportedThrow = "Readonly";
        private static readonly IDictionary<TKey, TValue> EmptyDictionary = new Dictionary<TKey, TValue>();

        /// <summary>
        /// Shared instance over the private empty dictionary, usable wherever an empty read-only
        /// view is needed.
        /// </summary>
        public static readonly ReadonlyDictionary<TKey, TValue> Empty = new ReadonlyDictionary<TKey, TValue>(EmptyDictionary);

        readonly IDictionary<TKey, TValue> _dictionary;

        public ReadonlyDictionary(IDictionary<TKey, TValue> dictionary)
        {
            // A null argument falls back to the shared empty dictionary, so the read members never
            // dereference null.
            _dictionary = dictionary ?? EmptyDictionary;
        }

        public int Count
        {
            get { return _dictionary.Count; }
        }

        public ICollection<TKey> Keys
        {
            // Keys and Values return the wrapped dictionary's own collections.
            get { return _dictionary.Keys; }
        }

        public ICollection<TValue> Values
        {
            get { return _dictionary.Values; }
        }

        public bool IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Each mutating member, including the indexer setter, throws the same message.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        public bool Remove(TKey key)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        public void Clear()
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        public TValue this[TKey key]
        {
            // A missing key throws whatever the wrapped dictionary throws; TryGetValue is the
            // non-throwing read.
            get { return _dictionary[key]; }
            set { throw new NotSupportedException(MessageOnNotSupportedThrow); }
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _dictionary.Contains(item);
        }

        public bool ContainsKey(TKey key)
        {
            return _dictionary.ContainsKey(key);
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _dictionary.TryGetValue(key, out value);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _dictionary.CopyTo(array, arrayIndex);
        }

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _dictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
