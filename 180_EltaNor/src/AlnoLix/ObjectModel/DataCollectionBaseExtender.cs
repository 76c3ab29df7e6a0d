using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tree;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Class providing convinient methods for the <see cref="DataCollectionBase"/>.
    /// </summary>
    public static class DataCollectionBaseExtender
    {
        /// <summary>
        /// Gets the values by refreshing the collection if it is out of date.
        /// </summary>
        /// <typeparam name="T">Base (or the exact) type of the values to return.</typeparam>
        /// <param name="collection"><see cref="DataCollectionBase"/> instance to operate on.</param>
        /// <returns>
        /// All the values of the collection as an <see cref="IEnumerable{T}"/>.
        /// </returns>
        public static IEnumerable<T> Values<T>(this DataCollectionBase collection)
        {
            // Refreshing first keeps callers from seeing stale values.
            if (collection.IsOutOfDate)
                collection.Refresh(true);
            // Throws if any value is not of type T, since Cast does not filter.
            return ((System.Collections.IDictionary)collection).Values.Cast<T>();
        }
    }
}
