using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Collections;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Logging;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Log.Administration;
using ZalneZa.Log.Common;
using ZalneZa.Log.DataContracts;
using System;
using System.Linq;

namespace ZalneZa.Log.Model
{
  /// <summary>
  /// Entries being result of a log entry request.
  /// </summary>
  internal class LogEntries : EasyDispose, ILogEntries
  {
    /// <summary>
    /// Records whether the server cursor sits at the start or the end of _currentEntries, so the
    /// skip needed to reach the next or previous page can be worked out.
    /// </summary>
    private enum CursorPosition
    {
      Start,
      End
    }

    private readonly Contracts.ILogAdministration _administration;

    private readonly LogEntriesDefinition _definition;

    private List<LogEntry> _currentEntries;

    private CursorPosition _currentCursorPosition;

    private int _pageSize;

    public LogEntries(
      Contracts.ILogAdministration administration,
      int pageSize,
      List<LogEntry> initial,
      LogEntriesDefinition definition)
    {
      ArgumentValidator.IsNotNull("definition", definition);
      ArgumentValidator.IsNotNull("administration", administration);

      _administration = administration;
      _definition = definition;
      _pageSize = pageSize;
      _currentEntries = initial;
      _currentCursorPosition = CursorPosition.End;
      CurrentPage = 0;
    }

    public IEnumerator<LogEntry> GetEnumerator()
    {
      VerifyNotClosed();
      return _currentEntries.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return GetEnumerator();
    }

    private bool Next(int pages)
    {
      VerifyNotClosed();

      var skip = 0;
      if (_currentCursorPosition == CursorPosition.Start)
        skip = _currentEntries.Count;

      // Skip count example: page size 20, cursor at End, pages 3 gives skip 40, which passes two
      // whole pages before the one to read.
      var entries = _administration.GetNextEntries(RequestId, PageSize, skip + (pages - 1) * PageSize).EmptyIfNull().ToList();
      _currentCursorPosition = CursorPosition.End;

      if (entries.Count == 0)
        return false;

      // If the page was not full, the new entries fill it up instead of opening a new page, and
      // CurrentPage stays the same.
      if (_currentEntries.Count + entries.Count <= PageSize)
      {
        _currentEntries.AddRange(entries);
        return false;
      }
      _currentEntries = new List<LogEntry>(entries);
      CurrentPage += pages;
      return true;
    }

    /// <summary>
    /// gets/sets total entries
    /// </summary>
    public int TotalEntries
    {
      get { return _definition.Count; }
      set { _definition.Count = value; }
    }

    /// <summary>
    /// Gets/sets the last refresh
    /// </summary>
    public DateTime? LastRefresh { get; private set; }

    /// <summary>
    /// Refreshes the entries
    /// </summary>
    public void Refresh()
    {
      VerifyNotClosed();

      if (_currentCursorPosition == CursorPosition.End)
      {
        // A page that is not full is topped up from the end, never beyond PageSize.
        if (_currentEntries.Count < PageSize)
        {
          var entries = _administration.GetNextEntries(RequestId, PageSize - _currentEntries.Count, 0).EmptyIfNull().ToList();
          foreach (var entry in entries)
          {
            if (_currentEntries.Count == PageSize) break;
            _currentEntries.Add(entry);
          }
          _currentCursorPosition = CursorPosition.End;
        }
        else
        {
          // A full page is read again backwards from the cursor, which leaves the cursor at Start.
          _currentEntries = _administration.GetPreviousEntries(RequestId, PageSize, 0).EmptyIfNull().ToList();
          _currentCursorPosition = CursorPosition.Start;
        }
      }
      else
      {
        _currentEntries = _administration.GetNextEntries(RequestId, PageSize, 0).EmptyIfNull().ToList();
        _currentCursorPosition = CursorPosition.End;
      }

      LastRefresh = DateTime.UtcNow;
    }

    /// <summary>
    /// Gets all entries
    /// </summary>
    /// <returns>A collection of LogEntry objects</returns>
    public IEnumerable<LogEntry> GetAll()
    {
      // GetAll begins with GoToPage(0), so the page position changes and ends on the last page
      // once enumeration completes.
      GoToPage(0);

      foreach (var e in this)
      {
        yield return e;
      }
      while (NextPage())
      {
        foreach (var e in this)
        {
          yield return e;
        }
      }
    }

