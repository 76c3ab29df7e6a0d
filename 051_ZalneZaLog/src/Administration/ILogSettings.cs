using System;
using ZalneZa.Common.Collections;

namespace ZalneZa.Log.Administration
{
    /// <summary>
    /// Defines the log service settings.
    /// </summary>
    public interface ILogSettings: IStorableObject
    {
        /// <summary>
        /// Gets or sets the life time for log entries.
        /// </summary>
        /// <value>The time to live for log entries.</value>
        TimeSpan LogEntryLifetime { get; set; }

        /// <summary>
        /// Gets or sets the life time for log filters.
        /// </summary>
        /// <value>The time to live for log filters.</value>
        TimeSpan MaxLogFilterLifetime { get; set; }

        /// <summary>
        /// Gets or sets the log entry cursor timeout.
        /// </summary>
        /// <value>The log entry cursor timeout.</value>
        TimeSpan LogEntryCursorTimeout { get; set; }

        /// <summary>
        /// Gets or sets the number of cursor entries.
        /// </summary>
        /// <value>The number of cursor entries.</value>
        int MaxCursorEntries { get; set; }

        /// <summary>
        /// Refreshes the settings container by reloading all setting from storage.
        /// </summary>
        void Refresh();
    }
}
