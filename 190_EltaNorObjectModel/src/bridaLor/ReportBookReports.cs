namespace EltaNor.ObjectModel.bridaLor
{
  using System;
  using AlnoLix.Tree;
  using System.Collections;
  using System.Collections.Generic;
  using EltaNor.ObjectModel.Internal;

  /// <summary>
  /// The collection of ReportBookReports objects.
  /// </summary>
  class ReportBookReports : ReportingBookReports, IReportBookReports
  {
    private ReportBase parent;

    /// <summary>
    /// Creates a new instance of the ReportBookReports.
    /// </summary>
    /// <param name="_parent">The parent of the collection.</param>
    public ReportBookReports(DataObjectBase _parent, bool readOnly)
      : base(_parent, readOnly)
    {
      // The parent must be a ReportEx, or the cast gives null and this line throws.
      parent = ((_parent as ReportEx).RealReport as ReportBase);
    }

    #region IReportBookReports
    /// <summary>
    /// Gets the ReportBookReports at the specified index in the collection.
    /// </summary>
    /// <param name="index">The zero-based index of the ReportBookReports to get.</param>
    /// <returns>The IBookReport at the specified index.</returns>
    public new IBookReport this[int index]
    {
      get { return base[index] as IBookReport; }
    }

    /// <summary>
    /// Gets a report in the specified book.
    /// </summary>
    /// <param name="bookGuid">The GUID of the book. The comparison is case sensitive.</param>
    /// <returns>The report with the specified book GUID or null if it doesn't exist.</returns>
    public IBookReport this[Guid bookGuid]
    {
      get
      {
        // Linear scan; the first book report whose book ID equals the GUID is returned.
        foreach (BookReport aBookReport in Dictionary.Values)
        {
          if (aBookReport.ReportingBookID == bookGuid)
            return aBookReport;
        }

        return null;
      }
    }

    /// <summary>
    /// Gets a report in the specified book. 
    /// </summary>
    /// <param name="bookUniqueName">The unique name of the book. The comparison is not case sensitive.</param>
    /// <returns>The report with the specified book unique name or null if it doesn't exist.</returns>
    public IBookReport this[string bookUniqueName]
    {
      get
      {
        foreach (BookReport aBookReport in Dictionary.Values)
        {
          // Book reports without a book are skipped; the name comparison ignores case.
          if (null != aBookReport.ReportingBook && String.Compare(aBookReport.ReportingBook.Name, bookUniqueName, true) == 0)
            return aBookReport;
        }

        return null;
      }
    }

    /// <summary>
    /// Updates the collection of all entries and properties in the database.
    /// </summary>
    /// <returns>true if the collection could have been refreshed; otherwise false.</returns>
    /// <remarks>
    /// Supposed to be used on a server-side to forcefully update the data model collection.
    /// </remarks>
    public bool Refresh()
    {
      base.Refresh();
      return true;
    }
    #endregion

    #region IEnumerable Members
    /// <summary>
    /// Returns an enumerator that iterates through the collection.
    /// </summary>
    /// <returns>A IEnumerator object that can be used to iterate through the collection.</returns>
    public new IEnumerator<IBookReport> GetEnumerator()
    {
      // Yields the dictionary values in their own order, with no sorting.
      foreach (IBookReport bookReport in Dictionary.Values)
      {
        yield return bookReport;
      }
    }
    #endregion

    int IReportBookReports.Count
    {
      get { return base.Count; }
    }
  }
}
