using System;
using System.Collections;
using QuateTo.Collection.StaticCache;

namespace QuateTo.Collection.NonStaticCache
{
    /// <summary>
    /// Walks the entries of a cache; dispose it when finished so any resources held during the walk
    /// are released.
    /// </summary>
    public interface ICacheEnumerator : IEnumerator, IDisposable
    {
        /// <summary>
        /// Gets the cache entry of the current cache element.
        /// </summary>
        CacheEntry Entry { get; }
        /// <summary>
        /// Gets the key of the current cache element. 
        /// </summary>
        Object Key { get; }
        /// <summary>
        /// Gets the value of the current cache element.
        /// </summary>
        Object Value { get; }
    }
}
