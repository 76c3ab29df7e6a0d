using System.Collections.Generic;

namespace EltaNor.Common.Extenders
{
    /// <summary>
    /// Lookup by key for the metadata collections (cubes, dimensions, hierarchies, levels, sets).
    /// </summary>
    internal static class DictionaryExtender
    {
        /// <summary>
        /// The value stored under key, or the type's default (null) when the key is absent.
        /// </summary>
        public static T Get<T>(this Dictionary<string, T> dictionary, string key)
        {
            T value;
            dictionary.TryGetValue(key, out value);
            return value;
        }
    }
}
