using System;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Never subscribes to any store event, so Attached stays false and Refresh is raised only by a
    /// derived class.
    /// </summary>
    internal class CommonObjectStoreProperties
        : ICommonObjectStorePropertiesBase, IObjectProperties
    {
        #region Fields (1)

        private bool _attached;

        #endregion Fields

        #region Properties (2)

        public event System.EventHandler Refresh;

        public string ObjectName
        {
            get
            {
                // Shows the name of the connection's parent, not of the connection itself; a null
                // Parent throws here.
                return base.ICommonObjectStore.Parent.Name;
            }
        }

        /// <summary>
        /// Returns true if attached to an object and false otherwise.
        /// </summary>
        public bool Attached
		{
			get {return this._attached;}
		}

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public CommonObjectStoreProperties(ICOSConnection cos)
            : base(cos)
        {
            // Nothing is subscribed in this class, so there is nothing for Detach to undo.
            this._attached = false;
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (1) 

        public void Detach()
        {
        }
    
        // Private Methods (1) 

        private void OnEventCommonObjectStoreRefreshed(object sender, EventArgs e)
		{
			// The sender's arguments are dropped so listeners always receive EventArgs.Empty.
			OnRefresh(EventArgs.Empty);
		}

        // Protected Methods (1) 

        /// <summary>
        /// Raises the Refresh event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        /// <remarks>Raise the event when the object store is refreshed. 
        /// Override OnRefresh in a derived class to handle the Refresh event.</remarks>
        protected virtual void OnRefresh(EventArgs e)
        {
            // Skips raising the event when no handler is subscribed, which would otherwise throw
            // on a null delegate.
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

        #endregion Methods
    }
}
