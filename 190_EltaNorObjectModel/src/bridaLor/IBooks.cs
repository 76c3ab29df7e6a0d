using System.Collections.Generic;
using System.Collections;
using System.Drawing.Printing;

using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using QuateTo.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Provides read-only access to a collection of local book reports</summary>
    public interface IBooks : INamedRepositoryObjects<IBook, BookEventArgs>, IEnumerable<IBook>
    {
        /// <summary>Sorts the reports ascending by position</summary>
        IEnumerable<IBook> SortedByPosition { get; }

        /// <summary>Creates a new local book report</summary>
        IBook CreateLocalBook();
        /// <summary>Creates a new local book report that is based on another existing book report</summary>
        IBook CreateLocalBook(IBook book);
        /// <summary>Creates a new local book report that is based on an existing report</summary>
        IBook CreateLocalBook(IReport report);
        /// <summary>Creates a new local book report that is based on an existing report link</summary>
        IBook CreateLocalBook(IReportLink report);
        /// <summary>Creates a new local book report that is based on an existing report snapshot</summary>
        IBook CreateLocalBook(IReportSnapshot report);
    }
}
