namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects;

    /// <summary>
    /// The repository's handling of object notifications: they are queued and applied to the cached
    /// objects and collections.
    /// </summary>
    internal sealed partial class Repository
    {
        private NotificationQueue _notificationQueue;

        internal NotificationQueue NotificationQueue
        {
            get
            {
                lock (_rootCollections)
                    return _notificationQueue ?? (_notificationQueue = new NotificationQueue(this));
            }
        }

        /// <summary>
        /// Queues a notification of a changed object; with skipOwnChanges a notification of the user's
        /// own change (already applied here) is left out.
        /// </summary>
        internal void OnRepositoryObjectChanged(ObjectNotification notification, bool skipOwnChanges)
        {
            if (notification == null)
                return;
            if (skipOwnChanges && notification.UserDescriptor != null && Authentication != null && notification.UserDescriptor.Id == Authentication.User.Id)
                return;
            NotificationQueue.EnqueueNotification(notification);
        }

        /// <summary>
        /// Holds the notifications of the given object types back while their bulk load fills the collections.
        /// </summary>
        internal IDisposable RegisterObjectsForBulkLoading(IEnumerable<ObjectDescriptor> objectTypes)
        {
            return NotificationQueue.BlockObjects(objectTypes);
        }

        /// <summary>
        /// An inserted object of a type without parent goes into the root collection of its type, when loaded.
        /// </summary>
        internal void InsertObjectWithoutParent(ObjectInsertedNotification notification)
        {
            var objectType = notification.ObjectTypePacket.Unwrap();
            foreach (var collection in RootCollections.Where(c => c.ContentType == objectType))
                collection.NotificationHandler.HandleInsertNotification(notification);
        }

        /// <summary>
        /// Objects added in bulk under a parent: the cached parent, or the root collection of the type, reloads them.
        /// </summary>
        internal void NotifyObjectChildObjectsAddedInBulk(ObjectId parentId, ObjectDescriptor childObjectType)
        {
            var parent = ObjectId.IsNullOrEmpty(parentId) ? null : Cache.GetObject<DataObjectBase>(parentId, true);
            if (parent != null)
            {
                parent.OnChildObjectsInBulkAdded(childObjectType);
                return;
            }
            foreach (var collection in RootCollections.Where(c => c.ContentType == childObjectType))
                collection.NotificationHandler.HandleObjectsAddedInBulk();
        }

        private List<IRootCollection> RootCollections
        {
            get
            {
                lock (_rootCollections)
                    return _rootCollections.Values.OfType<IRootCollection>().ToList();
            }
        }
    }
}
