using System;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;


namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// Like the disconnected variant, never subscribes to events, so Attached stays false and
	/// Detach has nothing to undo.
	/// </summary>
	internal class ConnectedCommonObjectStoreBundleProperties
		: IConnectedCommonObjectStoreBundlePropertiesBase, IObjectProperties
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
                // Joins three names with slashes, e.g. "R", "C" and "P" give "R/C/P"; a null part
                // yields an empty segment.
                return string.Format("{0}/{1}/{2}", 
                    this.IConnectedCommonObjectStoreBundle.RepositoryName,
                    this.IConnectedCommonObjectStoreBundle.ReportCatalogName,
                    this.IConnectedCommonObjectStoreBundle.ProjectName);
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
		public ConnectedCommonObjectStoreBundleProperties(IConnectedCommonObjectStoreBundle iconnectedcommonobjectstorebundle)
			: base(iconnectedcommonobjectstorebundle)
		{
			// No event subscription is made in this class, so it starts detached.
			this._attached = false;
		}
		#endregion Constructors 

		#region Methods (2) 

		// Public Methods (1) 



		public void Detach()
		{
		}


		// Protected Methods (1) 


		/// <summary>
		/// Raises the Refresh event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		/// <remarks>Raise the event when the bundle is refreshed. 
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
