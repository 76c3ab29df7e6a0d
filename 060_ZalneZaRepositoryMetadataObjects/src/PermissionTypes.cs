using System;
using System.Collections;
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
    #region PermissionTypes
    /// <summary>
    /// Represents a collection of <see cref="PermissionType"/> objects.
    /// </summary>
    public class PermissionTypes : DataCollectionBase<PermissionType>
    {
        /// <summary>
        /// Returns the permissionType which belongs to repository. 
        /// If the permissionType is not loaded into the repository cache (or is invisible)
        /// then the permissionType will be loaded from the server.
        /// </summary>
        /// <param name="repository">The repository which has to be searched for the element.</param>
        /// <param name="id">The id of the permissionType.</param>
        /// <param name="checkTypeConsistency">Specifies if an exception should be thrown when the returned permissionType has different type then expected otherwise null is returned.</param>
        /// <returns>The found permissionType or <code>null</code> indicating that the permissionType was not found.</returns>
        internal static PermissionType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the server and falls through to the null
            // result.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                PermissionType permissionType;
                // The user is resolved per repository registration so cache visibility is checked
                // against that user.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                //// Search the item in the repository
                if (repository.Cache.GetObjectIfVisible(user, id, out permissionType, checkTypeConsistency))
                    return permissionType;

                //// Create a collection of PermissionTypes

                var collection = repository.Factory.CreatePermissionTypes(null, true);

                // The factory may return null; in that case nothing is read and null is returned.
                if (collection != null)
                {
                    //// Add the requested permissionType to the filter 
                    collection.Init(id);

                    //// Read the item from repository  
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="PermissionTypes" /> class.
        /// </summary>
        /// <param name="parent">The owner of this collection.</param>
        protected internal PermissionTypes(DataObjectBase parent)
            : base(parent)
        {
        }


        #endregion

        /// <summary>
        /// Get a <b>PermissionType</b> element from the collection by a given unique name.
        /// </summary>
        #region GetPermissionType
        /// <summary>
        /// Gets the <see cref="PermissionType"/> with the specified member name.
        /// </summary>
        public PermissionType this[string memberName]
        {
            get
            {
                // Lookup is a linear scan over the loaded members.
                PermissionType member = Name(memberName);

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
        /// Determines whether the <see cref="PermissionType"/> with the specified name is within the <see cref="PermissionTypes"/>.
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
        /// Gets the <see cref="PermissionType"/> with the specified member name.
        /// <para>If the item is not one of the collection then <c>null</c> is returned.</para>
        /// </summary>
        #region TryGet(String memberName)
        public bool TryGet(string name, out PermissionType item)
        {
            item = Name(name);
            // The out value is null whenever false is returned.
            return item != null;
        }

        public PermissionType TryGet(string name)
        {
            return Name(name);
        }

        private PermissionType Name(string membername)
        {
            // A null name matches nothing, so null never reaches ToUpper below.
            if (membername == null)
                return null;

            // Culture-sensitive upper-case comparison; members with a null Name are skipped and
            // the first match wins.
            foreach (PermissionType member in this)
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            return null;
        }

        #endregion

        #region Extension GetPermissionType

        /// <summary>
        /// Looks up by the id mapped from the enum value through the base id indexer.
        /// </summary>
        public PermissionType this[EPermissionType enumKey] { get { return base[enumKey.Id()]; } }

        #endregion

        #region Metadata
        /// <summary>
        /// Factory method to return the type of the collection.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.PermissionType;
        }


        /// <summary>
        /// Factory method to create a new collection member.
        /// </summary>
        /// <param name="data">Raw data (this usually comes from xml).</param>
        /// <param name="loadingType">Specifies the loading type of the member.</param>
        internal override PermissionType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw id column.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            PermissionType newObject = this.Repository.Factory.CreatePermissionType(id);

            // Data is only applied to an object not yet valid, so an already loaded instance keeps
            // its values.
            if (newObject != null && !newObject.IsValid)
                newObject.InitObjectData(data, loadingType);

            return newObject;
        }


        /// <summary>
        /// When overridden in a derived class, gets a value indicating whether a standard RefreshAll should be called.
        /// </summary>
        internal override bool IsStandardRefresh
        {
            //// the standard Refresh method is not supported when the colection is managed in memory. The Init method with custom filter must be used instead.
            get { return false; }
        }
        #endregion

        #region Add def
        /// <summary>
        /// Add a new instance of the new type to the collection.
        /// </summary>
        public PermissionType Add()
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
        public PermissionType Add(ObjectId id)
        {
            PermissionType newObject = null;
            // Read-only collections reject additions with an exception.
            if (!IsReadOnly)
            {
                //// create a new instance of the object
                PermissionType createdObject = this.Repository.Factory.CreatePermissionType(id);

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
                PermissionType member = this.Repository.Factory.CreatePermissionType(id);
                // An already valid member with this id is left untouched, preventing duplicates.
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
        public PermissionTypesViewFactory ViewFactory
        {
            get { return new PermissionTypesViewFactory(this); }
        }

        /// <summary>
        /// Separate ViewFactory class is created for more user-friendly typed filtered view generation.
        /// </summary>
        public sealed class PermissionTypesViewFactory : CollectionViewFactory<PermissionTypes, PermissionType>
        {
            /// <summary>
            /// Internal ctor. Viewfactory could be created only from a valid collection.
            /// </summary>
            /// <param name="collection">The collection</param>
            internal PermissionTypesViewFactory(PermissionTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create a new view of the collection with a selection filter
            /// </summary>
            /// <param name="filter">The filter for creating a view</param>
            /// <returns>Returns the filtered collection view</returns>
            public PermissionTypes CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required because its text becomes the custom selection filter.
                ArgumentValidator.IsNotNull("filter", filter);

                PermissionTypes newCollection = Collection.Repository.Factory.CreatePermissionTypes(null, true);

                if (newCollection != null)
                {
                    // Settings are copied first so the added filter narrows the source selection.
                    newCollection.Init(Collection);

                    //// Apply the filter
                    newCollection.SelectionSettings.CustomFilters.Add(filter.ToString());

                    //// set the collection as read only since no further changes make sence
                    newCollection.IsReadOnly = true;
                }

                // May be null if the factory could not create the collection.
                return newCollection;
            }
        }
        #endregion View
    }
    #endregion

}
