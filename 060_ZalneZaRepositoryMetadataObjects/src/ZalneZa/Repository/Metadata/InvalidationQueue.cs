/*
 * Collects data objects whose invalidation must be postponed and retries them on a background task
 * once the queue's scope ends. Create installs a fresh queue on the repository and returns a
 * handle, and while that handle is held, Add records objects by Id. Disposing the handle detaches
 * the queue from the repository and starts the retry loop. Each cycle invalidates what it can,
 * drops the objects that succeeded and sleeps, and an error is logged if objects still remain
 * after the last retry.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using ZalneZa.Common;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Common.Application;
using ZalneZa.Common.Utils;

namespace ZalneZa.Repository.Metadata
{
    /// <summary>
    /// Queue for objects which need invalidation. Invalidation cannot be performed immediately due to potential deadlock.
    /// </summary>
    internal sealed class InvalidationQueue
    {
        /// <summary>
        /// Together with InvalidationCycleSleep this caps the sleeping at 1000 × 300 ms = 300
        /// seconds; the loop body runs up to 1001 times because retry is post-incremented from 0
        /// through 1000.
        /// </summary>
        private const int NumberOfRetries = 1000;
        private const int InvalidationCycleSleep = 300;

        private Dictionary<ObjectId, DataObjectBase> _skippedObjects;

        private InvalidationQueue()
        {
            _skippedObjects = new Dictionary<ObjectId, DataObjectBase>();
        }

        public static IDisposable Create(Repository repository)
        {
            return new InvalidationQueueHolder(repository);
        }

        public void Add(DataObjectBase dataObjectBase)
        {
            // Keyed by Id, so a later object whose Id is already queued is ignored and the first
            // one added is kept.
            if (!_skippedObjects.ContainsKey(dataObjectBase.Id))
            {
                _skippedObjects.Add(dataObjectBase.Id, dataObjectBase);
            }
        }

        /// <summary>
        /// Creates an async invalidation until all object is invalidated.
        /// </summary>
        private void StartInvalidationAsync()
        {
            // invalidation try to end in range of 5 minute since invalidation trigger event has started
            Task.Run(() =>
            {
                if (_skippedObjects.Count == 0)
                {
                    return;
                }

                List<DataObjectBase> handled = new List<DataObjectBase>();
                int retry = 0;
                do
                {
                    handled.Clear();
                    // The successes are copied into a list before any removal, because removing
                    // entries while the dictionary's Values are still being enumerated would
                    // throw.
                    handled.AddRange(
                        _skippedObjects.Values
                            .Where(dataObject => dataObject.Invalidate(false, true, InvalidationType.Reinvalidation))
                    );
                    if (handled.Count > 0)
                    {
                        ApplicationContext.Log.Debug(GetType(), "Invalidated {0} object(s) during retry #{1}", handled.Count,
                            retry);
                    }
                    else if (retry > NumberOfRetries/2 && retry%10 == 0)
                    {
                        // Warns only on cycles that invalidated nothing, in the second half of the
                        // retries and on every tenth one (510, 520 … 1000), so a stuck queue logs
                        // at most 50 warnings.
                        ApplicationContext.Log.Warning(GetType(), "Still {0} object(s) left to invalidate. Retry #{1}",
                            _skippedObjects.Count, retry);
                    }

                    foreach (DataObjectBase dataObject in handled)
                    {
                        _skippedObjects.Remove(dataObject.Id);
                    }

                    Thread.Sleep(InvalidationCycleSleep);
                } while (_skippedObjects.Count > 0 && (retry++ < NumberOfRetries));

                if (_skippedObjects.Count > 0)
                {
                    ApplicationContext.Log.Error(GetType(),
                        "Cannot invalidate {0} objects. Probably deadlock occurred.", _skippedObjects.Count);
                }
            });
        }

        private class InvalidationQueueHolder : EasyDispose
        {
            private readonly Repository _repository;
            private readonly InvalidationQueue _queue;

            public InvalidationQueueHolder(Repository repository)
            {
                _repository = repository;
                _queue = new InvalidationQueue();
                _repository.InvalidationQueue = _queue;
            }

            protected override void DestroyManagedResources()
            {
                base.DestroyManagedResources();
                _repository.InvalidationQueue = null;
                _queue.StartInvalidationAsync();
            }
        }
    }
}
