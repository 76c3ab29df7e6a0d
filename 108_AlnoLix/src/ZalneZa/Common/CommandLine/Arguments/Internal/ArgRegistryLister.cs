using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace ZalneZa.Common.Console.Arguments.Internal
{
    /// <summary>
    /// Exposes an ArgRegistry (or the part of it a filter accepts) as an IArgumentLister; lookups and
    /// enumeration pass straight to the registry.
    /// </summary>
    internal class ArgRegistryLister : IArgumentLister
    {
        private readonly ArgRegistry _registry;
        private readonly Func<Argument, bool> _filter;

        internal ArgRegistryLister(ArgRegistry registry, Func<Argument, bool> filter = null)
        {
            _registry = registry;
            _filter = filter ?? (arg => true);
        }

        public bool TryGetArgument(ArgId id, out Argument argument)
        {
            bool found = _registry.TryGet(id, out argument) && _filter(argument);
            if (!found) argument = null;
            return found;
        }

        public bool IsPresent(ArgId id)
        {
            Argument argument;
            return TryGetArgument(id, out argument);
        }

        public IEnumerator<Argument> GetEnumerator()
        {
            return _registry.Where(_filter).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
