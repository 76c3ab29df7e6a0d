using System;
using System.Linq;
using AlnoLix.ObjectModel;
using AlnoLix.Tree;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents a book report.
    /// </summary>
    public interface IBookReport
    {
        /// <summary>
        /// The book that holds this entry.
        /// </summary>
        IBook Parent { get; }
        /// <summary>
        /// The catalog report that this book entry refers to.
        /// </summary>
        IReportBase Report { get; }
        BookReportType Type { get; set; }
        /// <summary>
        /// Order of this report within the book.
        /// </summary>
        int Position { get; set; }
        /// <summary>
        /// True when the entry sits under another report in the book.
        /// </summary>
        bool IsChild { get; set; }
        IBookReportParameters Parameters { get; }
        string ReportFileName { get; set; }
        string Action { get; set; }

        /// <summary>
        /// Refreshes report book object from database.
        /// </summary>
        /// <returns><c>true</c> if refresh successful. Otherwise <c>false</c>.</returns>
        bool Refresh();
        /// <summary>
        /// Updates report book object on database.
        /// </summary>
        /// <returns><c>true</c> if update successful. Otherwise <c>false</c>.</returns>
        bool Update();
        /// <summary>
        /// Deletes report book object from database.
        /// </summary>
        /// <returns><c>true</c> if delete successful. Otherwise <c>false</c>.</returns>
        bool Delete();

        /// <summary>
        /// Occurs when the book report is refreshed.
        /// </summary>
        event EventHandler<EventArgs> Refreshed;
        /// <summary>
        /// Raised after Update and after Delete.
        /// </summary>
        event EventHandler<EventArgs> Updated;
        event EventHandler<EventArgs> Deleted;
    }
}
