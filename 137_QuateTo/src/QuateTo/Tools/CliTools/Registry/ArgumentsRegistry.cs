/*
 * Exposes the shared ArgRegistry instance as a read-only sequence of Argument; count, lookup by id
 * and enumeration all pass straight through to it.
 */
using System.Collections.Generic;
using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

namespace QuateTo.Tools.CliTools.Registry
{
    public sealed class ArgumentsRegistry : IEnumerable<Argument>
    {
        private readonly ArgRegistry _registry;

        public ArgumentsRegistry()
        {
            _registry = ArgRegistry.Instance;
        }

        public int Count
        {
            get { return _registry.Count; }
        }

        /// <summary>
        /// Returns ArgRegistry.TryGet's result unchanged, and arg is whatever that call sets.
        /// </summary>
        public bool TryGet(ArgId id, out Argument arg)
        {
            return _registry.TryGet(id, out arg);
        }

        #region IEnumerable<Argument> Members

        public IEnumerator<Argument> GetEnumerator()
        {
            return _registry.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        #endregion
    }
}
