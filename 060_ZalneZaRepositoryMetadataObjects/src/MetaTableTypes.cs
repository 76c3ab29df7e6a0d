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
    #region MetaTableTypes
    /// <summary>
    /// Represents a collection of <see cref="MetaTableType"/> objects.
    /// </summary>
    public class MetaTableTypes : DataCollectionBase<MetaTableType>
    {
        /// <summary>
        /// Returns the metaTableType which belongs to repository. 
        /// If the metaTableType is not loaded into the repository cache (or is invisible)
        /// then the metaTableType will be loaded from the server.
        /// </summary>
        /// <param name="repository">The repository which has to be searched for the element.</param>
        /// <param name="id">The id of the metaTableType.</param>
        /// <param name="checkTypeConsistency">Specifies if an exception should be thrown when the returned metaTableType has different type then expected otherwise null is returned.</param>
        /// <returns>The found metaTableType or <code>null</code> indicating that the metaTableType was not found.</returns>
        internal static MetaTableType GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the server and falls through to the null
            // result.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                MetaTableType metaTableType;
                // The user is resolved per repository registration so cache visibility is checked
                // against that user, not a shared one.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                //// Search the item in the repository
                if (repository.Cache.GetObjectIfVisible(user, id, out metaTableType, checkTypeConsistency))
                    return metaTableType;

                //// Create a collection of MetaTableTypes

                var collection = repository.Factory.CreateMetaTableTypes(null, true);

                // The factory may return null; in that case nothing is read from the server and
                // null is returned.
                if (collection != null)
                {
                    //// Add the requested metaTableType to the filter 
                    collection.Init(id);

                    //// Read the item from repository  
                    return collection.GetOnlyOne();
                }
            }
            return null;
        }

        #region Creation

        /// <summary>
        /// Initializes a new instance of the <see cref="MetaTableTypes" /> class.
        /// </summary>
        /// <param name="parent">The owner of this collection.</param>
        protected internal MetaTableTypes(DataObjectBase parent)
            : base(parent)
        {
        }


        #endregion

        /// <summary>
        /// Get a <b>MetaTableType</b> element from the collection by a given unique name.
        /// </summary>
        #region GetMetaTableType
        /// <summary>
        /// Gets the <see cref="MetaTableType"/> with the specified member name.
        /// </summary>
        public MetaTableType this[string memberName]
        {
            get
            {
                // Lookup is a linear scan, so each indexer call costs one pass over the loaded
                // members.
                MetaTableType member = Name(memberName);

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
        /// Determines whether the <see cref="MetaTableType"/> with the specified name is within the <see cref="MetaTableTypes"/>.
        /// </summary>
        /// <param name="name">Name of unique identifier.</param>
        /// <returns>
        ///   <c>true</c> if the item with the specified name exists in the collection otherwise, <c>false</c>.
        /// </returns>
        #region ContainsRecord(String)
        public bool ContainsName(string name)
        {
            // Uses the same case-insensitive match as the indexer, but never throws.
            return (Name(name) != null);
        }

        #endregion

        /// <summary>
        /// Gets the <see cref="MetaTableType"/> with the specified member name.
        /// <para>If the item is not one of the collection then <c>null</c> is returned.</para>
        /// </summary>
        #region TryGet(String memberName)
        public bool TryGet(string name, out MetaTableType item)
        {
            item = Name(name);
            // The out value is null whenever false is returned.
            return item != null;
        }

        public MetaTableType TryGet(string name)
        {
            return Name(name);
        }

        private MetaTableType Name(string membername)
        {
            // A null name matches nothing, so null never reaches ToUpper below.
            if (membername == null)
                return null;

            // Comparison upper-cases both sides with the current culture; members with a null Name
            // are skipped, and the first match wins if names repeat.
            foreach (MetaTableType member in this)
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;
            return null;
        }

        #endregion

        #region Extension GetMetaTableType

        /// <summary>
        /// Looks up by the id mapped from the enum value, not by name, so it goes through the base
        /// id indexer.
        /// </summary>
        public MetaTableType this[EMetaTableType enumKey] { get { return base[enumKey.Id()]; } }

        #endregion

        #region Metadata
        /// <summary>
        /// Factory method to return the type of the collection.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.MetaTableType;
        }


        /// <summary>
        /// Factory method to create a new collection member.
        /// </summary>
        /// <param name="data">Raw data (this usually comes from xml).</param>
        /// <param name="loadingType">Specifies the loading type of the member.</param>
        internal override MetaTableType CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the raw id column.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            MetaTableType newObject = this.Repository.Factory.CreateMetaTableType(id);

            // Data is only applied to an object that is not yet valid, so an instance already
            // loaded keeps its current values.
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
        public MetaTableType Add()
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
        public MetaTableType Add(ObjectId id)
        {
            MetaTableType newObject = null;
            // Read-only collections, such as filtered views, reject additions with an exception
            // rather than returning null.
            if (!IsReadOnly)
            {
                //// create a new instance of the object
                MetaTableType createdObject = this.Repository.Factory.CreateMetaTableType(id);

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
            // Null is returned when the factory gives null or an already valid object for this id,
            // so callers must check the result.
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
            // Notifications are ignored for read-only views and while a refresh is pending, since
            // the refresh reloads the members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                // This is a direct cast, so the notification must carry an ObjectId in the id
                // slot.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                //// if the object isn't available then create new and insert it to the memory collection
                MetaTableType member = this.Repository.Factory.CreateMetaTableType(id);
                // An already valid member with this id is left untouched, which keeps repeated
                // notifications from adding it twice.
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
        public MetaTableTypesViewFactory ViewFactory
        {
            // A new factory is created on every access; it holds only a reference to this
            // collection.
            get { return new MetaTableTypesViewFactory(this); }
        }

        /// <summary>
        /// Separate ViewFactory class is created for more user-friendly typed filtered view generation.
        /// </summary>
        public sealed class MetaTableTypesViewFactory : CollectionViewFactory<MetaTableTypes, MetaTableType>
        {
            /// <summary>
            /// Internal ctor. Viewfactory could be created only from a valid collection.
            /// </summary>
            /// <param name="collection">The collection</param>
            internal MetaTableTypesViewFactory(MetaTableTypes collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create a new view of the collection with a selection filter
            /// </summary>
            /// <param name="filter">The filter for creating a view</param>
            /// <returns>Returns the filtered collection view</returns>
            public MetaTableTypes CreateFilteredView(SelectionFilter filter)
            {
                // The filter is required because its text becomes the custom selection filter.
                ArgumentValidator.IsNotNull("filter", filter);

                MetaTableTypes newCollection = Collection.Repository.Factory.CreateMetaTableTypes(null, true);

                if (newCollection != null)
                {
                    // Init copies the source collection settings before the filter is added, so
                    // the filter narrows them rather than being replaced.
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
