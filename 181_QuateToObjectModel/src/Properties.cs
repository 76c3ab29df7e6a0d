using System;
using System.Collections;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tree;
using EltaNor.Common;

namespace QuateTo.ObjectModel
{
	#region Class Properties
	/// <summary>
	/// Represents a container for <i>IProperty</i> objects.
	/// </summary>
	sealed class Properties : LinkedDictionary<string, IProperty>, IProperties
	{
		private DataObjectBase parent;
		private AlnoLix.Tree.Properties properties;

		#region Events

		#region EventAdded

		/// <summary>
		/// <i>Added</i> event will be raised when the
		/// <see cref="Property"/> object is added to the
		/// database.
		/// </summary>
		public event EventHandler<PropertyEventArgs> Added;

		#endregion

		#region EventRefreshed

		/// <summary>
		/// Represents the event handler that will receive the
		/// <i>Refreshed</i> event.
		/// </summary>
		public event EventHandler<EventArgs> Refreshed;

		/// <summary>
		/// Refreshes the cache containing the list of all
		/// properties that have been created for the associated
		/// parent.
		/// </summary>
		/// <returns>True if the cache was refreshed, False otherwise.</returns>
		public bool Refresh()
		{
			this.RefreshInternal();

			if (this.Refreshed != null)
				this.Refreshed(this, EventArgs.Empty);

			// Always true; a failed refresh surfaces as an exception rather than as false.
			return true;
		}

		#endregion

		#region IProperties Method Add

		/// <summary>
		/// Creates a new string property and associates it with the object's parent.
		/// </summary>
		/// <param name="name">Name of the new property.</param>
		/// <param name="description">Description of the new property.</param>
		public IProperty Add(string name, string description)
		{
			// A null value makes AddInternal skip checking out the parent.
			return this.AddInternal(name, description, null);
		}

		/// <summary>
		/// Addes a new string property and associates it with the object's parent.
		/// </summary>
		/// <param name="name">Name of the property.</param>
		/// <param name="description">Description of the property.</param>
		/// <param name="value">Value for the new property.</param>
		/// <returns>Object of the type string.</returns>
		public IProperty Add(string name, string description, string value)
		{
			return this.AddInternal(name, description, value);
		}

		#endregion

		#endregion

		public Properties(DataObjectBase dwParent, AlnoLix.Tree.Properties dwProperties)
		{
			this.parent = dwParent;
			this.properties = dwProperties;
			// The cache is filled from dwProperties as given, and it is not reloaded from the
			// database until Refresh or AddInternal runs.
			this.Fill();
		}

		int IProperties.Count
		{
			get { return base.Count; }
		}

		#region Add

		/// <summary>
		/// Add a new <see cref="Property"/>.
		/// </summary>
		/// <param name="name">Unique name for the
		/// <i>Property</i>.</param>
		/// <param name="description">Description.</param>
		/// <param name="value">Value of the <i>Property</i>.</param>
		/// <returns>Object of the type <see cref="Property"/>.</returns>
		private Property AddInternal(string name, string description, string value)
		{
			Property property;

			// The name is normalised first so the existence check, the created property and the
			// cache lookup all use the key form Fill stores under Property.ID.
			name = Property.CreateID(name);

			try {
				parent.Root().BeginTransaction();

				// Get the additional properties of the associated
				// parent, if it exists else create a new one.
				IDWCoreAdministration administration = parent.Root();

				// An existing name is reused instead of failing. The cache is reloaded only after
				// a creation, so that this[name] finds the new entry.
				if (!administration.ExistExtendedProperty(this.parent.ObjectType(), name)) {
					administration.CreateExtendedProperty(
						this.parent.ObjectType(),
						name,
						ExtendedPropertyDataType.String,
						name,
						description);

					// Refresh cache.
					this.RefreshInternal();
				}

				property = this[name] as Property;

				if (value != null) {
					// Change properties of associated parent; Check the status of
					// the project, check out the project and update
					// the value of the created property.
					CheckStatus status = DWCoreObjectUpdater.GetCheckStatus(parent);
					DWCoreObjectUpdater.CheckOut(parent);
					property.Value = value;
					DWCoreObjectUpdater.Update(parent);
					if (status == CheckStatus.CheckedIn)
						DWCoreObjectUpdater.CheckOut(parent);
				}

				// Added is raised only after the commit, so handlers never see an uncommitted
				// property.
				parent.Root().CommitTransaction();

				// Raise the Added event.
				if (this.Added != null)
					this.Added(this, new PropertyEventArgs(property));
			}
			catch (Exception) {
				parent.Root().RollbackTransaction();
				// A bare throw keeps the original stack trace after the rollback.
				throw;
			}

			return property;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Refreshes the internal cache.
		/// </summary>
		private void RefreshInternal()
		{
			// Refresh the associated parent.
			this.properties.Refresh();
			    
			// Clear the hastable so that it can be filled with the latest data.
			base.Clear();
			    
			// Refill hashtable.
			this.Fill();
		}

		/// <summary>
		/// Fills the internal cache.
		/// </summary>
		private void Fill()
		{
			Property property;
			// Each stored property is wrapped against the same parent and keyed by its normalised
			// ID.
			foreach (AlnoLix.Tree.Property mPproperty in ((IDictionary)this.properties).Values) {
				property = new Property(parent, mPproperty);
				base.Put(property.ID, property);
			}
		}

		#endregion
	}
	#endregion
}
