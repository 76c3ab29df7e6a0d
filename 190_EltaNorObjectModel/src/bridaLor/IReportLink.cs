/*
 * A report link extends IReportBase with a settable Link to an IReport, its own style and linked
 * book reports, but no parameters or points of view.
 */
using AlnoLix.Tree;
using QuateTo.ObjectModel;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportLink : IReportBase
    {
        #region ReportLink.ReportLink

        IReport Link { get; set; }

        #endregion
        #region ReportLink.Style

        IReportStyle Style { get; set; }
        #endregion
        #region ReportLink.Books
        IReportBookReports ReportBooks { get; }
        #endregion
    }
}
