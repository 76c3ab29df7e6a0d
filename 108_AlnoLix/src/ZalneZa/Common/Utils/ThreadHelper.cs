using System;
using System.Security.Principal;
using System.Threading;

namespace ZalneZa.Common.Threading
{
/// <summary>
    /// A static class for creating initializer instances for thread-safe ensured initialization
    /// of a Field.
    /// </summary>
    public static class ThreadHelper
    {
        /// <summary>
        /// Create an initializer that encapsulates a lock object to be used for
        /// the <see cref="EnsureInitialized"/> methods.
        /// </summary>
        public static Initializer CreateInitializer()
        {
            return new Initializer();
        }

        /// <summary>
        /// Perform thread-safe ensured initialization of the <paramref name="currentValue"/> parameter,
        /// given the factory delegate and synchronization object.
        /// </summary>
        /// <typeparam name="T">The type of the variable to initialize. Must be a reference type.</typeparam>
        /// <param name="currentValue">A reference to the Field or variable that will be initialized once if null.</param>
        /// <param name="factory">
        /// A delegate used to create the value for <paramref name="currentValue"/>.
        /// This cannot return <c>null</c>.
        /// </param>
        /// <param name="syncRoot">
        /// The synchronization object for a lock onto.
        /// </param>
        /// <returns>The current value of the variable, which has been initialized if it was null.</returns>
        public static T EnsureInitialized<T>(
            ref T currentValue,
            Func<T> factory,
            object syncRoot)
            where T : class
        {
            // Double-checked locking. The first null test skips the lock once the value is set;
            // the second, inside the lock, makes sure only one thread runs the factory.
            if (currentValue == null)
            {
                var lockWasTaken = false;
                object @lock = syncRoot;
                try
                {
                    // The ref overload of Monitor.Enter sets lockWasTaken, so finally releases
                    // only a lock that was actually taken.
                    Monitor.Enter(@lock, ref lockWasTaken);
                    if (currentValue == null)
                    {
                        // If the factory throws, the lock is released and the value stays null, so
                        // the next call tries again.
                        var newValue = factory();
                        // Full fence so the object's construction is visible before the reference
                        // is published to readers that skip the lock.
                        Thread.MemoryBarrier();
                        currentValue = newValue;
                    }
                }
                finally
                {
                    if (lockWasTaken)
                    {
                        Monitor.Exit(@lock);
                    }
                }
            }

            return currentValue;
        }

        /// <summary>
        /// Runs the current thread as the default, unauthenticated principal until the result is
        /// disposed, which puts the thread's own principal back.
        /// </summary>
        public static IDisposable WithDefaultPrincipal()
        {
            IPrincipal original = Thread.CurrentPrincipal;

            Thread.CurrentPrincipal = new GenericPrincipal(new GenericIdentity(string.Empty), new string[0]);

            return new EasyDispose(() => Thread.CurrentPrincipal = original);
        }

        /// <summary>
        /// A class encapsulating a synchronization object to be used for
        /// thread-safe ensured initialization, typically of a Field that could
        /// be used in multiple places.
        /// </summary>
        public class Initializer
        {
            /// <summary>
            /// Each Initializer has its own private lock, so unrelated fields don't contend for one
            /// lock.
            /// </summary>
            private readonly object _syncRoot = new object();

            internal Initializer()
            {
            }

            /// <summary>
            /// Perform thread-safe ensured initialization of the <paramref name="currentValue"/> parameter,
            /// given the factory delegate and the encapsulated synchronization object.
            /// </summary>
            /// <typeparam name="T">The type of the variable to initialize. Must be a reference type.</typeparam>
            /// <param name="currentValue">A reference to the Field or variable that will be initialized once if null.</param>
            /// <param name="factory">
            /// A delegate used to create the value for <paramref name="currentValue"/>.
            /// This cannot return <c>null</c>.
            /// </param>
            /// <returns>The current value of the variable, which has been initialized if it was null.</returns>
            public T EnsureInitialized<T>(ref T currentValue, Func<T> factory)
                where T : class
            {
                return ThreadHelper.EnsureInitialized(
                    ref currentValue,
                    factory,
                    _syncRoot);
            }
        }
    }
}
