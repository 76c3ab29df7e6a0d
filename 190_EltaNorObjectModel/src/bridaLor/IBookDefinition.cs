/*
 * Declares the parts of a book definition. The layout mode is its only settable member; the
 * settings, report layout, table of contents, report list and bursting report are read-only.
 */
namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Represents book definition.
    /// </summary>
    public interface IBookDefinition
    {
        ReportLayoutMode ReportLayoutMode
        {
            get;
            set;
        }
        IBookSettings Settings
        {
            get;
        }
        IBookReportLayout ReportLayout
        {
            get;
        }
        IBookTableOfContent TableOfContent
        {
            get;
        }
        IBookReports Reports
        {
            get;
        }
        IBookReport BurstingReport
        {
            get;
        }
    }
}
