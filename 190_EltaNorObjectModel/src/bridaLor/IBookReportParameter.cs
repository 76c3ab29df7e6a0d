using System;
using System.Collections.Generic;
using System.Collections;

using System.Drawing.Printing;
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using QuaneRa.Executor.ListObjectModel;

using EltaNor.Common;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>Property interface for generic book report parameters in the ObjectModel. </summary>
    public interface IBookReportParameter
    {
        /// <summary>
        /// Identifies the context object behind the parameter; IBookReportParameters can also be
        /// indexed by this ID.
        /// </summary>
        ContextObjectID ContextID { get; }

        /// <summary>
        /// Order of the parameter in its book; IBookReportParameters also looks parameters up by
        /// this position.
        /// </summary>
        int Position { get; set; }
        bool IsVisible { get; set; }
        bool IsEditable { get; set; }

        /// <summary>
        /// Bursting and result splitting are separate switches, so each can be set on its own.
        /// </summary>
        bool DrivesBursting { get; set; }
        bool SplitsResult { get; set; }

        ParameterSelectionMode SelectionMode { get; set; }
        StructureSelection Selections { get; set; }

        /// <summary>Checks the validity of all properties of the parameter.
        /// This property is always TRUE for book parameters. </summary>
        bool IsValid { get; }

        /// <summary>
        /// A parameter is added from either a report object or a POV, so one of these two is its
        /// source.
        /// </summary>
        IReportObject ReportObject { get; }
        IPointOfView PointOfView { get; }

        /// <summary>Deletes the book report parameter.
        /// The book report will be updated immediately and cannot be undone.</summary>
        void Delete();
    }

    /// <summary>
    /// Parameters of a book; Add accepts a report object or a POV.
    /// </summary>
    public interface IBookReportParameters : IEnumerable<IBookReportParameter>
    {
        int Count { get; }
        IBookReportParameter this[int position] { get; }
        IBookReportParameter this[ContextObjectID id] { get; }

        IBookReportParameter Add(IReportObject reportObject);
        IBookReportParameter Add(IPointOfView pov);

        /// <summary>
        /// Reloads the collection, so references fetched earlier may go stale.
        /// </summary>
        void Refresh();
    }

    /// <summary>Collection of the reports contained in a book</summary>
    public interface IBookReports : IEnumerable<IBookReport>
    {
        /// <summary>
        /// Book reports can be looked up by index, report guid, unique name or the underlying
        /// report.
        /// </summary>
        int Count { get; }
        /// <summary>Returns the book report at the given index</summary>
        IBookReport this[int index] { get; }
        /// <summary>Returns the book report with the given report guid</summary>
        IBookReport this[Guid reportGuid] { get; }
        /// <summary>Returns the book report with the given report unique name</summary>
        IBookReport this[string reportUniqueName] { get; }
        /// <summary>Returns the book report that is based on the given report</summary>
        IBookReport this[IReportBase report] { get; }

        /// <summary>
        /// Permission that applies to the collection as a whole.
        /// </summary>
        CollectionPermissionAccess Permission { get; }

        /// <summary>
        /// Each Add overload without a type argument sits beside one that takes a BookReportType.
        /// </summary>
        IBookReport Add(IReport report);
        IBookReport Add(IReport report, BookReportType type);
        IBookReport Add(IReportLink report);
        IBookReport Add(IReportLink report, BookReportType type);
        IBookReport Add(IReportSnapshot report);
        IBookReport Add(IReportSnapshot report, BookReportType type);

        /// <summary>
        /// Returns whether the refresh succeeded; the Refreshed event belongs with it.
        /// </summary>
        bool Refresh();

        /// <summary>
        /// Raised for each report added to the book.
        /// </summary>
        event EventHandler<BookReportEventArgs> Added;
        event EventHandler<EventArgs> Refreshed;
    }

    /// <summary>
    /// Settings of the book as a whole rather than of its single reports.
    /// </summary>
    public interface IBookSettings
    {
        /// <summary>Indicates whether the book report has been already generated</summary>
        bool IsGenerated { get; }
        /// <summary>Returns or sets the unique name of the folder the generated book report lays below</summary>
        string OriginalDefiningFolderUniqueName { get; set; }
        /// <summary>Determines whether the page numbering should restart for each member combination</summary>
        bool UseGlobalPageNumbering { get; set; }
    }

    // The built BookReportType stands in BookReportType.cs.
#if REPEATED_ENUMS_190
    /// <summary>
    /// NotSpecified is -1, so Default is 0 and TargetDistribution is 1; these values may be stored,
    /// so keep the order.
    /// </summary>
    public enum BookReportType 
    {
        NotSpecified = -1,
        Default,
        TargetDistribution
    }
#endif
}
