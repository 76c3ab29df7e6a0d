using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Collection of ReportingSchedule members that a user sees under a parent object; it is made
    /// read-only when used as a filtered view, and then Add and AddMany throw.
    /// </summary>
    public class ReportingSchedules : DataCollectionPermissionsBase<ReportingSchedule>
    {
        #region <OneOnly> Methods

        /// <summary>
        /// Gets repository directly
        /// </summary>
        /// <returns>Repository member</returns>
        internal static ReportingSchedule GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            // A null or empty id returns null without touching the cache or the factory.
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingSchedule returnObject;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                // The cache is tried first, checked against the current user's visibility, so a
                // cached object is returned without a repository query.
                if (repository.Cache.GetObjectIfVisible<ReportingSchedule>(user, id, out returnObject, checkTypeConsistency))
                    return returnObject;

                // On a cache miss a one-member collection is built for the id; if the factory
                // returns no collection, null is returned.
                ReportingSchedules coll = repository.Factory.CreateReportingSchedules(null, true);
                if (coll != null)
                {
                    coll.Init(id);
                    return coll.GetOnlyOne();
                }
            }

            return null;
        }
        #endregion

        #region Constructors

        /// <summary>
        /// Internal constructor.
        /// Inherited constructor from DataCollectionPermissionsBase.
        /// </summary>
        /// <params name="parent">DataObjectBase. Parent of this collcetion</params>
        protected internal ReportingSchedules(DataObjectBase parent)
            : base(parent)
        {
        }
        #endregion

        #region Metadata

        /// <summary>
        /// Default member type.
        /// </summary>
        /// <returns>ObjectDescriptor. Metadata for this collection</returns>
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingSchedule;
        }
        #endregion

        #region Cloning Methods

        /// <summary>
        /// Creates objects using prepared data - for DataLoad.
        /// </summary>
        /// <params name="data">ArrayList. Prepared data</params>
        /// <params name="loadingType">DataLoadingType. Indicates the loading type</params>
        /// <returns>ReportingSchedule created if it is valid, null otherwise</returns>
        internal override ReportingSchedule CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            // The id column is read through ToString, so the data row can hold the id as any type
            // whose text form ObjectId can parse.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            ReportingSchedule member = Repository.Factory.CreateReportingSchedule(id);
            // An object that is already valid is returned as it is and the row data is not
            // applied, so loaded data never overwrites a live instance.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }
        #endregion

        #region Add Object Methods

        /// <summary>
        /// Creates a new ReportingSchedule object.
        /// </summary>
        /// <returns>ReportingSchedule object. Newly created object.</returns>
        public ReportingSchedule Add()
        {
            // Each call creates a fresh id, so two calls always give two distinct members.
            return Add(ObjectId.NewId());
        }

        /// <summary>
        /// Creates a new ReportingSchedule object with predefined Id.
        /// </summary>
        /// <returns>ReportingSchedule object. Newly created object.</returns>
        public ReportingSchedule Add(ObjectId id)
        {
            ReportingSchedule newObject = null;
            if (!IsReadOnly)
            {
                ReportingSchedule local = Repository.Factory.CreateReportingSchedule(id);
                // The factory can return null or an existing valid instance for the id; in both
                // cases nothing is added and null is returned.
                if (local != null && !local.IsValid)
                {
                    local.InitNewObject();
                    // When the parent is itself a ReportingSchedule, the new member copies the
                    // parent's reporting keys; otherwise the parent's own Id is used for both
                    // keys.
                    if (local.GetType() == ParentObject.GetType())
                    {
                        local.IDReporting = ((ReportingSchedule)ParentObject).IDReporting;
                    }
                    else
                    {
                        local.IDReporting = ParentObject.Id;
                    }

                    if (local.GetType() == ParentObject.GetType())
                    {
                        local.IDReportingBook = ((ReportingSchedule)ParentObject).IDReportingBook;
                    }
                    else
                    {
                        local.IDReportingBook = ParentObject.Id;
                    }

                    AddMemberToCollection(local, true);
                    newObject = local;
                }
            }
            else
            {
                // A read-only collection, such as a filtered view, throws instead of returning
                // null.
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }

            return newObject;
        }
        #endregion

        #region Notification Handling

        /// <summary>
        /// Indicates if this collection is valid and if something has changed.
        /// </summary>
        /// <params name="notification">ObjectInsertedNotification. Metadata for this notification</params>
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Read-only views and collections already waiting for a refresh ignore insert
            // notifications; the refresh will pick the object up.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId objectId = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                ReportingSchedule addedObject = Repository.Factory.CreateReportingSchedule(objectId);
                // A member that is already valid (for example, one added locally) is skipped, so
                // the same object is not added twice.
                if (addedObject != null && !addedObject.IsValid)
                {
                    addedObject.InitObjectData(notification);
                    AddMemberToCollection(addedObject, true);
                }
            }
        }
        #endregion

        #region Factory Objects

        /// <summary>
        /// Object creation helper.
        /// </summary>
        public ReportingSchedulesViewFactory ViewFactory
        {
            get
            {
                // Each access returns a new factory bound to this collection; the factory holds no
                // state of its own.
                return new ReportingSchedulesViewFactory(this);
            }
        }
        #endregion

        #region Bulk Methods

        /// <summary>
        /// Gets bulk wrapper for new ReportingSchedule collection.
        /// </summary>
        /// <returns>ReportingScheduleBulk which represents proper bulk wrapper</returns>
        public ReportingScheduleBulk CreateBulk()
        {
            // The bulk wrapper is created with -1 as its argument; it is not tied to this
            // collection until AddMany runs it.
            return new ReportingScheduleBulk(-1, null);
        }

        /// <summary>
        /// Creates ReportingSchedule objects from bulk wrapper.
        /// </summary>
        /// <params name="bulk">ReportingScheduleBulk. Bulk wrapper for new object</params>
        public void AddMany(ReportingScheduleBulk bulk)
        {
            if (!IsReadOnly)
            {
                ZalneZa.Repository.Metadata.Objects.Bulk.GeneralBulk executor = Repository.BulkFactory.FromBulkCollection(bulk);
                List<ArrayList> updatedObjects = executor.Execute(GetObjectType());
                // The bulk may return rows for other parents, so only rows that pass
                // BelongsToCollection become members here.
                CreateMembers(updatedObjects.Where(x => BelongsToCollection(x)), DataLoadingType.Normal);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        /// <summary>
        /// Creates ReportingSchedules bulk wrapper.
        /// </summary>
        /// <params name="loadingType">DataLoadingType. Loading type.</params>
        /// <returns>IBulkGeneralLoad. Default bulk wrapper.</returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ReportingSchedules> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.Flat)
        {
            return new ReportingSchedulesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.General, this, loadingType, returnType);
        }

        /// <summary>
        /// Creates ReportingSchedules bulk wrapper for child collection load.
        /// </summary>
        /// <params name="loadingType">DataLoadingType. Loading type.</params>
        /// <returns>IBulkGeneralLoad. Default bulk wrapper.</returns>
        public ZalneZa.Repository.Metadata.Objects.Bulk.IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Normal, DataReturnType returnType = DataReturnType.Flat)
        {
            return new ReportingSchedulesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        #endregion

        /// <summary>
        /// ReportingSchedules collection view factory.
        /// </summary>
        public sealed class ReportingSchedulesViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ReportingSchedules, ReportingSchedule>
        {
            /// <summary>
            /// Internal constructor.
            /// </summary>
            /// <params name="collection">ReportingSchedules. Collection instance</params>
            internal ReportingSchedulesViewFactory(ReportingSchedules collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Create new collection filtered view based on existing collection with selection filter.
            /// </summary>
            /// <params name="filter">SelectionFilter. Filter for active collection</params>
            /// <returns>Filtered view</returns>
            public ReportingSchedules CreateFilteredView(ZalneZa.Repository.Common.Metadata.Selection.SelectionFilter filter)
            {
                // Throws when the filter is null, before any view is created.
                ZalneZa.Common.Validation.ArgumentValidator.IsNotNull("filter", filter);

                ReportingSchedules view = Collection.Repository.Factory.CreateReportingSchedules(null, true);
                if (view != null)
                {
                    // Load inside current collection.
                    view.Init(Collection);
                    // The view takes its rows from the current collection, narrowed by the filter
                    // text, and is marked read-only so nothing can be added through it.
                    view.SelectionSettings.CustomFilters.Add(filter.ToString());
                    view.IsReadOnly = true;
                }

                return view;
            }
        }
        /// <summary>
        /// Bulk loader for all other objects.
        /// </summary>
        private sealed class ReportingSchedulesBulkLoadFactory :
ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadFactory, ZalneZa.Repository.Metadata.Objects.Bulk.IBulkGeneralLoad<ReportingSchedules>
        {
            /// <summary>
            /// Hidden collection which is used for actual object loading.
            /// </summary>
            private readonly ReportingSchedules _collection;

            /// <summary>
            /// Internal constructor.
            /// </summary>
            internal ReportingSchedulesBulkLoadFactory(ZalneZa.Repository.Metadata.Objects.Bulk.BulkLoadType bulkLoadType, ReportingSchedules collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingSchedule, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Load method.
            /// </summary>
            public override void Load()
            {
                // Loads into this collection; the false flag differs from LoadToCollection, which
                // passes true.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingSchedule.PropertiesOwner, false);
            }

            /// <summary>
            /// Loads prepared data and create new collection as a result.
            /// </summary>
            /// <returns>New collection created as a result of calling Load method.</returns>
            public ReportingSchedules LoadToCollection()
            {
                // Loads into a fresh collection and leaves the collection that supplied the
                // selection settings unchanged.
                ReportingSchedules resultCollection = Repository.Factory.CreateReportingSchedules(null, true);
                LoadBulkData(resultCollection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingSchedule.PropertiesOwner, true);
                return resultCollection;
            }
        }
    }
}
