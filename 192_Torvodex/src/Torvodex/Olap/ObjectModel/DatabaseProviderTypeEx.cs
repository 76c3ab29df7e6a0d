using System;
using AlnoLix.ObjectModel;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// This extended OlapObjectModel object just adds some event handling
    /// for Refresh, Update and Delete
    /// </summary>
    internal class DatabaseProviderTypeEx : DatabaseProviderType, IDatabaseProviderType
	{
	    public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;

	    #region Create Object

		/// <summary>
		/// Constructor used to create new object instance
		/// </summary>
		/// <param name="parent">Parent of new object</param>
        public DatabaseProviderTypeEx(DataCollectionBase parent) : base(parent, false) { }

		#endregion

		#region DatabaseProviderType Members


        public string UniqueName
        {
            get
            {
                return Name;
            }
            set
            {
                // The value is passed by ref and may be adjusted to fit 50 characters. The limit
                // is applied before the checkout, so the checkout and the stored name see the same
                // string.
                var maxStringLength = 50;
                MaxValues.EnsureStringMaxLength(ref value, maxStringLength, ((IProject)this.Project).Parent.Parent.Parent.ApplicationLog);
                CheckOutInternal();
                Name = value;
            }
        }

        public string Caption
        {
            get
            {
                return base.Caption;
            }
            set
            {
                // Caption and Description share a 200-character limit, applied the same way as for
                // UniqueName.
                var maxStringLength = 200;
                MaxValues.EnsureStringMaxLength(ref value, maxStringLength, ((IProject)this.Project).Parent.Parent.Parent.ApplicationLog);
                CheckOutInternal();
                base.Caption = value;
            }
        }

        public string Description
        {
            get
            {
                return base.Description;
            }
            set
            {
                var maxStringLength = 200;
                MaxValues.EnsureStringMaxLength(ref value, maxStringLength, ((IProject)this.Project).Parent.Parent.Parent.ApplicationLog);
                CheckOutInternal();
                base.Description = value;
            }
        }

        private StringID _stringID;

		public StringID StringID 
		{
			get
			{
                // Rebuilt whenever UniqueName no longer matches the cached name, so a rename
                // yields a new StringID instead of a stale one.
                if (_stringID == null || UniqueName != _stringID.Name)
                {
                    _stringID = new StringID(StringIDType.DatabaseProviderType, UniqueName);
                }
			    return _stringID;
			}
		}

        private OlapSubSystem _oss;

        /// <summary>
        /// Returns the database provider database interface wrapper object here
        /// </summary>
        public IDatabaseProvider Provider
        {
            get
            {
                // The OLAP subsystem is cached on first use, but the provider is looked up by
                // DatabaseProviderID on every call.
                if (_oss == null)
                {
                    _oss = ((IProject)Project).SubSystems[SubSystemType.Olap] as OlapSubSystem;
                }
                return _oss.Providers[DatabaseProviderID];
            }
        }

		/// <summary>
		/// User access permissions: Inherited from Project class
		/// </summary>
		public ObjectPermissionAccess Permission
		{
			get
			{
				return DWCoreObjectUpdater.GetChildPermissions(Project);
			}
		}

		/// <summary>
		/// True if the object is deleted
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				return DWCoreObjectUpdater.IsDeleted(this);
			}
		}

		/// <summary>
		/// Reload this object and its components from the database (discard any modifications)
		/// </summary>
		/// <returns>True if the refresh succeeded</returns>
		public bool Refresh()
		{
		    // Passing true discards unsaved edits; Refreshed is raised only after the reload
		    // returns.
		    base.Refresh(true);

            if (Refreshed != null)
            {
                Refreshed(this, EventArgs.Empty);
            }

            return true;
		}

		/// <summary>
		/// Save changes made to this object and its components to the database
		/// </summary>
		/// <returns>True if the update succeeded</returns>
		public bool Update()
		{
            try
            {
                Root().BeginTransaction(DatabaseProviderType.ObjectName());

                DWCoreObjectUpdater.Update(this);

                Root().CommitTransaction();

                // Raised only after the commit, so handlers see the saved state.
                if (Updated != null)
                {
                    Updated(this, EventArgs.Empty);
                }
            }
            catch(Exception)
            {
                // Any exception in the try block rolls back the transaction and is rethrown, so
                // the method never returns false.
                Root().RollbackTransaction();
                throw;
            }

            return true;
		}


		/// <summary>
		/// Delete this object from the database
		/// </summary>
		/// <returns>True if the delete succeeded</returns>
		public bool Delete()
		{
            // No transaction is opened here; Deleted is raised only after the delete call returns.
            DWCoreObjectUpdater.Delete(this, DatabaseProviderType.ObjectName());

            if (Deleted != null)
            {
                Deleted(this, EventArgs.Empty);
            }

            return true;
		}

		/// <summary>
		/// Get an instance that provides object context-specific services.
		/// </summary>
		/// <typeparam name="T">Type of the service own requested by the client</typeparam>
		/// <returns>Service instance (or null if requested service is not supported)</returns>
		public T Service<T>() where T : class
		{
			return DWCoreObjectUpdater.StandardServices<T>(this, typeof(DatabaseProviderType));
		}

		#endregion

		#region IObject_DatabaseProviderID Members

		Guid IRepositoryObject.ID
		{
			get { return base.ID; }
		}

		#endregion

		#region Helper methods

		/// <summary>
		/// Ensure the parent object (i.e. Folder) is checked out before modifying this object
		/// </summary>
		private void CheckOutInternal()
		{
			// Each setter calls this before assigning, so the object is checked out before it is
			// modified.
			DWCoreObjectUpdater.CheckOut(this);
		}

		#endregion
	}
}
