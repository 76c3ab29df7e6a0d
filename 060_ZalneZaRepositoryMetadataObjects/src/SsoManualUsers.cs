namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Generated;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using ZalneZa.Repository.Resources;
    using System;
    using System.Collections;
    using System.Linq;
    
    /// <summary>
    /// This collection represents the active SSO manual users accessible in the systems repository.
    /// </summary>
    public class SsoManualUsers : DataCollectionBase<SsoManualUser>
    {
        /// <summary>
        /// Resolves one object by id, first from the repository cache and then by a single-id
        /// select. A null or empty id always yields null, without touching the cache or the
        /// factory.
        /// </summary>
        internal static SsoManualUser GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoManualUser member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache lookup is scoped to the repository user of this registration, so an
                // object cached but not visible to that user falls through to the select below
                // instead of being returned.
                if (repository.Cache.GetObjectIfVisible<SsoManualUser>(user, id, out member, checkTypeConsistency))
                {

                    return member;
                }
                else
                {
                    // A fresh collection with no parent is built just for this one lookup; if the
                    // factory gives back null, the method returns null.
                    var memberCollection = repository.Factory.CreateSsoManualUsers(null, true);
                    if (memberCollection != null)
                    {
                        // Init with an id restricts the selection to that one object; GetOnlyOne
                        // then yields the single match.
                        memberCollection.Init(id);
                        return memberCollection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the SsoManualUsers class.
        /// </summary>
        /// <param name="parent"><see cref="DataObjectBase"/> object which will serve as a parent of this collection.</param>
        protected internal SsoManualUsers(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the <see cref="SsoManualUser"/> with the name property equal to <paramref name="memberName"/> from this collection.
        /// </summary>
        /// <param name="memberName">Name of the <see cref="SsoManualUser"/> member to return. </param>
        /// <returns>The <see cref="SsoManualUser"/> with the name property equal to <paramref name="memberName"/>.</returns>
        public SsoManualUser this[string memberName]
        {
            get
            {
                SsoManualUser member = this.Name(memberName);
                // A missing name only throws when the repository is set to throw from indexers;
                // otherwise the caller gets null and must check for it.
                if (member == null && this.Repository.IndexerThrowsException)
                {
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);
                }

                return member;
            }
        }

        /// <summary>
        /// Determines whether this list contains the specified Name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param>
        /// <returns>bool</returns>
        public bool ContainsName(string name)
        {
            return Name(name) != null;
        }

        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param>
        /// <param name="item">When this method returns, contains the object associated with the specified name, if the object if found; otherwise, <b>null</b>.</param>
        /// <returns>true if the object implementing IId has been found.</returns>
        public bool TryGet(string name, out SsoManualUser item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param> 
        /// <returns>The specified object, if the object if found; otherwise, <b>null</b>.</returns>
        public SsoManualUser TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Returns the <see cref="SsoManualUser"/> with the name property equal to <paramref name="membername"/> from this collection.
        /// </summary>
        /// <param name="membername">Name of the <see cref="SsoManualUser"/> member to return. </param>
        /// <returns>The <see cref="SsoManualUser"/> with the name property equal to <paramref name="membername"/>.</returns>
        private SsoManualUser Name(string membername)
        {
            // A null name never matches, even a member whose Name is null, because such members
            // are skipped below.
            if (membername == null)
            {
                return null;
            }

            // A linear scan over the loaded members, so the cost grows with the collection size.
            // The first match wins if two names differ only in case.
            foreach (SsoManualUser member in this)
            {
                if (member != null && member.Name != null)
                {
                    // The match is case-insensitive through ToUpper with the current culture, so
                    // "admin" and "ADMIN" find the same member.
                    if (member.Name.ToUpper().Equals(membername.ToUpper()))
                    {
                        return member;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Gets the type of the object for which this collection stores objects.
        /// </summary>
        /// <returns>The type of the object stored in this collection.</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.SsoManualUser;
        }

        /// <summary>
        /// Creates a new <see cref="SsoManualUser"/> object that novelongs into this collection and it add into it (without database operation).
        /// </summary>
        /// <param name="data">The data that contain the data..</param>
        /// <param name="loadingType">The loading type indicating the level of the preloaded data.</param>
        /// <returns>A newly created <see cref="SsoManualUser"/> that belongs into this collections.</returns>
        internal override SsoManualUser CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the Id column, so that column must hold a
            // value whose ToString parses as an ObjectId.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = this.Repository.Factory.CreateSsoManualUser(id);
            // The factory may hand back an instance that is already initialised; its data is then
            // kept as is and not overwritten by this row.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// Creates a new <see cref="SsoManualUser"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <returns>A newly created <see cref="SsoManualUser"/> that belongs into this collections.</returns>
        public SsoManualUser Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="SsoManualUser"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <param name="id">Id of the object to create.</param>
        /// <returns>A newly created <see cref="SsoManualUser"/> that belongs into this collections.</returns>
        public SsoManualUser Add(ObjectId id)
        {
            SsoManualUser member = null;

            // A read-only collection, such as a filtered view, always throws here rather than
            // returning null.
            if (!this.IsReadOnly)
            {
                var newMember = this.Repository.Factory.CreateSsoManualUser(id);
                // If the factory returns null or an already valid object for this id, nothing is
                // added and the method returns null.
                if (newMember != null && !newMember.IsValid)
                {
                    newMember.InitNewObject();
                    this.AddMemberToCollection(newMember, true);
                    member = newMember;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return member;
        }

        /// <summary>
        /// Respond to message that this instance's parent has added a new object of the type of this collection.
        /// </summary>
        /// <param name="notification">The notification that contain the data about the new object.</param>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications;
            // the refresh is expected to bring in the new object.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // This cast assumes the notification carries an ObjectId at the Id index, unlike
                // CreateMember, which parses a string.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = this.Repository.Factory.CreateSsoManualUser(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    this.AddMemberToCollection(member, true);
                }
            }
        }

        /// <summary>
        /// Gets the view factory that is used to create new views of this collection.
        /// <remarks>
        /// Example use:
        /// myCollection.ViewFactory.CreateFilteredView( mySelectionFilter ).
        /// </remarks>
        /// </summary>
        /// <value>The view factory.</value>
        public SsoManualUsersViewFactory ViewFactory
        {
            get
            {
                // Each access builds a new factory bound to this collection.
                return new SsoManualUsersViewFactory(this);
            }
        }

        #region Bulk Operations

        /// <summary>
        /// Creates a new <see cref="SsoManualUserBulk"/> that can be used to bulk insert objects of this collection type.
        /// </summary>
        /// <returns>
        /// The <see cref="SsoManualUserBulk"/>.
        /// </returns>
        public SsoManualUserBulk CreateBulk()
        {
            // The bulk starts with an id of -1 and no selection, so it is not tied to this
            // collection's filter.
            return new SsoManualUserBulk(-1, null);
        }

        /// <summary>
        /// Adds the bulklist of <see cref="SsoManualUser"/> objects to the collection.
        /// </summary>
        /// <param name="bulk">The bulklist of the members to add.</param>
        public void AddMany(SsoManualUserBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // The bulk is executed for this object type, and then only the created rows that
                // pass BelongsToCollection become members here. Rows created for other parents are
                // written but not added to this collection.
                var generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                var newCreatedData = generalBulk.Execute(this.GetObjectType());
                this.CreateMembers(data: newCreatedData.Where(this.BelongsToCollection));
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        /// <summary>
        /// Creates an object that can be used to load the collection through bulk load.
        /// <remarks>In this bulk load the data will be returned just to the bulk object and it can not be loaded to the collection.</remarks>
        /// </summary>
        /// <param name="loadingType">The type of loading that will be used for the loaded members.</param>
        /// <param name="returnType">Determines whether to return the loaded data.</param>
        /// <returns>An object used to load the collection in bulk.</returns>
        public IBulkGeneralLoad<SsoManualUsers> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.DoNotReturnData)
        {
            // The General load type returns its data to the bulk object and does not fill this
            // collection.
            return new SsoManualUsersBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates an object that can be used to load the collection through bulk load.
        /// </summary>
        /// <param name="loadingType">The type of loading that will be used for the loaded members.</param>
        /// <param name="returnType">Determines whether to return the loaded data.</param>
        /// <returns>An object used to load the collection in bulk.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.DoNotReturnData)
        {
            // The ForLoading type fills this collection through its bulk-loading access.
            return new SsoManualUsersBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        public sealed class SsoManualUsersViewFactory : CollectionViewFactory<SsoManualUsers, SsoManualUser>
        {
            internal SsoManualUsersViewFactory(SsoManualUsers collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a view of this collection that contains the <see cref="SsoManualUser"/> that match the specified custom filter.
            /// </summary>
            /// <param name="filter">The custom filter that specifies the objects returned by this view (must not be null).</param>
            /// <returns>A view of this collection that contains filtered <see cref="SsoManualUser"/>.</returns>
            public SsoManualUsers CreateFilteredView(SelectionFilter filter)
            {
                // The filter must not be null; the call goes no further than this check.
                ArgumentValidator.IsNotNull("filter", filter);

                SsoManualUsers view = Collection.Repository.Factory.CreateSsoManualUsers(null, true);
                if (view != null)
                {
                    // The view copies the selection of the source collection and then adds the
                    // filter as a custom text filter.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so Add and AddMany on it throw and insert
                    // notifications are ignored.
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #region Bulk Operations Definitions

        private sealed class SsoManualUsersBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoManualUsers>
        {
            private readonly SsoManualUsers _collection;

            /// <summary>
            /// The selection settings of the source collection are captured here, so loads use its
            /// current filter.
            /// </summary>
            internal SsoManualUsersBulkLoadFactory(BulkLoadType bulkLoadType, SsoManualUsers collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoManualUser, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                // Loads into the source collection itself.
                this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualUser.PropertiesOwner);
            }


            public SsoManualUsers LoadToCollection()
            {
                // Loads into a new parentless collection, leaving the source collection untouched.
                var bulkLoadCollection = this.Repository.Factory.CreateSsoManualUsers(null, true);
                this.LoadBulkData(bulkLoadCollection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoManualUser.PropertiesOwner, true);
                return bulkLoadCollection;
            }
        }
        #endregion
    }
}
