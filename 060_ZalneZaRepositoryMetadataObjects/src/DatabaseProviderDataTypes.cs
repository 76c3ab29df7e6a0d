using System;
using System.Collections;
using System.Linq;

using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents a typed collection of <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType"/>.
	/// </summary>
	public class DatabaseProviderDataTypes : DataCollectionBase<DatabaseProviderDataType>
	{
		/// <summary>
		/// Returns the cached object when the current repository user can see it; otherwise loads
		/// it through a new collection initialised with the id. Returns null for a null or empty
		/// id, or when the factory yields no collection.
		/// </summary>
		internal static DatabaseProviderDataType GetOrSelect(Repository repository, ZalneZa.Common.ObjectId id, Boolean checkTypeConsistency = true)
		{
			if (!ZalneZa.Common.ObjectId.IsNullOrEmpty(id))
			{
				DatabaseProviderDataType temp;
                var userDescriptor = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
				
				// The cache check is scoped to the user resolved from the repository registration,
				// so an object cached for one user is not handed to another who cannot see it.
				if (repository.Cache.GetObjectIfVisible<DatabaseProviderDataType>(userDescriptor, id, out temp, checkTypeConsistency)) 
				{
					return temp;
				}

				var collection = repository.Factory.CreateDatabaseProviderDataTypes(null, true);

                if (collection != null)
                {
                    // The collection is initialised for this single id, and GetOnlyOne takes the
                    // one member it loads.
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
			}
			return null;

		}

		/// <summary>
		/// Initializes a new instance of the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataTypes"/> class.
		/// </summary>
		/// <param name="parent">The Parent <see cref="ZalneZa.Repository.Metadata.Objects.DataObjectBase"/> of the new instance.</param>
		protected internal DatabaseProviderDataTypes(DataObjectBase parent) : base(parent) {}

		/// <summary>
		/// Gets the <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType"/> with the specific name from the collection.
		/// </summary>
		/// <param name="memberName">The name of the member.</param>
		/// <returns>The <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType"/> with the specified name from the collection.</returns>
		public DatabaseProviderDataType this[String memberName]
		{
			get
			{
				// The lookup ignores case, so a missing member is only an error when the
				// repository is configured to make the indexer throw; otherwise null is returned.
				var member = Name(memberName);
				if (member == null && Repository.IndexerThrowsException)
				{
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), this.GetObjectType(), memberName);
				}
				return member;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether this collection contains the object with the specified Name.
		/// </summary>
		/// <param name="name">The Name to check.</param>
		/// <returns><c>true</c> if this collection contains the object with the specified Name; otherwise, <c>false</c>.</returns>
		public Boolean ContainsName(String name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Tries to return the Name with the specified name.
		/// </summary>
		/// <param name="name">The name of the Name to get.</param>
		/// <param name="item">The Name with the specified name if it exists; otherwise <c>null</c>.</param>
		/// <returns><c>true</c> if the Name exists; otherwise, <c>false</c>.</returns>
		public Boolean TryGet(String name, out DatabaseProviderDataType item)
		{
			item = Name(name);
			return item != null;
		}
		
		/// <summary>
		/// Tries to return the Name with the specified name.
		/// </summary>
		/// <param name="name">The name of the Name to get.</param>
		/// <returns>The Name with the specified name if it exists, otherwise; <c>null</c></returns>
		public DatabaseProviderDataType TryGet(String name)
		{
			return Name(name);
		}
        
		/// <summary>
		/// Linear case-insensitive search by comparing upper-cased names; the first match wins when
		/// names differ only by case. Members that are null or have a null name are skipped, and a
		/// null name to find always gives null.
		/// </summary>
		private DatabaseProviderDataType Name(String membername)
		{
			if (membername == null) {return null;}

			foreach(var obj in this)
			{
				if (obj != null && obj.Name != null && obj.Name.ToUpper().Equals(membername.ToUpper()))
				{
					return obj;
				}
			}
			return null;
		}


		/// <summary>
		/// Gets the object type of the collection.
		/// </summary>
		/// <returns>The object type of the collection.</returns>
		internal override ZalneZa.Repository.Common.Metadata.ObjectDescriptor GetObjectType()
		{
			return ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderDataType;
		}
		
		/// <summary>
		/// Creates the member from the specified data.
		/// </summary>
		/// <param name="data">The data to create the object member.</param>
		/// <param name="loadingType">Type of the loading.</param>
		/// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType.</returns>
		internal override DatabaseProviderDataType CreateMember(ArrayList data, Common.Metadata.Selection.DataLoadingType loadingType)
		{
			// The id is rebuilt from the string form of the value in the id column of the row.
			var id = new ZalneZa.Common.ObjectId(data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index].ToString());
			var value = Repository.Factory.CreateDatabaseProviderDataType(id);
					
			// The factory may return an object that is already valid, for example one taken from a
			// cache; only a fresh, not yet valid object is filled from the row, so loaded data
			// never overwrites it.
			if (value != null && !value.IsValid)
			{
				value.InitObjectData(data, loadingType);
			}
			
			return value;
		}

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType"/> with a new Id.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType.</returns>
        public DatabaseProviderDataType Add()
        {
            return Add(ZalneZa.Common.ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new <see cref="ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType"/> with the specified Id.
        /// </summary>
        /// <param name="id">The Id of the object.</param>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataType.</returns>
        public DatabaseProviderDataType Add(ZalneZa.Common.ObjectId id)
        {
            // Stays null when the factory returns null or an already valid object, so callers must
            // be ready for a null result even from a writable collection.
            DatabaseProviderDataType member = null;

            if (!IsReadOnly)
            {
                var value = Repository.Factory.CreateDatabaseProviderDataType(id);

                if (value != null && !value.IsValid) {
                    value.InitNewObject();

                    // A new data type is always tied to the provider that owns this collection.
                    value.IDDatabaseProvider = ParentObject.Id;

                    AddMemberToCollection(value);

                    member = value;
                }
            }
            else {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return member;
        }
        
		/// <summary>
		/// Adds the object to the collection.
		/// </summary>
		/// <param name="notification">The ObjectInsertedNotification typed notification.</param>
		internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
		{
			// Inserts reported by notification are ignored by read-only views and while a refresh
			// is pending, since the refresh reloads the members anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				var id = (ZalneZa.Common.ObjectId)notification.Data[ZalneZa.Repository.Common.Metadata.ObjectProperties.IdProperty.Index];
								
				var value = Repository.Factory.CreateDatabaseProviderDataType(id);
				
				if (value != null && !value.IsValid)
				{
					value.InitObjectData(notification);
				
					AddMemberToCollection(value);
				}
			}
		}

        /// <summary>
        /// Gets the view factory to a specific instance of this collection.
        /// </summary>
        /// <value>The view factory.</value>
		public DatabaseProviderDataTypesViewFactory ViewFactory
		{
			// A new factory is created on every access; it holds only a reference to this
			// collection.
			get { return new DatabaseProviderDataTypesViewFactory(this); }
		}
        /// <summary>
        /// Creates the bulk data.
        /// </summary>
        /// <returns>Returns a ZalneZa.Repository.Metadata.Objects.DatabaseProviderDataTypeBulk.</returns>
        public DatabaseProviderDataTypeBulk CreateBulk() {
            // The bulk fills in the owning provider's id through a delegate, so the id is read
            // when the bulk needs it, not when the bulk is created.
            return new DatabaseProviderDataTypeBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Adds many.
        /// </summary>
        /// <param name="bulk">The bulk.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException"></exception>
        public void AddMany(DatabaseProviderDataTypeBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                var items = generalBulk.Execute(GetObjectType());

                // The bulk can return items outside this collection; only those passing
                // BelongsToCollection become members.
                CreateMembers(items.Where(BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates the bulk load.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns></returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviderDataTypes> CreateBulkLoad(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProviderDataTypesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk for collection loading.
        /// </summary>
        /// <param name="loadingType">Type of the loading.</param>
        /// <param name="returnType">Type of the return.</param>
        /// <returns></returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(Common.Metadata.Selection.DataLoadingType loadingType = Common.Metadata.Selection.DataLoadingType.Minimal, Common.Metadata.Selection.DataReturnType returnType = Common.Metadata.Selection.DataReturnType.IdOnly)
        {
            return new DatabaseProviderDataTypesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }



		/// <summary>
		/// Represents a view factory of the collection.
		/// </summary>
		public sealed class DatabaseProviderDataTypesViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<DatabaseProviderDataTypes, DatabaseProviderDataType>
		{
			internal DatabaseProviderDataTypesViewFactory(DatabaseProviderDataTypes collection) : base(collection) {}

			/// <summary>
			/// Creates a filtered view.
			/// </summary>
			/// <param name="filter">The filter.</param>
			/// <returns>The filtered collection.</returns>
			public DatabaseProviderDataTypes CreateFilteredView (Common.Metadata.Selection.SelectionFilter filter) 
			{
				// Fails before any view is created when the filter is null.
				ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);
					
				var view = Collection.Repository.Factory.CreateDatabaseProviderDataTypes(null, true);

                if (view != null)
                {
                    view.Init(Collection);
                    // The view narrows the source through its filter text and is made read-only,
                    // so Add, AddMany and inserts from notifications never change it.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
			}
		}
		
		private sealed class DatabaseProviderDataTypesBulkLoadFactory : ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory, ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<DatabaseProviderDataTypes>
        {
			private readonly DatabaseProviderDataTypes _collection;

			internal DatabaseProviderDataTypesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, DatabaseProviderDataTypes collection, Common.Metadata.Selection.DataLoadingType loadingType, Common.Metadata.Selection.DataReturnType returnType) : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DatabaseProviderDataType, collection.SelectionSettings, loadingType, returnType) 
            {
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills the collection it was created for; LoadToCollection fills a new,
				// separate collection instead.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProviderDataType.PropertiesOwner);
			}
			
			public DatabaseProviderDataTypes LoadToCollection()
			{
				var collection = Repository.Factory.CreateDatabaseProviderDataTypes(null, true);

				LoadBulkData(collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.DatabaseProviderDataType.PropertiesOwner, true);
				
				return collection;
			}
		}
	}
}
