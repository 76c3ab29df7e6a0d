/*
 * Wraps a folder as a property page object and forwards the list collection's Refreshed event as
 * its own Refresh event. The constructor subscribes to the lists. Detach unsubscribes only once
 * and clears Attached, and after that no Refresh comes from the lists. ObjectName always returns
 * null.
 */
using System;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
	/// Property page object for the variable list folder.
	/// Raises Refresh when the list collection is refreshed.
    /// </summary>
    class VariableListFolderProperties : ObjectFolderPropertiesBase, IObjectProperties
    {
        private ILists _lists;
        private bool _attached;

        public VariableListFolderProperties(IObjectFolder folder, ILists lists)
            : base(folder)
        {
            _lists = lists;
            _lists.Refreshed += new EventHandler<EventArgs>(OnEventCollectionRefreshed);
            _attached = true;
        }

        #region IObjectProperties members

        public string ObjectName
        {
            get
            {
                return null;
            }
        }

        public event EventHandler Refresh;
        

        public bool Attached
        {
            get
            {
                return _attached;
            }
        }

        public void Detach()
        {
            if (_attached)
            {
                // A new delegate for the same method and instance compares equal, so this removes
                // the handler added in the constructor.
                _lists.Refreshed -= new EventHandler<EventArgs>(OnEventCollectionRefreshed);
                _attached = false;
            }
        }


        #endregion

        private void OnEventCollectionRefreshed(object sender, EventArgs e)
        {
            // The collection's event args are replaced with EventArgs.Empty.
            OnRefresh(EventArgs.Empty);
        }

        protected virtual void OnRefresh(EventArgs e)
        {
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }
    }
}
