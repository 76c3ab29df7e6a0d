using System;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Threading;
using ZalneZa.Common.Utils;

namespace ZalneZa.Repository.Common.Utils
{
    /// <summary>
    /// This class is a implementation of IUserData.
    /// Use this to passing any data associated with a User.
    /// </summary>
    public class UserData : EasyDispose, IUserData
    {
        /// <summary>
        /// The syncronization object.
        /// </summary>
        private readonly object _syncRoot = new object();

        /// <summary>
        /// Data stored in UserData.
        /// </summary>
        private object _data;

        /// <summary>
        /// Get a Data stored in UserData or create a new one.
        /// </summary>
        /// <param name="factory">Delegate to create a new Data if there is no Data in the UserData.</param>
        /// <returns>Returns Data stored in UserData.</returns>
        public object GetOrCreate(Func<object> factory)
        {
            // The factory is used only while no data is stored; concurrent callers share the same
            // lock as the Data property.
            return ThreadHelper.EnsureInitialized(ref _data, factory, _syncRoot);
        }

        /// <summary>
        /// Get or set Data stored in UserData.
        /// </summary>
        public object Data
        {
            // Reads and writes take the same lock as GetOrCreate and disposal, so a value is never
            // read while it is being disposed.
            get
            {
                bool lockTaken = false;
                try
                {
                    // The lockTaken form makes the finally block release the monitor only when it
                    // was actually entered.
                    Monitor.Enter(_syncRoot, ref lockTaken);
                    return _data;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_syncRoot);
                    }
                }
            }
            set
            {
                bool lockTaken = false;
                try
                {
                    Monitor.Enter(_syncRoot, ref lockTaken);
                    // Setting a new value does not dispose the previous one; only
                    // DestroyManagedResources disposes stored data.
                    _data = value;
                }
                finally
                {
                    if (lockTaken)
                    {
                        Monitor.Exit(_syncRoot);
                    }
                }
            }
        }

        /// <summary>
        /// This method is the implementation of the disposing pattern.
        /// All the managed resources that are referenced by the object should be destroyed here.
        /// </summary>
        protected override void DestroyManagedResources()
        {
            bool lockTaken = false;
            try
            {
                Monitor.Enter(_syncRoot, ref lockTaken);
                // Disposes the held data if it is disposable and then clears it under the lock, so
                // later reads return null.
                if (_data != null)
                {
                    if (_data is IDisposable)
                    {
                        ((IDisposable)_data).Dispose();
                    }
                    _data = null;
                }
            }
            finally
            {
                if (lockTaken)
                {
                    Monitor.Exit(_syncRoot);
                }
            }

            // The base class is cleaned up only after the held data has been released.
            base.DestroyManagedResources();
        }
    }
}
