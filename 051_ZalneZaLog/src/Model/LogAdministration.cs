using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Log.Administration;
using ZalneZa.Log.Common;
using ZalneZa.Log.DataContracts;
using System.Linq;

namespace ZalneZa.Log.Model
{
  /// <summary>
  /// Log administration
  /// </summary>
  internal class LogAdministration : ILogAdministration
  {
    private readonly Contracts.ILogAdministration _logAdministration;

    public LogAdministration(
      Contracts.ILogAdministration logAdministration,
      LogClient logClient)
    {
      _logAdministration = logAdministration;
      Client = logClient;
      Filters = new LogFilters(logAdministration, this);
      Settings = new LogSettings(logAdministration);
    }

    /// <summary>
    /// Gets the log filters.
    /// </summary>
    public ILogFilters LogFilters { get { return Filters; } }

    /// <summary>
    /// Gets all log entries
    /// </summary>
    /// <param name="filter">Selects the specified filter</param>
    /// <param name="entriesPerPage">Specifies the returned amount of entries per page. It may be adjusted to restricted into limits allowed by system.</param>
    /// <returns>All <see cref="ILogEntries">Entries</see> matching filter.</returns>    
    public ILogEntries GetEntries(LogEntryFilter filter, int entriesPerPage)
    {
      // The filter is validated on the client so that a malformed filter fails before any server
      // cursor is opened.
      ArgumentValidator.IsNotNull("filter", filter);
      filter.Validate(null);

      // InitEntries opens a server-side cursor; the LogEntries object that is returned owns it and
      // closes it when disposed.
      var requestInfo = _logAdministration.InitEntries(filter, entriesPerPage);

      // The first page is fetched here with skip 0, matching the cursor position End and
      // CurrentPage 0 that LogEntries starts with.
      return new LogEntries(
        _logAdministration, 
        entriesPerPage, 
        new List<LogEntry>(_logAdministration.GetNextEntries(requestInfo.Id, entriesPerPage, 0)), 
        requestInfo);
    }

    /// <summary>
    /// Deletes all log entries matching <paramref name="filter"/>.
    /// </summary>
    /// <param name="filter">Specifies which log entries shall be deleted.</param>
    public void DeleteEntriesByFilter(LogEntryFilter filter)
    {
      ArgumentValidator.IsNotNull("filter", filter);
      filter.Validate(null);

      _logAdministration.DeleteEntries(filter);
    }

    /// <summary>
    /// Returns default log adminstration settings
    /// </summary>
    public ILogSettings Settings { get; private set; }

    /// <summary>
    /// Notifies all log adapters on specified realms to flush, which usually means overdue log entries shall be deleted.
    /// </summary>
    /// <param name="services">Services to flush.</param>
    public void FlushLogs(IEnumerable<ApplicationDescriptor> services)
    {
      // The name passed for validation is "realms" while the parameter is services, so the error
      // message shows "realms". An empty sequence is also rejected.
      ArgumentValidator.IsNotNullOrEmpty("realms", services);
      _logAdministration.FlushLogs(services.Select(s => s.Id).ToList());
    }

    /// <summary>
    /// Gets the client.
    /// </summary>
    /// <value>
    /// The client.
    /// </value>
    public LogClient Client { get; private set; }

    public LogFilters Filters { get; private set; }
  }
}
