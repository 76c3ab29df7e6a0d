/*
 * Base for registries that discover types by reflection. Initialize scans an assembly for concrete
 * TValue types that have a parameterless constructor, creates one instance of each and stores it
 * under its Id. Lookups go through TryGet, and enumeration returns the instances in the order they
 * were added. Subclasses can veto an instance in OnAdding, react in OnAdded and learn the outcome
 * in OnInitialized.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QuateTo.Tools.CliTools.Logging;

namespace QuateTo.Tools.CliTools.Registry
{
    /// <summary>
    /// Registry of the <typeparamref name="TValue"/> types found in the assemblies passed to
    /// Initialize, one instance per concrete type with a parameterless constructor, keyed by its id.
    /// </summary>
    internal abstract class Registry<TKey, TValue> : IEnumerable<TValue>
        where TKey : class, IRegistryKey
        where TValue : class, IRegistryValue
    {
        private readonly Dictionary<TKey, TValue> _values = new Dictionary<TKey, TValue>();
        /// <summary>
        /// Kept alongside the dictionary so enumeration follows registration order, which
        /// dictionary order does not promise.
        /// </summary>
        private readonly List<TValue> _ordered = new List<TValue>();

        internal abstract bool Initialized { get; }

        public int Count
        {
            get { return _values.Count; }
        }

        public bool TryGet(TKey key, out TValue value)
        {
            value = null;
            // A null key returns false without reaching the dictionary, which would throw on null.
            return key != null && _values.TryGetValue(key, out value);
        }

        /// <summary>
        /// Adds an instance of each concrete <typeparamref name="TValue"/> of the assembly; false when
        /// one could not be created or its id is taken.
        /// </summary>
        internal bool Initialize(Assembly assembly)
        {
            bool ok = true;
            // Non-public constructors count too, which matches the CreateInstance call below with
            // nonPublic set to true.
            IEnumerable<Type> types = assembly.GetTypes().Where(t => typeof(TValue).IsAssignableFrom(t) && !t.IsAbstract
                                                                      && t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null);
            foreach (Type type in types)
            {
                try
                {
                    TValue value = (TValue)Activator.CreateInstance(type, true);
                    // The cast fails for an id of another key type; the exception is caught below
                    // and logged as a failed registration.
                    TKey key = (TKey)value.Id;
                    if (_values.ContainsKey(key))
                    {
                        // Scanning the same assembly twice finds the same types again, which is
                        // not an error; only a different type under an id already taken fails.
                        if (_values[key].GetType() != type)
                        {
                            Logger.Error("{0}: id '{1}' is already registered.", type.Name, key.AsString);
                            ok = false;
                        }
                    }
                    else if (OnAdding(value))
                    {
                        // Reached only when OnAdding accepts the value; a rejected value is
                        // dropped without marking the run as failed.
                        _values.Add(key, value);
                        _ordered.Add(value);
                        OnAdded(value);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Error(ex, "{0} could not be registered.", type.Name);
                    ok = false;
                }
            }
            // Called once per assembly, with the result for that assembly only.
            OnInitialized(ok);
            return ok;
        }

        protected virtual bool OnAdding(TValue value)
        {
            return true;
        }

        protected virtual void OnAdded(TValue value)
        {
        }

        protected virtual void OnInitialized(bool succeeeded)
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
