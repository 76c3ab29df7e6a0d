/*
 * Internal two-state lifetime; Temporary is 0 and thus the default.
 */
namespace AlnoLix.TreeCache
{
    internal enum CacheItemLifetime
    {
        Temporary = 0,
        Permanent = 1,
    }
}
