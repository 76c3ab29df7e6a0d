using System;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.Events;
using Torvodex.Olap.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;

namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// Keeps the list collection's Refreshed event wired to its own Refresh event until Detach is
	/// called.
	/// </summary>
	internal class ListCollectionProperties
		: IListCollectionPropertiesBase, IObjectProperties
	{

		#region Fields (1) 

		private bool _attached;

		#endregion Fields 

		#region Events (1) 

		public event System.EventHandler Refresh;

		#endregion Events 

		#region Properties (2) 

		public string ObjectName
		{
			get
			{
				// A collection has no single name, so null is always returned and callers must
				// handle it.
				return null;
			}
		}

		/// <summary>
		/// Returns true if attached to an object and false otherwise.
		/// </summary>
		public bool Attached
		{
			get {	return this._attached;}
		}

		#endregion Properties 

		#region Constructors (1) 

		/// <summary>
		/// Constructor
		/// </summary>
		public ListCollectionProperties(ILists lists) : base(lists)
		{
            // Only Refreshed is watched, so other changes to the lists do not raise Refresh.
            this.IListCollection.Refreshed += this.OnEventListCollectionRefreshed;
			this._attached = true;
		}
		#endregion Constructors 

		#region Methods (3) 

		// Public Methods (1) 


		public void Detach()
		{
            // Has no attached guard; a repeated call unsubscribes again and sets the flag false
            // again.
            this.IListCollection.Refreshed -= this.OnEventListCollectionRefreshed;
			this._attached = false;
		}


		// Private Methods (1) 


		private void OnEventListCollectionRefreshed(object sender, EventArgs e)
		{
			// The sender's arguments are dropped so listeners always receive EventArgs.Empty.
			OnRefresh(EventArgs.Empty);
		}


		// Protected Methods (1) 


		/// <summary>
		/// Raises the Refresh event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		/// <remarks>Raise the event when the list collection is refreshed. 
		/// Override OnRefresh in a derived class to handle the Refresh event.</remarks>
		protected virtual void OnRefresh(EventArgs e)
		{
			// Skips raising the event when no handler is subscribed, which would otherwise throw
			// on a null delegate.
			if(Refresh != null)
			{
				Refresh(this, e);
			}
		}

		#endregion Methods 
	}
}
