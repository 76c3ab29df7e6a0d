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
    /// This collection represents the active SSO permissions accessible in the systems repository.
    /// </summary>
    public class SsoPermissions : DataCollectionBase<SsoPermission>
    {
        /// <summary>
        /// Same lookup as for manual users. A null or empty id gives null; otherwise the cache
        /// visible to the registration's user is tried before a single-id select.
        /// </summary>
        internal static SsoPermission GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                SsoPermission member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // Objects the user cannot see in the cache fall through to a fresh select.
                if (repository.Cache.GetObjectIfVisible<SsoPermission>(user, id, out member, checkTypeConsistency))
                {

                    return member;
                }
                else
                {
                    var memberCollection = repository.Factory.CreateSsoPermissions(null, true);
                    if (memberCollection != null)
                    {
                        memberCollection.Init(id);
                        return memberCollection.GetOnlyOne();
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Initializes a new instance of the SsoPermissions class.
        /// </summary>
        /// <param name="parent"><see cref="DataObjectBase"/> object which will serve as a parent of this collection.</param>
        protected internal SsoPermissions(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary>
        /// Returns the <see cref="SsoPermission"/> with the name property equal to <paramref name="memberName"/> from this collection.
        /// </summary>
        /// <param name="memberName">Name of the <see cref="SsoPermission"/> member to return. </param>
        /// <returns>The <see cref="SsoPermission"/> with the name property equal to <paramref name="memberName"/>.</returns>
        public SsoPermission this[string memberName]
        {
            get
            {
                SsoPermission member = this.Name(memberName);
                // Throws only when the repository's IndexerThrowsException is set; otherwise
                // returns null.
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
        public bool TryGet(string name, out SsoPermission item)
        {
            item = Name(name);
            return item != null;
        }

        /// <summary>
        /// Gets the object with the specified name.
        /// </summary>
        /// <param name="name">The name of the object to seek.</param> 
        /// <returns>The specified object, if the object if found; otherwise, <b>null</b>.</returns>
        public SsoPermission TryGet(string name)
        {
            return Name(name);
        }

        /// <summary>
        /// Returns the <see cref="SsoPermission"/> with the name property equal to <paramref name="membername"/> from this collection.
        /// </summary>
        /// <param name="membername">Name of the <see cref="SsoPermission"/> member to return. </param>
        /// <returns>The <see cref="SsoPermission"/> with the name property equal to <paramref name="membername"/>.</returns>
        private SsoPermission Name(string membername)
        {
            // A null name always returns null.
            if (membername == null)
            {
                return null;
            }

            // The first member whose name matches ignoring case is returned. Members with a null
            // Name are skipped.
            foreach (SsoPermission member in this)
            {
                if (member != null && member.Name != null)
                {
                    // The comparison uses ToUpper with the current culture.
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
            return ObjectDescriptors.SsoPermission;
        }

        /// <summary>
        /// Creates a new <see cref="SsoPermission"/> object that novelongs into this collection and it add into it (without database operation).
        /// </summary>
        /// <param name="data">The data that contain the data..</param>
        /// <param name="loadingType">The loading type indicating the level of the preloaded data.</param>
        /// <returns>A newly created <see cref="SsoPermission"/> that belongs into this collections.</returns>
        internal override SsoPermission CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The Id column value must give an ObjectId through its ToString.
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = this.Repository.Factory.CreateSsoPermission(id);
            // An already valid instance from the factory keeps its data.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        /// Creates a new <see cref="SsoPermission"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <returns>A newly created <see cref="SsoPermission"/> that belongs into this collections.</returns>
        public SsoPermission Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new <see cref="SsoPermission"/> object and it add in to this collection (with a database operation).
        /// </summary>
        /// <param name="id">Id of the object to create.</param>
        /// <returns>A newly created <see cref="SsoPermission"/> that belongs into this collections.</returns>
        public SsoPermission Add(ObjectId id)
        {
            SsoPermission member = null;

            // On a read-only collection this throws; otherwise it may still return null when the
            // factory returns nothing new.
            if (!this.IsReadOnly)
            {
                var newMember = this.Repository.Factory.CreateSsoPermission(id);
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
            // Read-only views and collections with a pending refresh do not add notified objects.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The Id in the notification is cast directly, so it must already be an ObjectId.
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = this.Repository.Factory.CreateSsoPermission(id);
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
        public SsoPermissionsViewFactory ViewFactory
        {
            get
            {
                return new SsoPermissionsViewFactory(this);
            }
        }

        #region Bulk Operations

        /// <summary>
        /// Creates a new <see cref="SsoPermissionBulk"/> that can be used to bulk insert objects of this collection type.
        /// </summary>
        /// <returns>
        /// The <see cref="SsoPermissionBulk"/>.
        /// </returns>
        public SsoPermissionBulk CreateBulk()
        {
            // Created with id -1 and no selection.
            return new SsoPermissionBulk(-1, null);
        }

        /// <summary>
        /// Adds the bulklist of <see cref="SsoPermission"/> objects to the collection.
        /// </summary>
        /// <param name="bulk">The bulklist of the members to add.</param>
        public void AddMany(SsoPermissionBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // Only the created rows that belong to this collection are turned into members.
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
        public IBulkGeneralLoad<SsoPermissions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.DoNotReturnData)
        {
            // The General type leaves this collection unchanged.
            return new SsoPermissionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates an object that can be used to load the collection through bulk load.
        /// </summary>
        /// <param name="loadingType">The type of loading that will be used for the loaded members.</param>
        /// <param name="returnType">Determines whether to return the loaded data.</param>
        /// <returns>An object used to load the collection in bulk.</returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.NotLoaded, DataReturnType returnType = DataReturnType.DoNotReturnData)
        {
            // The ForLoading type loads into this collection.
            return new SsoPermissionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        public sealed class SsoPermissionsViewFactory : CollectionViewFactory<SsoPermissions, SsoPermission>
        {
            internal SsoPermissionsViewFactory(SsoPermissions collection) : base(collection)
            {
            }

            /// <summary>
            /// Creates a view of this collection that contains the <see cref="SsoPermission"/> that match the specified custom filter.
            /// </summary>
            /// <param name="filter">The custom filter that specifies the objects returned by this view (must not be null).</param>
            /// <returns>A view of this collection that contains filtered <see cref="SsoPermission"/>.</returns>
            public SsoPermissions CreateFilteredView(SelectionFilter filter)
            {
                // Throws for a null filter.
                ArgumentValidator.IsNotNull("filter", filter);

                SsoPermissions view = Collection.Repository.Factory.CreateSsoPermissions(null, true);
                if (view != null)
                {
                    // Inherits the source selection plus the filter text and is marked read-only.
                    view.Init(Collection);
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }

        #region Bulk Operations Definitions

        private sealed class SsoPermissionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<SsoPermissions>
        {
            private readonly SsoPermissions _collection;

            /// <summary>
            /// Uses the source collection's selection settings.
            /// </summary>
            internal SsoPermissionsBulkLoadFactory(BulkLoadType bulkLoadType, SsoPermissions collection, DataLoadingType loadingType, DataReturnType returnType) : base(bulkLoadType, collection.Repository, ObjectDescriptors.SsoPermission, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            public override void Load()
            {
                this.LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoPermission.PropertiesOwner);
            }


            public SsoPermissions LoadToCollection()
            {
                // Returns a separate parentless collection filled with the loaded data.
                var bulkLoadCollection = this.Repository.Factory.CreateSsoPermissions(null, true);
                this.LoadBulkData(bulkLoadCollection.BulkLoadingCollectionAccess, ObjectDescriptors.SsoPermission.PropertiesOwner, true);
                return bulkLoadCollection;
            }
        }
        #endregion
    }
}
