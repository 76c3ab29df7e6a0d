namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using ZalneZa.Repository.Metadata.Objects.View;
	using System.Linq;
	using System.Collections;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Administration;
	using ZalneZa.Repository.Metadata.Administration;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Contracts.DataContracts.Notifications;
	using ZalneZa.Repository.Metadata.Exceptions;
	using ZalneZa.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Metadata.Objects.Bulk;

	/// <summary>
	/// Represents a collection of SsoCustomUser objects.
	/// </summary>
	public class SsoCustomUsers : DataCollectionBase<SsoCustomUser>
    {
		#region public methods

        /// <summary>
        /// Gets a specific SsoCustomUser object by its Identifier.
		/// </summary>
		/// <remarks>
		/// This method is not a standard indexer of the collection.
		/// </remarks>
		/// <param name="identifier">SsoCustomUser object to be returned.</param>
		/// <param name="SSOType">The SSO Type property of the object.</param>
		/// <returns>
		/// The SsoCustomUser object associated with the given identifier,
		/// or null if no object with the given name was found in the collection.
		/// </returns>
		public SsoCustomUser GetByIdentifier(string identifier, ObjectId SSOType)
		{
			// A null identifier matches nothing, so the lookup returns null rather than throwing.
			if(identifier == null) 
				return null;
			foreach (var member in this)
			{
				// Matching ignores case by upper-casing both sides, and the SSO type must also be
				// equal, so one identifier may exist once per SSO type. Members or identifiers
				// that are null are skipped.
				if (member != null && member.Identifier != null && member.Identifier.ToUpper().Equals(identifier.ToUpper()) && member.SSOType == SSOType)
					return member;	
			}
			// When several members match, the first one in enumeration order wins.
			return null;
			
		}

		/// <summary>
		/// Returns true if the collection contains a SsoCustomUser object with the given Identifier.
		/// </summary>
		/// <param name="identifier">SsoCustomUser object.</param>
		/// <param name="SSOType">The SSO Type property of the object.</param>
		/// <returns>True if the collection contains an object with the given identifier, false otherwise.</returns>
		public bool ContainsIdentifier(string identifier, ObjectId SSOType)
		{
			// This performs the same linear scan as GetByIdentifier, so each call costs one pass
			// over the collection.
			return GetByIdentifier(identifier,SSOType) != null;
		}

		#endregion

		#region internal methods
		
		/// <summary>
		/// Resolves a single user by ID, first from the repository cache and then by a one-object
		/// selection. A null or empty ID yields null without touching the cache.
		/// </summary>
		internal static SsoCustomUser GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			SsoCustomUser obj;

			// The cache lookup is made for the current repository user, so an object that user
			// cannot see is not served from the cache and falls through to a fresh selection.
			UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				return obj;

			// The factory may return null, which is passed on to the caller as null.
			SsoCustomUsers objects = repository.Factory.CreateSsoCustomUsers(null, true);
			if (objects == null)
				return null;

			objects.Init(id);
			// The collection was initialised for a single ID, so at most one member is expected.
			return objects.GetOnlyOne();
		}
		#endregion
		
		#region constructors
        
        /// <summary>
        /// Creates an instance of the SsoCustomUsers collection class.
        /// </summary>
        /// <param name="parent">The parent object.</param>        
        protected internal SsoCustomUsers(DataObjectBase parent): base(parent)
		{
		}

		#endregion

		#region indexers

        /// <summary>
        /// Provides an indexing into the collection of SsoCustomUser objects based on the name of the SsoCustomUser.
        /// </summary>
		/// <remarks>
		/// If there is no SsoCustomUser object with the given name in the collection, an exception will be raised
		/// if the indexing was initialized through the Repository internal methods.
		/// This way, the behavior is the same as other objects (for example PowerUsers).
		/// This provides a safer way to get an object by its name in error-free situations.
		/// <example>
		/// var objects1 = repository.SsoCustomUsers["NonExisting"];		// does not generate an exception.
		/// repository.IndexerThrowsException = true;
		/// var objects2 = repository.SsoCustomUsers["AnotherNonExisting"]; // generates an exception.
		/// repository.IndexerThrowsException = false;
		/// </example>
		/// </remarks>
        public SsoCustomUser this[string memberName] 
        { 
            // With IndexerThrowsException off, a missing name returns null. With it on, a missing
            // name throws instead.
            get 
            { 
                // The name comparison ignores case; see Name below.
                SsoCustomUser item = Name(memberName);

				if (item == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				
                return item;
            }
        }

		/// <summary>
		/// Returns true if the collection contains a SsoCustomUser object with the given Name.
		/// </summary>
		/// <param name="name">SsoCustomUser object.</param>
		/// <returns>True if the collection contains an object with the given name, false otherwise.</returns>
		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		/// <summary>
		/// Gets the SsoCustomUser from the collection or null if the object does not exist.
		/// </summary>
		/// <param name="name">The name of the object.</param>
		/// <param name="item">The SsoCustomUser object.</param>
		/// <returns>true if the object is contained in the collection, else false</returns>
		public bool TryGet(string name, out SsoCustomUser item)
		{
			item = Name(name);
			// The out value is null whenever the method returns false.
			return item != null ? true : false;
		}

		/// <summary>
		/// Tries to get the SsoCustomUser with given name from the collection.
		/// </summary>
		/// <param name="name">The name of the object.</param>
		/// <returns>The object with the specified name if it exists; otherwise, null</returns>
		public SsoCustomUser TryGet(string name)
		{
			return Name(name);
		}

        /// <summary>
        /// Gets a specific SsoCustomUser object by its Name.
        /// </summary>
		/// <remarks>
		/// This method is not a standard indexer of the collection.
		/// </remarks>
        /// <param name="membername">SsoCustomUser object to be returned.</param>
        /// <returns>
        /// The SsoCustomUser object associated with the given identifier, 
		/// or null if no object with the given name was found in the collection.
        /// </returns>
		private SsoCustomUser Name(string membername)
        {
			// A null name matches nothing and returns null.
			if (membername == null)
				return null;
			foreach(var member in this)
			{
				// Case is ignored by upper-casing both sides. Members with a null Name are
				// skipped, and the first match in enumeration order is returned.
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;	
			}
			return null;
		}
		#endregion


		#region internal methods

		/// <summary>
		/// Gets object metadata.
		/// </summary>
		/// <returns>The object metadata.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.SsoCustomUser;
		}

        /// <summary>
        /// Creates the member from fetched data.
        /// </summary>
		/// <param name="data">The object data which are used to create an instance of the object.</param>
		/// <param name="loadingType">The level of data loading. Defines if the instance will be partially loaded.</param>
        /// <returns>The new member initialized with given data.</returns>
        internal override SsoCustomUser CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The member is built from its ID. The factory may hand back an existing instance, so
            // the raw data is applied only when that instance is not yet valid, and already loaded
            // data is not overwritten.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
	        var newMember = Repository.Factory.CreateSsoCustomUser(id);
			if(newMember != null && !newMember.IsValid)
				newMember.InitObjectData(data, loadingType);
			return newMember;
        }

		#endregion

		#region add method

        /// <summary>
        /// Adds the new SsoCustomUser object to the collection.
		/// </summary>
		/// <returns>The new SsoCustomUser object.</returns>
		public SsoCustomUser Add()
		{
			// Each call creates a fresh ID, so repeated calls never collide on identity.
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Adds the new SsoCustomUser object to the collection with the given ID.
		/// </summary>
		/// <param name="id">The ID of the object.</param>
		/// <returns>>The new SsoCustomUser object.</returns>
		public SsoCustomUser Add(ObjectId id)
		{
			// Stays null when the factory returns null or an already valid instance; in that case
			// nothing is added and null is returned.
			SsoCustomUser newMember = null;
			// A read-only collection, such as a filtered view, throws instead of adding.
			if(!IsReadOnly)
			{
				var member = Repository.Factory.CreateSsoCustomUser(id);
				if(member != null && !member.IsValid)
				{
					// The object is initialised as new, with default values, before it joins the
					// collection.
					member.InitNewObject();
					AddMemberToCollection(member, true);
					newMember = member;
				}
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			return newMember;
	    }

		/// <summary>
        /// Performs additional actions when an SsoCustomUser is inserted in the current session
        /// and committed in the database using immediate check-in.
        /// The method is called when a notification according is received on the client.
        /// </summary>
        /// <param name="notification">The notification received from the client.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
			//No condition on 'LoadingType' since there is no 'InsertNotification' with a DataLoadingType of presets
			//Only notifications which use 'WithProperties' are generated for SsoCustomUser.
			if (!IsReadOnly && !IsRefreshRequested)
			{
				// Notification data is indexed by the same property index as fetched rows, and
				// here the ID slot already holds an ObjectId.
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = Repository.Factory.CreateSsoCustomUser(id);
				// If a valid instance already exists for this ID, it is not added a second time.
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
        }

		#endregion

		#region view factory class

		/// <summary>
		/// Provides methods for creating various views of the SsoCustomUsers.
		/// </summary>
		public SsoCustomUsersViewFactory ViewFactory
		{
			get
			{
				// A new factory is created on every access, so no state is shared between callers.
				return new SsoCustomUsersViewFactory(this);
			}
		}

		/// <summary>
		/// Encapsulates the creation of views for SsoCustomUsers class.
		/// </summary>
		public sealed class SsoCustomUsersViewFactory : CollectionViewFactory<SsoCustomUsers, SsoCustomUser>
		{
			#region constructors
			
			internal SsoCustomUsersViewFactory(SsoCustomUsers collection)
				: base(collection)
			{
			}

			#endregion

		    #region custom filters methods

			/// <summary>
			/// Creates a new filtered read-only 'SsoCustomUsers' collection object of all matching
			/// instances of the 'SsoCustomUsers' which satisfy the given filter and the current
			/// operation rules applied to current collection.
			/// </summary>
			/// <param name="filter">The filter to be applied to the collection.</param>
			/// <remarks>
			/// The new collection is standalone one not associated with any other instance.
			/// </remarks>
			/// <returns>Read-only 'SsoCustomUsers' collection.</returns>
			public SsoCustomUsers CreateFilteredView(SelectionFilter filter)
			{
				// A null filter throws here before any collection is created.
				ArgumentValidator.IsNotNull("filter", filter);

				var objects = Collection.Repository.Factory.CreateSsoCustomUsers(null, true);
				if (objects != null)
				{
					// The view starts from this collection's initialisation, and the filter is
					// added on top, so both sets of rules apply.
					objects.Init(Collection);
					objects.SelectionSettings.CustomFilters.Add(filter.ToString());
					// Marked read-only so that Add and AddMany on the view throw.
					objects.IsReadOnly = true;
				}
				// This may be null when the factory returns no collection.
				return objects;
			}
			#endregion
		}

		#endregion

        #region bulk revisioning methods

        /// <summary>
        /// Creates Bulk object which can be used for creating new objects on the server for given collection.
        /// </summary>
        /// <returns>Bulk object.</returns>
        public SsoCustomUserBulk CreateBulk()
        {
            // The bulk object is created with -1, and the same value is used for every bulk this
            // collection creates.
            return new SsoCustomUserBulk(-1, null);
        }

        /// <summary>
        /// Calls creation of objects specified in bulk object on the server. After objects has been created,
        /// they are inserted into the 'SsoCustomUsers' collection.
        /// </summary>
        /// <param name="bulk">Bulk which contains information for objects to be created on the server.</param>
        public void AddMany(SsoCustomUserBulk bulk)
        {
            if (!IsReadOnly)
            {
                // The objects are created on the server first. Only the rows returned that satisfy
                // BelongsToCollection become members, so rows outside this collection's selection
                // are dropped.
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var rawDataCollection = generalBulk.Execute(GetObjectType());
                CreateMembers(rawDataCollection.Where(BelongsToCollection));
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        #endregion

        #region bulk loading methods

        /// <summary>
        /// Gets object which supplies methods for loading data in bulk. Bulk loading supports the following features:
        /// * creation of new 'SsoCustomUsers' collection with loaded data
        /// * loading data into the existing collection
        /// * return of raw data
        /// Loaded data will depend on the selection settings and loading types of current collection (for loading data into existing collection).
        /// For example, if the collection contains only fully loaded objects, those objects will be fully loaded with data specified via selection.
        /// <param name="loadingType">The loading type in case when collection is loaded from the scratch.</param>
        /// <param name="returnType">The return type (list with raw data or a collection of objects).</param>
        /// </summary>
        /// <remarks>
        /// This API is intended for situations when you want to provide a search result set grid with alternative columns referring to the selected objects's properties.
        /// </remarks>
        public IBulkGeneralLoad<SsoCustomUsers> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Base, DataReturnType returnType = DataReturnType.ObjectCollection)
        {
            // A General load can fill a new collection (LoadToCollection) or this one (Load).
            return new SsoCustomUsersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Gets object which supplies methods for existing SsoCustomUsers collection.
        /// </summary>
        /// <param name="loadingType">Specifies load of partial data (specified in selection) or load of all data regardless of selection.</param>
        /// <param name="returnType">The return type (list with raw data or a collection of objects).</param>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Base, DataReturnType returnType = DataReturnType.ObjectCollection)
        {
            // A ForLoading load targets the members that already exist in this collection.
            return new SsoCustomUsersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Shares the selection settings of the source collection, so loaded data follows that
        /// collection's filters.
        /// </summary>
        private sealed class SsoCustomUsersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomUsers>
        {
            public override void Load()
            {
                // The false flag loads data into the existing collection rather than a freshly
                // created one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUser.PropertiesOwner,false);
            }

            public SsoCustomUsers LoadToCollection()
            {
                var retCollection = _collection.Repository.Factory.CreateSsoCustomUsers(null, true);
                // The true flag fills the new, empty collection; the source collection is left
                // unchanged.
                LoadBulkData(retCollection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomUser.PropertiesOwner, true);
                return retCollection;
            }

            private readonly SsoCustomUsers _collection;

            internal SsoCustomUsersBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomUsers collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomUser, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            
        }

        #endregion

    }
}
