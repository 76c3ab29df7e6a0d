using System.Collections;
using System.Collections.Generic;

namespace ZalneZa.Common.CommandLine.Arguments.Internal
{
    /// <summary>
    /// Exposes an ArgRegistry as an IArgumentLister; lookups and enumeration pass straight to the
    /// registry.
    /// </summary>
    internal class ArgRegistryLister : IArgumentLister
    {
        private readonly ArgRegistry _registry;

        internal ArgRegistryLister(ArgRegistry registry)
        {
            _registry = registry;
        }

        public bool TryGetArgument(ArgId id, out Argument argument)
        {
            bool found = _registry.TryGet(id, out argument);
            return found;
        }

        public IEnumerator<Argument> GetEnumerator()
        {
            return _registry.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
