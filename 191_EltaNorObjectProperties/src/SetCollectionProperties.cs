/*
 * Wraps a set collection for the property grid and relays its Refreshed event as Refresh, with
 * this wrapper as sender and empty arguments. Subscription happens in the constructor, and Detach
 * undoes it once, guarded by the attached flag.
 */
using System;
using Mdx = Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    internal class SetCollectionProperties : ISetCollectionPropertiesBase, IObjectProperties
    {
        private bool _attached;

        public SetCollectionProperties(Mdx.ISets sets)
            : base(sets)
        {
            // The subscription keeps this wrapper reachable from the collection until Detach runs.
            ISetCollection.Refreshed += OnEventSetCollectionRefreshed;
            _attached = true;
        }

        public event EventHandler Refresh;

        #region Public Methods

        public void Detach()
        {
            if (_attached)
            {
                ISetCollection.Refreshed -= OnEventSetCollectionRefreshed;
                _attached = false;
            }
        }

        #endregion

        #region Event Handlers

        private void OnEventSetCollectionRefreshed(object sender, EventArgs e)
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
            // Reports no name, so callers get null for a set collection.
            get { return null; }
        }

        public bool Attached
        {
            get { return _attached; }
        }

        #endregion
    }
}
