using System;
using ZalneZa.Common;
using System.Collections;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects.View;
using ObjectDescriptor=ZalneZa.Repository.Common.Metadata.ObjectDescriptor;
using ObjectDescriptors=ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of Visual Framework Menu Action histories
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "By design")]
    public class VisualFrameworkMenuActionHistories : HistoryCollectionBase<VisualFrameworkMenuActionHistory>
    {
        /// <inheritdoc/>
        protected override VisualFrameworkMenuActionHistory CreateHistory()
        {
            // Each history entry is created for the same parent object as the collection.
            return Repository.Factory.CreateVisualFrameworkMenuActionHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// Represents a past Visual Framework Menu Action
    /// </summary>
    public class VisualFrameworkMenuActionHistory : HistoryBase
    {
        /// <summary>
        /// Created only by the repository factory for the object whose past versions it reads.
        /// </summary>
        internal VisualFrameworkMenuActionHistory(DataObjectBase parent) : base(parent) {}
        
        /// <summary>
        /// Link to a visual framework action
        /// </summary>
        public ObjectId IDVisualFrameworkAction { get { OnAccess(); return RawData.GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkAction); } }
        
        /// <summary>
        /// Link to a menu that belongs to the visual framework object
        /// </summary>
        public ObjectId IDVisualFrameworkMenu { get { OnAccess(); return RawData.GetValue<ObjectId>(VisualFrameworkMenuAction.ObjectType.Properties.IDVisualFrameworkMenu); } }
    }

    /// <summary>
    /// Represents a collection of Visual Framework Menu Actions
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "By design")]
    public class VisualFrameworkMenuActions : DataCollectionBase<VisualFrameworkMenuAction>
    {
        /// <summary>
        /// The repository cache is tried first for objects the current user can see; only on a miss
        /// is a single object selected by its Id. A null or empty Id returns null.
        /// </summary>
        internal static VisualFrameworkMenuAction GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                VisualFrameworkMenuAction member;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                if (repository.Cache.GetObjectIfVisible(user, id, out member, checkTypeConsistency))
                {
                    return member;
                }

                var visualFrameworkMenuActions = repository.Factory.CreateVisualFrameworkMenuActions(null, true);
                if (visualFrameworkMenuActions != null)
                {
                    visualFrameworkMenuActions.Init(id);
                    return visualFrameworkMenuActions.GetOnlyOne();
                }
            }
            return null;
        }

        ///<inheritdoc/>
        protected internal VisualFrameworkMenuActions(DataObjectBase parent) : base(parent) { }
        
        internal override ObjectDescriptor GetObjectType() { return ObjectDescriptors.VisualFrameworkMenuAction; }

        /// <summary>
        /// The member is taken from the factory by Id. Data is applied only when that object is not
        /// valid yet, so an existing valid instance keeps its current state.
        /// </summary>
        internal override VisualFrameworkMenuAction CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var visualFrameworkMenuAction = Repository.Factory.CreateVisualFrameworkMenuAction(id);
            if (visualFrameworkMenuAction != null && !visualFrameworkMenuAction.IsValid)
            {
                visualFrameworkMenuAction.InitObjectData(data, loadingType);
            }

            return visualFrameworkMenuAction;
        }

        ///<inheritdoc cref="Add(ObjectId id)"/>
        /// <summary>
        /// <para>Add a new VisualFrameworkMenuAction object. New object id will be automatically generated.</para>
        /// <para>Returned object is attached to the repository but not to the collection.</para>
        /// </summary>
        /// <returns>Added VisualFrameworkMenuAction object.</returns>
        public VisualFrameworkMenuAction Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add a new VisualFrameworkMenuAction object with specified object id. 
        /// Returned objecst is attached to the repository but not to the collection.
        /// </summary>
        /// <param name="id">ObjectId of a new object</param>
        /// <returns>Added VisualFrameworkMenuAction object.</returns>
        /// <exception cref="Exceptions.CollectionIsReadOnlyException">when collection IsReadOnly</exception>
        public VisualFrameworkMenuAction Add(ObjectId id)
        {
            VisualFrameworkMenuAction result = null;
            if (!IsReadOnly)
            {
                var visualFrameworkMenuAction = Repository.Factory.CreateVisualFrameworkMenuAction(id);
                // If the factory gives an object that is already valid, nothing is added and null
                // is returned.
                if (visualFrameworkMenuAction != null && !visualFrameworkMenuAction.IsValid)
                {
                    visualFrameworkMenuAction.InitNewObject();
                    // When the collection belongs to a menu, the new action is linked to it at
                    // once; this also runs the parent-change step.
                    if (ParentObject is VisualFrameworkMenu) { visualFrameworkMenuAction.VisualFrameworkMenu = (VisualFrameworkMenu)ParentObject; }
                    AddMemberToCollection(visualFrameworkMenuAction, true);
                    result = visualFrameworkMenuAction;
                }
            }
            else throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
            return result;
        }

        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections waiting for a refresh ignore insert notifications;
            // the refresh loads the new member anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var visualFrameworkMenuAction = Repository.Factory.CreateVisualFrameworkMenuAction(id);
                if (visualFrameworkMenuAction != null && !visualFrameworkMenuAction.IsValid)
                {
                    visualFrameworkMenuAction.InitObjectData(notification);
                    AddMemberToCollection(visualFrameworkMenuAction, true);
                }
            }
        }

        #region Bulk factory methods

        /// <summary>
        /// Create view factory for the current collection
        /// </summary>
        /// <returns>VisualFrameworkMenuActionsViewFactory</returns>
        public VisualFrameworkMenuActionsViewFactory ViewFactory
        {
            get { return new VisualFrameworkMenuActionsViewFactory(this); }
        }
             
        /// <summary>
        /// Create bulk object for bulk insert operation
        /// </summary>
        /// <returns>VisualFrameworkMenuActionBulk</returns>
        public VisualFrameworkMenuActionBulk CreateBulk()
        {
            // The bulk reads the parent Id only when it is needed, so it takes the Id the parent
            // has at that moment.
            return new VisualFrameworkMenuActionBulk(2, () => ParentObject.Id);
        }

        /// <summary>
        /// Execute bulk insert operation
        /// </summary>
        /// <param name="bulk">Bulk insert structure</param>
        public void AddMany(VisualFrameworkMenuActionBulk bulk)
        {
            if (!IsReadOnly)
            {
                var generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                var bulkResult = generalBulk.Execute(GetObjectType());
                // A bulk insert can return rows that belong to other menus; only those that match
                // this collection become members.
                var belongingArrays = bulkResult.Where(x => BelongsToCollection(x)).ToList();
                CreateMembers(belongingArrays, DataLoadingType.Full);
            }
            else throw new Exceptions.CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        /// Create bulk load 
        /// </summary>
        /// <param name="loadingType">The type of the data that will be selected using bulk</param>
        /// <param name="returnType">Whether to return data of the object (Full) or only it's id (ObjectId)</param>
        /// <returns>The factory object - both IBulkCollectionLoad and IBulkGeneralLoad</returns> 
        public IBulkGeneralLoad<VisualFrameworkMenuActions> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Full)
        {
            return new VisualFrameworkMenuActionsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Create bulk loader for parallel collections loading
        /// </summary>
        /// <param name="loadingType">The type of the data that will be selected using bulk</param>
        /// <param name="returnType">Whether to return data of the object (Full) or only it's id (ObjectId)</param>
        /// <returns>The factory object - both IBulkCollectionLoad and IBulkGeneralLoad</returns> 
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Full, DataReturnType returnType = DataReturnType.Full)
        {
            return new VisualFrameworkMenuActionsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        #region View factory

        /// <summary>
        /// Is class responsible for creating views of VisualFrameworkMenuActions collection. Instance of this class 
        /// can be ceated by using ViewFactory property of VisualFrameworkMenuActions class.
        /// </summary>
        public sealed class VisualFrameworkMenuActionsViewFactory : CollectionViewFactory<VisualFrameworkMenuActions, VisualFrameworkMenuAction>
        {
            internal VisualFrameworkMenuActionsViewFactory(VisualFrameworkMenuActions collection) : base(collection) {}

            ///<inheritdoc/>
            /// <summary>
            /// Creates a view of VisualFrameworkMenuActions using filter specified as parameter. 
            /// This filter will be manualy added to the standard filtering which is specified in 
            /// definition of the collection.
            /// </summary>
            /// <param name="filter">Additional filter</param>
            /// <returns>Create view of VisualFrameworkMenuActions</returns>
            public VisualFrameworkMenuActions CreateFilteredView(SelectionFilter filter)
            {
                // A null filter is rejected before any view is built.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                // The view is a new collection built from this one plus the extra filter; it is
                // read-only, so Add throws on it.
                var result = Collection.Repository.Factory.CreateVisualFrameworkMenuActions(null, true);
                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }
                return result;
            }
        }
        #endregion

        #region Bulk load factory method's class
        
        private sealed class VisualFrameworkMenuActionsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<VisualFrameworkMenuActions>
        {
            private readonly VisualFrameworkMenuActions _collection;

            internal VisualFrameworkMenuActionsBulkLoadFactory(BulkLoadType bulkLoadType, VisualFrameworkMenuActions collection, DataLoadingType loadingType, DataReturnType returnType) 
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.VisualFrameworkMenuAction, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            
            public override void Load()
            {
                // Loads into the source collection itself; LoadToCollection fills a separate new
                // collection instead.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuAction.PropertiesOwner, false);
            }
            
            public VisualFrameworkMenuActions LoadToCollection()
            {
                var resultCollection = Repository.Factory.CreateVisualFrameworkMenuActions(null, true);
                LoadBulkData(resultCollection.BulkLoadingCollectionAccess, ObjectDescriptors.VisualFrameworkMenuAction.PropertiesOwner, true);
                return resultCollection;
            }
        }
        #endregion

    }
}
