/*
 * Holds the repository's custom SSO groups and finds members by identifier or by name. Both
 * lookups are case-insensitive linear scans over the members. GetOrSelect returns a cached visible
 * instance when one exists, and otherwise selects the group by id into a new collection. New
 * members come from the repository factory and are added only when the factory gives an instance
 * that is not yet valid. Read-only collections reject Add and AddMany but silently ignore insert
 * notifications. Filtered views and bulk loads build further collections that share this
 * collection's repository and selection settings.
 */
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
	/// The custom SSO groups of the repository.
	/// </summary>
	public class SsoCustomGroups : DataCollectionBase<SsoCustomGroup>
    {
		#region public methods

		/// <summary>
		/// Both sides are upper-cased, so "admins" matches "ADMINS", but only with an equal
		/// SSOType. The first match wins, and a null identifier always gives null.
		/// </summary>
		public SsoCustomGroup GetByIdentifier(string identifier, ObjectId SSOType)
		{
			if(identifier == null) 
				return null;
			foreach (var member in this)
			{
				if (member != null && member.Identifier != null && member.Identifier.ToUpper().Equals(identifier.ToUpper()) && member.SSOType == SSOType)
					return member;	
			}
			return null;
			
		}

		public bool ContainsIdentifier(string identifier, ObjectId SSOType)
		{
			return GetByIdentifier(identifier,SSOType) != null;
		}

		#endregion

		#region internal methods
		
		/// <summary>
		/// An empty id gives null. The cache is checked first for the current repository user. On a
		/// miss, a parentless collection is initialized with the single id, and its only member is
		/// returned.
		/// </summary>
		internal static SsoCustomGroup GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
		{
			if (ObjectId.IsNullOrEmpty(id))
				return null;

			SsoCustomGroup obj;

			UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			if (repository.Cache.GetObjectIfVisible(user, id, out obj, checkTypeConsistency))
				return obj;

			// A null factory result gives null rather than an exception.
			SsoCustomGroups objects = repository.Factory.CreateSsoCustomGroups(null, true);
			if (objects == null)
				return null;

			objects.Init(id);
			return objects.GetOnlyOne();
		}
		#endregion
		
		#region constructors
        
        protected internal SsoCustomGroups(DataObjectBase parent): base(parent)
		{
		}

		#endregion

		#region indexers

        /// <summary>
        /// A missing name throws only when Repository.IndexerThrowsException is set. Otherwise the
        /// indexer returns null.
        /// </summary>
        public SsoCustomGroup this[string memberName] 
        { 
            get 
            { 
                SsoCustomGroup item = Name(memberName);

				if (item == null && Repository.IndexerThrowsException)
					throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
				
                return item;
            }
        }

		public bool ContainsName(string name)
		{
			return Name(name) != null;
		}

		public bool TryGet(string name, out SsoCustomGroup item)
		{
			item = Name(name);
			// True exactly when the case-insensitive name lookup found a member.
			return item != null ? true : false;
		}

		public SsoCustomGroup TryGet(string name)
		{
			return Name(name);
		}

		/// <summary>
		/// This compares upper-cased names and returns the first match. Members with a null Name
		/// are skipped.
		/// </summary>
		private SsoCustomGroup Name(string membername)
        {
			if (membername == null)
				return null;
			foreach(var member in this)
			{
				if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
					return member;	
			}
			return null;
		}
		#endregion

		#region internal methods

		internal override ObjectDescriptor GetObjectType()
		{
			return ObjectDescriptors.SsoCustomGroup;
		}

        /// <summary>
        /// The id comes from the string form of the Id slot. Data is applied only if the factory
        /// hands back an instance that is not yet valid, so an already valid instance keeps its own
        /// data.
        /// </summary>
        internal override SsoCustomGroup CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
	        var newMember = Repository.Factory.CreateSsoCustomGroup(id);
			if(newMember != null && !newMember.IsValid)
				newMember.InitObjectData(data, loadingType);
			return newMember;
        }

		#endregion

		#region add method

		public SsoCustomGroup Add()
		{
			return Add(ObjectId.NewId());
		}

		/// <summary>
		/// A read-only collection throws. If the factory returns null or an already valid instance,
		/// nothing is added and null is returned.
		/// </summary>
		public SsoCustomGroup Add(ObjectId id)
		{
			SsoCustomGroup newMember = null;
			if(!IsReadOnly)
			{
				var member = Repository.Factory.CreateSsoCustomGroup(id);
				if(member != null && !member.IsValid)
				{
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
        /// Insert notifications are ignored while the collection is read-only or a refresh is
        /// pending. Unlike Add, this never throws.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
			if (!IsReadOnly && !IsRefreshRequested)
			{
				ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
				var member = Repository.Factory.CreateSsoCustomGroup(id);
				if (member != null && !member.IsValid)
				{
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
        }

		#endregion

		#region view factory class

		public SsoCustomGroupsViewFactory ViewFactory
		{
			get
			{
				return new SsoCustomGroupsViewFactory(this);
			}
		}

		public sealed class SsoCustomGroupsViewFactory : CollectionViewFactory<SsoCustomGroups, SsoCustomGroup>
		{
			#region constructors
			
			internal SsoCustomGroupsViewFactory(SsoCustomGroups collection)
				: base(collection)
			{
			}

			#endregion

		    #region custom filters methods

			/// <summary>
			/// The view is a new read-only collection initialized from this one, with the filter's
			/// text appended to its custom filters. A null filter is rejected by ArgumentValidator.
			/// </summary>
			public SsoCustomGroups CreateFilteredView(SelectionFilter filter)
			{
				ArgumentValidator.IsNotNull("filter", filter);

				var objects = Collection.Repository.Factory.CreateSsoCustomGroups(null, true);
				if (objects != null)
				{
					objects.Init(Collection);
					objects.SelectionSettings.CustomFilters.Add(filter.ToString());
					objects.IsReadOnly = true;
				}
				return objects;
			}
			#endregion
		}

		#endregion

        #region bulk revisioning methods

        public SsoCustomGroupBulk CreateBulk()
        {
            return new SsoCustomGroupBulk(-1, null);
        }

        /// <summary>
        /// The bulk is executed for this object type, and only returned rows that satisfy
        /// BelongsToCollection become members.
        /// </summary>
        public void AddMany(SsoCustomGroupBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var rawDataCollection = generalBulk.Execute(GetObjectType());
                CreateMembers(rawDataCollection.Where(BelongsToCollection));
            }
            else
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        #endregion

        #region bulk loading methods

        public IBulkGeneralLoad<SsoCustomGroups> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Base, DataReturnType returnType = DataReturnType.ObjectCollection)
        {
            return new SsoCustomGroupsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Base, DataReturnType returnType = DataReturnType.ObjectCollection)
        {
            return new SsoCustomGroupsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Load fills the collection this factory was made for, while LoadToCollection fills a new
        /// parentless collection and returns it. Both use the selection settings captured at
        /// construction.
        /// </summary>
        private sealed class SsoCustomGroupsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoCustomGroups>
        {
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomGroup.PropertiesOwner,false);
            }

            public SsoCustomGroups LoadToCollection()
            {
                var retCollection = _collection.Repository.Factory.CreateSsoCustomGroups(null, true);
                LoadBulkData(retCollection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoCustomGroup.PropertiesOwner, true);
                return retCollection;
            }

            private readonly SsoCustomGroups _collection;

            internal SsoCustomGroupsBulkLoadFactory(BulkLoadType bulkLoadType, SsoCustomGroups collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoCustomGroup, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            
        }

        #endregion

    }
}
