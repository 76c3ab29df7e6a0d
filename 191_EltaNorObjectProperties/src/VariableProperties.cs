/*
 * Wraps a single variable for the property grid and raises Refresh when the variable reports
 * either Refreshed or Updated. Both events share one handler, and Detach removes both
 * subscriptions together. The wrapper is named by the variable's unique name.
 */
using System;
using Common = QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties
{
    internal class VariableProperties : IVariablePropertiesBase, IObjectProperties
    {
        private bool _attached;

        public VariableProperties(QuateTo.ObjectModel.IVariable variable)
            : base(variable)
        {
            IVariable.Refreshed += OnEventVariableRefreshed;
            // Updated goes to the same handler, so an update and a refresh look identical to
            // Refresh listeners.
            IVariable.Updated += OnEventVariableRefreshed;
            _attached = true;
        }

        #region IObjectProperties Members

        public event EventHandler Refresh;

        public string ObjectName
        {
            get { return IVariable.UniqueName; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        public void Detach()
        {
            if (_attached)
            {
                // Both handlers come off together so neither event keeps forwarding after Detach.
                IVariable.Refreshed -= OnEventVariableRefreshed;
                IVariable.Updated -= OnEventVariableRefreshed;
                _attached = false;
            }
        }

        #endregion

        private void OnEventVariableRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
                Refresh(this, e);
        }
    }
}
