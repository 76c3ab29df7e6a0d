namespace ZalneZa.Repository.Metadata.Objects
{
    #region Using Directives

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using Exceptions;

    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Cache;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;

    #endregion

    #region DashboardCatalogRoleAuthorizationObjects

    /// <summary>
    /// Collection of <see cref="DashboardCatalogRoleAuthorizationObject"/> objects.
    /// </summary>
    public class DashboardCatalogRoleAuthorizationObjects : DataCollectionBase<DashboardCatalogRoleAuthorizationObject>
    {
        #region Static members

        /// <summary>
        /// Gets the member of the collection or select it from the repository directly.
        /// </summary>
        internal static DashboardCatalogRoleAuthorizationObject GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id skips both the cache and the repository and yields null.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                DashboardCatalogRoleAuthorizationObject dashboardCatalogRoleAuthorizationObject;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);

                // The cache is consulted first for the current repository user, so an object
                // already loaded and visible to that user is returned without a round trip.
                if (repository.Cache.GetObjectIfVisible(user, id, out dashboardCatalogRoleAuthorizationObject, checkTypeConsistency))
                {
                    return dashboardCatalogRoleAuthorizationObject;
                }

                // create optimized collection and select the object
                DashboardCatalogRoleAuthorizationObjects dashboardCatalogRoleAuthorizationObjects = repository.Factory.CreateDashboardCatalogRoleAuthorizationObjects(null, true);

                // The factory may return null, in which case the lookup falls through and yields
                // null.
                if (dashboardCatalogRoleAuthorizationObjects != null)
                {
                    dashboardCatalogRoleAuthorizationObjects.Init(id);

                    // GetOnlyOne is expected to return the single member selected by the id-scoped
                    // collection.
                    return dashboardCatalogRoleAuthorizationObjects.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        #region Initialization

        /// <summary>
        /// Initializes a new instance of the <see cref="DashboardCatalogRoleAuthorizationObjects"/> class.
        /// </summary>
        protected internal DashboardCatalogRoleAuthorizationObjects(DataObjectBase parent)
            : base(parent)
        {
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Gets object type of the member descriptors.
        /// </summary>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.DashboardCatalogRoleAuthorizationObject;
        }

        /// <summary>
        /// Gets the factory for creating object views.
        /// </summary>
        public DashboardCatalogRoleAuthorizationObjectsViewFactory ViewFactory
        {
            get { return new DashboardCatalogRoleAuthorizationObjectsViewFactory(this); }
        }

        #endregion

        #region Object creation

        /// <summary>
        /// Creates a new object instance
        /// </summary>
        /// <param name="data">Object data</param>
        /// <param name="loadingType">Type of the member loading</param>
        /// <returns>New object instance</returns>
        internal override DashboardCatalogRoleAuthorizationObject CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id is rebuilt from the string form of the value at the id column, so the row's
            // id value must have a usable string form.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            DashboardCatalogRoleAuthorizationObject obj = Repository.Factory.CreateDashboardCatalogRoleAuthorizationObject(id);

            // Data is loaded only into an object that is not yet valid; an already valid instance
            // from the factory keeps its current state and is returned unchanged.
            if ((obj != null) && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }

            return obj;
        }

        #endregion

        #region Editing

        /// <summary>
        /// Initializes the new member data and adds it to the member collection; throws exception if this object can't accept new member.
        /// </summary>
        public DashboardCatalogRoleAuthorizationObject Add()
        {
            // A fresh id is generated for each call, so repeated calls always create distinct
            // members.
            return this.Add(ObjectId.NewId());
        }

        /// <summary>
        /// Initializes the new member data and adds it to the member collection; throws exception if this object can't accept new member.
        /// </summary>
        /// <param name="id">Id of the new member</param>
        public DashboardCatalogRoleAuthorizationObject Add(ObjectId id)
        {
            DashboardCatalogRoleAuthorizationObject dashboardCatalogRoleAuthorizationObject = null;
            // A read-only collection, such as a filtered view, never accepts new members and
            // throws instead.
            if (!IsReadOnly)
            {
                DashboardCatalogRoleAuthorizationObject obj = Repository.Factory.CreateDashboardCatalogRoleAuthorizationObject(id);
                // If the factory returns null or an already valid object for this id, nothing is
                // added and the method returns null rather than throwing.
                if ((obj != null) && !obj.IsValid)
                {
                    // The new object is initialized before the parent relation is set, so that
                    // assignment lands on initialized data.
                    obj.InitNewObject();

                    // Init relation where inverse navigation doesn't exist
                    if (ParentObject is DashboardCatalogRole)
                        obj.DashboardCatalogRole = (DashboardCatalogRole)ParentObject;

                    // The member is added only after its relation to the parent role is in place.
                    AddMemberToCollection(obj, true);
                    dashboardCatalogRoleAuthorizationObject = obj;
                }
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());

            return dashboardCatalogRoleAuthorizationObject;
        }

        /// <summary>
        /// Triggered when an object is added in other session.
        /// </summary>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Inserts from other sessions are ignored by read-only views and by collections
            // already waiting for a refresh, which reload their members anyway.
            if (!this.IsReadOnly && !this.IsRefreshRequested)
            {
                // The id in the notification data is cast directly to ObjectId, unlike
                // CreateMember, which parses it from a string.
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                DashboardCatalogRoleAuthorizationObject obj = this.Repository.Factory.CreateDashboardCatalogRoleAuthorizationObject(id);

                // An object already valid for this id is left as it is, so a repeated notification
                // does not add it twice through this path.
                if ((obj != null) && !obj.IsValid)
                {
                    // init object data and add it to the collection
                    obj.InitObjectData(notification);
                    this.AddMemberToCollection(obj, true);
                }
            }
        }

        #endregion

        #region Bulk handling

        /// <summary>
        /// Creates empty bulk containing no members.
        /// </summary>
        public DashboardCatalogRoleAuthorizationObjectBulk CreateBulk()
        {
            // The parent id is read lazily through the delegate, so the value current at bulk
            // execution time is used rather than the one at creation.
            return new DashboardCatalogRoleAuthorizationObjectBulk(1, () => { return ParentObject.Id; });
        }

        /// <summary>
        /// Add multiple members in a single call.
        /// </summary>
        /// <param name="bulk">Bulk containing new member data</param>
        public void AddMany(DashboardCatalogRoleAuthorizationObjectBulk bulk)
        {
            if (!IsReadOnly)
            {
                GeneralBulk generalBulk = Repository.BulkFactory.FromBulkCollection(bulk);
                // Execute returns the data rows of all members created by the bulk for this object
                // type.
                List<ArrayList> newMembersData = generalBulk.Execute(this.GetObjectType());

                // Only rows belonging to this collection become members; other created rows are
                // not added here.
                this.CreateMembers(newMembersData.Where(BelongsToCollection), DataLoadingType.LoadAll);
            }
            else throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
        }

        /// <summary>
        /// Creates the bulk that will be used to load collection data.
        /// </summary>
        public IBulkGeneralLoad<DashboardCatalogRoleAuthorizationObjects> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.LoadAll, DataReturnType returnType = DataReturnType.Handles)
        {
            // General loading feeds this collection itself through Load or a new collection
            // through LoadToCollection.
            return new DashboardCatalogRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates the bulk that will be used to load collection data.
        /// </summary>
        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.LoadAll, DataReturnType returnType = DataReturnType.Handles)
        {
            // ForLoading builds the same factory type but marked for loading the collection's own
            // data.
            return new DashboardCatalogRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        #endregion

        #region Nested types

        /// <summary>
        /// Represents factory of <see cref="DashboardCatalogRoleAuthorizationObject"/> filtered or sorted views.
        /// </summary>
        public sealed class DashboardCatalogRoleAuthorizationObjectsViewFactory : CollectionViewFactory<DashboardCatalogRoleAuthorizationObjects, DashboardCatalogRoleAuthorizationObject>
        {
            #region Initialization

            internal DashboardCatalogRoleAuthorizationObjectsViewFactory(DashboardCatalogRoleAuthorizationObjects collection)
                : base(collection)
            {
            }
            #endregion

            #region Public interface

            /// <summary>
            /// Creates new, empty, filtered view.
            /// </summary>
            /// <param name="filter">Selection filter</param>
            /// <returns>Filtered view</returns>
            [DebuggerStepThrough]
            public DashboardCatalogRoleAuthorizationObjects CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // The view is a new collection initialized from the source, so its members are
                // selected separately rather than shared.
                DashboardCatalogRoleAuthorizationObjects clone = Collection.Repository.Factory.CreateDashboardCatalogRoleAuthorizationObjects(null, true);
                if (clone != null)
                {
                    clone.Init(Collection);
                    // The filter is stored as its string form in the view's custom filters,
                    // alongside whatever selection settings Init copied.
                    clone.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Marking the view read-only makes Add, AddMany and other-session inserts
                    // reject or ignore changes to it.
                    clone.IsReadOnly = true;
                }

                return clone;
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Class which defines bulk load factory for <see cref="DashboardCatalogRoleAuthorizationObject"/> object.
        /// </summary>
        private sealed class DashboardCatalogRoleAuthorizationObjectsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<DashboardCatalogRoleAuthorizationObjects>
        {
            private readonly DashboardCatalogRoleAuthorizationObjects _collection;

            #region Initialization

            internal DashboardCatalogRoleAuthorizationObjectsBulkLoadFactory(BulkLoadType bulkLoadType, DashboardCatalogRoleAuthorizationObjects collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.DashboardCatalogRoleAuthorizationObject, collection.SelectionSettings, loadingType, returnType)
            {
                this._collection = collection;
            }

            #endregion

            /// <summary>
            /// Loads the data using settings from IBulkSelectionFactory.
            /// </summary>
            public override void Load()
            {
                // Loads into the source collection itself through its bulk loading access.
                this.LoadBulkData(this._collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogRoleAuthorizationObject.PropertiesOwner);
            }

            /// <summary>
            /// Loads the data to the collection.
            /// </summary>
            /// <returns>Collection of <see cref="DashboardCatalogRoleAuthorizationObject"/> objects.</returns>
            public DashboardCatalogRoleAuthorizationObjects LoadToCollection()
            {
                // A new collection is created, so the source collection is left untouched by this
                // load.
                DashboardCatalogRoleAuthorizationObjects collection = Repository.Factory.CreateDashboardCatalogRoleAuthorizationObjects(null, true);

                this.LoadBulkData(collection.BulkLoadingCollectionAccess, ObjectDescriptors.DashboardCatalogRoleAuthorizationObject.PropertiesOwner, true);
                return collection;
            }
        }
    }

    #endregion
}
