using System;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;

namespace EltaNor.ObjectProperties
{
	/// <summary>
	/// Keeps the project's Refreshed and Updated events wired to its own Refresh event until Detach
	/// is called.
	/// </summary>
	internal class ProjectProperties
		: IProjectPropertiesBase, IObjectProperties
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
                // A null project throws here.
                return this.IProject.UniqueName;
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
		public ProjectProperties(IProject project) : base(project)
		{
            // Updated goes to the same handler, so listeners cannot tell a refresh from an update.
            this.IProject.Refreshed += this.OnEventProjectRefreshed;
            this.IProject.Updated += this.OnEventProjectRefreshed;
			// Set only after both subscriptions succeed, so Detach removes exactly what was added.
			this._attached = true;
		}
		#endregion Constructors 

		#region Methods (3) 

		// Public Methods (1) 



		public void Detach()
		{
			// The guard makes a repeated Detach a no-op instead of removing handlers twice.
			if(this._attached)
			{
                this.IProject.Refreshed -= this.OnEventProjectRefreshed;
                this.IProject.Updated -= this.OnEventProjectRefreshed;
				this._attached = false;
			}
		}


		// Private Methods (1) 


		private void OnEventProjectRefreshed(object sender, EventArgs e)
		{
			// The sender's arguments are dropped so listeners always receive EventArgs.Empty.
			OnRefresh(EventArgs.Empty);
		}


		// Protected Methods (1) 


		/// <summary>
		/// Raises the Refresh event.
		/// </summary>
		/// <param name="e">An EventArgs that contains the event data.</param>
		/// <remarks>Raise the event when the project is refreshed. 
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
