/*
 * Wraps a variable collection for the property grid and re-raises its Refreshed event as Refresh,
 * sent from this wrapper with empty arguments. The constructor attaches the handler and Detach
 * removes it. The attached flag makes a second Detach do nothing.
 */
using System;
using Common = QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties
{
    internal class VariableCollectionProperties : IVariableCollectionPropertiesBase, IObjectProperties
    {
        private bool _attached;

        public VariableCollectionProperties(QuateTo.ObjectModel.IVariables variables)
            : base(variables)
        {
            // Subscribing here works because the base constructor has already set the collection
            // field.
            IVariableCollection.Refreshed += OnEventVariableCollectionRefreshed;
            _attached = true;
        }

        public event EventHandler Refresh;

        #region Public Methods

        public void Detach()
        {
            if (_attached)
            {
                IVariableCollection.Refreshed -= OnEventVariableCollectionRefreshed;
                _attached = false;
            }
        }

        #endregion

        #region Event Handlers

        private void OnEventVariableCollectionRefreshed(object sender, EventArgs e)
        {
            OnRefresh(EventArgs.Empty);
        }

        #endregion

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
                Refresh(this, e);
        }

        #region IObjectProperties Members

        public string ObjectName
        {
            // No name is reported for the collection.
            get { return null; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        #endregion
    }
}
