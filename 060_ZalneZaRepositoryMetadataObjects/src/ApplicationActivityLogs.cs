/*
 * Holds activity log entries for an ApplicationBookingStore parent. Lookup by id, row-to-object
 * creation and insert-notification handling work the same way as in ApplicationAccountPropertys.
 * Add stamps each new entry with the parent collection's id. There is also a bulk insert path,
 * CreateBulk followed by AddMany, and a bulk load path through a private factory that fills this
 * collection or a new one. The nested view factory yields read-only filtered copies.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System;
    using System.Linq;
    using System.Collections;
    using ZalneZa.Common;
    using ZalneZa.Common.Validation;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Metadata.Exceptions;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    public class ApplicationActivityLogs : DataCollectionBase<ApplicationActivityLog>
    {
        
        /// <summary>
        /// Gives null for a null or empty id. It prefers the cached object visible to this
        /// repository's user, and otherwise loads a parentless collection by id and returns its
        /// single member.
        /// </summary>
        internal static ApplicationActivityLog GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true)
        {
            if (!ObjectId.IsNullOrEmpty(id))
            {
                ApplicationActivityLog objectCached;
                UserDescriptor user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
                if (repository.Cache.GetObjectIfVisible<ApplicationActivityLog>(user, id, out objectCached, checkTypeConsistency))
                {
                    return objectCached;
                }
                else
                {
                    ApplicationActivityLogs collection = repository.Factory.CreateApplicationActivityLogs(null, true);
                    if (collection != null)
                    {
                        collection.Init(id);
                        return collection.GetOnlyOne();
                    }
                }
            }
            return null;
        }
        
        /// <summary>
        /// Initializes a new instance of the <see cref="ApplicationActivityLogs"/> class.
        /// </summary>
        /// <param name="parent">Parent object.</param>
        protected internal ApplicationActivityLogs(DataObjectBase parent) : base(parent)
        {
        }
        
        internal override ObjectDescriptor GetObjectType()
        {
            return ObjectDescriptors.ApplicationActivityLog;
        }
        
        internal override ApplicationActivityLog CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType)
        {
            // A factory instance that is already valid is returned without being refilled from the
            // row.
            ObjectId id = new ObjectId(data[ObjectProperties.IdProperty.Index].ToString());
            var obj = Repository.Factory.CreateApplicationActivityLog(id);
            if (obj != null && !obj.IsValid)
            {
                obj.InitObjectData(data, loadingType);
            }
            return obj;
        }

        internal override bool IsStandardRefresh
        {
            get { return false; }
        }
        
        public ApplicationActivityLog Add()
        {
            return Add(ObjectId.NewId());
        }
        
        /// <summary>
        /// A read-only collection throws. A null or already valid factory object yields null and is
        /// not added.
        /// </summary>
        public ApplicationActivityLog Add(ObjectId id)
        {
            ApplicationActivityLog retVal = null;
            if (!IsReadOnly)
            {
                var obj = Repository.Factory.CreateApplicationActivityLog(id);
                if (obj != null && !obj.IsValid)
                {
                    obj.InitNewObject();
                    // This is set after InitNewObject and before AddMemberToCollection, and it
                    // goes through the property setter, so the parent change is applied before the
                    // entry joins the collection. ParentObject must be set here, or reading its Id
                    // throws.
                    obj.IDApplicationBookingStore = ParentObject.Id;
                    AddMemberToCollection(obj);
                    retVal = obj;
                }
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
            return retVal;
        }
        
        internal override void OnObjectAdded(ObjectInsertedNotification notification)
        {
            // Ignored while read-only or while a refresh is pending. Otherwise a not-yet-valid
            // instance is filled from the notification and appended.
            if (!IsReadOnly && !IsRefreshRequested)
            {
                ObjectId id = (ObjectId)notification.Data[ObjectProperties.IdProperty.Index];
                var obj = Repository.Factory.CreateApplicationActivityLog(id);
                if (obj!=null && !obj.IsValid)
                {
                    obj.InitObjectData(notification);
                    AddMemberToCollection(obj);
                }
            }
        }
        
        public ApplicationActivityLogsViewFactory ViewFactory
        {
            get { return new ApplicationActivityLogsViewFactory(this); }
        }
        
        public ApplicationActivityLogBulk CreateBulk()
        {
            // The parent id is supplied as a lambda, so ParentObject.Id is read when the bulk
            // calls it, not when the bulk is created.
            return new ApplicationActivityLogBulk(15, () => ParentObject.Id);
        }
        
        public void AddMany(ApplicationActivityLogBulk bulk)
        {
            // A read-only collection throws. Otherwise the repository's bulk factory turns the
            // bulk into an executable object, which is run for the activity-log type. Only results
            // that BelongsToCollection accepts become members, loaded without history.
            if (!IsReadOnly)
            {
                var bulkObj = Repository.BulkFactory.FromBulkCollection(bulk);
                CreateMembers(bulkObj.Execute(GetObjectType()).Where(BelongsToCollection), DataLoadingType.NoHistory);
            }
            else
            {
                throw new CollectionIsReadOnlyException(this.GetType(), this.GetObjectType());
            }
        }

        public IBulkGeneralLoad<ApplicationActivityLogs> CreateBulkLoad(
            DataLoadingType loadingType = DataLoadingType.NoHistory,
            DataReturnType returnType = DataReturnType.NewVersion)
        {
            // General mode: the factory is bound to this collection, and its Load fills this
            // collection.
            return new ApplicationActivityLogsBulkLoadFactory(BulkLoadType.General, this, loadingType, returnType);
        }
        
        public IBulkCollectionLoad CreateBulkForCollectionLoading(
            DataLoadingType loadingType = DataLoadingType.NoHistory,
            DataReturnType returnType = DataReturnType.NewVersion)
        {
            // ForLoading mode, otherwise built with the same arguments as CreateBulkLoad.
            return new ApplicationActivityLogsBulkLoadFactory(BulkLoadType.ForLoading, this, loadingType, returnType);
        }
        
        public sealed class ApplicationActivityLogsViewFactory : ZalneZa.Repository.Metadata.Objects.View.CollectionViewFactory<ApplicationActivityLogs, ApplicationActivityLog>
        {
            internal ApplicationActivityLogsViewFactory(ApplicationActivityLogs collection)
                : base(collection)
            {
            }
            
            public ApplicationActivityLogs CreateFilteredView(SelectionFilter filter)
            {
                // Rejects a null filter. The view is a parentless, read-only copy initialized from
                // the source with the filter's string form added to its custom filters.
                ArgumentValidator.IsNotNull("filter", filter);
                var result = Collection.Repository.Factory.CreateApplicationActivityLogs(null, true);
                if (result != null)
                {
                    result.Init(Collection);
                    result.SelectionSettings.CustomFilters.Add(filter.ToString());
                    result.IsReadOnly = true;
                }
                return result;
            }
        }

        /// <summary>
        /// Serves both bulk modes. The base constructor receives the source collection's
        /// repository, selection settings, loading type and return type, and the collection is kept
        /// so Load can write into it.
        /// </summary>
        private sealed class ApplicationActivityLogsBulkLoadFactory : BulkLoadFactory, IBulkGeneralLoad<ApplicationActivityLogs>
        {
            private readonly ApplicationActivityLogs _collection;
            internal ApplicationActivityLogsBulkLoadFactory(
                BulkLoadType bulkLoadType,
                ApplicationActivityLogs collection,
                DataLoadingType loadingType,
                DataReturnType returnType) : base(bulkLoadType, collection.Repository, Common.Metadata.ObjectDescriptors.ApplicationActivityLog, collection.SelectionSettings, loadingType, returnType)
            {
                _collection = collection;
            }
            public override void Load()
            {
                // Writes the loaded data into the source collection, passing false for the last
                // flag.
                LoadBulkData(this._collection.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ApplicationActivityLog.PropertiesOwner, false);
            }
            public ApplicationActivityLogs LoadToCollection()
            {
                // Loads into a new parentless collection instead, passing true for the last flag.
                // The source collection's selection settings still decide what is loaded, because
                // they were given to the base constructor.
                var retVal = this.Repository.Factory.CreateApplicationActivityLogs(null, true);
                LoadBulkData(retVal.BulkLoadingCollectionAccess, Common.Metadata.ObjectDescriptors.ApplicationActivityLog.PropertiesOwner, true);
                return retVal;
            }
        }

    }
}
