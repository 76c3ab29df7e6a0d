using ZalneZa.Common;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// this class provides a readonly dictionary that filters the results.
    /// similar to an aggregate root in DDD
    /// </summary>
    /// <typeparam name="T">item type</typeparam>
    public abstract class FilteredCollection<T> : IEnumerable<T> where T : DataObjectBase
    {
        /// <summary>
        /// inner collection used for enumeration and data retrieval
        /// </summary>
        internal abstract ConcurrentDictionary<ObjectId, T> InnerCollection { get; }

        /// <summary>
        /// returns the specified item given its id
        /// </summary>
        /// <param name="objectId">item id</param>
        /// <returns>item</returns>
        public virtual T this[ObjectId objectId]
        {
            get
            {
                T result;
                // The filter runs only after a hit, so items absent from the dictionary never
                // reach CollectionFilter.
                if (InnerCollection.TryGetValue(objectId, out result) && CollectionFilter(result))
                {
                    return result;
                }
                // Callers cannot tell a missing id from a filtered-out one; both give null.
                return null; //returns null even if the collection contains the item but offers no enough permissions to access it
            }
        }

        /// <summary>
        /// internal attribute to implement the collection filtering
        /// </summary>
        /// <param name="item">item</param>
        /// <returns>result</returns>
        internal abstract bool CollectionFilter(T item);

        /// <summary>
        /// used to determine the number of items inside the collection
        /// </summary>
        /// <returns>number of items</returns>
        public virtual int Count
        {
            get
            {
                // This counts by enumerating the filtered items, so the cost is linear in the size
                // of InnerCollection and the result can be lower than the dictionary's own count.
                return this.Count();
            }
        }

        /// <summary>
        /// used to check if there is any item inside the collection
        /// </summary>
        /// <returns>true if the collection contains any item</returns>
        public virtual bool Any
        {
            get
            {
                // Calls the LINQ Any extension on this enumerable, stopping at the first item that
                // passes the filter.
                return this.Any();
            }
        }

        /// <summary>
        /// returns the specified item, returns true if has been found
        /// </summary>
        /// <param name="objectId">item id</param>
        /// <param name="item">item, null if it has not been found</param>
        /// <returns>true if the item has been found false otherwise</returns>
        public bool TryGet(ObjectId objectId, out T item)
        {
            // When the item exists but is filtered out, this returns false yet item is still set
            // to that hidden object, so callers must check the result before using item.
            return InnerCollection.TryGetValue(objectId, out item) && CollectionFilter(item);
        }

        /// <summary>
        /// returns the specified item, returns null if has not been found
        /// </summary>
        /// <param name="objectId">item id</param>
        /// <returns>item, null if it has not been found</returns>
        public T TryGet(ObjectId objectId)
        {
            T item;
            return (InnerCollection.TryGetValue(objectId, out item) && CollectionFilter(item)) ? item : null;
        }

        /// <summary>
        /// check if an item with the provided id is contained in the collection
        /// </summary>
        /// <param name="objectId">item id</param>
        /// <returns>true if the item exists</returns>
        public virtual bool Contains(ObjectId objectId)
        {
            T item;
            return InnerCollection.TryGetValue(objectId, out item) && CollectionFilter(item);
        }

        /// <summary>
        /// obtains a collection enumerator
        /// </summary>
        /// <returns>collection enumerator</returns>
        public virtual IEnumerator<T> GetEnumerator()
        {
            // Enumerates a snapshot of the dictionary values, applying the same filter as the
            // lookups so enumeration and lookups agree on what is visible.
            return new CollectionEnumerator<T, T>(InnerCollection.Values, CollectionFilter, o => o);
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
