/*
 * Exposes a sequence of variables of any IVariableBase type as plain IVariableBase items, yielded
 * lazily on each enumeration; IsEmpty reports only a null source, so a source with no elements is
 * not empty by its test.
 */
namespace QuaneRa.Designers
{
    using QuateTo.ObjectModel;
    using System.Collections;
    using System.Collections.Generic;

    internal class VariablesWrapper<T> where T : IVariableBase
    {
        readonly IEnumerable<T> _variables;

        public VariablesWrapper(IEnumerable<T> variables)
        {
            _variables = variables;
        }

        public bool IsEmpty()
        {
            return _variables == null;
        }

        public IEnumerable<IVariableBase> Items
        {
            get
            {
                foreach (T variable in _variables)
                {
                    yield return variable;
                }
            }
        }
    }
}
