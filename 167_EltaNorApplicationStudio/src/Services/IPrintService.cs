using System;
using System.Drawing.Printing;

namespace EltaNor.ApplicationStudio.Services
{
    /// <summary>
    /// The interface of component which allow programer to automate some printing 
    /// operations in ApplicationStudio.Currently there is possibility to print one 
    /// report or folder using printer with specified printing options.
    /// </summary>
    public interface IPrintService : IDisposable, IApplicationStudioService 
    {
        /// <summary>
        /// Get name of pdf printer.
        /// </summary>
        /// <returns>Printer name.</returns>
        String GetPDFPrinterName();
        
        /// <summary>
        /// Print one report using default printer settings.
        /// </summary>
        /// <param name="reportID">Identification number of report to be printed.</param>
        /// <returns>
        /// True if report was printed successfully,false else.
        /// </returns>
        bool PrintReport(Guid reportID);

        /// <summary>
        /// Print one report.
        /// </summary>
        /// <param name="reportID">Identification number of report  to be printed.</param>
        /// <param name="printerSettings">Printer settings.</param>
        /// <returns>
        /// True if report was printed successfully,false else.
        /// </returns>
        bool PrintReport(Guid reportID, PrinterSettings printerSettings);

        /// <summary>
        /// Print one report using default printer settings.
        /// </summary>
        /// <param name="uniqueName">Unique name of report to be printed.</param>
        /// <returns>
        /// True if report was printed successfully,false else.
        /// </returns>
        bool PrintReport(String uniqueName);

        /// <summary>
        /// Print one report.
        /// </summary>
        /// <param name="uniqueName">Unique name of report to be printed.</param>
        /// <param name="printerSettings">Printer settings.</param>
        /// <returns>
        /// True if report was printed successfully,false else.
        /// </returns>
        bool PrintReport(String uniqueName, PrinterSettings printerSettings);

        /// <summary>
        /// Print reports from folder using default printer settings.
        /// </summary>
        /// <param name="folderID">Identification number of folder from which reports
        /// should be printed.</param>
        /// <returns>
        /// True if reports was printed successfully,false else.
        /// </returns>
        bool PrintFolder(Guid folderID);

        /// <summary>
        /// Print reports from specified folder using printer settings.
        /// </summary>
        /// <param name="folderID">Identification number of folder from which reports
        /// should be printed.</param>
        /// <param name="printerSettings">Printer settings.</param>
        /// <returns>
        /// True if reports was printed successfully,false else.
        /// </returns>
        bool PrintFolder(Guid folderID, PrinterSettings printerSettings);
    }
 }
