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
    /// Object 'DataLinkModelPreferredRole' history collection.
    /// </summary>
    public class DataLinkModelPreferredRoleHistories : HistoryCollectionBase<DataLinkModelPreferredRoleHistory>
    {
        /// <summary>
        /// Overridden method.
        /// </summary>
        protected override DataLinkModelPreferredRoleHistory CreateHistory()
        {
            // The history entries are created through the repository factory and bound to the
            // object whose history this collection lists.
            return Repository.Factory.CreateDataLinkModelPreferredRoleHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// Object 'DataLinkModelPreferredRole' history.
    /// </summary>
    public class DataLinkModelPreferredRoleHistory : HistoryBase
	{
        /// <summary>
        /// Object constructor.
        /// Note: this class is not intended to be explicitly instantiated.
        /// </summary>
        internal DataLinkModelPreferredRoleHistory(DataObjectBase parent) : base(parent)
        {
        }

		/// <summary>
		/// The object property 'IDProjectOrModel'.
		/// </summary>
		public ZalneZa.Common.ObjectId IDProjectOrModel
		{
			get
			{
				// OnAccess runs before every read so the history row is loaded before its raw data
				// is read.
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDProjectOrModel);
			}
		}
		
		/// <summary>
		/// The object property 'IDAuthorizationObject'.
		/// </summary>
		public ZalneZa.Common.ObjectId IDAuthorizationObject
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDAuthorizationObject);
			}
		}
		
		/// <summary>
		/// The object property 'IDRole'.
		/// </summary>
		public ZalneZa.Common.ObjectId IDRole
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ZalneZa.Common.ObjectId>(ObjectDescriptors.DataLinkModelPreferredRole.Properties.IDRole);
			}
		}
	}

    /// <summary>
    /// DataLinkModelPreferredRole collection.
    /// </summary>
	public class DataLinkModelPreferredRoles : DataCollectionBase<DataLinkModelPreferredRole>
	{
        /// <summary>
        /// Looks in the repository cache first and selects from the database only on a miss;
        /// returns null for a null or empty id.
        /// </summary>
        internal static DataLinkModelPreferredRole GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
            {
                DataLinkModelPreferredRole result;
                // Visibility is checked for the repository user of this registration, so a cached
                // object another user cannot see falls through to a database select.
                if (repository.Cache.GetObjectIfVisible(RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id), id, out result, checkTypeConsistency))
                    return result;

                // A fresh parentless collection is used so the selected row does not join any
                // existing collection.
                DataLinkModelPreferredRoles collection = repository.Factory.CreateDataLinkModelPreferredRoles(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    // GetOnlyOne expects the selection by id to yield a single member.
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        /// <summary>
        /// Collection constructor.
        /// </summary>
        protected internal DataLinkModelPreferredRoles(DataObjectBase parent)
            : base(parent)
        {
        }

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DataLinkModelPreferredRole;
        }

        /// <summary>
        /// Builds a member from a raw data row; the id is read from the standard id column and
        /// parsed from its string form.
        /// </summary>
        internal override DataLinkModelPreferredRole CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ZalneZa.Common.ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			
			// The factory may hand back an instance that already exists, which is why the validity
			// check follows.
			var obj = Repository.Factory.CreateDataLinkModelPreferredRole(id);

			// Note the condition - will not reinit an existing member (from parent collection) already loaded/initialized.
			if (obj != null && !obj.IsValid)
				obj.InitObjectData(data, loadingType);
            return obj;
        }

        /// <summary>
        /// Adds a new member to collection.
        /// </summary>
        public DataLinkModelPreferredRole Add()
        {
            // A new identifier is generated, so each call creates a distinct member.
            return this.Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new member to collection with an user provided object identifier.
        /// </summary>
        public DataLinkModelPreferredRole Add(ZalneZa.Common.ObjectId id)
        {
            // Stays null when the factory returns null or an already initialized object, so
            // callers must handle a null result.
            DataLinkModelPreferredRole addedMember = null;

            // Note: ReadOnly is inherited from the parent collection; original collection will be read-only if this is a child and the parent is read-only
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateDataLinkModelPreferredRole(id);

                // Note the condition - will not reinit an existing member (from parent collection) already loaded/initialized.
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
            
                    // Setting the parent link through the property keeps the foreign key in step
                    // with the owning DataLinkModel; a collection without such a parent leaves it
                    // unset.
                    if (ParentObject is DataLinkModel)
                        obj.DataLinkModel = (DataLinkModel) ParentObject;
                    
                    // The member is added only after its data and parent are set.
                    AddMemberToCollection(obj, true);

                    addedMember = obj;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return addedMember;
        }
        
        /// <summary>
        /// Reacts to an insert notification; read-only views and collections waiting for a refresh
        /// ignore it, since a refresh reloads them anyway.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // The notification carries the id in the same column index as loaded rows, stored
                // as an ObjectId.
                var id = (ZalneZa.Common.ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var obj = Repository.Factory.CreateDataLinkModelPreferredRole(id);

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
        public DataLinkModelPreferredRolesViewFactory ViewFactory
        {
            // A new factory is built on every access; it holds only a reference to this
            // collection.
            get { return new DataLinkModelPreferredRolesViewFactory(this); }
        }
		
		/// <summary>
        /// Creates a collection for bulk operations.
        /// </summary>
        /// <returns>DataLinkModelPreferredRoles collection available for bulk operations.</returns>
        public DataLinkModelPreferredRoleBulk CreateBulk()
        {
            // Parent index 1 marks the column that receives the parent id, and the getter reads it
            // when rows are added, not when the bulk is created.
            return new DataLinkModelPreferredRoleBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many members using the provided collection.
        /// </summary>
        /// <param name="bulk">Argumen tof type DataLinkModelPreferredRoles.</param>
        public void AddMany(DataLinkModelPreferredRoleBulk bulk)
        {
			// Note: ReadOnly is inherited from the parent collection; original collection will be read-only if this is a child and the parent is read-only
			if (!IsReadOnly)
            {
                // Convert the collection into raw bulk data 
                var rawData = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execute the bulk stuff
                var bulkResult = rawData.Execute(GetObjectType());
                // The bulk result can contain rows of other parents, so only rows that belong to
                // this collection become members.
                var data = bulkResult.Where(BelongsToCollection);
                // Members from the bulk insert are loaded as available data without another round
                // trip.
                CreateMembers(data, DataLoadingType.Available);
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

		/// <summary>
        /// Initializes bulk load for DataLinkModelPreferredRoles collection.
        /// </summary>
        /// <returns>A bulk load interface.</returns>
        public IBulkGeneralLoad<DataLinkModelPreferredRoles> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.Available,
            DataReturnType returnType = DataReturnType.Collection)
        {
            // General bulk load fills this collection through Load or returns a separate
            // collection through LoadToCollection.
            return new DataLinkModelPreferredRolesBulkLoadFactory(
                BulkLoadType.General, this, loadingType, returnType);
        }

		/// <summary>
        /// Initializes bulk load for DataLinkModelPreferredRoles collection.
        /// </summary>
        /// <returns>A bulk load interface.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.Available,
            DataReturnType returnType = DataReturnType.Collection)
        {
            return new DataLinkModelPreferredRolesBulkLoadFactory(
                BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #region Collection Views

		/// <summary>
        /// Collection views factory class.
        /// </summary>
        public sealed class DataLinkModelPreferredRolesViewFactory : CollectionViewFactory<DataLinkModelPreferredRoles, DataLinkModelPreferredRole>
        {
            /// <summary>
            /// Constructor.
            /// </summary>
            internal DataLinkModelPreferredRolesViewFactory(DataLinkModelPreferredRoles collection)
                : base(collection)
            {
            }
			
			/// <summary>
            /// Creates a DataLinkModelPreferredRoles filtered view.
            /// </summary>
            /// <param name="filter">Filter to apply to view of collection.</param>
            /// <returns>The view for DataLinkModelPreferredRoles collection.</returns>
            public DataLinkModelPreferredRoles CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required because its string form becomes a custom selection
                // filter.
                ArgumentValidator.IsNotNull("filter", filter);

                var view = Collection.Repository.Factory.CreateDataLinkModelPreferredRoles(null, true);
                if (view != null)
                {
                    // The view takes over the source collection's settings before the filter is
                    // appended, so the filter narrows rather than replaces them.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    view.IsReadOnly = true;
                }
                return view;
            }
        }

		/// <summary>
        /// Generic bulk load factory for bulk collection loading.
        /// </summary>
        private sealed class DataLinkModelPreferredRolesBulkLoadFactory :
            BulkLoadFactory,
            IBulkGeneralLoad<DataLinkModelPreferredRoles>,
            IBulkGeneralLoad
        {
            private readonly DataLinkModelPreferredRoles _collection;

            /// <summary>
            /// Constructor.
            /// </summary>
            internal DataLinkModelPreferredRolesBulkLoadFactory(
                BulkLoadType bulkLoadType, DataLinkModelPreferredRoles collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DataLinkModelPreferredRole, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Overridden. Loads the bulk collection input.
            /// </summary>
            public override void Load()
            {
                // Load fills the owning collection, while LoadToCollection sets ignoreCollection
                // and fills a new standalone collection instead.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelPreferredRole.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads the materialized data into a collection.
            /// </summary>
            /// <returns>Returns the materialized rows from SQL server, using a DataLinkModelPreferredRoles collection.</returns>
            public DataLinkModelPreferredRoles LoadToCollection()
            {
                var result = Repository.Factory.CreateDataLinkModelPreferredRoles(null, true);
                LoadBulkData(result.BulkLoadingCollectionAccess, ObjectDescriptors.DataLinkModelPreferredRole.PropertiesOwner, true);
                return result;
            }
        }
		#endregion
    }
}
