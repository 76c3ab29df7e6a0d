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
    /// Dashboard Widget Network Nodes collection
    /// </summary>
    public class DashboardWidgetNetworkNodes : DataCollectionBase<DashboardWidgetNetworkNode>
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
        internal static DashboardWidgetNetworkNode GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null straight away, with no cache or store lookup.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardWidgetNetworkNode tmpMember;
                // The cache answers per repository user, so an object this user cannot see is
                // treated as not cached and is looked up in the store instead.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // Check if it is in the cache already
                if (repository.Cache.GetObjectIfVisible(user, id, out tmpMember, checkTypeConsistency))
                    return tmpMember;

                // This is a parentless internal collection used only for the lookup; it is not
                // attached to any owner and is left behind after the call.
                var objectsCollection = repository.Factory.CreateDashboardWidgetNetworkNodes(null, true);
                if (objectsCollection != null)
                {
                    // The collection is scoped to the single id before GetOnlyOne runs, so at most
                    // one member is expected back.
                    objectsCollection.Init(id);
                    return objectsCollection.GetOnlyOne();
                }
            }

            // Reached for an empty id or when the factory gives no collection; callers must handle
            // null.
            return null;
        }
        #endregion

        /// <summary>
        /// Create new collection based on some parent
        /// </summary>
        /// <param name="parent"></param>
        protected internal DashboardWidgetNetworkNodes(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Extenders

        /// <summary>
        /// Evaluate type for the object
        /// </summary>
        /// <returns></returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardWidgetNetworkNode;
        }

        /// <summary>
        /// Create new (and maybe empty) member
        /// </summary>
        /// <param name="data"></param>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        internal override DashboardWidgetNetworkNode CreateMember(ArrayList data, DataLoadingType loadingType)
        {   
            // The id is rebuilt from the text form of the Id column, so the row must hold that
            // column at the index the descriptor gives.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            // The factory may hand back an instance that already exists; only an instance not yet
            // valid is filled from the row, so a loaded instance keeps its current data.
            var newMemberObject = this.Repository.Factory.CreateDashboardWidgetNetworkNode(id);
            if (newMemberObject != null)
            {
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
        public DashboardWidgetNetworkNode Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new object into collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DashboardWidgetNetworkNode Add(ObjectId id)
        {
            DashboardWidgetNetworkNode newMemberObject = null;
            // A read-only collection, such as a filtered view, throws instead of adding.
            if (!this.IsReadOnly)
            {
                var createdObject = this.Repository.Factory.CreateDashboardWidgetNetworkNode(id);
                if (createdObject != null)
                {
                    // An id that already maps to a valid object is not added again, and null is
                    // returned for it.
                    if (!createdObject.IsValid)
                    {
                        // The new object is initialised before the parent link is set, so the link
                        // is not lost to the initialisation.
                        createdObject.InitNewObject();

                        // check if not child collection and set parent accordingly
                        if (this.ParentObject is DashboardWidgetNetwork)
                            createdObject.DashboardWidgetNetwork = (DashboardWidgetNetwork)this.ParentObject;
                        // check if not child collection and set parent accordingly
                        if (this.ParentObject is DashboardWidget)
                            createdObject.DashboardWidget = (DashboardWidget)this.ParentObject;
                        // The member joins this collection only after its parent link is set.
                        this.AddMemberToCollection(createdObject);
                        newMemberObject = createdObject;
                    }
                }
            }
            else
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());

            // Null here means the factory gave nothing or the id already existed, not that the add
            // failed with an error.
            return newMemberObject;
        }
        #endregion

        /// <summary>
        /// Processes notifications about added object into any collection. Check if relevant and if yes then add item into this object collection and also into cache.
        /// </summary>
        /// <param name="notification"></param>
        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications;
            // the refresh is expected to bring the new row in.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The notification carries the id as an ObjectId already, so it is cast, unlike
                // the text parse in CreateMember.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var newMemberObject = this.Repository.Factory.CreateDashboardWidgetNetworkNode(id);
                if (newMemberObject != null)
                {
                    // An object already valid is already known, so the notification adds no
                    // duplicate.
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
        public DashboardWidgetNetworkNodesViewFactory ViewFactory { get { return new DashboardWidgetNetworkNodesViewFactory(this); } }

        /// <summary>
        /// Collection Factory
        /// </summary>
        public sealed class DashboardWidgetNetworkNodesViewFactory : CollectionViewFactory<DashboardWidgetNetworkNodes, DashboardWidgetNetworkNode>
        {
            /// <summary>
            /// Memberwise initialization
            /// </summary>
            /// <param name="collection"></param>
            internal DashboardWidgetNetworkNodesViewFactory(DashboardWidgetNetworkNodes collection) : base(collection) { }
            /// <summary>
            /// Creates collection view using the filter specified. 
            /// </summary>
            /// <param name="filter">Filter</param> 
            /// <returns>Filtered view</returns>
            public DashboardWidgetNetworkNodes CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var viewCollection = Collection.Repository.Factory.CreateDashboardWidgetNetworkNodes(null, true);

                if (viewCollection != null)
                {
                    // The view starts from this collection's selection, and the filter is added on
                    // top of it as text.
                    viewCollection.Init(Collection);
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany throw on them and insert
                    // notifications are ignored.
                    viewCollection.IsReadOnly = true;
                }

                return viewCollection;
            }
        }
        #endregion

        #region Bulk Collection Interface

        #region Standard interface

        /// <summary>
        /// Create Bulk Structure which can be used for bulk adding DashboardWidgetNetworkNodes
        /// </summary>
        public DashboardWidgetNetworkNodeBulk CreateBulk()
        {
            // Nodes pass no parent id provider to the bulk, unlike widgets and networks, since a
            // node can belong to either a network or a widget.
            return new DashboardWidgetNetworkNodeBulk(-1, null);
        }

        /// <summary>
        /// Add one bulk into collection. Note that you need to create and fill byte array in order to pass it to this function.
        /// </summary>
        /// <param name="bulk">The members to be added. In order to create such structure use Repository.BulkFactory.CreateBulk() or</param>
        public void AddMany(DashboardWidgetNetworkNodeBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // Validate bulk structure and transform it to general form
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                // Only rows that pass BelongsToCollection become members; the others are inserted
                // but do not show up in this collection.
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
        public IBulkGeneralLoad<DashboardWidgetNetworkNodes> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            return new DashboardWidgetNetworkNodesBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// General call for loading into collection
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            return new DashboardWidgetNetworkNodesBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Bulk loading factory for DashboardWidgetNetworkNodes
        /// </summary>
        private sealed class DashboardWidgetNetworkNodesBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardWidgetNetworkNodes>
        {
            #region Members

            /// <summary>
            /// Actual collection
            /// </summary>
            private readonly DashboardWidgetNetworkNodes _collection;

            #endregion

            /// <summary>
            /// Factory constructor
            /// </summary>
            /// <param name="bulkLoadType"></param>
            /// <param name="collection"></param>
            /// <param name="loadingType"></param>
            /// <param name="returnType"></param>
            internal DashboardWidgetNetworkNodesBulkLoadFactory(BulkLoadType bulkLoadType, DashboardWidgetNetworkNodes collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetworkNode, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            #region Resulting logic

            /// <summary>
            /// To collection 
            /// </summary>
            public override void Load()
            {
                // Load fills this collection in place; the false flag is the opposite of the one
                // LoadToCollection passes when it fills a fresh collection.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetworkNode.PropertiesOwner, false);
            }

            /// <summary>
            /// To collection
            /// </summary>
            /// <returns></returns>
            public DashboardWidgetNetworkNodes LoadToCollection()
            {
                // A new parentless collection is returned, and the source collection is left
                // unchanged.
                var collection = this.Repository.Factory.CreateDashboardWidgetNetworkNodes(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidgetNetworkNode.PropertiesOwner, true);

                return collection;
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
