using System.Collections.Generic;
using System.IO;
using EvroLix.Application;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;
using EltaNor.OlapObjectModel;
using QuateTo.Controls;
using ILocalizableObject = EltaNor.ObjectModel.ILocalizableObject;

namespace EvroLix.Panes.ReportBookExecution
{
    /// <summary>
    /// Takes care of printing the reports of a report book.
    /// </summary>
    class ReportPrintExecutor : ReportExecutor
    {
        /// <summary>
        /// Holds the printer, device and page settings of the scheduled print task.
        /// </summary>
        IScheduledTaskPrint settings;
        IBookDefinition bookDefinition;
        /// <summary>
        /// Running page number passed to the print callback. HasOutput is true once a document has
        /// started, because NewDocumentInternal sets it to 1.
        /// </summary>
        int currentPage = 0;
        string currentFileName;
        IApplicationMessages appMessages;

        /// <summary>
        /// Initializes a new instance of ReportPrintExecutor.
        /// </summary>
        public ReportPrintExecutor(SpreadsheetConnection spreadsheet, IScheduledTaskPrint settings, IBookDefinition bookDefinition, bool burstDisabled, IApplicationMessages messages)
            : base(spreadsheet, burstDisabled)
        {
            this.settings = settings;
            this.bookDefinition = bookDefinition;
            appMessages = messages;
        }

        /// <summary>
        /// Retreives information that says whether or not it is possible 
        /// to generate multiple output files
        /// </summary>
        public override bool MultipleFilesSupported
        {
            // All iterations go into one print job, so output cannot be split across several
            // files.
            get { return false; }
        }

        public override bool HasOutput
        {
            get { return currentPage > 0; }
        }

        public string OutputFile
        {
            get { return settings.File; }
        }

        /// <summary>
        /// Prints one iteration of the formset.
        /// </summary>
        protected override bool ExecuteInternal(List<SimpleMemberSelection> selections)
        {
            if (bookDefinition.ReportLayoutMode == ReportLayoutMode.UseSpecifiedLayoutForAll)
                spreadsheet.Callback.OverrideReportSettings(settings, settings, bookDefinition.ReportLayout);

            int newPage;
            PrintErrorType err = spreadsheet.Callback.DoPrint(currentPage, out newPage);
            // newPage is added as a count, so the next iteration continues numbering from where
            // this one stopped.
            currentPage += newPage;

            if (err != PrintErrorType.Ok)
            {
                this.Errors.Add(ResolveError(err, ((ILocalizableObject)this.spreadsheet.CurrentReport).LocalizedName));

                // Messages raised by the application during printing are appended after the
                // summary error for this report.
                foreach (QuateTo.Tools.IMessage message in appMessages.Stack)
                    Errors.Add(message.Text);

                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to be called when starting a new document.
        /// </summary>
        protected override bool NewDocumentInternal(string documentName)
        {
            currentPage = 1;
            // The temp file name is only stored here. Path.GetTempFileName also creates an empty
            // file on disk.
            currentFileName = Path.GetTempFileName();

            // Printer and device settings must be applied before the job starts. If either step
            // fails, no job is started and the document reports failure.
            PrintErrorType err = spreadsheet.Callback.SetPrinterAndDeviceSettings(settings);
            if (err != PrintErrorType.Ok)
            {
                this.Errors.Add(ResolveError(err, string.Empty));
                return false;
            }

            err = spreadsheet.Callback.StartPrintJob(documentName);
            if (err != PrintErrorType.Ok)
            {
                this.Errors.Add(ResolveError(err, string.Empty));
                return false;
            }

            return true;
        }

        /// <summary>
        /// Method to be called when document should be finished. 
        /// </summary>
        protected override void EndDocumentInternal()
        {
            // true completes the job; AbortDocumentInternal passes false to cancel it.
            spreadsheet.Callback.EndPrintJob(true);
        }

        protected override void AbortDocumentInternal()
        {
            spreadsheet.Callback.EndPrintJob(false);
        }
    }
}
