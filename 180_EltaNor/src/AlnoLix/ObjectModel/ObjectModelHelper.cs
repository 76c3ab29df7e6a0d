using System;

namespace AlnoLix.ObjectModel
{
    /// <summary>
    /// Helper methods for local operations on the object model.
    /// </summary>
    public static class ObjectModelHelper
    {
        #region Specialized dialog methods
        /// <summary>
        /// Do not check in objects after updates during some operation.
        /// </summary>
        /// <param name="operation">Operation to execute.</param>
        /// <remarks>
        /// Note, that even when we do this, after CommitTransaction() preselected objects are checked in.
        /// </remarks>
        public static void ExecuteLocalOperation(Action operation)
        {
            // Within the operation updates are neither performed nor checked in; earlier settings
            // come back afterwards.
            DWCoreObjectUpdater.ExecuteNoUpdate(operation);
        }

        /// <summary>
        /// Do not check in objects after updates during some operation.
        /// </summary>
        /// <param name="operation">Operation to execute.</param>
        /// <returns>
        /// Result of the operation.
        /// </returns>
        /// <remarks>
        /// Note, that even when we do this, after CommitTransaction() preselected objects are checked in.
        /// </remarks>
        public static T ExecuteLocalOperation<T>(Func<T> operation)
        {
            // Stays default(T) if the operation throws, though the exception still propagates.
            T result = default(T);
            DWCoreObjectUpdater.ExecuteNoUpdate(() => result = operation.Invoke());
            return result;
        }
        #endregion
    }
}
