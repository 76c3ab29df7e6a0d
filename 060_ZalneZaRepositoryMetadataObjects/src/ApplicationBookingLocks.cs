namespace ZalneZa.Repository.Metadata.Objects
{
	using System.Collections.Generic;
	using System.Linq;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Common.Validation;
	using ZalneZa.Common;
	using ZalneZa.Common.Security;
	using ZalneZa.Repository.Metadata.Objects.Bulk;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Log;
	using ZalneZa.Repository.Common.Metadata.Generated;

	/// <summary>
	/// Defines a strongly typed collection of ApplicationBookingLock objects.
	/// </summary>
	public class ApplicationBookingLocks : DataCollectionBase<ApplicationBookingLock>
	{
		#region ApplicationBookingLocks Static Methods
		
		#region Get Or Select Internal Method
		
		/// <summary>
		/// The cache is checked first, as seen by the current repository user. Only on a miss is a
		/// parentless, read-only collection selected by id. A null or empty id returns null without
		/// any lookup.
		/// </summary>
		internal static ApplicationBookingLock GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingLock crntObj;
				// Visibility depends on the user registered for this repository, so the same id
				// can hit the cache for one user and miss for another.
				UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				if (repository.Cache.GetObjectIfVisible<ApplicationBookingLock>(user, id, out crntObj, checkTypeConsistency))
				{
					return crntObj;
				}

				ApplicationBookingLocks col = repository.Factory.CreateApplicationBookingLocks(null, true);
				
				if (col != null)
				{
					col.Init(id);
					// GetOnlyOne is trusted to return the single match for the id. How it treats
					// zero or several rows is up to the base class.
					return col.GetOnlyOne();
				}
			}

			return null;
		}
		
		#endregion Get Or Select Internal Method
		
		#endregion ApplicationBookingLocks Static Methods
	
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationBookingLocks"/> class.
        /// </summary>
        /// <param name="parent">The parent owning the collection.</param>
		protected internal ApplicationBookingLocks(DataObjectBase parent) : base(parent){}
		
		#endregion Constructor

		#region Get Object Data Factory
		
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationBookingLock;
        }
        
		#endregion Get Object Data Factory

		#region Create Member Method
		
		internal override ApplicationBookingLock CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// The id is parsed from the string form of the raw id column, so the data row must
			// hold a value whose ToString is a valid ObjectId.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			ApplicationBookingLock obj = Repository.Factory.CreateApplicationBookingLock(id);

			// Factory instances that are already valid keep their data. Only a fresh instance is
			// filled from the row, so a cached object is not overwritten by the load.
			if (obj != null && !obj.IsValid)
			{
				obj.InitObjectData(data, loadingType);
			}

			return obj;
		}
		
		#endregion Create Member Method

		#region ApplicationBookingLocks Instance Methods
		
		#region Add Method
		
		/// <summary>
        /// Creates a new application booking lock and adds it to the collection.
        /// </summary>
        /// <returns>The new application booking lock created.</returns>
		public ApplicationBookingLock Add()
		{
			return Add(ObjectId.NewId());
		}
		
		/// <summary>
        /// Adds a new application booking lock to the collection.
        /// </summary>
        /// <param name="id">The ObjectId of the new application booking lock to be created and added to the collection.</param>
        /// <returns>The new application booking lock created.</returns>
		public ApplicationBookingLock Add(ObjectId id)
		{
                // This returns null without throwing when the factory gives null or an object that
                // is already valid, that is, when the id is already in use.
                ApplicationBookingLock newObj = null;
                if (!IsReadOnly)
                {
    				ApplicationBookingLock obj = Repository.Factory.CreateApplicationBookingLock(id);

                    if (obj != null && !obj.IsValid)
                    {
                        obj.InitNewObject();
                        // The new lock is tied to the collection's parent store before it is
                        // added. This setter also re-applies the parent link.
                        obj.IDApplicationBookingStore = ParentObject.Id;
                        AddMemberToCollection(obj, true);
                        newObj = obj;
                    }
                }
                else
                {
                    throw new global::ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
                }

                return newObj;
		}
		
		#endregion Add Method
		

			
		#region On Object Added Method
		
        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Inserts reported by notification are skipped for read-only views and while a refresh
            // is pending, since the refresh will reload the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
				// Here the id column is cast straight to ObjectId, while CreateMember parses it
				// from a string.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var obj = Repository.Factory.CreateApplicationBookingLock(id);

				if (obj != null && !obj.IsValid)
				{
					obj.InitObjectData(notification);
					AddMemberToCollection(obj, true);
				}
            }
		}
		#endregion On Object Added Method
		
		
		#region View Factory Property
		
		/// <summary>
        /// Gets the ViewFactory for the collection.
        /// </summary>
		public ApplicationBookingLocksViewFactory ViewFactory
		{
            // Each get builds a new factory around this collection.
            get { return new ApplicationBookingLocksViewFactory(this); }
        }
        
		#endregion View Factory Property
		
		#region Create Bulk Method
		
		/// <summary>
		/// Creates a bulk to add new application booking locks.
	    /// </summary>
	    /// <returns>The newly created bulk.</returns>
		public ApplicationBookingLockBulk CreateBulk()
		{	
			// The parent id is passed as a delegate, so the bulk reads ParentObject.Id when it
			// runs rather than when it is created.
			return new ApplicationBookingLockBulk(1, () => ParentObject.Id);
		}
		
		#endregion Create Bulk
		
		#region Add Many Method

		/// <summary>
		/// Adds many new application booking locks using a bulk.
		/// </summary>
		/// <param name="bulk">The bulk containing the new application booking locks to be added to the current collection.</param>
        public void AddMany(ApplicationBookingLockBulk bulk)
        {
    		if (!IsReadOnly)
    		{
    			global::ZalneZa.Repository.Metadata.Objects.Bulk.GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
    			List<System.Collections.ArrayList> data = generalBulk.Execute(ObjectDescriptors.ApplicationBookingLock);
    			// Only rows that pass BelongsToCollection become members, so bulk rows meant for
    			// another parent are saved but not added here.
    			CreateMembers(data.Where(BelongsToCollection), DataLoadingType.Lazy);
    		}
    		else
    		{
    			throw new global::ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
    		}
		}
		#endregion Add Many Method
		#region BulkLoad Factory Methods
		
		#region Create Bulk Load Method
	    /// <summary>
        /// Creates a bulk load for general purposes.
        /// </summary>
        /// <param name="loadingType">Specifies how data will be loaded into the current collection.</param>
        /// <param name="returnType">Specifies how the load method will return data.</param>
        /// <returns>A bulk load object to load application booking locks in bulk.</returns>
		public IBulkGeneralLoad<ApplicationBookingLocks> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Lazy,	DataReturnType returnType = DataReturnType.Loaded)
		{
			return new ApplicationBookingLocksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

        /// <summary>
        /// Creates a bulk load for collection purposes.
        /// </summary>
        /// <param name="loadingType">Specifies how data will be loaded into the current collection.</param>
        /// <param name="returnType">Specifies how the load method will return data.</param>
        /// <returns>A bulk load object to load application booking locks in bulk.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Lazy, DataReturnType returnType = DataReturnType.Loaded)
		{
			return new ApplicationBookingLocksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

        #endregion //Create Bulk Load Method
		
		#region Application Booking Locks BulkLoad Class Factory
		
		private sealed class ApplicationBookingLocksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingLocks>
		{
            private readonly ApplicationBookingLocks _collection;
			
			internal ApplicationBookingLocksBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingLocks collection, DataLoadingType loadingType, DataReturnType returnType) :
                base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingLock, collection.SelectionSettings, loadingType, returnType)
			{
                _collection = collection;
			}
            
            public override void Load()
			{
				// Load fills this collection in place. LoadToCollection fills a new parentless
				// collection, and that difference shows in the last flag passed to LoadBulkData.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingLock.PropertiesOwner, false);
			}
            
            public ApplicationBookingLocks LoadToCollection()
			{
                var collection = Repository.Factory.CreateApplicationBookingLocks(null, true);
                
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingLock.PropertiesOwner, true);
			
         		return collection;
			}
		}
		
		#endregion Application Booking Locks BulkLoad Class Factory

		
        #endregion //BulkLoad Factory Methods

        #endregion
		
		#region View Factory Classes

		/// <summary>
        /// Class that allows to create a filtered view of the current collection.
        /// </summary>
        public sealed class ApplicationBookingLocksViewFactory : global::ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ApplicationBookingLocks, ApplicationBookingLock>
		{
            internal ApplicationBookingLocksViewFactory(ApplicationBookingLocks collection) : base(collection) {}

            /// <summary>
            /// Creates a filtered view of the current application booking locks collection.
            /// </summary>
            /// <param name="filter">The filter to be applied to the current collection.</param>
            /// <returns>A filtered view of the current application booking locks.</returns>
            public ApplicationBookingLocks CreateFilteredView(global::ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
                // A null filter fails here, before any view collection is built.
                ArgumentValidator.IsNotNull("filter", filter);
                ApplicationBookingLocks viewCollection = Collection.Repository.Factory.CreateApplicationBookingLocks(null, true);

                if (viewCollection != null)
                {
                    // The view copies its source collection's setup, adds the filter text as a
                    // custom selection filter, and is then marked read-only, so Add and AddMany on
                    // it throw.
                    viewCollection.Init(Collection);
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    viewCollection.IsReadOnly = true;
                }

                return viewCollection;
            }
		}
		#endregion
	}
}
