using System;
using System.Collections.Generic;
using ZalneZa.Common.Collections;
using ZalneZa.Log.DataContracts;


namespace ZalneZa.Log.Administration
{
    /// <summary>
    /// Defines the container interface for a set of log entry.
    /// </summary>
    /// <remarks>
    /// <para>
    /// The container allows paging (i.e. retrival without having to read all log entries). <see cref="ILogEntries.NextPage"/> and
    /// <see cref="ILogEntries.PreviousPage"/> can be used to move to the next/previous page. Please consider that after calling
    /// <see cref="ILogEntries.NextPage"/> or <see cref="ILogEntries.PreviousPage"/> the <see cref="ILogEntries"/> instance receives
    /// only a view of the data.
    /// </para>
    /// <para>
    /// If one wants to work with all entries, use the <see cref="ILogEntries.GetAll"/> method to retrieve all entries.
    /// </para>
    /// </remarks>
    public interface ILogEntries : IEnumerable<LogEntry>, IDisposable, IRefreshable
    {
        /// <summary>
        /// Moves to next page (i.e. an view for the next bunch of log entries read from the DB).
        /// </summary>
        /// <returns>True if there was a next page, false if not (i.e. the the container alreay shows the last page)</returns>
        bool NextPage();
        
        /// <summary>
        /// Moves to the previous page (i.e. an view for the previous bunch of log entries read from the DB).
        /// </summary>
        /// <returns>True if there was a previous page, false if not (i.e. the the container alreay shows the first page)</returns>
        bool PreviousPage();

        /// <summary>
        /// Moves to a specific page.
        /// </summary>
        /// <param name="pageNumber">The number of the page.</param>
        /// <returns>True if it was possible to move to the page, false if not.</returns>
        bool GoToPage(int pageNumber);

        /// <summary>
        /// Moves to the first page.
        /// </summary>
        /// <returns>True if it was possible to go to the page, false if not.</returns>
        bool FirstPage();
        
        /// <summary>
        /// Moves to the last page.
        /// </summary>
        /// <returns>True if it was possible to go to the page, false if not.</returns>
        bool LastPage();

        /// <summary>
        /// Gets/sets the nmber of entries per page.
        /// </summary>
        /// <value>The page size.</value>
        /// <remarks>
        /// <para>The value returned is the number of entries actually loaded for the current page.</para>
        /// </remarks>
        int PageSize { get; set; }

        /// <summary>
        /// Gets the number of the current page.
        /// </summary>
        /// <value>The current page.</value>
        int CurrentPage { get; }

        /// <summary>
        /// Gets the number of pages that are available when paging with the current page size.
        /// </summary>
        /// <value>The total pages.</value>
        int TotalPages { get; }

        /// <summary>
        /// Gets the number of entries over all pages.
        /// </summary>
        int TotalEntries { get; }

        /// <summary>
        /// Gets all entries as a <see cref="IEnumerable{T}"/>.
        /// </summary>
        /// <returns>All log entries that where queried initially for that container.</returns>
        /// <remarks>
        /// In contrast to <see cref="ILogEntries.NextPage"/> and <see cref="ILogEntries.PreviousPage"/> this method returns all
        /// entries that where loaded for that container instance - and not only the page that is visible.
        /// </remarks>
        IEnumerable<LogEntry> GetAll();
    }
}
