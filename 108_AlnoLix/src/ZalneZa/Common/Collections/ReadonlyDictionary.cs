namespace ZalneZa.Common.Collections
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;

    #endregion

    /// <summary>
    /// Most basic implementation of an <see cref="IDictionary{TKey,TValue}"/> as an immutable dictionary.
    /// </summary>
    /// <typeparam name="TKey">The type of keys.</typeparam>
    /// <typeparam name="TValue">The type of values.</typeparam>
    public class ReadonlyDictionary<TKey, TValue> : IDictionary<TKey, TValue>
    {
        #region Constants and Fields

        /// <summary>
        /// Message carried by every NotSupportedException thrown from a mutating member.
        /// </summary>
        private const string MessageOnNotSupportedThrow = "Readonly";

        /// <summary>
        /// The _empty dictionary.
        /// </summary>
        private static readonly IDictionary<TKey, TValue> _empty = new Dictionary<TKey, TValue>();

        /// <summary>
        /// The backing dictionary.
        /// </summary>
        private readonly IDictionary<TKey, TValue> _dictionary;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="ReadonlyDictionary{TKey,TValue}"/> class.
        /// </summary>
        /// <param name="dictionary">
        /// A dictionary to wrap and will be readonly wrapper for..
        /// </param>
        public ReadonlyDictionary(IDictionary<TKey, TValue> dictionary)
        {
            // A null argument yields an empty read-only dictionary rather than a
            // NullReferenceException later.
            _dictionary = dictionary ?? _empty;
        }

        #endregion

        #region IDictionary<TKey,TValue> Members

        #region Public Properties

        /// <summary>
        /// Gets the number of key/value pairs contained in the <see cref="ReadonlyDictionary{TKey,TValue}"/>.
        /// </summary>
        /// <returns>The number of key/value pairs contained in the <see cref="ReadonlyDictionary{TKey,TValue}"/>.</returns>
        public int Count
        {
            get
            {
                return this._dictionary.Count;
            }
        }

        /// <summary>
        /// Gets the keys collection.
        /// </summary>
        public ICollection<TKey> Keys
        {
            get
            {
                // Returns the wrapped dictionary's own key collection.
                return this._dictionary.Keys;
            }
        }

        /// <summary>
        /// Gets the value collection.
        /// </summary>
        public ICollection<TValue> Values
        {
            get
            {
                // Returns the wrapped dictionary's own value collection.
                return this._dictionary.Values;
            }
        }

        /// <summary>
        /// Always <see langword="true" />.
        /// </summary>
        /// <returns><see langword="true" /> if the <see cref="T:System.Collections.Generic.ICollection`1"/> is read-only; otherwise, <see langword="false" />.</returns>
        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        #endregion

        /// <summary>
        /// Unsupported. Always throws <see cref="NotSupportedException"/>.
        /// </summary>
        public void Add(TKey key, TValue value)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        /// <summary>
        /// Unsupported. Always throws <see cref="NotSupportedException"/>.
        /// </summary>
        public void Add(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        /// <summary>
        /// Unsupported. Always throws <see cref="NotSupportedException"/>.
        /// </summary>
        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        /// <summary>
        /// Unsupported. Always throws <see cref="NotSupportedException"/>.
        /// </summary>
        public bool Remove(TKey key)
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        /// <summary>
        /// Unsupported. Always throws <see cref="NotSupportedException"/>.
        /// </summary>
        public void Clear()
        {
            throw new NotSupportedException(MessageOnNotSupportedThrow);
        }

        /// <summary>
        /// Gets the value associated with the specified key. Setting always throws <see cref="NotSupportedException"/>.
        /// </summary>
        /// <param name="key">
        /// The key of the value to get or set.
        /// </param>
        /// <returns>
        /// The value of the key/value pair at the specific <paramref name="key"/>.
        /// </returns>
        public TValue this[TKey key]
        {
            get
            {
                // A missing key throws KeyNotFoundException from the wrapped dictionary.
                return this._dictionary[key];
            }

            set
            {
                throw new NotSupportedException(MessageOnNotSupportedThrow);
            }
        }

        /// <summary>
        /// Determines whether the <see cref="ReadonlyDictionary{TKey,TValue}"/> contains the specific key/value pair.
        /// </summary>
        /// <param name="item">
        /// The key/value pair.
        /// </param>
        /// <returns>
        /// <see langword="True"/> if the <paramref name="item"/> is found; otherwise, <see langword="false"/>.
        /// </returns>
        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            // Compares both key and value, using the wrapped dictionary's semantics.
            return _dictionary.Contains(item);
        }

        /// <summary>
        /// Determines whether the <see cref="ReadonlyDictionary{TKey,TValue}"/> contains the specific key.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <returns>
        /// <see langword="true"/> if the <paramref name="key"/> is found; otherwise, <see langword="false"/>.
        /// </returns>
        public bool ContainsKey(TKey key)
        {
            return this._dictionary.ContainsKey(key);
        }

        /// <summary>
        /// Gets the value for a specified key.
        /// </summary>
        /// <param name="key">
        /// The key.
        /// </param>
        /// <param name="value">
        /// The value.
        /// </param>
        /// <returns>
        /// <see langword="True"/> if the <paramref name="key"/> is found; otherwise, <see langword="false"/>.
        /// </returns>
        public bool TryGetValue(TKey key, out TValue value)
        {
            // On a miss, value is default(TValue) and the result is false.
            return this._dictionary.TryGetValue(key, out value);
        }

        /// <summary>
        /// Copies the contents of the <see cref="ReadonlyDictionary{TKey,TValue}"/> to an array.
        /// </summary>
        /// <param name="array">
        /// The one-dimensional <see cref="T:System.Array"/> that is the destination of the elements copied from the <see cref="T:System.Collections.Generic.ICollection`1"/>. The <see cref="T:System.Array"/> must have zero-based indexing.
        /// </param>
        /// <param name="arrayIndex">
        /// The zero-based index in <paramref name="array"/> at which copying begins.
        /// </param>
        /// <remarks>
        /// The resulting array is not read-only.
        /// </remarks>
        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            this._dictionary.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the collection.
        /// </returns>
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            // Enumerating while the wrapped dictionary changes fails as the wrapped dictionary's
            // enumerator does.
            return this._dictionary.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        #region Explicit Interface Methods

        /// <summary>
        /// Returns an enumerator that iterates through a collection.
        /// </summary>
        /// <returns>
        /// An <see cref="T:System.Collections.Generic.IEnumerator`1"/> object that can be used to iterate through the collection.
        /// </returns>
        IEnumerator IEnumerable.GetEnumerator()
        {
            // Routes the non-generic enumerator through the generic one.
            return this.GetEnumerator();
        }

        #endregion

        #endregion

        #region Public Fields

        /// <summary>
        /// Always empty instance of <see cref="ReadonlyDictionary{TKey,TValue}"/>.
        /// </summary>
        public static readonly ReadonlyDictionary<TKey, TValue> Empty = new ReadonlyDictionary<TKey, TValue>(_empty);

        #endregion
    }
}
