using System;
using System.Collections.Generic;
using System.Reflection;
using ZalneZa.Common.Console.Log;

namespace ZalneZa.Common.Console.Registry
{
    /// <summary>
    /// Registry of the <typeparamref name="TValue"/> types found in an assembly and in the assembly of
    /// <typeparamref name="TValue"/> itself, one instance per type, keyed by its id.
    /// </summary>
    internal abstract class Registry<TKey, TValue> : IEnumerable<TValue>
        where TKey : IRegistryKey
        where TValue : class, IRegistryValue
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        private readonly List<TValue> _ordered = new List<TValue>();

        protected Registry(Assembly assembly)
        {
            foreach (Type type in ReflectionHelper.GetTypesOf<TValue>(assembly))
            {
                TValue value = (TValue)Activator.CreateInstance(type);
                if (OnAdding(value))
                {
                    _values.Add((TKey)value.Id, value);
                    _ordered.Add(value);
                    OnAdded(value);
                }
            }
        }

        /// <summary>Logger of the registry, for reporting rejected values.</summary>
        protected abstract ILogger Logger { get; }

        public bool TryGet(TKey key, out TValue value)
        {
            return _values.TryGetValue(key, out value);
        }

        /// <summary>Decides whether the value is registered.</summary>
        protected virtual bool OnAdding(TValue value)
        {
            return true;
        }

        protected virtual void OnAdded(TValue value)
        {
        }

        public IEnumerator<TValue> GetEnumerator()
        {
            return _ordered.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
