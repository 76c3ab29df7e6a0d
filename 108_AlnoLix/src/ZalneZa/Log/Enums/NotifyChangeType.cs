namespace ZalneZa.Log.Enums {
    /// <summary>Describes the change type of log data being notified.</summary>
    public enum NotifyChangeType {
        /// <summary>
        /// A log filter was added.
        /// </summary>
        Added,
        /// <summary>
        /// An existing log filter was changed.
        /// </summary>
        Updated,
        /// <summary>
        /// A log filter was removed.
        /// </summary>
        Deleted
    }
}
