/*
 * Manages the book attached to a scheduled task: it reports the book's kind and switches the task
 * between shared books and local, task-bound books. Each assignment checks out the task and points
 * it at a book, creating local books in the catalog's schedule-bound book folder. A local book
 * that is replaced or marked for deletion is held in bookToDelete and removed by Update(false) or
 * Delete. Refresh drops that pending deletion.
 */
namespace EltaNor.ObjectModel.bridaLor
{
  using System;
  using AlnoLix.Tree;
  using AlnoLix.ObjectModel;
  using System.Linq;

  class ScheduledTaskBook : IScheduledTaskBook
  {
    private ScheduledTask task;
    /// <summary>
    /// Holds the local book replaced by AssignBook or marked by PrepareDelete until Update(false)
    /// or Delete removes it; Refresh clears it without deleting.
    /// </summary>
    private Book bookToDelete;

    public ScheduledTaskBook(ScheduledTask scheduledTask)
    {
      task = scheduledTask;
    }

    public ScheduledTaskBookType Type
    {
      get
      {
        if (null != task.ReportingBook)
        {
          switch (task.ReportingBook.ReportingBookTypeEnum)
          {
            case EReportingBookType.Standard:
              return ScheduledTaskBookType.GlobalBook;

            case EReportingBookType.ScheduleBound:
              return ScheduledTaskBookType.LocalBook;

            case EReportingBookType.SingleReportBound:
              return ScheduledTaskBookType.SingleReport;
          }
        }
        // Also returned when the task has no book, or when the book's type is none of the three
        // handled cases.
        return ScheduledTaskBookType.Unknown;
      }
    }

    public IBookDefinition Definition { get { return Book; } }

    public bool AssignReport(IReport report)
    {
      Book localbook = LocalBookFolder.Books.CreateLocalBook(report) as Book;
      if (null == localbook)
        return false;

      task.CheckOut();
      task.ReportingBook = localbook;

      return true;
    }

    public bool AssignReport(IReportLink report)
    {
      Book localbook = LocalBookFolder.Books.CreateLocalBook(report) as Book;
      if (null == localbook)
        return false;

      task.CheckOut();
      task.ReportingBook = localbook;

      return true;
    }

    public bool AssignReport(IReportSnapshot report)
    {
      Book localbook = LocalBookFolder.Books.CreateLocalBook(report) as Book;
      if (null == localbook)
        return false;

      task.CheckOut();
      task.ReportingBook = localbook;

      return true;
    }

    public bool AssignBook(IBook book)
    {
      Book actbook = book as Book;

      // old book will be deleted
      if (null == bookToDelete && IsLocalBook)
        bookToDelete = Book;

      task.CheckOut();
      task.ReportingBook = actbook;

      return true;
    }

    public bool MakeBookLocal()
    {
      // A task that already has a local book is left unchanged and reported as failure.
      if (IsLocalBook)
        return false;

      // Builds a new local copy from the currently assigned shared book, or from a null Book when
      // no book is set.
      Book localbook = LocalBookFolder.Books.CreateLocalBook(Book) as Book;
      if (null == localbook)
        return false;

      task.CheckOut();
      task.ReportingBook = localbook;

      return true;
    }

    public bool StartEdit()
    {
      if (!IsLocalBook)
        return false;

      return Book.CheckOutInternal();
    }

    public void Refresh()
    {
      bookToDelete = null;
      
      if (IsLocalBook)
      {
        Book.UndoCheckOutInternal(task.Catalog as ReportCatalog);
        Book.RefreshInternal();
      }
    }

    public void Update(bool firstStep)
    {
      // The first step only saves the current local book; the second step handles the pending
      // deletion or reloads the local book.
      if (firstStep)
      {
        if (IsLocalBook)
        {
          Book.CheckOutInternal();

          // The update runs without automatic check-in, and the book is checked in explicitly on
          // the next step.
          DWCoreObjectUpdater.ExecuteNoCheckIn(() =>
          {
            Book.UpdateInternal();
          });

          Book.CheckInInternal(task.Catalog as ReportCatalog, "");
        }
      }
      else
      {
        if (null != bookToDelete)
        {
          Root root = task.Root();
          DWCoreObjectUpdater.ExecuteInTransaction(root, EltaNor.ObjectModel.bridaLor.Book.PreclaimList,
            () =>
            {
              bookToDelete.CheckOutInternal();
              bookToDelete.Delete();
              bookToDelete.CheckInInternal(task.Catalog as ReportCatalog, "");
              bookToDelete = null;
            }
          );
        }
        else
        {
          if (IsLocalBook)
            Book.Refresh(true);
        }
      }
    }

    public void PrepareDelete()
    {
      bookToDelete = IsLocalBook ? Book : null;
    }

    public void Delete()
    {
      if (null != bookToDelete)
      {
        bookToDelete.CheckOutInternal();
        bookToDelete.Delete();
        // A book that was never saved is not checked in after deletion.
        if (!bookToDelete.IsNew)
          bookToDelete.CheckIn();
      }
      bookToDelete = null;
    }

    internal Book Book
    {
      get { return task.ReportingBook as Book; }
    }

    private bool IsLocalBook
    {
      get
      {
        return null != task.ReportingBook &&
          ((task.ReportingBook.ReportingBookTypeEnum == EReportingBookType.ScheduleBound) ||
          (task.ReportingBook.ReportingBookTypeEnum == EReportingBookType.SingleReportBound));
      }
    }

    private BookFolder LocalBookFolder
    {
      // First throws InvalidOperationException if the catalog has no schedule-bound folder, so
      // every local-book creation depends on such a folder existing.
      get { return task.Catalog.BookFolders.Cast<BookFolder>().First(f => (f.ReportingBookFolderTypeEnum == EReportingBookFolderType.ScheduleBound)); }
    }
  }
}
