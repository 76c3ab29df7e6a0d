/*
 * Helpers for a plain Dictionary that check for the key before reading or writing, so a missing
 * key gives a default, a newly created entry, or no action instead of an exception; none of them
 * take a lock.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Extenders
{
	public static class DictionaryExtender
	{
		public static bool ContainsKeys<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, IEnumerable<TKey> keys)
		{
			// An empty keys sequence yields true.
			return keys.All(dictionary.ContainsKey);
		}

		public static TValue SafeGet<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key)
		{
			return dictionary.ContainsKey(key) ? dictionary[key] : default(TValue);
		}

		public static TValue GetOrAdd<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
		{
			// If create throws, nothing is added and the exception reaches the caller.
			if (!dictionary.ContainsKey(key))
			{
				var value = create();
				dictionary.Add(key, value);
				return value;
			}
			return dictionary[key];
		}

		public static void AddOrUpdate<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, TValue value)
		{
			if (dictionary.ContainsKey(key))
			{
				dictionary[key] = value;
			}
			else
			{
				dictionary.Add(key, value);
			}
		}

		public static void SafePerform<TKey, TValue>(this Dictionary<TKey, TValue> dictionary, TKey key, Action<TValue> action)
		{
			TValue value;
			bool success = dictionary.TryGetValue(key, out value);
			if (success)
			{
				action(value);
			}
		}
	}
}
