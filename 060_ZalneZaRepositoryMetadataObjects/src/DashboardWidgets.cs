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
    /// Dashboard Widgets collection
    /// </summary>
    public class DashboardWidgets : DataCollectionBase<DashboardWidget>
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
        internal static DashboardWidget GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // An empty or null id returns null with no lookup.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardWidget tmpMember;
                // The cache lookup depends on the user, and a hidden object falls through to a
                // store query.
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // Check if it is in the cache already
                if (repository.Cache.GetObjectIfVisible(user, id, out tmpMember, checkTypeConsistency))
                    return tmpMember;

                // This is a parentless internal collection, used only to fetch this one id.
                var objectsCollection = repository.Factory.CreateDashboardWidgets(null, true);
                if (objectsCollection != null)
                {
                    objectsCollection.Init(id);
                    // The selection is limited to the id, so at most one object comes back.
                    return objectsCollection.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        /// <summary>
        /// Create new collection based on some parent
        /// </summary>
        /// <param name="parent"></param>
        protected internal DashboardWidgets(DataObjectBase parent)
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
            return ObjectDescriptors.DashboardWidget;
        }

        /// <summary>
        /// Create new (and maybe empty) member
        /// </summary>
        /// <param name="data"></param>
        /// <param name="loadingType"></param>
        /// <returns></returns>
        internal override DashboardWidget CreateMember(ArrayList data, DataLoadingType loadingType)
        {   
            // The Id column is parsed from its text form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            
            var newMemberObject = this.Repository.Factory.CreateDashboardWidget(id);
            if (newMemberObject != null)
            {
                // An instance that is already valid keeps its data, and the row is ignored.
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
        public DashboardWidget Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Add new object into collection
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public DashboardWidget Add(ObjectId id)
        {
            DashboardWidget newMemberObject = null;
            // A read-only collection throws rather than adding.
            if (!this.IsReadOnly)
            {
                var createdObject = this.Repository.Factory.CreateDashboardWidget(id);
                if (createdObject != null)
                {
                    // An existing valid id gives null and adds nothing.
                    if (!createdObject.IsValid)
                    {
                        createdObject.InitNewObject();
                        // ParentObject must be set, since its Id becomes the widget's dashboard
                        // id.
                        createdObject.IDDashboard = this.ParentObject.Id;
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
            // No members are added from notifications on read-only views or while a refresh is
            // pending.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];

                var newMemberObject = this.Repository.Factory.CreateDashboardWidget(id);
                if (newMemberObject != null)
                {
                    // Already-valid objects are skipped to avoid duplicates.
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
        public DashboardWidgetsViewFactory ViewFactory { get { return new DashboardWidgetsViewFactory(this); } }

        /// <summary>
        /// Collection Factory
        /// </summary>
        public sealed class DashboardWidgetsViewFactory : CollectionViewFactory<DashboardWidgets, DashboardWidget>
        {
            /// <summary>
            /// Memberwise initialization
            /// </summary>
            /// <param name="collection"></param>
            internal DashboardWidgetsViewFactory(DashboardWidgets collection) : base(collection) { }
            /// <summary>
            /// Creates collection view using the filter specified. 
            /// </summary>
            /// <param name="filter">Filter</param> 
            /// <returns>Filtered view</returns>
            public DashboardWidgets CreateFilteredView(SelectionFilter filter)
            {
                // A null filter throws before any view is created.
                ArgumentValidator.IsNotNull("filter", filter);

                var viewCollection = Collection.Repository.Factory.CreateDashboardWidgets(null, true);

                if (viewCollection != null)
                {
                    // The view inherits this collection's selection and then adds the filter text.
                    viewCollection.Init(Collection);
                    viewCollection.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // The view is read-only, so Add and AddMany throw on it.
                    viewCollection.IsReadOnly = true;
                }

                return viewCollection;
            }
        }
        #endregion

        #region Bulk Collection Interface

        #region Standard interface

        /// <summary>
        /// Create Bulk Structure which can be used for bulk adding DashboardWidgets
        /// </summary>
        public DashboardWidgetBulk CreateBulk()
        {
            // The parent id provider is evaluated later, when the bulk needs it.
            return new DashboardWidgetBulk(1, () => { return this.ParentObject.Id; } );
        }

        /// <summary>
        /// Add one bulk into collection. Note that you need to create and fill byte array in order to pass it to this function.
        /// </summary>
        /// <param name="bulk">The members to be added. In order to create such structure use Repository.BulkFactory.CreateBulk() or</param>
        public void AddMany(DashboardWidgetBulk bulk)
        {
            if (!this.IsReadOnly)
            {
                // Validate bulk structure and transform it to general form
                GeneralBulk generalBulk = this.Repository.BulkFactory.FromBulkCollection(bulk);
                // Rows outside this collection's selection are not added as members.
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
        public IBulkGeneralLoad<DashboardWidgets> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            return new DashboardWidgetsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// General call for loading into collection
        /// </summary>
        /// <param name="loadingType"></param>
        /// <param name="returnType"></param>
        /// <returns></returns>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Standard, DataReturnType returnType = DataReturnType.All)
        {
            return new DashboardWidgetsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Bulk loading factory for DashboardWidgets
        /// </summary>
        private sealed class DashboardWidgetsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardWidgets>
        {
            #region Members

            /// <summary>
            /// Actual collection
            /// </summary>
            private readonly DashboardWidgets _collection;

            #endregion

            /// <summary>
            /// Factory constructor
            /// </summary>
            /// <param name="bulkLoadType"></param>
            /// <param name="collection"></param>
            /// <param name="loadingType"></param>
            /// <param name="returnType"></param>
            internal DashboardWidgetsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardWidgets collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidget, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            #region Resulting logic

            /// <summary>
            /// To collection 
            /// </summary>
            public override void Load()
            {
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidget.PropertiesOwner, false);
            }

            /// <summary>
            /// To collection
            /// </summary>
            /// <returns></returns>
            public DashboardWidgets LoadToCollection()
            {
                // A fresh parentless collection is filled and returned.
                var collection = this.Repository.Factory.CreateDashboardWidgets(null, true);

                LoadBulkData(collection.BulkLoadingCollectionAccess, ZalneZa.Repository.Common.Metadata.ObjectDescriptors.DashboardWidget.PropertiesOwner, true);

                return collection;
            }
            #endregion
        }
        #endregion

        #endregion
    }
}
