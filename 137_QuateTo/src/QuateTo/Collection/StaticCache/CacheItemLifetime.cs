namespace QuateTo.Collection.StaticCache
{
    /// <summary>
    /// Specifies for how long time a cached item should be buffered.
    /// </summary>
    public enum CacheItemLifetime
    {
        /// <summary>
        /// Cache shall contain item for a shorter time that the other cache items
        /// depending on the cache size.
        /// </summary>
        Temporary,
        /// <summary>
        /// Cache shall contain item as long as possible.
        /// </summary>
        Permanent
    }
}
