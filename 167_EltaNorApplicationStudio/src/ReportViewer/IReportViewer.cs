/*
 * Defines the contract for a report viewer: load a report by Guid or name, calculate it, print it,
 * export it as XML, and open page setup, print and preview dialogs. Events announce loading,
 * calculation and jumps, passing the sender and an event-args object.
 */
using System;
using System.Drawing.Printing;

namespace EltaNor.ApplicationStudio.ReportViewer
{
    public interface IReportViewer
    {
        IApplicationStudio ApplicationStudio { get; set; }

        bool ViewerVisible { get; set; }

        bool AutoCalculate { get; set; }

        event ReportActionDelegate ReportLoaded;

        event ReportActionDelegate ReportCalculated;

        event JumpDelegate JumpExecuted;

        bool ShowReport(Guid report);

        bool ShowReport(string report);

        bool CalculateReport();

        PrintResult PrintReport(PrinterSettings options);

        PrintResult PrintReport(PrinterSettings options, bool overridePageSettings);

        /// <summary>
        /// The string is passed by ref, so an implementation can replace the caller's variable with
        /// the exported XML; the bool reports success.
        /// </summary>
        bool ExportReportToXml(ref string xml);

        bool ShowPageSetupDialog();

        bool ShowPrintDialog(bool print);

        bool ShowPrintPreview();

        void ClosePrintPreview();
    }
    
    /// <summary>
    /// Success is the first member with value 0, so an unassigned PrintResult field or
    /// default(PrintResult) reads as Success.
    /// </summary>
    public enum PrintResult
    {
        Success,

        Cancelled,

        InvalidPages,

        InvalidPrinter,

        PrintJobFailed,

        NothingToPrint,

        ReportNotFound,

        ReportLoadFailed,

        RangesFailed,

        PrintFailed,

        NoPermission,

        BrokenLink,
        
        EmptyPrintJob,

        Exception
    }

    public delegate void JumpDelegate(object sender, JumpEventArgs e);

    public delegate void ReportActionDelegate(object sender, ReportActionEventArgs e);
}