    private bool Previous(int pages)
    {
      VerifyNotClosed();

      // Page 0 has no previous page, so no server call is made.
      if (CurrentPage == 0) return false;

      var skip = 0;
      if (_currentCursorPosition == CursorPosition.End)
        skip = _currentEntries.Count;

      // Mirror of Next: from End, the current page is skipped before stepping back.
      var entries = _administration.GetPreviousEntries(RequestId, PageSize, skip + (pages - 1) * PageSize).EmptyIfNull().ToList();
      _currentCursorPosition = CursorPosition.Start;

      if (entries.Count == 0)
        return false;

      _currentEntries = new List<LogEntry>(entries);
      CurrentPage -= pages;
      return true;
    }

    /// <summary>
    /// Navigates to the next page of log
    /// </summary>
    /// <returns>Whether log entries did change</returns>
    public bool NextPage()
    {
      return Next(1);
    }

    /// <summary>
    /// Navigates to the previous page of log
    /// </summary>
    /// <returns>Whether log entries did change</returns>
    public bool PreviousPage()
    {
      return Previous(1);
    }

    /// <summary>
    /// Goes to a specified page
    /// </summary>
    /// <param name="pageNumber">Page number, 0-relased. Pages are to be numbered from zero to TotalPages - 1.</param>
    /// <returns>true if navigation succeeds.</returns>
    /// <remarks>This method returns eventhough the page may have changed. Use CurrentPage/TotalPages to determine result of invokation.</remarks>
    public bool GoToPage(int pageNumber)
    {
      if (pageNumber < 0) return false;
      // This returns true without a server call.
      if (pageNumber == CurrentPage) return true;
      // Numbers past the end are clamped to the last page; with zero entries TotalPages is 0, so
      // the clamp gives -1.
      if (pageNumber > TotalPages - 1) pageNumber = TotalPages - 1;
      if (pageNumber == CurrentPage) return true;
      if (pageNumber >= CurrentPage)
        return Next(pageNumber - CurrentPage);
      return Previous(CurrentPage - pageNumber);
    }

    /// <summary>
    /// Goes to the first page of the entries
    /// </summary>
    /// <returns>true if navigation succeeds.</returns>
    public bool FirstPage()
    {
      return GoToPage(0);
    }

    /// <summary>
    /// Goes to the last page of the entries
    /// </summary>
    /// <returns>true if navigation succeeds.</returns>
    public bool LastPage()
    {
      // Passes TotalPages, which is one past the last index; GoToPage clamps it to TotalPages - 1.
      return GoToPage(TotalPages);
    }


    /// <summary>
    /// Sets and gets the page size
    /// </summary>
    public int PageSize
    {
      get { return _pageSize; }
      set
      {
        ArgumentValidator.IsGreaterThanOrEqual("value", value, 1);

        if (value == _pageSize) return;
        // This steps back toward page 0 before the size changes, then Refresh reloads the data at
        // the new size.
        Previous(CurrentPage);
        if (_currentCursorPosition == CursorPosition.End && _currentEntries.Count > value)
        {
          _administration.GetPreviousEntries(RequestId, _currentEntries.Count, 0);
          _currentCursorPosition = CursorPosition.Start;
        }
        _pageSize = value;
        Refresh();
      }
    }

    /// <summary>
    /// Gets the current page
    /// </summary>
    public int CurrentPage { get; private set; }

    /// <summary>
    /// Total number of pages
    /// </summary>
    public int TotalPages
    {
      get
      {
        // Ceiling division, for example 45 entries at 20 per page gives 3 pages.
        var mod = _definition.Count % PageSize;
        if (mod != 0)
          return (_definition.Count / PageSize) + 1;
        return _definition.Count / PageSize;
      }
    }

    // Internal helper methods

    private void VerifyNotClosed()
    {
      // RequestId is set to null on dispose, so every call after that throws.
      if (RequestId == null)
        throw new InvalidOperationException(
          "Failed to request next queries. Session has been closed. Make new initial request.");
    }

    private ObjectId RequestId { get { return _definition.Id; } }

    protected override void DestroyManagedResources()
    {
      VerifyNotClosed();
      // The server cursor is closed before the id is cleared, and disposing twice throws through
      // VerifyNotClosed.
      _administration.CloseEntries(RequestId);
      _definition.Id = null;
      base.DestroyManagedResources();
    }
  }
}
