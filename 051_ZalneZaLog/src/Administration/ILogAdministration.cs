using System.Collections.Generic;
using ZalneZa.Common;

namespace ZalneZa.Log.Administration
{
    /// <summary>
    /// Defines the primary interface to log administration.
    /// </summary>
    public interface ILogAdministration
    {
        /// <summary>
        /// Gets the log filters container.
        /// </summary>
        /// <value>A <see cref="ILogFilters" /> collection.</value>
        ILogFilters LogFilters { get; }

        /// <summary>
        /// Get the log entries that match the given filter and return them in an new <see cref="ILogEntries" /> instance.
        /// </summary>
        /// <param name="filter">The criteria used to select the log entries to return.</param>
        /// <param name="entriesPerPage">The number of items to return per page.</param>
        /// <returns>Returns an <see cref="ILogEntries"/> instance that is filled with the matching log entries.</returns>
        /// <remarks>
        /// The number of entries in the <see cref="ILogEntries"/> enumeration will be no greater than <paramref name="entriesPerPage"/>.
        /// </remarks>
        ILogEntries GetEntries(LogEntryFilter filter, int entriesPerPage);

        /// <summary>
        /// Removes all log entries that satisfy a given filter definition.
        /// </summary>
        /// <param name="filter">The filter that defines which log entries shall be removed.</param>
        void DeleteEntriesByFilter(LogEntryFilter filter);

        /// <summary>
        /// Get the log service settings
        /// </summary>
        ILogSettings Settings { get; }
        
        /// <summary>
        /// Issue a flush request to the specified services.
        /// </summary>
        /// <param name="services">The services.</param>
        void FlushLogs(IEnumerable<ApplicationDescriptor> services);
    }
}
