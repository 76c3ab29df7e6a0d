using System.Collections;
using System.Linq;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Generated;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Object 'DataLinkModelRegisterredRolePermission' history collection.
    /// </summary>
    public class DataLinkModelRegisterredRolePermissionHistories : HistoryCollectionBase<DataLinkModelRegisterredRolePermissionHistory>
    {
        /// <summary>
        /// Overridden method.
        /// </summary>
        protected override DataLinkModelRegisterredRolePermissionHistory CreateHistory()
        {
            // Creates history entries tied to the object whose history is listed.
            return Repository.Factory.CreateDataLinkModelRegisterredRolePermissionHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// Object 'DataLinkModelRegisterredRolePermission' history.
    /// </summary>
    public class DataLinkModelRegisterredRolePermissionHistory : HistoryBase
	{
        /// <summary>
        /// Object constructor.
        /// Note: this class is not intended to be explicitly instantiated.
        /// </summary>
        internal DataLinkModelRegisterredRolePermissionHistory(DataObjectBase parent) : base(parent)
        {
        }

		/// <summary>
		/// The object property 'IDRolePerm'.
		/// </summary>
		public ZalneZa.Common.ObjectId IDRolePerm
		{
			get
			{
				// OnAccess runs before each read so the history row is loaded first.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRolePerm);
			}
		}
		
		/// <summary>
		/// The object property 'IDRegisterredApplication'.
		/// </summary>
		public ZalneZa.Common.ObjectId IDRegisterredApplication
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DataLinkModelRegisterredRolePermission.Properties.IDRegisterredApplication);
			}
		}
	}

    /// <summary>
    /// DataLinkModelRegisterredRolePermission collection.
    /// </summary>
	public class DataLinkModelRegisterredRolePermissions : DataCollectionBase<DataLinkModelRegisterredRolePermission>
	{
        /// <summary>
        /// Cache lookup first, then a single-row select; null or empty ids return null.
        /// </summary>
        internal static DataLinkModelRegisterredRolePermission GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelRegisterredRolePermission result;
                // Only objects visible to the repository user of this registration come from
                // cache.
                if (repository.Cache.GetObjectIfVisible(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out result, checkTypeConsistency))
                    return result;

                // A parentless collection keeps the selected row out of any existing collection.
                DataLinkModelRegisterredRolePermissions collection = repository.Factory.CreateDataLinkModelRegisterredRolePermissions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Collection constructor.
        /// </summary>
        protected internal DataLinkModelRegisterredRolePermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelRegisterredRolePermission;
        }

        /// <summary>
        /// Builds a member from a raw row, with the id parsed from the id column's string form.
        /// </summary>
        internal override DataLinkModelRegisterredRolePermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			
			// The factory may return an instance already loaded, hence the validity check below.
			var obj = Repository.Factory.CreateDataLinkModelRegisterredRolePermission(id);

			// Note the condition - will not reinit an existing member (from parent collection) already loaded/initialized.
			if (obj != null && !obj.IsValid)
				obj.InitObjectData(data, loadingType);
            return obj;
        }

        /// <summary>
        /// Adds a new member to collection.
        /// </summary>
        public DataLinkModelRegisterredRolePermission Add()
        {
            // Each call uses a freshly generated identifier.
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member to collection with an user provided object identifier.
        /// </summary>
        public DataLinkModelRegisterredRolePermission Add(ZalneZa.Common.ObjectId id)
        {
            // Remains null when the factory yields null or an already initialized object.
            DataLinkModelRegisterredRolePermission addedMember = null;

            // Note: ReadOnly is inherited from the parent collection; original collection will be read-only if this is a child and the parent is read-only
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateDataLinkModelRegisterredRolePermission(id);

                // Note the condition - will not reinit an existing member (from parent collection) already loaded/initialized.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
            
                    // Only a DataLinkModelRolePermission parent sets the foreign key; this goes
                    // through the validated property setter.
                    if (ParentObject is DataLinkModelRolePermission)
                        obj.DataLinkModelRolePermission = (DataLinkModelRolePermission) ParentObject;
                    
                    // Added after data and parent key are set.
                    AddMemberToCollection(obj, true);

                    addedMember = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return addedMember;
        }
        
        /// <summary>
        /// Read-only views and collections awaiting refresh ignore inserts, since a reload covers
        /// them.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The id sits at the standard id index of the notification data.
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var obj = Repository.Factory.CreateDataLinkModelRegisterredRolePermission(id);

                // Note the condition - will not reinit an existing member (from parent collection) already loaded/initialized.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);

                    AddMemberToCollection(obj, true);
                }
            }
        }

        #region Views and Bulks

		/// <summary>
        /// Factory class for various of views.
        /// </summary>
        public DataLinkModelRegisterredRolePermissionsViewFactory ViewFactory
        {
            // A new view factory is created per access.
            get { return new DataLinkModelRegisterredRolePermissionsViewFactory(this); }
        }
		
		/// <summary>
        /// Creates a collection for bulk operations.
        /// </summary>
        /// <returns>DataLinkModelRegisterredRolePermissions collection available for bulk operations.</returns>
        public DataLinkModelRegisterredRolePermissionBulk CreateBulk()
        {
            // Column 1 is filled with the parent id, read lazily when each row is added.
            return new DataLinkModelRegisterredRolePermissionBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many members using the provided collection.
        /// </summary>
        /// <param name="bulk">Argumen tof type DataLinkModelRegisterredRolePermissions.</param>
        public void AddMany(DataLinkModelRegisterredRolePermissionBulk bulk)
        {
			// Note: ReadOnly is inherited from the parent collection; original collection will be read-only if this is a child and the parent is read-only
			if (!IsReadOnly)
            {
                // Convert the collection into raw bulk data 
                var rawData = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execute the bulk stuff
                var bulkResult = rawData.Execute(GetObjectType());
                // Only bulk result rows belonging to this collection become members.
                var data = bulkResult.Where(BelongsToCollection);
                // Rows are loaded as available data straight from the bulk result.
                CreateMembers(data, DataLoadingType.Available);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

		/// <summary>
        /// Initializes bulk load for DataLinkModelRegisterredRolePermissions collection.
        /// </summary>
        /// <returns>A bulk load interface.</returns>
        public IBulkGeneralLoad<DataLinkModelRegisterredRolePermissions> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Available,
            DataReturnType returnType = DataReturnType.Collection)
        {
            // General bulk load supports both filling this collection and loading into a new one.
            return new DataLinkModelRegisterredRolePermissionsBulkLoadFactory(
                BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
        /// Initializes bulk load for DataLinkModelRegisterredRolePermissions collection.
        /// </summary>
        /// <returns>A bulk load interface.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.Available,
            DataReturnType returnType = DataReturnType.Collection)
        {
            // Same factory typed for collection loading.
            return new DataLinkModelRegisterredRolePermissionsBulkLoadFactory(
                BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #region Collection Views

		/// <summary>
        /// Collection views factory class.
        /// </summary>
        public sealed class DataLinkModelRegisterredRolePermissionsViewFactory : CollectionViewFactory<DataLinkModelRegisterredRolePermissions, DataLinkModelRegisterredRolePermission>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            internal DataLinkModelRegisterredRolePermissionsViewFactory(DataLinkModelRegisterredRolePermissions collection)
                : base(collection)
            {
            }
			
			/// <summary>
            /// Creates a DataLinkModelRegisterredRolePermissions filtered view.
            /// </summary>
            /// <param name="filter">Filter to apply to view of collection.</param>
            /// <returns>The view for DataLinkModelRegisterredRolePermissions collection.</returns>
            public DataLinkModelRegisterredRolePermissions CreateFilteredView(SelectionFilter filter)
            {
                // The filter's string form is appended to the selection, so null is rejected
                // first.
                ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateDataLinkModelRegisterredRolePermissions(null, true);
                if (view != null)
                {
                    // Source settings are copied before the filter is added, so the filter narrows
                    // them.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marked read-only, so adds on the view throw.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

		/// <summary>
        /// Generic bulk load factory for bulk collection loading.
        /// </summary>
        private sealed class DataLinkModelRegisterredRolePermissionsBulkLoadFactory :
            BulkLoadFactory,
            IBulkGeneralLoad<DataLinkModelRegisterredRolePermissions>,
            IBulkGeneralLoad
        {
            private readonly DataLinkModelRegisterredRolePermissions _collection;

            /// <summary>
            /// Constructor.
            /// </summary>
            internal DataLinkModelRegisterredRolePermissionsBulkLoadFactory(
                BulkLoadType bulkLoadType, DataLinkModelRegisterredRolePermissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelRegisterredRolePermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Overridden. Loads the bulk collection input.
            /// </summary>
            public override void Load()
            {
                // Fills the owning collection; LoadToCollection instead fills a new one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRegisterredRolePermission.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads the materialized data into a collection.
            /// </summary>
            /// <returns>Returns the materialized rows from SQL server, using a DataLinkModelRegisterredRolePermissions collection.</returns>
            public DataLinkModelRegisterredRolePermissions LoadToCollection()
            {
                var result = Repository.Factory.CreateDataLinkModelRegisterredRolePermissions(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelRegisterredRolePermission.PropertiesOwner, true);
                return result;
            }
        }
		#endregion
    }
}
