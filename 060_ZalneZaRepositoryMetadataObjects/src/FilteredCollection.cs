namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Repository.Common.Exceptions;
    using ZalneZa.Repository.Common.Metadata;
    using System;
    using System.Collections;
    using System.Collections.Concurrent;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// Represents a filtered collection over a <see cref="DataCollectionBase{T}"/> type with helper methods to preview the items count, emptiness and extended lookup.
    /// The collection will be populated lazy loaded on demand.
    /// </summary>
    /// <typeparam name="TKey">The type of the primary key value of a <see cref="DataObjectBase"/> item.</typeparam>
    /// <typeparam name="TValue">The the type of repository item objects that implement the <see cref="DataObjectBase"/> interface.</typeparam>
    /// <remarks>
    /// <para>
    /// This class provides the ability to work with collections under building, e.g. applications during startup. In this case enumeration over the collection or reading the <see cref="Any"/> or <see cref="Count"/> properties
    /// will execute the filter condition. A <see cref="TryGet(TKey)"/> or <see cref="TryGet(TKey,out TValue)"/> will read an item from the underlying collection determined by their primary key value even when it is not in the current collection.
    /// </para>
    /// </remarks>
    public abstract class FilteredCollection<TKey,TValue> : IEnumerable<TValue> where TValue : DataObjectBase
    {
        /// <summary>
        /// Implementations look the key up in the underlying collection without applying the
        /// filter. Every public lookup applies CollectionFilter afterwards.
        /// </summary>
        internal abstract bool TryGetValue(TKey key, out TValue value);
        /// <summary>
        /// The unfiltered source sequence. It is read again on every enumeration, Count and Any, so
        /// results reflect the current state of the source.
        /// </summary>
        internal abstract IEnumerable<TValue> GetEnumerable();
        /// <summary>
        /// Must be callable repeatedly and on items outside the filtered view, because lookups test
        /// items found by key in the source.
        /// </summary>
        internal abstract bool CollectionFilter(TValue item);

        public virtual TValue this[TKey key]
        {
            get
            {
                TValue val;
                // A key that exists in the source but fails the filter gives null, the same as a
                // missing key.
                if (this.TryGetValue(key, out val) && this.CollectionFilter(val))
                    return val;
                return null;
            }
        }
        /// <summary>
        /// Gets the number of elements contained in the <see cref="FilteredCollection{TKey,TValue}"/> by executing the filter condition.
        /// </summary>
        /// <remarks>The number of elements contained in the <see cref="FilteredCollection{TKey,TValue}"/>.</remarks>
        public virtual Int32 Count
        {
            // Counts by running the filter over the source, so each read costs a full pass.
            get { return this.Count(); }
        }
        /// <summary>
        /// Gets true if the collection contains any element that passes the filter condition, otherwise false.
        /// </summary>
        /// <remarks>true if the collection contains any element that passes the filter condition, otherwise false.</remarks>
        public virtual Boolean Any
        {
            // Evaluates the filter over the source and can stop at the first match, which is
            // cheaper than Count for an emptiness check.
            get { return this.Any(); }
        }

        /// <summary>
        /// Gets the value associated with the specified key directly from the collection by preserving the current filter condition.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <param name="item"> This parameter is passed uninitialized.When this method returns, contains the value for the specified primary key value, if the key is found, otherwise contains the default value for the type of the value parameter.
        /// This parameter is passed uninitialized.
        /// </param>
        /// <returns>true if the collection contains an element with the specified key that passes the current filter condition; otherwise, false.</returns>
        /// <remarks>true if the collection contains an element with the specified key that passes the current filter condition; otherwise, false.</remarks>
        public Boolean TryGet(TKey key, out TValue item)
        {
            // On a filtered-out hit this returns false, but item still holds the object found in
            // the source and not null.
            return this.TryGetValue(key, out item) && this.CollectionFilter(item);
        }

        /// <summary>
        /// Gets the value associated with the specified key directly from the collection by preserving the current filter condition.
        /// </summary>
        /// <param name="key">The key of the value to get.</param>
        /// <returns>The value associated with the specified key, if it passes the current filter condition.</returns>
        /// <remarks>If the specified key is not found or the element is excluded by the current filter condition, the default value for the TValue type is returned.</remarks>
        public TValue TryGet(TKey key)
        {
            TValue item;
            if (this.TryGetValue(key, out item) && this.CollectionFilter(item))
                return item;
            // Same result as the indexer. It is kept as a named method to match the TryGet
            // overload.
            return default(TValue);
        }

        /// <summary>
        /// Determines whether the <see cref="FilteredCollection{TKey,TValue}"/> contains an element with the specified primary key by preserving the current filter condition.
        /// </summary>
        /// <param name="key">The key to locate in the <see cref="FilteredCollection{TKey,TValue}"/>.</param>
        /// <returns>true if the key was found and it if would be included in the collection by the current filter condition; otherwise, false.</returns>
        /// <remarks>true if the key was found and it if would be included in the collection by the current filter condition; otherwise, false.</remarks>
        public virtual Boolean Contains(TKey key)
        {
            TValue item;

            return this.TryGetValue(key, out item) && this.CollectionFilter(item);
        }

        /// <summary>
        /// Returns an enumerator that iterates through the <see cref="FilteredCollection{TKey,TValue}"/>.
        /// </summary>
        /// <returns>A <see cref="CollectionEnumerator{TOrigin,TValue}"/> for the <see cref="FilteredCollection{TKey,TValue}"/>.</returns>
        /// <remarks>
        /// The enumerators allow the foreach style iteration of objects.
        /// </remarks>
        public virtual IEnumerator<TValue> GetEnumerator()
        {
            // The filter is applied while enumerating, and the identity projection passes items
            // through unchanged. Items added to the source before enumeration starts are included.
            return new CollectionEnumerator<TValue,TValue>(this.GetEnumerable(), this.CollectionFilter, p => p);
        }

        // explizit Interface Implementierung für IEnumerable
        IEnumerator IEnumerable.GetEnumerator()
        {
            // The non-generic interface forwards to the generic enumerator so both paths apply the
            // same filter.
            return GetEnumerator();
        }
    }
}
