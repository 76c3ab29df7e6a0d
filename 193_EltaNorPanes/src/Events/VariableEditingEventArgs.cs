/*
 * Carries the variable being edited as a read-only value; only this assembly can construct it.
 */
using System;
using QuateTo.ObjectModel;

namespace EltaNor.Panes.Events
{
    public class VariableEditingEventArgs : EventArgs
    {
        IVariable _variable;

        internal VariableEditingEventArgs(IVariable variable)
        {
            _variable= variable;
        }

        public IVariable Variable
        {
            get
            {
                return _variable;
            }
        }
    }
}
