/*
 * Keeps one primary instance per closed generic type and, when the first construction allows it, a
 * dictionary of secondary instances keyed by ContextIdentity. The first subclass constructed
 * becomes the primary and fixes whether secondaries are allowed; later constructions either
 * register as secondaries or throw. Lookups for a secondary never fall back to the primary, and
 * the primary can be closed only after all secondaries are removed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace ZalneZa.Common.Application
{
	public abstract class ContextSingleton<T>
        where T : class
    {
        protected static T Instance { get; private set; }
        private static Dictionary<ContextIdentity, T> _instances;
        private static bool _allowMultiple;

        protected static IEnumerable<T> Instances
        {
            get
            {
                // Yields secondaries first and the primary last, so callers that stop at the first
                // useful result prefer a secondary.
                if (_allowMultiple)
                {
                    foreach (T instance in _instances.Values)
                    {
                        yield return instance;
                    }
                }

                yield return Instance;
            }
        }

        protected ContextSingleton(bool allowMultiple)
        {
            // Only the first construction reads allowMultiple; the value passed by any later
            // instance is ignored.
            if (Instance == null)
            {
                _allowMultiple = allowMultiple;

                if (_allowMultiple)
                {
                    _instances = new Dictionary<ContextIdentity, T>();
                }

                Instance = this as T;
                Identity = ContextIdentity.Primary;
            }
            else
            {
                if (_allowMultiple)
                {
                    Identity = GetIdentity(GetType());
                    if (_instances.ContainsKey(Identity))
                    {
                        throw new InvalidOperationException("Cannot instantiate another secondary instance. There is already instance of this type!");
                    }

                    _instances.Add(Identity, this as T);
                }
                else
                {
                    throw new InvalidOperationException("Cannot instantiate another primary instance. This is a singleton!");
                }
            }
        }

        [XmlIgnore]
        public ContextIdentity Identity { get; private set; }

        protected static ContextIdentity GetIdentity(Type type)
        {
            Type baseType = type;
            List<Type> hierarchy = new List<Type>();
            while (baseType != null)
            {
                hierarchy.Add(baseType);
                baseType = baseType.BaseType;
            }

            // Takes the type four steps from the root, counting object. For X : ApplicationContext
            // : ContextSingleton<ApplicationContext> : object the list is [X, ApplicationContext,
            // ContextSingleton, object] and index 4 - 4 = 0 gives X; a subclass of X yields index
            // 1, still X. Fewer than four levels gives null.
            if (hierarchy.Count < 4)
            {
                return null;
            }

            return new ContextIdentity(hierarchy[hierarchy.Count - 4]);
        }

        protected static T GetInstance(ContextIdentity identity)
        {
            // An unknown secondary identity returns null; when secondaries are not allowed every
            // identity resolves to the primary.
            if (_allowMultiple && identity != ContextIdentity.Primary)
            {
                T instance;
                if (_instances.TryGetValue(identity, out instance))
                {
                    return instance;
                }

                return null;
            }

            return Instance;
        }

        protected static void CloseInstance(ContextIdentity identity)
        {
            if (_allowMultiple)
            {
                if (identity == ContextIdentity.Primary)
                {
                    // Throws rather than leaving registered secondaries behind without a primary.
                    if (_instances.Count > 0)
                    {
                        throw new InvalidOperationException("Cannot close the primary context while there are still secondary instances!");
                    }

                    Instance = default(T);
                }
                else
                {
                    if (_instances.ContainsKey(identity))
                    {
                        _instances.Remove(identity);
                    }
                }
            }
            else
            {
                Instance = default(T);
            }
        }
    }
}
