using System;
using System.Collections;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Genereted Collection class that holds ApplicationBookingStore objects
	/// </summary>
	/// <threadsafety instance="true">
	/// <b>Please, be carefull!!!!</b>
	/// All the library objects are accessed via singleton objects that handle multithread
	/// accesses to the data. When a function (all methods in this object) is called in this object, 
	/// the object is locked until the method is prosessed. So if you get e.g an collection 
	/// from this object in one thread and try to loop it in another thread the collection is locked and 
	/// any access (like update, insert or refresh) has to wait until the collection is released.
	/// 
	/// Also make sure that the object (collection in this case) is not modified by several threads
	/// at the same time.
	/// </threadsafety>
	public class ApplicationBookingStores : DataCollectionPermissionsBase<ApplicationBookingStore>
	{
		/// <summary>
		/// Returns the cached object when the current user may see it; otherwise it runs a one-item
		/// query by id. Null or empty ids return null.
		/// </summary>
		internal static ApplicationBookingStore GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (!ObjectId.IsNullOrEmpty(id))
			{
				ApplicationBookingStore item;
				var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

				// The cache check depends on the user registered for this repository, so two users
				// can get different results for the same id.
				if (repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency))
					return item;

				// The collection is created without a parent, so the query is limited only by the
				// id passed to Init below.
				var filteredCollection = repository.Factory.CreateApplicationBookingStores(null, true);
				if (filteredCollection != null)
				{
					filteredCollection.Init(id);
					return filteredCollection.GetOnlyOne();
				}
			}
			return null;
		}
      /// <summary>
      /// Internal constructor with parent as a parameter
      /// </summary>
      /// <param name="parent">Parent of this collection</param>
		protected internal ApplicationBookingStores(DataObjectBase parent) : base(parent){}

        /// <summary>
        /// Gets the name indexer for the object. If the property doesn't exist an exception is thrown.
        /// </summary>
        /// <param name="memberName">Name of object needed</param>
        /// <value>ApplicationBookingStore object if name property exists in the collection, otherwise exception is thrown.</value>
        /// <exception cref="MemberDoesNotExistOrIsNotAccessibleException">
        /// Exception is thrown if the object does not exists in the repository
        /// </exception>
        public ApplicationBookingStore this[string memberName]
        {
            get
            {
                ApplicationBookingStore member = Name(memberName);

                // Returns null instead of throwing when the repository's IndexerThrowsException
                // setting is off.
                if (member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);

                return member;
            }
        }

        /// <summary>
        /// Validates existence of the bookingstore object with the given name and returns bool value.
        /// </summary>
        /// <param name="name">
        /// Name of the object.
        /// </param>
        /// <returns>
        /// True if the object with given id exists or False if the object with given name does not exists.
        /// </returns>
        public bool ContainsName(string name)
        {
            // Ignores case, so "Sales" and "SALES" match the same store.
            return Name(name) != null;
        }

        /// <summary>
        /// Validates existence of the bookingstore object with the given name and returns bool value.
        /// If the object exists then it is return as an out parameter, otherwise null is returned.
        /// </summary>
        /// <param name="name">
        /// Name of the object.
        /// </param>
        /// <param name="item">
        /// ApplicationBookingStore object or null.
        /// </param>
        /// <returns>
        /// True if the object with given name exists or False if the object with given name does not exists.
        /// </returns>
        public bool TryGet(string name, out ApplicationBookingStore item)
        {
            // The out value is always assigned: null when no store matches.
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the ApplicationBookingStore object from the collection by the given name.
        /// If the object does not exists tnull is returned. If more than one objects exist 
        /// them the first one is returned.
        /// </summary>
        /// <param name="name">
        /// Name of the ApplicationBookingStore object.
        /// </param>
        /// <returns>
        /// ApplicationBookingStore object with the given Name or null if the object does not exist.
        /// </returns>
        public ApplicationBookingStore TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Searches the members in collection order and returns the first case-insensitive match. A
        /// null name never matches, and members with a null Name are skipped.
        /// </summary>
        private ApplicationBookingStore Name(string membername)
        {
            if (membername == null)
                return null;

            foreach (ApplicationBookingStore item in this)
            {
                // Both sides use ToUpper with the current culture, so the result can depend on the
                // thread culture.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }

            return null;
        }

        /// <summary>
        /// Method for retrieving information about the type of the object(s) in the collection.
        /// </summary>
        /// <returns>ObjectType object that explains the information about the type of the object in the collection.</returns>
        internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.ApplicationBookingStore;
		}

      /// <summary>
      /// Creates new ApplicationBookingStore member with the specified id and the960 initial values
      /// </summary>
      /// <param name="data">Precalulated data</param>
      /// <param name="loadingType">Indicates whether object should be delay loaded</param>
      /// <returns>New instance of ApplicationBookingStore class</returns>
      internal override ApplicationBookingStore CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
		{
			// The id column is read through ToString and parsed again, so any value whose text
			// form is a valid ObjectId is accepted.
			ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			
			ApplicationBookingStore member = Repository.Factory.CreateApplicationBookingStore(id);

			// A factory instance that is already valid is returned unchanged, so data already held
			// is never overwritten by this row.
			if (member != null && !member.IsValid)
				member.InitObjectData(data, loadingType);

			return member;
		}

      /// <summary>
      /// Adds new instance of ApplicationBookingStore object. It initializes object as a new
      /// object, that means that the state of the object does not correspond to the state of
      /// the object in the database.
      /// Note that after calling this method, this collection is marked as new and you can not use 
      /// readonly filters to get any data.
      /// </summary>
      /// <returns>New object of ApplicationBookingStore type.</returns>
      public ApplicationBookingStore Add()
		{
			return Add(ObjectId.NewId());
		}

      /// <summary>
      /// Adds new object to the ApplicationBookingStores collection by using specified identifier (databaseid) 
      /// as the identifier of the object.
      /// Repoistory does the validation of the uniqness of the given identifier, if object with the given identifier 
      /// already exists in the repository then ObjectExistsException is thrown.
      /// </summary>
      /// <param name="id">
      /// Identifier that represents unique id for ApplicationBookingStore object.
      /// </param>
      /// <returns>
      /// The added ApplicationBookingStore object to the collection or null if the CollectionIsReadOnly property is
      /// set to true or there was no permission for creating the new object.
      /// </returns>
      /// <exception cref="ObjectExistsException">
      /// Exception will be thrown if the object does not exists and if CheckForExistance property is set to true.
      /// </exception>
      public ApplicationBookingStore Add(ObjectId id)
		{
			// This stays null when the factory returns null or returns an object that is already
			// valid, so callers must check the result.
			ApplicationBookingStore addedMember = null;

			if (!IsReadOnly)
			{
				ApplicationBookingStore newMember = Repository.Factory.CreateApplicationBookingStore(id);
			
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitNewObject();
					// The project link is taken from the parent, so ParentObject must be set
					// before Add is called.
					newMember.IDProject = ParentObject.Id;
					
					// The member is added only after InitNewObject and the parent id are set, so
					// the collection never holds a half-initialised member.
					AddMemberToCollection(newMember, true);
					addedMember = newMember;
				}
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}			
			
			return addedMember;			
		}

      /// <summary>
      /// Rebuilds dataset with all events and settings that exist in the collection and reloads
      /// data that applies to this collection.
      /// Also fires Refresh event to all objects that are interested in watching this collection.
      /// </summary>
      /// <param name="notification">
      /// ObjectCreatedNotification object that holds the information about the relation between collection and a
      /// child object that is just created.
      /// </param>
      internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{	
			// Read-only views and collections that are waiting for a refresh ignore the insert,
			// because a refresh reloads them anyway.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				ApplicationBookingStore newMember = Repository.Factory.CreateApplicationBookingStore(id);

				// An object that is already valid is already present, so the same notification
				// arriving twice does not add a duplicate.
				if (newMember != null && !newMember.IsValid)
				{
					newMember.InitObjectData(notification);
					AddMemberToCollection(newMember, true);
				}
			}
		}

		/// <summary>
		/// Gets the object view factory for the ApplicationBookingStore objects.
		/// </summary>  
		public ApplicationBookingStoresViewFactory ViewFactory
		{
			get { return new ApplicationBookingStoresViewFactory(this); }
		}

		/// <summary>
		/// Gets the <see cref="ApplicationBookingStoreBulk"/> object to be used for adding many objects.
		/// The ParentObject is already set for the object.
		/// </summary>
		/// <exception cref="ParentObjectNullException">If the parent to be put in bulk is not set.</exception>
		public ApplicationBookingStoreBulk CreateBulk()
		{
			// The parent id is read through a lambda when the bulk runs, not when it is created,
			// so the parent must still be set at that time.
			return new ApplicationBookingStoreBulk(3,  () => ParentObject.Id);
		}

      /// <summary>
      /// Adds many items in the application bookingstores collection using the <see cref="ApplicationBookingStoreBulk"/> .
      /// </summary>
      /// <bulk>The <see cref="ApplicationBookingStoreBulk"/> object containing data how to add objects in database.</bulk>
      /// <exception cref="NullReferenceException">If the parameter is <c>null</c>.</exception>
      /// <exception cref="TModelException">If the <see cref="TModel"/> of the object(s) is null.</exception>
      /// <exception cref="ValidationRuleException">If the <see cref="ValidationRule"/> of the object(s) is null.</exception>
      /// <exception cref="CollectionIsReadOnlyException">If the collection is read only thus not allowing to add a tmodel in the collection.</exception>
      public void AddMany(ApplicationBookingStoreBulk bulk)
		{
			if (!IsReadOnly)
			{
				GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var recordset = generalBulk.Execute(GetObjectType());
				// The bulk may return rows for other parents; only rows for this collection become
				// members, and they are delay-loaded.
				CreateMembers(recordset.Where(BelongsToCollection), DataLoadingType.Delayed);
			}
			else
			{
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			}			
		}

		/// <summary>
		/// Creates bulk object for getting multiple Application Stores by name.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Return type.</param>
		/// <returns>Returns a bulk load instance upon which collection loading is performed.</returns>
		public IBulkGeneralLoad<ApplicationBookingStores> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Delayed, DataReturnType returnType = DataReturnType.LoadIfInvalid)
		{
			return new ApplicationBookingStoresBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Creates bulk object for loading only the collection property.
		/// </summary>
		/// <param name="loadingType">Loading type.</param>
		/// <param name="returnType">Return type.</param>
		/// <returns>Returns a bulk load instance upon which collection loading is performed.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Delayed, DataReturnType returnType = DataReturnType.LoadIfInvalid)
		{
			return new ApplicationBookingStoresBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// Factory class used to produce ApplicationBookingStores filtered views
		/// </summary>
		public sealed class ApplicationBookingStoresViewFactory : CollectionViewFactory<ApplicationBookingStores, ApplicationBookingStore>
		{
			internal ApplicationBookingStoresViewFactory(ApplicationBookingStores collection) : base(collection) {}

			/// <summary>
         /// Creates new readonly instance of ApplicationBookingStores collection that
         /// fits the criterion given in the filter parameter.
         /// This readonly collection is lightweighted and it holds just the objects that are currently
         /// instantiated. If you call Refresh on this collection it would reload collection in the detached
         /// mode - that means that no other collection needs to be rebuilt because of the refresh.
         /// Note that any object in this collection are immutable that means that you can not call
         /// any Set method on object properties.
         /// </summary>
         /// <param name="filter">Data filter</param>
         /// <returns>
         /// New instance of ApplicationBookingStores readonly collection or null if the filter
         /// does not support readonly instances/views.
         /// </returns>
         public ApplicationBookingStores CreateFilteredView(SelectionFilter filter)
			{
				// This throws when the filter is null, before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);
				
				ApplicationBookingStores collection = Collection.Repository.Factory.CreateApplicationBookingStores(null, true);			
				
				if (collection != null)
				{
					// Init and the filter are applied before the view is marked read-only, because
					// setting the flag first could block them.
					collection.Init(Collection);
					collection.SelectionSettings.CustomFilters.Add(filter.ToString());
					collection.IsReadOnly = true;
				}
			
				return collection;
			}
		}

		/// <summary>
		/// Class used for creating a bulk load object for ApplicationBookingStores.
		/// </summary>
		private sealed class ApplicationBookingStoresBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationBookingStores>
		{
			private readonly ApplicationBookingStores _collection;

			internal ApplicationBookingStoresBulkLoadFactory(BulkLoadType bulkLoadType, ApplicationBookingStores collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, ObjectDescriptors.ApplicationBookingStore, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			/// <summary>
			/// Loads data in the collection but without creating the data.
			/// Please use this method if you need to preload the data for repository model caching.
			/// </summary>
			public override void Load()
			{
				// Fills this collection's bulk-loading access, not a new collection, so the data
				// stays with the existing instance.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStore.PropertiesOwner);
			}

			/// <summary>
			/// Loads the data into the collection and returns the collection with the data.
			/// </summary>
			/// <returns>Returns a collection with the data loaded.</returns>
			public ApplicationBookingStores LoadToCollection()
			{
				ApplicationBookingStores targetCollection = Repository.Factory.CreateApplicationBookingStores(null, true);
				// The extra true argument is used only here, where the data goes into a new
				// parentless collection that is returned to the caller.
				LoadBulkData(targetCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ApplicationBookingStore.PropertiesOwner, true);
				return targetCollection;
			}
		}
	}
}
