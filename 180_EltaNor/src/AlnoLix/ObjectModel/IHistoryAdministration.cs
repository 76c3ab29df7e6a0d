using System;

namespace AlnoLix.ObjectModel
{
    // This interface allows users to enable/disable
    // history for any object from any namespace of the model
    public interface IHistoryAdministration
    {
        /// <summary>
        /// The overload without a parameter reports the store-wide setting rather than a per-object
        /// one.
        /// </summary>
        bool IsHistoryEnabled();
        bool IsHistoryEnabled(object historyObject);
        void EnableHistory(object historyObject);
        void DisableHistory(object historyObject);
        /// <summary>
        /// Removes history entries up to toDate for the given object.
        /// </summary>
        void DropHistory(object historyObject, DateTime toDate);
    }
}
