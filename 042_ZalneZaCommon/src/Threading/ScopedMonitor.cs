using System;
using System.Threading;

namespace ZalneZa.Common.Threading
{
    /// <summary>
    /// Implements IDisposable interface for monitor based lock.
    /// </summary>
    public sealed class ScopedMonitor
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public ScopedMonitor()
        {
            // There is one guard per instance, and the monitor it takes is this ScopedMonitor
            // object. Code that also does lock() on the same instance therefore contends with
            // Guard().
            _guard = new MonitorScopeGuard(this);
        }

        /// <summary>
        /// Locks an object.
        /// </summary>
        public IDisposable Guard()
        {
            // Monitor.Enter can be re-entered by the thread that holds it. Each Guard() call must
            // be matched by exactly one Dispose of the returned object, or the monitor stays held.
            _guard.Guard();
            // Every call returns the same shared guard object, so disposing it twice releases the
            // monitor twice.
            return _guard;
        }

        #region Private methods and members

        //! The guard
        private readonly MonitorScopeGuard _guard;

        //! Implements IDisposable interface for monitor based lock.
        private sealed class MonitorScopeGuard : IDisposable
        {
            /// <summary>
            /// The constructor.
            /// </summary>
            public MonitorScopeGuard(object lockObject)
            {
                _lockObject = lockObject;
            }

            /// <summary>
            /// Locks an object.
            /// </summary>
            public void Guard()
            {
                Monitor.Enter(_lockObject);
            }

            /// <summary>
            /// Unlock an object.
            /// </summary>
            public void Dispose()
            {
                // Monitor.Exit throws SynchronizationLockException if the calling thread does not
                // hold the monitor. This means the guard must be disposed on the same thread that
                // called Guard().
                Monitor.Exit(_lockObject);
            }
			
            /// The lock object.
            private readonly object _lockObject;
        }
        #endregion
    }
}
