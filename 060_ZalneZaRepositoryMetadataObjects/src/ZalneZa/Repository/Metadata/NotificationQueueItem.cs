/*
 * Defines the items NotificationQueue stores, one nested subclass per notification kind. Each item
 * knows the data object id it targets and how to apply itself to the repository. CanBeProcessed
 * decides, at the item's current position in storage, whether TryTake may take it now. An item is
 * deferred while its ObjectDescriptor is blocked, while its cached object holds a sync lock, or
 * while an earlier skipped item targets the same object. Inserted and bulk-inserted items report
 * an empty id, so only descriptor blocking holds them back.
 */
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using System.Linq;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata
{
    abstract class NotificationQueueItem
    {
        /// <summary>
        /// The constructor is private, so only the nested item classes can derive from this type.
        /// </summary>
        private NotificationQueueItem(ObjectDescriptor objectDescriptor)
        {
            ObjectDescriptor = objectDescriptor;
        }

        public ObjectDescriptor ObjectDescriptor { get; private set; }

        /// <summary>
        /// The queue sets this before it stores the item. CanBeProcessed and Process both
        /// dereference it.
        /// </summary>
        public NotificationQueue NotificationQueue { get; set; }

        protected abstract ObjectId DataObjectId { get; }

        public bool CanBeProcessed(int currentIndex, out bool resetQueue)
        {
            resetQueue = false;
            // A blocked descriptor defers the item. It stays in place, and the scan moves on to
            // later items.
            if (NotificationQueue.Blocker.IsObjectBlocked(ObjectDescriptor))
                return false;
            var currentNotificationInConflict = NotificationQueue.AffectsSkippedNotifications(currentIndex, this);
            // Items with an empty id are ready as soon as their descriptor is not blocked; the
            // conflict result is not used for them.
            if (ObjectId.IsNullOrEmpty(DataObjectId))
                return true;
            var dataObject = NotificationQueue.Repository.Cache.GetObject<DataObjectBase>(DataObjectId, true);
            if (dataObject != null)
            {
                // A cached object that holds a sync lock defers every item that targets it.
                if (dataObject.HasSyncLock)
                    return false;
                // When the object is cached and an earlier skipped item targets the same id,
                // resetQueue makes TryTake restart from the head. For example, an update for
                // object 7 at index 2 waits behind an item for object 7 at index 0.
                if (currentNotificationInConflict)
                {
                    resetQueue = true;
                    return false;
                }
            }
            // When the object is not cached, a conflict only defers the item, without restarting
            // the scan.
            return !currentNotificationInConflict;
        }

        public bool InConflictWith(NotificationQueueItem queueItem)
        {
            // Two items conflict when they share a non-empty id. An earlier termination item never
            // holds back later items for the same id, because the argument here is the earlier
            // item.
            return !ObjectId.IsNullOrEmpty(DataObjectId) && !(queueItem is ObjectTerminatedNotificationItem) && DataObjectId == queueItem.DataObjectId;
        }

        public abstract void Process();

        #region Object inserted item

        internal class ObjectInsertedNotificationItem : NotificationQueueItem
        {
            private readonly ObjectInsertedNotification _notification;

            public ObjectInsertedNotificationItem(ObjectInsertedNotification notification) : base(notification.ObjectTypePacket.Unwrap())
            {
                _notification = notification;
            }

            protected override ObjectId DataObjectId
            {
                get { return ObjectId.Empty; }
            }

            public override void Process()
            {
                // Object types with parent properties notify each cached parent. Types without
                // them are handed to InsertObjectWithoutParent.
                if (ObjectDescriptor.ParentProperties.Any())
                {
                    foreach (var parentProperty in ObjectDescriptor.ParentProperties)
                    {
                        // The parent id is read from the notification data at the parent
                        // property's index. A null id is skipped.
                        var parentId = _notification.Data[parentProperty.Index].ToObjectId();
                        if (parentId == null)
                            continue;
                        // Parents that are not found in the cache are not notified.
                        var parent = NotificationQueue.Repository.Cache.GetObject<DataObjectBase>(parentId, true);
                        if (parent != null)
                            parent.OnChildObjectAdded(_notification);
                    }
                }
                else
                {
                    NotificationQueue.Repository.InsertObjectWithoutParent(_notification);
                }
            }
        }

        #endregion

        #region Object updated

        internal class ObjectUpdatedNotificationItem : NotificationQueueItem
        {
            private readonly ObjectUpdatedNotification _notification;

            public ObjectUpdatedNotificationItem(ObjectUpdatedNotification notification) : base(notification.ObjectTypePacket.Unwrap())
            {
                _notification = notification;
            }

            protected override ObjectId DataObjectId
            {
                get { return _notification.Id; }
            }

            public override void Process()
            {
                // An update for an object that is not found in the cache is dropped.
                var dataObject = NotificationQueue.Repository.Cache.GetObject<DataObjectBase>(DataObjectId, true);
                if (dataObject != null)
                    dataObject.OnObjectDataChanged(_notification);
            }
        }

        #endregion

        #region Object state changed

        internal class ObjectStateChangedNotificationItem : NotificationQueueItem
        {
            private readonly UserDescriptor _user;
            private readonly StatusChangeOperation _newStatus;
            private readonly bool _isRecursive;
            private readonly OperationResult _databaseResult;

            public ObjectStateChangedNotificationItem(UserDescriptor user, StatusChangeOperation newStatus, bool isRecursive, OperationResult databaseResult)  : base(databaseResult.ObjectTypePacket.Unwrap())
            {
                _user = user;
                _newStatus = newStatus;
                _isRecursive = isRecursive;
                _databaseResult = databaseResult;
            }

            protected override ObjectId DataObjectId
            {
                get { return _databaseResult.Id; }
            }

            public override void Process()
            {
                // The status change is applied only to the object found in the cache.
                // OnObjectStatusChanged receives the user, the new status, the recursive flag and
                // the database result.
                var dataObject = NotificationQueue.Repository.Cache.GetObject<DataObjectBase>(DataObjectId, true);
                if (dataObject != null)
                    dataObject.OnObjectStatusChanged(_user, _newStatus, _isRecursive, _databaseResult);
            }
        }

        #endregion

        #region Object terminated

        internal class ObjectTerminatedNotificationItem : NotificationQueueItem
        {
            private readonly ObjectId _dataObjectId;

            public ObjectTerminatedNotificationItem(ObjectDescriptor objectType, ObjectId dataObjectId) : base(objectType)
            {
                _dataObjectId = dataObjectId;
            }

            protected override ObjectId DataObjectId
            {
                get { return _dataObjectId; }
            }

            public override void Process()
            {
                // Terminates the cached object. An id that is not found does nothing.
                var dataObject = NotificationQueue.Repository.Cache.GetObject<DataObjectBase>(DataObjectId, true);
                if (dataObject != null)
                    dataObject.Terminate();
            }
        }

        internal class ObjectInsertedInBulkNotificationItem : NotificationQueueItem
        {
            private readonly ObjectId _parentId;

            public ObjectInsertedInBulkNotificationItem(ObjectDescriptor objectType, ObjectId parentId) : base(objectType)
            {
                _parentId = parentId;
            }

            protected override ObjectId DataObjectId
            {
                get { return ObjectId.Empty; }
            }

            public override void Process()
            {
                // The bulk item passes only the parent id and the descriptor to the repository,
                // with no data for individual objects.
                NotificationQueue.Repository.NotifyObjectChildObjectsAddedInBulk(_parentId, ObjectDescriptor);
            }
        }

        #endregion
    }
}
