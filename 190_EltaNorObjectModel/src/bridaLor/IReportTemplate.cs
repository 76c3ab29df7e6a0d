/*
 * A template adds a settable style and report parameters to IReportBase; IReports.Add takes a
 * template to create a new IReport.
 */
using AlnoLix.Tree;
using QuateTo.ObjectModel;

using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportTemplate : IReportBase
    {
        #region ReportTemplate.Style

        IReportStyle Style { get; set; }
        #endregion
        #region ReportTemplate.ReportParameters

        IReportParameters ReportParameters { get; }
        #endregion
    }
}
