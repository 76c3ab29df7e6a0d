/*
 * Wraps a single set for the property grid, relays its Refreshed event as Refresh, and names
 * itself by the set's display name. Detach removes the handler once, and after that Refresh no
 * longer fires for set changes.
 */
using System;
using Mdx = Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    internal class SetProperties : ISetPropertiesBase, IObjectProperties
    {
        private bool _attached;

        public SetProperties(Mdx.ISet set)
            : base(set)
        {
            ISet.Refreshed += OnEventSetRefreshed;
            _attached = true;
        }

        public event EventHandler Refresh;

        #region Public Methods

        public void Detach()
        {
            if (_attached)
            {
                ISet.Refreshed -= OnEventSetRefreshed;
                _attached = false;
            }
        }

        #endregion

        #region Event Handlers

        private void OnEventSetRefreshed(object sender, EventArgs e)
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
            // Read from the set on each access, so it reflects whatever DisplayName returns at
            // that moment.
            get { return ISet.DisplayName; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        #endregion
    }
}
