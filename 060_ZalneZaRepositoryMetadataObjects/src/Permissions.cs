using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    #region Permissions
    /// <summary>
    /// Represents a collection of <see cref="Permission"/> objects.
    /// </summary>
    public class Permissions : DataCollectionBase<Permission>
    {
        /// <summary>
        /// Returns the permission which belongs to repository. 
        /// If the permission is not loaded into the repository cache (or is invisible)
        /// then the permission will be loaded from the server.
        /// </summary>
        /// <param name="repository">The repository which has to be searched for the element.</param>
        /// <param name="id">The id of the permission.</param>
        /// <param name="checkTypeConsistency">Specifies if an exception should be thrown when the returned permission has different type then expected otherwise null is returned.</param>
        /// <returns>The found permission or <code>null</code> indicating that the permission was not found.</returns>
        internal static Permission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the server and falls through to the null
            // result.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                Permission permission;
                // The user is resolved per repository registration so cache visibility is checked
                // against that user.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                //// Search the item in the repository
                if (repository.Cache.GetObjectIfVisible(user, id, out permission, checkTypeConsistency))
                    return permission;

                //// Create a collection of Permissions

                var collection = repository.Factory.CreatePermissions(null, true);

                // The factory may return null; in that case nothing is read and null is returned.
                if (collection != null)
                {
                    //// Add the requested permission to the filter 
                    collection.Init(id);

                    //// Read the item from repository  
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="Permissions" /> class.
        /// </summary>
        /// <param name="parent">The owner of this collection.</param>
        protected internal Permissions(DataObjectBase parent)
            : base(parent)
        {
        }


        #endregion

        /// <summary>
        /// Get a <b>Permission</b> element from the collection by a given unique name.
        /// </summary>
        #region GetPermission
        /// <summary>
        /// Gets the <see cref="Permission"/> with the specified member name.
        /// </summary>
        public Permission this[string memberName]
        {
            get
            {
                // Lookup is a linear scan over the loaded members.
                Permission member = Name(memberName);

                //// raise an exception if the member wasn't found in order to preserve the null value for conditions
                if (member == null && Repository.IndexerThrowsException)
                   throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), GetObjectType(), memberName);

                // Null is only returned when IndexerThrowsException is false; otherwise a missing
                // name throws.
                return member;
            }
        }
        #endregion

        /// <summary>
        /// Determines whether the <see cref="Permission"/> with the specified name is within the <see cref="Permissions"/>.
        /// </summary>
        /// <param name="name">Name of unique identifier.</param>
        /// <returns>
        ///   <c>true</c> if the item with the specified name exists in the collection otherwise, <c>false</c>.
        /// </returns>
        #region ContainsRecord(String)
        public bool ContainsName(string name)
        {
            // Same case-insensitive match as the indexer, but never throws.
            return (Name(name) != null);
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="Permission"/> with the specified member name.
        /// <para>If the item is not one of the collection then <c>null</c> is returned.</para>
        /// </summary>
        #region TryGet(String memberName)
        public bool TryGet(string name, out Permission item)
        {
            item = Name(name);
            // The out value is null whenever false is returned.
            return item != null;
        }

        public Permission TryGet(string name)
        {
            return Name(name);
        }

        private Permission Name(string membername)
        {
            // A null name matches nothing, so null never reaches ToUpper below.
            if (membername == null)
                return null;

            // Culture-sensitive upper-case comparison; members with a null Name are skipped and
            // the first match wins.
            foreach (Permission member in this)
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            return null;
        }

        #endregion

        #region Metadata
        /// <summary>
        /// Factory method to return the type of the collection.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.Permission;
        }


        /// <summary>
        /// Factory method to create a new collection member.
        /// </summary>
        /// <param name="data">Raw data (this usually comes from xml).</param>
        /// <param name="loadingType">Specifies the loading type of the member.</param>
        internal override Permission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw id column.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            Permission newObject = this.Repository.Factory.CreatePermission(id);

            // Data is only applied to an object not yet valid, so an already loaded instance keeps
            // its values.
            if (newObject != null && !newObject.IsValid)
                newObject.InitObjectData(data, loadingType);

            return newObject;
        }

        #endregion

        #region Add def
        /// <summary>
        /// Add a new instance of the new type to the collection.
        /// </summary>
        public Permission Add()
        {
            // Each call produces a fresh id; use Add(ObjectId) to control the id.
            return Add(ObjectId.NewId());
        }

        #endregion Add def

        #region Add(ObjectId id)

        /// <summary>
        /// Add a new instance of the new type to the collection with specific id.
        /// </summary>
        /// <param name="id">A specific id for the new item.</param>
        public Permission Add(ObjectId id)
        {
            Permission newObject = null;
            // Read-only collections reject additions with an exception.
            if (!IsReadOnly)
            {
                //// create a new instance of the object
                Permission createdObject = this.Repository.Factory.CreatePermission(id);

                //// check the validity of the new object
                if (createdObject != null && !createdObject.IsValid)
                {
                    //// init the new object properties
                    createdObject.InitNewObject();

                    //// insert the object as a member of the collection
                    AddMemberToCollection(createdObject, true);

                    //// set the new object to be returned
                    newObject = createdObject;
                }
            }
            else
            {
                //// throw CollectionIsReadOnly exception
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
            // Null when the factory gives null or an already valid object for this id.
            return newObject;
        }
        #endregion Add(ObjectId id)

        #region OnObjectAdded
        /// <summary>
        /// Event handler, it is called when an object insertion notification is received.
        /// </summary>
        /// <param name="notification">Property data to add.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Notifications are ignored for read-only views and while a refresh is pending.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // Direct cast, so the notification must carry an ObjectId in the id slot.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                //// if the object isn't available then create new and insert it to the memory collection
                Permission member = this.Repository.Factory.CreatePermission(id);
                // An already valid member with this id is left untouched, preventing duplicates
                // from repeated notifications.
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member, true);
                }
            }
        }
        #endregion
        #region View

        /// <summary>
        /// Get a View Factory of the colletion
        /// </summary>
        public PermissionsViewFactory ViewFactory
        {
            get { return new PermissionsViewFactory(this); }
        }

        /// <summary>
        /// Separate ViewFactory class is created for more user-friendly typed filtered view generation.
        /// </summary>
        public sealed class PermissionsViewFactory : CollectionViewFactory<Permissions, Permission>
        {
            /// <summary>
            /// Internal ctor. Viewfactory could be created only from a valid collection.
            /// </summary>
            /// <param name="collection">The collection</param>
            internal PermissionsViewFactory(Permissions collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create a new view of the collection with a selection filter
            /// </summary>
            /// <param name="filter">The filter for creating a view</param>
            /// <returns>Returns the filtered collection view</returns>
            public Permissions CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required because its text becomes the custom selection filter.
                ArgumentValidator.IsNotNull("filter", filter);

                Permissions newCollection = Collection.Repository.Factory.CreatePermissions(null, true);

                if (newCollection != null)
                {
                    // Settings are copied first so the added filter narrows the source selection.
                    newCollection.Init(Collection);

                    //// Apply the filter
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    //// set the collection as read only since no further changes make sence
                    newCollection.IsReadOnly = true;
                }

                return newCollection;
            }
        }
        #endregion View

        /// <summary>
        /// Create a new instance of bulk collection.
        /// </summary>
        /// <returns>Returns new instance of bulk</returns>
        public PermissionBulk CreateBulk()
        {
            // Builds an empty top-level bulk with no parent.
            return new PermissionBulk(-1, null);
        }

        /// <summary>
        /// Add both collections. The acion will be performed on the server. Bulk could be recursive
        /// </summary>
        /// <param name="bulk">The bulk item</param>
        public void AddMany(PermissionBulk bulk)
        {
            // The read-only check comes before the server call, so a view never sends a bulk
            // insert.
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);

                // Execute runs on the server and returns the raw rows of all created objects.
                List<ArrayList> list = generalBulk.Execute(GetObjectType());

                // Only rows that belong to this collection become members; others stay out of it.
                CreateMembers(list.Where(item => BelongsToCollection(item)), DataLoadingType.None);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }            
        }

        /// <summary>
        /// Create an instance of bulk load collection for the Permissions collection.
        /// </summary>
        public IBulkGeneralLoad<Permissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Result)
        { 	    
        	// General keeps selection settings so the load can be repeated.
        	return new PermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create an instance of bulk load collection that cordinates the loading of other ZalneZa.Repository.Metadata.Objects.Permission collection.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.None, DataReturnType returnType = DataReturnType.Result)
        {
            // ForLoading clears its conditions after each load.
            return new PermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        private sealed class PermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<Permissions>
        {
            private readonly Permissions _collection;

            /// <summary>
            /// Ctor for BulkLoadFactory
            /// </summary>
            /// <param name="bulkLoadType">The Type of the bulk load: General or ForLoading. A general bulk preserves the selection settings for repeated usage, while the ForLoading type empties the conditions after each loading.</param>
            /// <param name="collection">Collection which could init bulk history collection, using filter settings.</param>
            /// <param name="loadingType">The type of motor loading, which can be used for performance reason when lazy action is not needed for certain properties.</param>
            /// <param name="returnType">Specifies the  metod if the found objects should be added to repository cache, or only converted as readonly object loader and returned at the Load method.</param>
            internal PermissionsBulkLoadFactory(BulkLoadType bulkLoadType, Permissions collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.Permission, collection.SelectionSettings, loadingType, returnType)
            {
                // Kept so Load fills this same collection rather than a new one.
                _collection = collection;
            }

            /// <summary>
            /// Load the bulk collection into cache and update the Permissions
            /// </summary>
            public override void Load()
            {
                // Loads into the existing collection through its bulk-loading access.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.Permission.PropertiesOwner);
            }

            /// <summary>
            /// Load the bulk collection into cache and create a new collection with the same Repository settings.
            /// </summary>
            /// <returns>Returns the new Permissions collection.</returns>
            public Permissions LoadToCollection()
            {
                // A fresh collection with no parent receives the result, leaving the source
                // collection unchanged.
                Permissions newCollection = Repository.Factory.CreatePermissions(null, true);

                // The extra true makes the data go into the new collection rather than the source
                // one.
                LoadBulkData(newCollection.BulkLoadingCollectionAccess, ObjectDescriptors.Permission.PropertiesOwner, true);

                return newCollection;
            }
        }
    }
    #endregion

}
