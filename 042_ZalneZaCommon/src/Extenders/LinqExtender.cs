using System;
using System.Collections.Generic;




namespace ZalneZa.Common.Extenders
{
    /// <summary>
    /// Extension methods for LINQ.
    /// </summary>
    public static class LinqExtender
    {
        /// <summary>
        /// Returns distinct elements from a sequence by using a custom key selector function to compare values.
        /// </summary>
        /// <typeparam name="TSource">The type of the elements of source.</typeparam>
        /// <typeparam name="TKey">Specifies the type of the key.</typeparam>
        /// <param name="source">The sequence to remove duplicate elements from.</param>
        /// <param name="keySelector">A function to extract the key for each element.</param>
        /// <returns>An <see cref="IEnumerable{TSource}"/> that contains distinct elements from the source sequence</returns>
        public static IEnumerable<TSource> DistinctBy<TSource, TKey>(this IEnumerable<TSource> source,
                                                                     Func<TSource, TKey> keySelector)
        {
            // Only the first element for each key is kept, and source order is preserved.
            var set = new HashSet<TKey>();

            // Runs lazily: nothing is read until enumeration, and each enumeration starts a new
            // set.
            foreach (var entry in source)
            {
                // Uses the default equality for TKey; a null key counts once like any other key.
                if (set.Add(keySelector(entry)))
                {
                    yield return entry;
                }
            }
        }

        /// <summary>
        /// An empty sequence in place of null, so the result can be enumerated safely.
        /// </summary>
        public static IEnumerable<T> EmptyIfNull<T>(this IEnumerable<T> source)
        {
            return source ?? System.Linq.Enumerable.Empty<T>();
        }
    }
}
