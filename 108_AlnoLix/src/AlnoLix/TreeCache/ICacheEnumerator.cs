/*
 * Internal disposable enumerator that also exposes the current CacheEntry, key and value.
 */
using System;
using System.Collections;

namespace AlnoLix.TreeCache
{
    internal interface ICacheEnumerator : IEnumerator, IDisposable
    {
		CacheEntry Entry { get; }
		object Key { get; }
		object Value { get; }
    }
}
