/*
 * Thin wrappers over ConcurrentDictionary that turn its Try-style calls into plain return values,
 * so callers get a default, a bool, or a skipped action instead of dealing with out parameters.
 */
using System;
using System.Collections.Concurrent;

namespace ZalneZa.Common.Extenders
{
	public static class ConcurrentDictionaryExtender
	{
		public static TValue Get<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			var success = dictionary.TryGetValue(key, out value);
			// A missing key and a stored default look the same to the caller, for example null for
			// reference types.
			return success ? value : default(TValue);
		}

		public static TValue GetOrAdd<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
		{
			// The key passed to the lambda is ignored and factory is called with no arguments;
			// under contention the dictionary may call it more than once but keeps only one
			// result.
			return dictionary.GetOrAdd(key, k => factory());
		}

		public static bool Add<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			return dictionary.TryAdd(key, value);
		}

		public static void AddOrUpdate<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			dictionary.AddOrUpdate(key, k => value, (k, v) => value);
		}

		public static bool Remove<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key)
		{
			TValue value;
			return dictionary.TryRemove(key, out value);
		}

		public static void SafePerform<TKey, TValue>(this ConcurrentDictionary<TKey, TValue> dictionary, TKey key, Action<TValue> action)
		{
			TValue value;
			if (dictionary.TryGetValue(key, out value))
			{
				action(value);
			}
		}
	}
}
