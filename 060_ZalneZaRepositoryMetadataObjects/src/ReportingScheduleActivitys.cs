namespace ZalneZa.Repository.Metadata.Objects
{
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Metadata.Objects.Bulk;
    using ZalneZa.Repository.Metadata.Objects.View;
    using System;
    using System.Collections;
    using System.Linq;

    /// <summary>
    ///  Class for working with ReportingScheduleActivity objects
    /// </summary>
    public class ReportingScheduleActivitys : DataCollectionBase<ReportingScheduleActivity>
    {
        #region  General methods
        /// <summary>
        /// Returns the activity for the given id, trying the repository cache first and only then
        /// querying through a fresh unparented, read-only collection. A null or empty id always
        /// yields null.
        /// </summary>
        internal static ReportingScheduleActivity GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ReportingScheduleActivity result;
                var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible(user, id, out result, checkTypeConsistency))
                {
                    return result;
                }

                // The collection is created without a parent so the lookup is not restricted to
                // one schedule.
                var objects = repository.Factory.CreateReportingScheduleActivitys(null, true);
                if (objects != null)
                {
                    objects.Init(id);
                    return objects.GetOnlyOne();
                }
            }

            return null;
        }

        #endregion

        /// <summary>
        ///  Initializes a new instance of the <see cref="ReportingScheduleActivitys" /> class.
        /// </summary>
        /// <param name="parent">Parent object for collection</param>
        protected internal ReportingScheduleActivitys(DataObjectBase parent)
            : base(parent)
        {
        }

        #region Factory methods

        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ReportingScheduleActivity;
        }

        /// <summary>
        /// Creates the member.
        /// </summary>
        /// <param name="data">The data for new object.</param>
        /// <param name="loadingType">Data loading type.</param>
        /// <returns>ReportingScheduleActivity object instance.</returns>
        internal override ReportingScheduleActivity CreateMember(ArrayList data, DataLoadingType loadingType)
        {
            var id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var member = Repository.Factory.CreateReportingScheduleActivity(id);
            // Only an instance not yet valid is filled, so a member already in memory keeps its
            // current state.
            if (member != null && !member.IsValid)
            {
                member.InitObjectData(data, loadingType);
            }

            return member;
        }

        /// <summary>
        ///  Adds the new ReportingScheduleActivitys.
        /// </summary>
        /// <returns>ReportingScheduleActivitys object instance, if successful; otherwise null.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ReportingScheduleActivity Add()
        {
            return Add(ObjectId.NewId());
        }

        /// <summary>
        ///  Adds the new ReportingScheduleActivitys.
        /// </summary>
        /// <param name="id">The unique identifier.</param>
        /// <returns>ReportingScheduleActivitys object instance, if successful; otherwise null.</returns>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public ReportingScheduleActivity Add(ObjectId id)
        {
            ReportingScheduleActivity result = null;
            if (!IsReadOnly)
            {
                var member = Repository.Factory.CreateReportingScheduleActivity(id);
                // Returns null instead of throwing when the factory gives nothing or an
                // already-valid instance, so callers must check the result.
                if (member != null && !member.IsValid)
                {
                    // Initialisation sets the defaults (current time, zero duration) before the
                    // parent schedule id is assigned.
                    member.InitNewObject();
                    // Setting IDReportingSchedule also applies the parent change; ParentObject
                    // must not be null here.
                    member.IDReportingSchedule = ParentObject.Id;
                    AddMemberToCollection(member);
                    result = member;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }

            return result;
        }

        internal override void OnObjectAdded(ZalneZa.Repository.Contracts.DataContracts.Notifications.ObjectInsertedNotification notification)
        {
            // Insert notifications are ignored on read-only views and while a refresh is pending,
            // since the refresh will reload members anyway.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                var id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var member = Repository.Factory.CreateReportingScheduleActivity(id);
                if (member != null && !member.IsValid)
                {
                    member.InitObjectData(notification);
                    AddMemberToCollection(member);
                }
            }
        }
        #endregion

        #region View methods

        /// <summary>
        ///  Gets ReportingScheduleActivitys view factory to view objects.
        /// </summary>
        /// <value>View factory instance.</value>
        public ReportingScheduleActivitysViewFactory ViewFactory
        {
            get { return new ReportingScheduleActivitysViewFactory(this); }
        }

        /// <summary>
        /// Class ReportingScheduleActivitysViewFactory view factory for ReportingScheduleActivitys
        /// </summary>
        public sealed class ReportingScheduleActivitysViewFactory : CollectionViewFactory<ReportingScheduleActivitys, ReportingScheduleActivity>
        {
            internal ReportingScheduleActivitysViewFactory(ReportingScheduleActivitys collection)
                : base(collection)
            {
            }

            /// <summary>
            /// Returns filtered view of specified collection.
            /// </summary>
            /// <param name="filter">Selection filter to use for filtering objects.</param>
            /// <returns>Collection with filtered objects.</returns>
            public ReportingScheduleActivitys CreateFilteredView(SelectionFilter filter)
            {
                ArgumentValidator.IsNotNull("filter", filter);

                // Create collection
                var clone = Collection.Repository.Factory.CreateReportingScheduleActivitys(null, true);
                if (clone != null)
                {
                    // The clone takes over the source collection's settings before the extra
                    // filter is added, so the view is always a subset of the source.
                    clone.Init(Collection);
                    clone.SelectionSettings.CustomFilters.Add(filter.ToString());
                    // Views are read-only, so Add and AddMany on them throw
                    // CollectionIsReadOnlyException.
                    clone.IsReadOnly = true;
                }

                return clone;
            }
        }
        #endregion

        #region Bulk methods

        /// <summary>
        /// Returns instance of new collection for ReportingScheduleActivitys objects that can be used for bulk insert.
        /// </summary>
        /// <returns>ReportingScheduleActivitys objects collection instance that can be used for bulk insert.</returns>
        public ReportingScheduleActivityBulk CreateBulk()
        {
            // The parent id is passed as a delegate, so it is read from ParentObject each time the
            // bulk uses it, not fixed at creation.
            return new ReportingScheduleActivityBulk(1, () => ParentObject.Id);
        }

        /// <summary>
        /// Creates all objects in passed collection as single bulk method.
        /// </summary>
        /// <param name="bulk">Collection with ReportingScheduleActivity objects.</param>
        /// <exception cref="ZalneZa.Repository.Metadata.Exceptions.CollectionIsReadOnlyException">Thrown when the collection is read only.</exception>
        public void AddMany(ReportingScheduleActivityBulk bulk)
        {
            if (!IsReadOnly)
            {
                var factory = Repository.BulkFactory.FromBulkCollection(bulk);
                var result = factory.Execute(GetObjectType());
                // Only inserted rows that pass BelongsToCollection become members; rows for other
                // schedules are stored but not added here.
                CreateMembers(result.Where(BelongsToCollection), DataLoadingType.Selection);
            }
            else
            {
                throw new CollectionIsReadOnlyException(GetType(), GetObjectType());
            }
        }

        #endregion

        #region Bulk Loading Methods

        public IBulkGeneralLoad<ReportingScheduleActivitys> CreateBulkLoad(DataLoadingType loadingType = DataLoadingType.Selection, DataReturnType returnType = DataReturnType.ObjectIdentification)
        {
            return new ReportingScheduleActivitysBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }

        public IBulkCollectionLoad CreateBulkForCollectionLoading(DataLoadingType loadingType = DataLoadingType.Selection, DataReturnType returnType = DataReturnType.ObjectIdentification)
        {
            return new ReportingScheduleActivitysBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }

        /// <summary>
        /// Class for loading metadata objects to ReportingScheduleActivitys collection using bulk method.
        /// </summary>
        private sealed class ReportingScheduleActivitysBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ReportingScheduleActivitys>
        {
            /// <summary>
            /// The collection to load.
            /// </summary>
            private readonly ReportingScheduleActivitys _collection;

            /// <summary>
            /// Initializes a new instance of the <see cref="ReportingScheduleActivitysBulkLoadFactory" /> class.
            /// </summary>
            /// <param name="bulkLoadType">Type of the bulk load.</param>
            /// <param name="collection">The collection to load.</param>
            /// <param name="loadingType">Type of the loading.</param>
            /// <param name="returnType">Type of the return.</param>
            internal ReportingScheduleActivitysBulkLoadFactory(BulkLoadType bulkLoadType, ReportingScheduleActivitys collection, DataLoadingType loadingType, DataReturnType returnType)
                : base(bulkLoadType, collection.Repository, ObjectDescriptors.ReportingScheduleActivity, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }

            /// <summary>
            /// Loads objects to cache using bulk method.
            /// </summary>
            public override void Load()
            {
                // Loads into this collection's own bulk-loading access; the false flag differs
                // from LoadToCollection, which passes true.
                LoadBulkData(_collection.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingScheduleActivity.PropertiesOwner, false);
            }


            /// <summary>
            /// Loads objects to new collection using bulk method.
            /// </summary>
            /// <returns>ReportingScheduleActivitys collection. loaded using bulk method.</returns>
            public ReportingScheduleActivitys LoadToCollection()
            {
                // Loads into a new unparented collection, leaving this collection's members
                // unchanged.
                var tmp = Repository.Factory.CreateReportingScheduleActivitys(null, true);
                LoadBulkData(tmp.BulkLoadingCollectionAccess, ObjectDescriptors.ReportingScheduleActivity.PropertiesOwner, true);
                return tmp;
            }
        }
        #endregion
    }
}
