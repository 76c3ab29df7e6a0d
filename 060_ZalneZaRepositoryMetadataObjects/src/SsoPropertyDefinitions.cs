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
	/// Collection of SsoPropertyDefinition objects, usually the children of one set, with
	/// case-insensitive lookup by Name.
	/// </summary>
	public class SsoPropertyDefinitions : DataCollectionBase<SsoPropertyDefinition>
	{
        #region Static Methods
        /// <summary>
		/// Gets or select the object by Id.
		/// </summary>
		/// <param name="repository">Repository.</param>
		/// <param name="id">Id.</param>
        /// <param name="checkTypeConsistency">Check object type consistency.</param>
		/// <returns>Desired object or an in memory instance an if not possible returns null.</returns>
		internal static SsoPropertyDefinition GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the database.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                // 1. Check in Cache
                SsoPropertyDefinition obj;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first with the registration's user, so only objects visible
                // to that user are returned from it.
                if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
                {
                    return obj;
                }

                // 2. Select from the Database
                var collection = repository.Factory.CreateSsoPropertyDefinitions(null, true);
                if (collection != null)
                {
                    collection.Init(id);
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }
        #endregion

		#region Constructors
		/// <summary>
		/// Constructor opens for Proxies Dynamic Creation.
		/// </summary>
		protected internal SsoPropertyDefinitions(DataObjectBase parent) : base (parent) { }
		#endregion


        #region Indexers
        /// <summary>
        /// Gets the instance of the datacollection by SsoPropertyDefinition.
        /// </summary>
        public  SsoPropertyDefinition this[string memberName]
        {
            get
            {
                var member = Name(memberName);
                // A missing name returns null unless the repository is set to throw on indexer
                // misses.
                if(member == null && Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                return member;
            }
        }

        /// <summary>
        /// Check if the collection contains a member with the provided name.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns>Boolean indicating if provided member exists in the collection.</returns>
        public bool ContainsName(string name)
        {
            return (Name(name) != null);
        }

        /// <summary>
        /// Returns the member with the provided name if it exists.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <param name="item">The result member with the provided name.</param>
        /// <returns>Boolean value indicating if it could get the item.</returns>
        public bool TryGet(string name, out SsoPropertyDefinition item)
        {
            item = Name(name);
            return item != null;
        }
        /// <summary>
        /// Returns the member with the provided name if it exists.
        /// </summary>
        /// <param name="name">Member name.</param>
        /// <returns>the member with the provided name if it exists.</returns>
        public SsoPropertyDefinition TryGet(string name)
        {
            return Name(name);
        }

        private SsoPropertyDefinition Name(string membername)
        {
            // A null name never matches, even an item whose Name is null.
            if (membername == null) return null;

            foreach (var item in this)
            {
                // Compares upper-cased names, so "Key" and "KEY" match; the first match in
                // enumeration order wins, so duplicate names hide later items. Every lookup is a
                // linear scan.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }

            return null;
        }
        #endregion
	
		#region Get Object Info
		/// <summary>
		/// Returns the ObjectType defined in the collection of objects.
		/// </summary>
		/// <returns>Object Type.</returns>
		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.SsoPropertyDefinition;
		}
		#endregion
	
		#region Create
		/// <summary>
		/// Creates a new Instance of Data Object, for the case of a relation, it copies the properties to the generated instance.
		/// </summary>
		/// <param name="data">Array of Data which contains all the properties of an object.</param>
		/// <param name="loadingType">Predicts what pieces of information should be loaded.</param>
		/// <returns>New Data Object.</returns>
		internal override SsoPropertyDefinition CreateMember(ArrayList data, DataLoadingType loadingType)
		{
			var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
			var dataObject = Repository.Factory.CreateSsoPropertyDefinition(id);
			// An object that is already valid, such as one held in the cache, keeps its data and
			// the incoming row is ignored.
			if (dataObject != null && !dataObject.IsValid)
				dataObject.InitObjectData(data, loadingType);
			return dataObject;
		}
		#endregion

		#region Create & Add DataObject
		/// <summary>
		/// Creates a new Object, adds it to the collection and returns the new object.
		/// </summary>
		/// <returns>New Object.</returns>
		public SsoPropertyDefinition Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// Creates a new Object, adds it to the collection and returns the new object.
		/// </summary>
		/// <param name="id">Object Id.</param>
		/// <returns>New Object.</returns>
		public SsoPropertyDefinition Add(ObjectId id)
		{
            SsoPropertyDefinition newObject = null;
            if (!IsReadOnly)
            {
                var dataObject = Repository.Factory.CreateSsoPropertyDefinition(id);
                // If the factory returns an already valid object for this id, nothing is added and
                // null is returned.
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitNewObject();
                    // Links the new object to the owning set; ParentObject must not be null, so
                    // this works only on a collection that belongs to a set.
                    dataObject.IDSsoPropertyDefinitionSet = ParentObject.Id;
                    AddMemberToCollection(dataObject, true);
                    newObject = dataObject;
                }
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
			return newObject;
		}
		#endregion
	
		#region Events
		/// <summary>
		/// Cleans up the instance of the data object when notification is received.
		/// </summary>
		/// <param name="notification">Notification Data.</param>
		internal override void OnObjectAdded(ObjectInsertedNotification notification)
		{
            // Read-only views and collections waiting for a refresh ignore inserts; the refresh
            // loads them instead.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var dataObject = Repository.Factory.CreateSsoPropertyDefinition(id);
                if (dataObject != null && !dataObject.IsValid)
                {
                    dataObject.InitObjectData(notification);
                    AddMemberToCollection(dataObject, true);
                }
            }
		}
		#endregion

		#region Get View
		/// <summary>
		/// Gets a View Factory.
		/// </summary>
		public SsoPropertyDefinitionsViewFactory ViewFactory
        {
            get
            {
                return new SsoPropertyDefinitionsViewFactory(this);
            }
        }

        /// <summary>
        /// The class is in charge of managing the creation of the views.
        /// </summary>
        public sealed class SsoPropertyDefinitionsViewFactory : CollectionViewFactory<SsoPropertyDefinitions, SsoPropertyDefinition>
        {
            internal SsoPropertyDefinitionsViewFactory(SsoPropertyDefinitions collection) : base(collection) { }

            /// <summary>
            /// Creates a Filtered View over the global collection.
            /// </summary>
            /// <param name="filter">Filter.</param>
            /// <returns>Object collection.</returns>
            public SsoPropertyDefinitions CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);
                var collection = Collection.Repository.Factory.CreateSsoPropertyDefinitions(null, true);
                if (collection != null)
                {
                    // The view starts from the source collection's settings, then adds the filter
                    // text and becomes read-only, so Add and AddMany on it throw.
                    collection.Init(Collection);
                    collection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    collection.IsReadOnly = true;
                }
                return collection;
            }
        }
		#endregion

		#region Bulk Operations
		/// <summary>
		/// Creates a new SsoPropertyDefinitionBulk instance to create many objects at the same time.
		/// </summary>
		/// <returns>Bulk instance.</returns>
		public SsoPropertyDefinitionBulk CreateBulk()
		{
			// The parent id is passed as a delegate, so it is read when the bulk runs, not when it
			// is created.
			return new SsoPropertyDefinitionBulk(3, () => this.ParentObject.Id);
		}

		/// <summary>
		/// Creates many objects at once.
		/// </summary>
		/// <param name="bulk">Bulk settings.</param>
		public void AddMany(SsoPropertyDefinitionBulk bulk)
		{
			if (!IsReadOnly)
			{
				var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
				var createdObjects = generalBulk.Execute(GetObjectType());
				// The bulk may create objects outside this collection's selection; only those that
				// belong to it are added.
				CreateMembers(createdObjects.Where(BelongsToCollection), DataLoadingType.Essential);
			}
			else
				throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
		}
		#endregion

		#region Bulk Loading
		/// <summary>
		/// Creates a Bulk General Load, which is used to load instances of this collection, and possible a group of sub collections as well.
		/// </summary>
		/// <param name="loadingType">Loading Type.</param>
		/// <param name="returnType">Return Type.</param>
		/// <returns>Bulk Load setup.</returns>
		public IBulkGeneralLoad<SsoPropertyDefinitions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Essential, DataReturnType returnType = DataReturnType.Full)
		{
			return new SsoPropertyDefinitionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
		}

		/// <summary>
		/// Loads from a bulk factory.
		/// </summary>
		/// <param name="loadingType">Loading Type.</param>
		/// <param name="returnType">Return type.</param>
		/// <returns>Collection Load Options.</returns>
		public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Essential, DataReturnType returnType = DataReturnType.Full)
		{
			return new SsoPropertyDefinitionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
		}

		/// <summary>
		/// General bulk load factory.
		/// </summary>
		private sealed class SsoPropertyDefinitionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoPropertyDefinitions>
		{
			private readonly SsoPropertyDefinitions _collection;
			internal SsoPropertyDefinitionsBulkLoadFactory(BulkLoadType bulkLoadType, SsoPropertyDefinitions collection, DataLoadingType loadingType, DataReturnType returnType)
				: base(bulkLoadType, collection.Repository, SsoPropertyDefinition.ObjectType, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// Load fills this collection, while LoadToCollection fills a new parentless
				// collection and leaves this one unchanged.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, SsoPropertyDefinition.ObjectType.PropertiesOwner);
			}

			public SsoPropertyDefinitions LoadToCollection()
			{
				var objects = Repository.Factory.CreateSsoPropertyDefinitions(null, true);
				LoadBulkData(objects.BulkLoadingCollectionAccess, SsoPropertyDefinition.ObjectType.PropertiesOwner, true);
				return objects;
			}
		}
		#endregion
	}
}
