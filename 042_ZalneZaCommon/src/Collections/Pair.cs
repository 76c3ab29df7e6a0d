using System.Diagnostics;

namespace ZalneZa.Common.Collections
{
    /// <summary>
    /// Representa um para de chave-valor
    /// </summary>
    /// <typeparam name="TKey">The type of object to be used as key</typeparam>
    /// <typeparam name="TValue">The type of object to be used as value</typeparam>
    [DebuggerDisplay("{Key}")]
    public sealed class Pair<TKey, TValue>
    {
        public Pair()
        { }

        public Pair(TKey key)
        {
            Key = key;
        }

        public Pair(TKey key, TValue value)
        {
            Key = key;
            Value = value;
        }

        public TKey Key { get; set; }

        public TValue Value { get; set; }

        public override string ToString()
        {
            // For example, key 3 with value "x" formats as "3 - x".
            return string.Format("{0} - {1}", Key, Value);
        }
    }
}
