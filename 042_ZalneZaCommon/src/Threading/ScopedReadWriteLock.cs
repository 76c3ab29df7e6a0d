using System;
using System.Threading;

namespace ZalneZa.Common.Threading
{
    /// <summary>
    /// Implements IDisposable interface for ReaderWriterLockSlim based lock.
    /// </summary>
    public sealed class ScopedReadWriteLock
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScopedReadWriteLock()
        {
            // SupportsRecursion lets a thread take the same lock mode again while already holding
            // it. Going from a read lock to a write lock on the same thread still throws
            // LockRecursionException.
            _lock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);
            // Both guards wrap the one lock created above, so read and write guards from this
            // instance exclude each other.
            _guardWrite = new WriteScopeGuard(_lock);
            _guardRead = new ReadScopeGuard(_lock);
        }

        /// <summary>
        /// Locks an object for reading.
        /// </summary>
        public IDisposable GuardRead()
        {
            // The same read guard instance is returned to every caller. Each returned object must
            // be disposed once per GuardRead call, on the thread that acquired the lock.
            _guardRead.Guard();
            return _guardRead;
        }

        /// <summary>
        /// Locks an object for writing.
        /// </summary>
        public IDisposable GuardWrite()
        {
            // The write lock blocks until every reader has exited. Calling this while the same
            // thread holds only a read lock throws rather than deadlocking.
            _guardWrite.Guard();
            return _guardWrite;
        }

        //! Implements IDisposable interface for reader lock.
        private class ReadScopeGuard : IDisposable
        {
            /// <summary>
            /// The constructor.
            /// </summary>
            public ReadScopeGuard(ReaderWriterLockSlim rwlock)
            {
                _lock = rwlock;
            }

            /// <summary>
            /// Locks an ReaderWriterLock reader lock.
            /// </summary>
            public void Guard()
            {
                _lock.EnterReadLock();
            }

            /// <summary>
            /// Unlocks an ReaderWriterLock reader lock.
            /// </summary>
            public void Dispose()
            {
                // ExitReadLock throws SynchronizationLockException if the current thread holds no
                // read lock.
                _lock.ExitReadLock();
            }
		
            /// The reader lock.
            private readonly ReaderWriterLockSlim _lock;
        }

        //! Implements IDisposable interface for writer lock.
        private class WriteScopeGuard : IDisposable
        {
            /// <summary>
            /// The constructor.
            /// </summary>
            public WriteScopeGuard(ReaderWriterLockSlim rwlock)
            {
                _lock = rwlock;
            }

            /// <summary>
            /// Locks an ReaderWriterLock writer lock.
            /// </summary>
            public void Guard()
            {
                _lock.EnterWriteLock();
            }

            /// <summary>
            /// Unlocks an ReaderWriterLock writer lock.
            /// </summary>
            public void Dispose()
            {
                // ExitWriteLock throws SynchronizationLockException if the current thread holds no
                // write lock.
                _lock.ExitWriteLock();
            }
		
            /// The writer lock.
            private readonly ReaderWriterLockSlim _lock;
        }

        #region Private methods and members

        //! readers-writer lock.
        private readonly ReaderWriterLockSlim _lock;

        //! The reader guard.
        private readonly ReadScopeGuard _guardRead;

        //! The writer guard.
        private readonly WriteScopeGuard _guardWrite;
        #endregion
    }
}
