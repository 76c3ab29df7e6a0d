using System;
using System.Collections;
using System.Linq;

using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;

using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Dashboard Widget Networks collection
    /// </summary>
    public class DashboardWidgetNetworks : DataCollectionBase<DashboardWidgetNetwork>
    {
        #region Internal Get or Select Operation
        /// <summary>
        /// Optimized operation which does not create a collection or a selection process
        /// In case object is filtered it will be not found in the collection
        /// If object does not exist in the repository, then null is returned. You can check evaluate object valid flag to check if the member is valid
        /// </summary>
        /// <param name="repository">Actual repository</param>
        /// <param name="id">Id of the object</param>
        /// <param name="checkTypeConsistency">If true then types consistency will be checked. Throw exception if preloaded object is of wrong type.</param>
        /// <returns></returns>
        internal static DashboardWidgetNetwork GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null at once, with no cache or store lookup.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardWidgetNetwork tmpMember;
                // Cache visibility is checked per repository user, so an object hidden from this
                // user is fetched from the store.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // Check if it is in the cache already
                if (repository.Cache.GetObjectIfVisible(user, id, out tmpMember, checkTypeConsistency))
                    return tmpMember;

                // This is a throwaway, parentless collection used only to select the one id.
                var objectsCollection = repository.Factory.CreateDashboardWidgetNetworks(null, true);
                if (objectsCollection != null)
                {
                    objectsCollection.Init(id);
                    // Init(id) limits the selection to that id, so GetOnlyOne sees at most that
                    // object.
                    return objectsCollection.GetOnlyOne();
                }
            }

            // Null means an empty id or no collection from the factory.
            return null;
        }
        #endregion

        /// <summary>
        /// Create new collection based on some parent
        /// </summary>
        /// <param name="parent"></param>
        protected internal DashboardWidgetNetworks(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Named member collection operations

        /// <summary>
        /// Get member of the collection by its name
        /// </summary>
        /// <param name="memberName">Key</param>
        /// <returns>Return member. If member does not exist, then null is returned. If IndexerThrowsException flag is set then InvalidOperationException is thrown.</returns>
        public DashboardWidgetNetwork this[string memberName]
        {
            get 
            {
                // The name match ignores case through ToUpper; a null key and members with a null
                // name never match.
                DashboardWidgetNetwork member = this.Name(memberName);

                // Whether a missing name gives null or an exception depends on the repository
                // setting, so callers should handle both.
                if (member == null && this.Repository.IndexerThrowsException)
                    throw new MemberDoesNotExistOrIsNotAccessibleException(this.GetType(), this.GetObjectType(), memberName);

                return member;
            }
        }

        /// <summary>
        /// Check if there is any member with the key, return true if key is found.
        /// </summary>
        /// <param name="name"></param>
        /// <returns>true if there is any member with that key; otherwise false.</returns>
        public bool ContainsName(string name)
        {
            // This has the same case-insensitive match as the indexer but never throws.
            return this.Name(name) != null;
        }

        /// <summary>
        /// Try to get member of the collection.
        /// </summary>
        /// <param name="name">Key</param>
        /// <param name="item">Return item</param>
        /// <returns>true if item corresponding to the name is returned; otherwise false.</returns>
        public bool TryGet(string name, out DashboardWidgetNetwork item)
        {
            item = this.Name(name);
            return item != null;
        }

        /// <summary>
        /// Try to get member of the collection
        /// </summary>
        /// <param name="name">Key</param>
        /// <returns>Member or null</returns>
        public DashboardWidgetNetwork TryGet(string name)
        {
            return this.Name(name);
        }
        
        /// <summary>
        /// Name access to member collection. Return null if there is no such an item.
        /// </summary>
        /// <param name="membername"></param>
        /// <returns></returns>
        private DashboardWidgetNetwork Name(string membername)
        {
            // A null name returns null instead of throwing in ToUpper.
            if (membername == null)
                return null;

            // The search is linear and the first match wins, so with duplicate names differing
            // only in case, the earlier member is returned.
            foreach (DashboardWidgetNetwork member in this)
                if (member != null && member.Name != null && member.Name.ToUpper().Equals(membername.ToUpper()))
                    return member;

            return null;
        }
        #endregion

        #region Extenders

        /// <summary>
        /// Evaluate type for the object
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardWidgetNetwork;
        }

        /// <summary>
        /// Create new (and maybe empty) member
        /// </summary>
        /// <param name="data"></param>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        internal override DashboardWidgetNetwork CreateMember(ArrayList data, DataLoadingType loadingType)
        {   
            // The Id column is read as text and parsed, so it must be present at the descriptor's
            // index.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            var newMemberObject = this.Repository.Factory.CreateDashboardWidgetNetwork(id);
            if (newMemberObject != null)
            {
                // An instance the factory already holds as valid is returned unchanged and is not
                // overwritten from this row.
                if (!newMemberObject.IsValid)
                    newMemberObject.InitObjectData(data, loadingType);
            }
            return newMemberObject;
        }

        #region Add operation

        /// <summary>
        /// Add new object into collection. Create new Id.
        /// </summary>
        /// <returns></returns>
        public DashboardWidgetNetwork Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new object into collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DashboardWidgetNetwork Add(ObjectId id)
        {
            DashboardWidgetNetwork newMemberObject = null;
            // Read-only collections throw; this is the only case that throws.
            if (!this.IsReadOnly)
            {
                var createdObject = this.Repository.Factory.CreateDashboardWidgetNetwork(id);
                if (createdObject != null)
                {
                    // An id that is already valid yields null instead of a duplicate member.
                    if (!createdObject.IsValid)
                    {
                        createdObject.InitNewObject();
                        // ParentObject is dereferenced here, so adding to a parentless collection
                        // that is not read-only fails at this line.
                        createdObject.IDDashboard = this.ParentObject.Id;
                        // The dashboard link is set before the member joins the collection.
                        this.AddMemberToCollection(createdObject);
                        newMemberObject = createdObject;
                    }
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());

            return newMemberObject;
        }
        #endregion

        /// <summary>
        /// Processes notifications about added object into any collection. Check if relevant and if yes then add item into this object collection and also into cache.
        /// </summary>
        /// <param name="notification"></param>
        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Notifications are skipped while read-only or when a refresh is already pending.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var newMemberObject = this.Repository.Factory.CreateDashboardWidgetNetwork(id);
                if (newMemberObject != null)
                {
                    // Objects already valid are known, so they are not added a second time.
                    if (!newMemberObject.IsValid)
                    {
                        newMemberObject.InitObjectData(notification);
                        this.AddMemberToCollection(newMemberObject);
                    }
                }
            }
        }
        #endregion

        #region Simplified Collection Factory Interface

        /// <summary>
        /// Subproperties
        /// </summary>
        public DashboardWidgetNetworksViewFactory ViewFactory { get { return new DashboardWidgetNetworksViewFactory(this); } }

        /// <summary>
        /// Collection Factory
        /// </summary>
        public sealed class DashboardWidgetNetworksViewFactory : CollectionViewFactory<DashboardWidgetNetworks, DashboardWidgetNetwork>
        {
            /// <summary>
            /// Memberwise initialization
            /// </summary>
            /// <param name="collection"></param>
            internal DashboardWidgetNetworksViewFactory(DashboardWidgetNetworks collection) : base(collection) { }
            /// <summary>
            /// Creates collection view using the filter specified. 
            /// </summary>
            /// <param name="filter">Filter</param> 
            /// <returns>Filtered view</returns>
            public DashboardWidgetNetworks CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is built.
                ArgumentValidator.IsNotNull("filter", filter);

                var viewCollection = Collection.Repository.Factory.CreateDashboardWidgetNetworks(null, true);

                if (viewCollection != null)
                {
                    // The view copies this collection's selection and then narrows it with the
                    // filter text.
                    viewCollection.Init(Collection);
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so writes through it throw.
                    viewCollection.IsReadOnly = true;
                }

                return viewCollection;
            }
        }
        #endregion

        #region Bulk Collection Interface

        #region Standard interface

        /// <summary>
        /// Create Bulk Structure which can be used for bulk adding DashboardWidgetNetworks
        /// </summary>
        public DashboardWidgetNetworkBulk CreateBulk()
        {
            // The parent id is read lazily through the lambda when the bulk asks for it, not when
            // the bulk is created.
            return new DashboardWidgetNetworkBulk(1, () => { return this.ParentObject.Id; } );
        }

        /// <summary>
        /// Add one bulk into collection. Note that you need to create and fill byte array in order to pass it to this function.
        /// </summary>
        /// <param name="bulk">The members to be added. In order to create such structure use Repository.BulkFactory.CreateBulk() or</param>
        public void AddMany(DashboardWidgetNetworkBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // Validate bulk structure and transform it to general form
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                // Members are created only for inserted rows that BelongsToCollection accepts.
                var result = generalBulk.Execute(GetObjectType());
                // Result can not be null here, see transform function!
                this.CreateMembers(result.Where(BelongsToCollection));
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
        }
        #endregion

        #region Load related interface

        /// <summary>
        /// General call for loaded object creation.
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public IBulkGeneralLoad<DashboardWidgetNetworks> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            return new DashboardWidgetNetworksBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// General call for loading into collection
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            // This is the ForLoading variant of the same factory; Load fills this collection.
            return new DashboardWidgetNetworksBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Bulk loading factory for DashboardWidgetNetworks
        /// </summary>
        private sealed class DashboardWidgetNetworksBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardWidgetNetworks>
        {
            #region Members

            /// <summary>
            /// Actual collection
            /// </summary>
            private readonly DashboardWidgetNetworks _collection;

            #endregion

            /// <summary>
            /// Factory constructor
            /// </summary>
            /// <param name="bulkLoadType"></param>
            /// <param name="collection"></param>
            /// <param name="loadingType"></param>
            /// <param name="returnType"></param>
            internal DashboardWidgetNetworksBulkLoadFactory(BulkLoadType bulkLoadType, DashboardWidgetNetworks collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetwork, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            #region Resulting logic

            /// <summary>
            /// To collection 
            /// </summary>
            public override void Load()
            {
                // Loads into the existing collection, passing false; LoadToCollection passes true
                // for its fresh one.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetwork.PropertiesOwner, false);
            }

            /// <summary>
            /// To collection
            /// </summary>
            /// <returns></returns>
            public DashboardWidgetNetworks LoadToCollection()
            {
                // This returns a separate parentless collection and leaves the source as it is.
                var collection = this.Repository.Factory.CreateDashboardWidgetNetworks(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetwork.PropertiesOwner, true);

                return collection;
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
