/*
 * Queues object notifications for the repository and applies them one at a time on a background
 * task. Public EnqueueNotification turns each supported notification into one or more
 * NotificationQueueItem objects and adds them to storage, which starts processing. A single
 * processing loop is kept through _isProcessing, guarded by _processingSync; a request that
 * arrives while the loop runs sets _processingRequested, and the loop then runs again.
 * NotificationQueueStorage hands out the first item whose CanBeProcessed allows it, so deferred
 * items stay in place until a later pass. NotificationBlocker counts blocks per ObjectDescriptor,
 * and disposing a block runs processing on the calling thread. Once cancelled, by Close or by a
 * failed item, the queue never resumes.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZalneZa.Common;
using ZalneZa.Common.Application;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata
{
    internal class NotificationQueue
    {
        private readonly Repository _repository;
        private readonly NotificationQueueStorage _queue;
        /// <summary>
        /// Once cancelled, this source is never reset. New items are dropped, and any running loop
        /// stops before it processes the next item.
        /// </summary>
        private readonly CancellationTokenSource _cancellation = new CancellationTokenSource();
        private readonly NotificationBlocker _blocker;

        private volatile bool _isProcessing;
        private readonly object _processingSync = new object();
        /// <summary>
        /// Records that a new trigger arrived while a loop was running. It is only read and written
        /// under _processingSync.
        /// </summary>
        private bool _processingRequested;

        public NotificationQueue(Repository repository)
        {
            _repository = repository;
            _queue = new NotificationQueueStorage();
            _blocker = new NotificationBlocker(this);
        }

        public Repository Repository
        {
            get { return _repository; }
        }

        public NotificationBlocker Blocker
        {
            get { return _blocker; }
        }

        /// <summary>
        /// Returns false for notification types it does not handle. A state-change notification
        /// becomes one item per database result, so each affected object is deferred or processed
        /// separately.
        /// </summary>
        public bool EnqueueNotification(ObjectNotification notification)
        {
            var notificationProcessed = true;
            if (notification is ObjectInsertedNotification)
                EnqueueNotification(new NotificationQueueItem.ObjectInsertedNotificationItem(notification as ObjectInsertedNotification));
            else if (notification is ObjectUpdatedNotification)
                EnqueueNotification(new NotificationQueueItem.ObjectUpdatedNotificationItem(notification as ObjectUpdatedNotification));
            else if (notification is ObjectStateChangedNotification)
            {
                var statusChanged = notification as ObjectStateChangedNotification;
                foreach (var databaseResult in statusChanged.Results)
                {
                    EnqueueNotification(new NotificationQueueItem.ObjectStateChangedNotificationItem(statusChanged.UserDescriptor, statusChanged.Status, statusChanged.Recursive, databaseResult));
                }
            }
            else if (notification is ObjectTerminatedNotification)
            {
                var objectTerminated = notification as ObjectTerminatedNotification;
                EnqueueNotification(new NotificationQueueItem.ObjectTerminatedNotificationItem(objectTerminated.ObjectTypePacket.Unwrap(), objectTerminated.Id));
            }
            else if (notification is ObjectsAddedInBulkNotification)
            {
                var objectsAdded = notification as ObjectsAddedInBulkNotification;
                EnqueueNotification(new NotificationQueueItem.ObjectInsertedInBulkNotificationItem(objectsAdded.ObjectTypePacket.Unwrap(), objectsAdded.ParentId));
            }
            else
                notificationProcessed = false;
            return notificationProcessed;
        }

        public void Close()
        {
            // Cancelling first makes EnqueueNotification drop new items at once. BlockAdding then
            // makes storage refuse any add that is already past that check.
            _cancellation.Cancel();
            _queue.BlockAdding();
        }

        public IDisposable BlockObjects(IEnumerable<ObjectDescriptor> objectsToBlock)
        {
            return Blocker.BlockObjects(objectsToBlock);
        }

        public void ResetProcessing()
        {
            // Asks TryTake to restart its scan from the head, then triggers processing in case
            // items are waiting.
            _queue.ResetPosition();
            ProcessNotificationsInBackgroundSafe();
        }

        private bool CheckQueue()
        {
            var cancellationRequested = _cancellation.IsCancellationRequested;
            return !cancellationRequested;
        }

        private void EnqueueNotification(NotificationQueueItem notificationItem)
        {
            var isQueueActive = CheckQueue();
            if (!isQueueActive)
                return;
            // The queue reference is set before the add because CanBeProcessed uses it as soon as
            // the item is in storage. It is cleared again when storage refuses the item after
            // Close.
            notificationItem.NotificationQueue = this;
            var added = _queue.Add(notificationItem);
            if (added)
                ProcessNotificationsInBackgroundSafe();
            else
                notificationItem.NotificationQueue = null;
        }

        /// <summary>
        /// While a loop is running, the request is recorded so that the loop runs again once it
        /// ends; ProcessNotificationsSafe checks the flag again on the worker thread.
        /// </summary>
        private void ProcessNotificationsInBackgroundSafe()
        {
            lock (_processingSync)
            {
                // Two callers can both get past this check and both start tasks. The later task
                // then finds _isProcessing set in ProcessNotificationsSafe and only records a
                // rerun.
                if (_isProcessing)
                {
                    _processingRequested = true;
                    return;
                }
            }
            if (!_queue.HasNotifications)
                return;
            Task.Run(() =>
            {
                // The task runs with no synchronization context and an empty ClaimsPrincipal, so
                // item processing does not take on the enqueuing caller's context or identity.
                SynchronizationContext.SetSynchronizationContext(null);
                Thread.CurrentPrincipal = new System.Security.Claims.ClaimsPrincipal();
                ProcessNotificationsSafe(_cancellation.Token);
            });
        }

        private void ProcessNotificationsSafe(CancellationToken cancellation)
        {
            lock (_processingSync)
            {
                if (_isProcessing)
                {
                    _processingRequested = true;
                    return;
                }
                // This flag is set under the same lock that checks it, so only one thread runs the
                // loop at a time.
                _isProcessing = true;
            }
            try
            {
                if (!_queue.HasNotifications)
                    return;
                try
                {
                    using (OperationCallMode.Change(OperationCallType.Sync))
                    {
                        NotificationQueueItem queueItem;
                        // TryTake returns false both when storage is empty and when every
                        // remaining item is deferred. Deferred items wait for the next trigger: an
                        // enqueue, an unblock or a reset.
                        while(_queue.TryTake(out queueItem))
                        {
                            try
                            {
                                // This check runs after TryTake has already removed the item. An
                                // item taken at cancellation is therefore dropped without being
                                // processed.
                                cancellation.ThrowIfCancellationRequested();
                                queueItem.Process();
                            }
                            catch (OperationCanceledException)
                            {
                                break;
                            }
                            catch (Exception exception)
                            {
                                ApplicationContext.Log.Critical(GetType(), exception, "CRITICAL ERROR DURING BACKGROUND NOTIFICATION PROCESSING, INVESTIGATE ASAP !!!!!!!!!!");
                                // A failure in one item cancels the whole queue for good. No later
                                // notification is enqueued or applied, and InvalidateAll is called
                                // on the repository.
                                _cancellation.Cancel();
                                Repository.InvalidateAll();
                                break;
                            }
                        }
                    }
                }
                catch (Exception exception)
                {
                    // This catch handles failures outside a single item's Process, such as in
                    // TryTake, in CanBeProcessed or in the call-mode scope, and reacts the same
                    // way.
                    ApplicationContext.Log.Critical(GetType(), exception, "CRITICAL ERROR DURING BACKGROUND NOTIFICATION PROCESSING, INVESTIGATE ASAP !!!!!!!!!!");
                    _cancellation.Cancel();
                    Repository.InvalidateAll();
                }
            }
            finally
            {
                bool runAgain;
                lock (_processingSync)
                {
                    // The rerun flag is read and cleared in the same lock that clears
                    // _isProcessing. A trigger arriving at the end has therefore either set the
                    // flag before this point or will see _isProcessing false and start its own
                    // run.
                    runAgain = _processingRequested;
                    _processingRequested = false;
                    _isProcessing = false;
                }
                if (runAgain)
                    ProcessNotificationsInBackgroundSafe();
            }
        }

        internal bool AffectsSkippedNotifications(int currentIndex, NotificationQueueItem queueItem)
        {
            // Delegates to storage. It is called from CanBeProcessed during TryTake, while storage
            // already holds its _syncRoot lock.
            return _queue.InConflictWithSkippedNotifications(currentIndex, queueItem);
        }

        #region NotificationStorage class

        /// <summary>
        /// Items are kept in a list, not a FIFO, because a deferred item stays in place while a
        /// later item is taken from the middle.
        /// </summary>
        private class NotificationQueueStorage
        {
            private readonly object _syncRoot = new object();
            private readonly object _resetSync = new object();
            private bool _addingBlocked;
            private List<NotificationQueueItem> _items;
            private bool _resetPositionRequired;

            public NotificationQueueStorage()
            {
                _items = new List<NotificationQueueItem>();
            }

            public bool HasNotifications
            {
                get { return Count > 0; }
            }

            public int Count
            {
                get
                {
                    lock (_syncRoot)
                        return _items.Count;
                }
            }

            /// <summary>
            /// Returns false after BlockAdding, so the caller can detach the refused item.
            /// </summary>
            public bool Add(NotificationQueueItem item)
            {
                if (_addingBlocked)
                    return false;
                lock (_syncRoot)
                    _items.Add(item);
                return true;
            }

            public void ResetPosition()
            {
                lock (_resetSync)
                {
                    _resetPositionRequired = true;
                }
            }

            /// <summary>
            /// Scans from index 0 and removes the first item that CanBeProcessed accepts. For
            /// example, with [A blocked, B, C], B is taken and the list becomes [A, C].
            /// </summary>
            public bool TryTake(out NotificationQueueItem item)
            {
                lock (_syncRoot)
                {
                    item = null;
                    // A reset pending at the start of a scan only needs clearing, because the scan
                    // already begins at the head.
                    if (_resetPositionRequired)
                    {
                        lock (_resetSync)
                        {
                            _resetPositionRequired = false;
                        }
                    }
                    for (var listIndex = 0; listIndex < _items.Count; listIndex++)
                    {
                        var itemInList = _items[listIndex];
                        bool resetQueue;
                        if (!itemInList.CanBeProcessed(listIndex, out resetQueue))
                        {
                            if (resetQueue)
                                listIndex = -1;
                            continue;
                        }
                        // A reset requested by another thread during the scan restarts the scan
                        // from the head before anything is taken.
                        if (_resetPositionRequired)
                        {
                            lock (_resetSync)
                            {
                                _resetPositionRequired = false;
                            }
                            listIndex = -1;
                            continue;
                        }
                        item = itemInList;
                        _items.RemoveAt(listIndex);
                        break;
                    }
                }
                return item != null;
            }

            public void BlockAdding()
            {
                lock (_syncRoot)
                    _addingBlocked = true;
            }

            internal bool InConflictWithSkippedNotifications(int currentIndex, NotificationQueueItem queueItem)
            {
                // The item at index 0 has no earlier item, so it is never in conflict.
                if (currentIndex == 0)
                    return false;
                bool impacted = false;
                // Checks only the items before currentIndex, which are the items the current scan
                // has skipped. The first match ends the search.
                for (int i = 0; i < currentIndex; i++)
                {
                    if (queueItem.InConflictWith(_items[i]))
                    {
                        impacted = true;
                        break;
                    }
                }
                return impacted;
            }
        }

        #endregion

        #region Helper blocker
        /// <summary>
        /// Keeps a block counter for each ObjectDescriptor, so overlapping blocks stack. A
        /// descriptor counts as blocked while its counter is above zero.
        /// </summary>
        internal class NotificationBlocker
        {
            private readonly NotificationQueue _queue;
            private readonly ConcurrentDictionary<ObjectDescriptor, int> _locks;

            public NotificationBlocker(NotificationQueue queue)
            {
                _queue = queue;
                _locks = new ConcurrentDictionary<ObjectDescriptor, int>();
            }

            public bool IsObjectBlocked(ObjectDescriptor descriptor)
            {
                int isLocked;
                return _locks.TryGetValue(descriptor, out isLocked) && isLocked > 0;
            }

            public IDisposable BlockObjects(IEnumerable<ObjectDescriptor> objectsToBlock)
            {
                // The sequence is copied to a list once, so the same descriptors are incremented
                // now and decremented on dispose, even if the source is lazy.
                var objects = objectsToBlock.ToList();
                foreach (var objectDescriptor in objects)
                {
                    // The first block sets the counter to 1, and each further block adds 1. With
                    // two overlapping blocks, disposing one leaves 1, so the object is still
                    // blocked.
                    _locks.AddOrUpdate(objectDescriptor, o => 1, (o, current) => current + 1);
                }
                var blockedObjects = new BlockedObjects(this, objects);
                return blockedObjects;
            }

            private void Unlock(BlockedObjects blockedObjects)
            {
                int currentLocking;
                foreach (var objectDescriptor in blockedObjects.Objects)
                {
                    // This is a compare-and-swap retry. TryUpdate succeeds only if the counter has
                    // not changed since it was read; otherwise the loop reads it again. Entries
                    // stay in the dictionary at zero.
                    while (_locks.TryGetValue(objectDescriptor, out currentLocking)
                           && !_locks.TryUpdate(objectDescriptor, currentLocking - 1, currentLocking))
                    {
                    }
                }
                // Processing runs synchronously on the disposing thread, so deferred items for the
                // unblocked objects are applied before Dispose returns. If a loop is already
                // running, only a rerun is recorded.
                _queue.ProcessNotificationsSafe(_queue._cancellation.Token);
            }

            #region BlockedObjects disposable class

            private class BlockedObjects : IDisposable
            {
                private readonly NotificationBlocker _blocker;

                public BlockedObjects(NotificationBlocker blocker, IEnumerable<ObjectDescriptor> blockedObjects)
                {
                    _blocker = blocker;
                    Objects = blockedObjects;
                }

                public IEnumerable<ObjectDescriptor> Objects { get; private set; }

                public void Dispose()
                {
                    // Each call to Dispose decrements the counters for the same descriptors.
                    _blocker.Unlock(this);
                }
            }

            #endregion
        }

        #endregion
    }
}
