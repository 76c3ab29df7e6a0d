using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of AuthorizationObjectTypes objects.
    /// </summary>
    public class AuthorizationObjectTypes : DataCollectionBase<AuthorizationObjectType>
    {
        /// <summary>
        /// Gets the object of the specified type from the server, or from the cache, if available.
        /// </summary>
        /// <param name="repository">The repository instance used to get the object.</param>
        /// <param name="id">The id of the object to retrieve.</param>
        /// <param name="checkTypeConsistency">If set to <c>true</c> check if the returned object is of the same type. If not an exception is thrown.
        /// Default value is <c>true</c>.</param>
        /// <returns>Specified object.</returns>
        internal static AuthorizationObjectType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // Null or empty ids never reach the cache or the server; the method falls through and
            // returns null.
            if (ObjectId.IsNullOrEmpty(id) == false)
            {
                AuthorizationObjectType result = null;
                // Cache visibility is checked for the repository user bound to this registration,
                // so a cached object hidden from that user is selected again instead of returned.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }
                else
                {
                    // A factory override may return null, in which case the method returns null
                    // rather than throwing.
                    AuthorizationObjectTypes objects = repository.Factory.CreateAuthorizationObjectTypes(null, true);
                    if (objects != null)
                    {
                        // Init with a single id restricts the selection to that object; GetOnlyOne
                        // then yields it, or whatever that method does when nothing matches.
                        objects.Init(id);
                        return objects.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AuthorizationObjectTypes"/> class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        protected internal AuthorizationObjectTypes(DataObjectBase parent) : base(parent)
        {
        }

        #region indexer
        /// <summary>
        /// Gets the <see cref="AuthorizationObjectType"/> with the specified member name.
        /// Returns NULL if the member does not exist.
        /// </summary>
        public AuthorizationObjectType this[string memberName]
        {
            get
            {
                AuthorizationObjectType member = Name(memberName);
                // Whether a missing name throws or returns null depends on the repository-wide
                // IndexerThrowsException flag, so callers must handle both.
                if(member == null && Repository.IndexerThrowsException == true)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), GetObjectType(), memberName);
                }
                return member;
            }
        }

        /// <summary>
        /// Checks if the collection contains an AuthorizationObjectType with the specified name.
        /// </summary>
        /// <param name="name">The name to check for.</param>
        /// <returns>True if the collection contains AuthorizationObjectType with the specified name. False otherwise.</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Tries to get the AuthorizationObjectType with the specified name.
        /// </summary>
        /// <param name="name">The name to check for.</param>
        /// <param name="item">The requested item if it exists. Otherwise null.</param>
        /// <returns>True if the AuthorizationObjectType with the specified name was retrieved. False otherwise.</returns>
        public bool TryGet(string name, out AuthorizationObjectType item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Tries to get the AuthorizationObjectType with the specified name.
        /// </summary>
        /// <param name="name">The name to check for.</param>
        /// <returns>The AuthorizationObjectType with the specified name if it exists. Otherwise null.</returns>
        public AuthorizationObjectType TryGet(string name)
        {
            return Name(name);
        }

		#endregion

        /// <summary>
        /// Gets the AuthorizationObjectType with the specified name.
        /// Returns NULL if the member does not exist.
        /// </summary>
        private AuthorizationObjectType Name(string membername)
        {
            // A null name matches nothing, which also keeps ToUpper from being called on null.
            if (membername == null ) return null;
            foreach (AuthorizationObjectType item in this)
            {
                // Matching ignores case by upper-casing both sides, for example "Report" matches
                // "REPORT"; the first match in enumeration order wins when names repeat.
                if (item != null && item.Name != null && item.Name.ToUpper().Equals(membername.ToUpper()))
                    return item;
            }
            return null;
        }

        #region methods

        internal override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return Common.Metadata.ObjectDescriptors.AuthorizationObjectType;
        }

        internal override AuthorizationObjectType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read by its fixed property index and parsed from its string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            AuthorizationObjectType member = this.Repository.Factory.CreateAuthorizationObjectType(id);
            // Data is applied only to an instance that is not yet valid, so an instance the
            // factory hands back already loaded keeps its current state.
            if (member != null && member.IsValid == false)
            {
                member.InitObjectData(data, loadingType);
            }
            return member;
        }

        /// <summary>
        /// Adds a new AuthorizationObjectType to the collection.
        /// </summary>
        /// <returns>AuthorizationObjectType if successfully added. Otherwise NULL.</returns>
        public AuthorizationObjectType Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Adds a new AuthorizationObjectType to the collection.
        /// </summary>
        /// <param name="id">ObjectId to assign.</param>
        /// <returns>AuthorizationObjectType if successfully added. Otherwise NULL.</returns>
        public AuthorizationObjectType Add(ObjectId id)
        {
            AuthorizationObjectType result = null;
            // A read-only collection, such as a filtered view, throws instead of returning null.
            if (IsReadOnly == false)
            {
                var member = this.Repository.Factory.CreateAuthorizationObjectType(id);
                // If the factory returns null or an already valid instance for this id, nothing is
                // added and null is returned.
                if (member != null && !member.IsValid)
                {
                    member.InitNewObject();
                    this.AddMemberToCollection(member, true); //this will also initialize the collection it is not initialized
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            return result;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Server insert notifications are ignored on read-only views and while a refresh is
            // pending, since the refresh will reload members anyway.
            if (IsReadOnly == false && IsRefreshRequested == false)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                AuthorizationObjectType member = this.Repository.Factory.CreateAuthorizationObjectType(id);
                if (member != null && member.IsValid == false)
                {
                    member.InitObjectData(notification);
                    this.AddMemberToCollection(member, true); //this will also initialize the collection it is not initialized
                }
            }
        }


        #endregion


		/// <summary>
		/// Gets the view factory for generating AuthorizationObjectTypes views.
		/// </summary>
		public AuthorizationObjectTypesViewFactory ViewFactory
		{
			get
			{
				// A new factory is built on each access; it holds only a reference to this
				// collection.
				return new AuthorizationObjectTypesViewFactory(this);
			}
		}

		/// <summary>
		/// View factory class for AuthorizationObjectTypes.
		/// </summary>
		public sealed class AuthorizationObjectTypesViewFactory : CollectionViewFactory<AuthorizationObjectTypes, AuthorizationObjectType>
		{
			internal AuthorizationObjectTypesViewFactory(AuthorizationObjectTypes collection)
				:base(collection)
			{ }

			/// <summary>
			/// Creates the filtered view.
			/// </summary>
			/// <param name="filter">The filter to be applied.</param>
			/// <returns>Filtered AuthorizationObjectTypes view.</returns>
			/// <exception cref="System.ArgumentNullException">The specified selection filter is null.</exception>
			public AuthorizationObjectTypes CreateFilteredView ( SelectionFilter filter )
			{
				// Throws ArgumentNullException before anything is created.
				ArgumentValidator.IsNotNull("filter", filter, null);
				AuthorizationObjectTypes collection = Collection.Repository.Factory.CreateAuthorizationObjectTypes(null, true);
				if (collection != null)
				{
					// The view copies this collection's initialization and then adds the filter
					// text, so it narrows this collection's selection rather than replacing it.
					collection.Init ( Collection );
					collection.SelectionSettings.CustomFilters.Add ( filter.ToString() );
					// Views are read-only, so Add and AddMany on them throw.
					collection.IsReadOnly = true;
				}
				return collection;
			}
		}



		#region Bulk methods

		/// <summary>
		/// Creates a new AuthorizationObjectTypeBulk instance.
		/// </summary>
		/// <returns>AuthorizationObjectTypeBulk instance.</returns>
        public AuthorizationObjectTypeBulk CreateBulk()
        {
            // The -1 and null arguments give a standalone bulk not bound to any existing owner.
            return new AuthorizationObjectTypeBulk(-1, null);
        }

		/// <summary>
		/// Creates new AuthorizationObjectType objects from the specified bulk.
		/// </summary>
		/// <param name="bulk">Bulk with new AuthorizationObjectType data.</param>
        public void AddMany(AuthorizationObjectTypeBulk bulk)
        {
            if (!IsReadOnly)
            {
                List<ArrayList> newData = this.Repository.BulkFactory.FromBulkCollection(bulk).Execute(GetObjectType());
                // The bulk is executed on the server first; only returned rows that belong to this
                // collection become members, and other rows are inserted but not added here.
                CreateMembers(newData.Where(BelongsToCollection), 0); //data are newly inserted and they can be created as new since they are inserted
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }




		#endregion




		#region Load Bulk methods




        /// <summary>
        /// Creates bulk load instance for general bulk loads. Returned data is not saved to collection.
        /// </summary>
        /// <returns>Bulk load instance.</returns>
        public IBulkGeneralLoad<AuthorizationObjectTypes> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ObjectIds)
        {
            // General loads fill the collection's bulk-loading access without saving the data to
            // the collection itself.
            return new AuthorizationObjectTypesBulkLoadFactory ( BulkLoadType.General, this, loadingType, returnType );
        }




		#endregion





        #region Load Bulk for collection load methods

        /// <summary>
        /// Creates bulk load instance for collection loading.
        /// Object instances are created and inserted into collection before the method ends.        
        /// </summary>
        /// <returns>Bulk load instance.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Default, DataReturnType returnType = DataReturnType.ObjectIds)
        {
            return new AuthorizationObjectTypesBulkLoadFactory ( BulkLoadType.ForLoading, this, loadingType, returnType );
        }

        #endregion


		private sealed class AuthorizationObjectTypesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<AuthorizationObjectTypes>
		{
			private readonly AuthorizationObjectTypes _collection;

			internal AuthorizationObjectTypesBulkLoadFactory ( BulkLoadType bulkLoadType, AuthorizationObjectTypes collection, DataLoadingType loadingType, DataReturnType returnType)
				:base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.AuthorizationObjectType, collection.SelectionSettings, loadingType, returnType)
			{
				_collection = collection;
			}

			public override void Load()
			{
				// The false flag distinguishes this load from LoadToCollection, which passes true
				// and fills a fresh collection.
				LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObjectType.PropertiesOwner, false);
			}

			public AuthorizationObjectTypes LoadToCollection()
			{
				// LoadToCollection leaves the originating collection untouched and returns a new
				// one built by the factory.
				AuthorizationObjectTypes collection = this.Repository.Factory.CreateAuthorizationObjectTypes(null, true);
				LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.AuthorizationObjectType.PropertiesOwner, true);
				return collection;
			}

		}





    }
}
