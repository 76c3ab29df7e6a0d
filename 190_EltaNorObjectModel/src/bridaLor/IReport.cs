/*
 * A report extends IReportBase with a settable style, its own points of view, its parameters and
 * the book reports linked to it; only Style can be replaced.
 */
using AlnoLix.Tree;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReport : IReportBase
    {
        #region Report.Style

        IReportStyle Style { get; set; }

        #endregion
        #region Report.PointOfViews

        IPointOfViews PointOfViews { get; }

        #endregion
        #region Report.Parameters

        IReportParameters ReportParameters { get; }

        #endregion
        #region Report.Books

        IReportBookReports ReportBooks { get; }

        #endregion
    }

}
