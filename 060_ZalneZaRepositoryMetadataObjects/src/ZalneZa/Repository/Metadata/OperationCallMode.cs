namespace ZalneZa.Repository.Metadata
{
    using System;
    using System.Threading;

    /// <summary>
    /// This type is used to set access mode to easy differenciate the explicit function calls and automatically performed calls.
    /// </summary>
    internal static class OperationCallMode
    {
        /// <summary>
        /// Each thread starts in Explicit mode and changes on one thread are not seen by other
        /// threads.
        /// </summary>
        private static ThreadLocal<OperationCallType> _operationCallType = new ThreadLocal<OperationCallType>(() => OperationCallType.Explicit);

        public static OperationCallType Current
        {
            get { return _operationCallType.Value; }
        }

        /// <summary>
        /// Gets the <see cref="IDisposable"/> object which sets new actual call type and future disposal resets its value to its original and enables nested calls.
        /// </summary>
        /// <param name="callType">The call type to set for the current thread.</param>
        public static IDisposable Change(OperationCallType callType)
        {
            return new CallModeSaver(callType);
        }

        /// <summary>
        /// Type used encapsulate callmode setting.
        /// </summary>
        private class CallModeSaver : IDisposable
        {
            private OperationCallType _oldCallType;

            public CallModeSaver(OperationCallType newCallType)
            {
                // The previous value is captured so that nested Change scopes restore correctly.
                // They must be disposed in reverse order, and on the same thread that created
                // them.
                _oldCallType = _operationCallType.Value;
                _operationCallType.Value = newCallType;
            }

            public void Dispose()
            {
                _operationCallType.Value = _oldCallType;
            }
        }
    }
}
