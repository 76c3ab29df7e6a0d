/*
 * Drives the report book export step of the print wizard: it localizes the progress labels and
 * starts the export. It also passes the outcome to client script. StartBookPrintExecution builds a
 * scheduled export task from session state. That task holds the book reduced to the checked
 * reports, a zip archive in the connector's working folder and an archive name built from the
 * localized book name, the session id and a timestamp. It runs BookPrintExecutePrint and registers
 * script that gives either the step count and download file name, or -1 and an empty name.
 * WriteDescription shows status or error text and sets the client flag readyForStatus.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Web;
using System.Web.Hosting;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using EvroLix.WebServices;
using EvroLix.WebServices.Commands;
using System.Web.UI.WebControls;
using EvroLix.WSDataProvider.Schedules;
using ReportBook = EvroLix.WSDataProvider.Books.ReportBook;

public class Controls_PrintProgressControl : System.Web.UI.UserControl {
    private const string c_sLogMsgPageLoad = @"PrintProgressControl: page loading"; 
    private const string c_sLogMsgStartBookPrint = @"PrintProgressControl: Start Report Book printing process";
    private const string c_sLogErrorMsgExecutePrint = @"StartBookPrintExecution() in PrintProgressControl.ascx.cs threw: {0}";
    private const string c_sLogErrorMsgExecutePrintReturnsStatus = @"BookPrintExecutePrint command returns {0}";

    protected Panel Panel1;
    protected Label lblPrintProgress;
    protected Label lblDescription;
    protected Label lblCurrentReportProgress;

    /// <summary>
    /// Errors while localizing are only logged, so the page still renders with the label text it
    /// had before.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e) {
        try {
            Log.WriteDebug(c_sLogMsgPageLoad);

            LocalizeSite();
        }
        catch (Exception ex) {
            Log.WriteDebug(ex);
        }
    }

    private void LocalizeSite() {
        lblCurrentReportProgress.Text = Resources.Strings.LABEL_BOOK_PRINT_EXPORTING_REPORT;
        lblPrintProgress.Text = Resources.Strings.LABEL_EXPORT_WIZARD_CAPTION;
        // Registers readyForStatus = true; a later ShowErrorMessage in the same request uses the
        // same script key.
        WriteDescription(Resources.Strings.LABEL_BOOK_PRINT_EXPORTING, true);

        LocalizeJavascriptVariables();
    }

    private void LocalizeJavascriptVariables() {
        //contains the javascript code for the progress bar
        string sLabelScript = @"<script language=""javascript"">var LABEL_STATUS0 = '" +
                                Resources.Strings.LABEL_BOOK_PRINT_EXPORTING_REPORT + @"';
var LABEL_PRINT_FOLDER_ERROR1 = '" + Resources.Strings.LABEL_PRINT_FOLDER_ERROR1.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\'", "\\\"") + @"';
var LABEL_PRINT_FOLDER_ERROR2 = '" + Resources.Strings.LABEL_PRINT_FOLDER_ERROR2.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\'", "\\\"") + @"';
var LABEL_PRINT_FOLDER_ERROR3 = '" + Resources.Strings.LABEL_PRINT_FOLDER_ERROR3.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\'", "\\\"") + @"';
var LABEL_PRINT_FOLDER_ERROR4 = '" + Resources.Strings.LABEL_PRINT_FOLDER_ERROR4.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\'", "\\\"") + @"';
</script>";

        // Registered under a fixed key, so repeated calls in one request add the block only once.
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "labelStatus", sLabelScript);
    }

    /// <summary> Exports the Report Book file by using TORVODEX Export API.
    /// </summary>
    public void StartBookPrintExecution() {
        CommandStatus retStatus = CommandStatus.None;
        BookPrintExecutePrint bookPrintExecute = null;

        int stepsNumber = 0;
        try {
            Log.WriteDebug(c_sLogMsgStartBookPrint);

            // Building the task filters the book and sets the output file name in session state
            // before Execute runs; stepsNumber is filled by Execute.
            bookPrintExecute = new BookPrintExecutePrint { InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard
                                                            , CurrentScheduledTask = GetScheduledTaskDefinition() };
            retStatus = bookPrintExecute.Execute(out stepsNumber);
        }
        catch (ReportBookHasNoReportsException ex) {
            Log.WriteDebug(string.Format(c_sLogErrorMsgExecutePrint, ex.ToString()));
            ShowErrorMessage(ex.ToString());
            return;
        }
        catch (Exception ex) {
            Log.WriteDebug(string.Format(c_sLogErrorMsgExecutePrint, ex.ToString()));
            ShowErrorMessage(string.Format(Resources.Strings.Ex_FolderPrintExecutePrintFailed, ex.ToString()));
            return;
        }

        // Any status other than Success, including None, takes the error path below.
        if (retStatus.Equals(CommandStatus.Success)) {
            //ajax call to show progress and start monitoring the process
            string sProgressScript = @"<script language=""javascript"">nPrintSteps  = " + stepsNumber.ToString() +
                                     @";
sDownloadPDFFile = '" + HttpUtility.JavaScriptStringEncode(TORVODEXSessionVariables.Instance.BookPrintOutputFileName) + @"';
</script>";
            // The file name is JavaScript-encoded because it comes from the localized book name
            // and may contain quotes or backslashes.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "showPrintProgress", sProgressScript);
            return;
        }

        // On a non-success status, ErrorDescription is shown in red and the client gets
        // nPrintSteps = -1 and an empty file name.
        string sErrorMessageOfExecutePrint = string.Format(c_sLogErrorMsgExecutePrintReturnsStatus, bookPrintExecute.ErrorDescription);
        Log.WriteDebug(string.Format(c_sLogErrorMsgExecutePrint, sErrorMessageOfExecutePrint));
        ShowErrorMessage(string.Format(Resources.Strings.Ex_FolderPrintExecutePrintFailedGeneral, bookPrintExecute.ErrorDescription));

        //tell the client script that there is no print 
        string sProgressScript1 = @"<script language=""javascript"">nPrintSteps  = -1;
sDownloadPDFFile = '';
</script>";
        Page.ClientScript.RegisterClientScriptBlock(GetType(), "cancelPrint", sProgressScript1);
    }

    public void ShowErrorMessage(string ErrorMessage) {
        WriteDescription(ErrorMessage, false);
    }

    private ScheduledTaskDefinition GetScheduledTaskDefinition() {
        // ModifyReports runs before GetScheduledTaskExport, so an empty book throws before the
        // session output file name is written.
        ScheduledTaskDefinition task = new ScheduledTaskDefinition {
                                           ID = Guid.Empty,
                                           Book = ModifyReports(),
                                           BookType = ScheduledTaskBookType.CustomBook,
                                           Type = ScheduleType.Export,
                                           OutputFormat = ScheduleOutputFormat.User,
                                           Export = GetScheduledTaskExport(),
                                           Print = GetScheduledTaskPrint()
                                       };

        // A book that can be used for bursting overrides the CustomBook type set above.
        if (task.Book.CanUseForBursting)
            task.BookType = ScheduledTaskBookType.BurstingBook;
        return task;
    }

    private ScheduledTaskPrint GetScheduledTaskPrint() {
        return new ScheduledTaskPrint {
                                           Collate = false,
                                           PageMode = PageMode.Latest,
                                           PagesMode = PrintPagesMode.All
                                       };
    }

    private ScheduledTaskExport GetScheduledTaskExport() {
        // Overwrite is on, so an existing file with the same name in the working folder is
        // replaced.
        ScheduledTaskExport export = new ScheduledTaskExport {
                                    DeliveryTarget = FileDeliveryTarget.FileSystem,
                                    Destination = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.WorkingFolderPath,
                                    FilenameSuffix = NameGenerationMode.ExportName,
                                    OverwriteFiles = true,
                                    CompressFiles = true
                                };
        string compressedFileName = GetArchiveName();
        export.ArchiveFilename = compressedFileName;
        // Stored in session so the success script in StartBookPrintExecution can send the same
        // name to the client as sDownloadPDFFile.
        TORVODEXSessionVariables.Instance.BookPrintOutputFileName = compressedFileName;
        //also store the extension
        TORVODEXSessionVariables.Instance.BookPrintOutputFileExtension = "zip";
        return export;
    }

    /// <summary>
    /// Constructs the name of the archive (report, report book). 
    /// </summary>
    /// <returns>Name of the archive</returns>
    private string GetArchiveName() {
        string nameLocale = string.Empty;
        //get the information about the language of the designer
        CultureInfo designerLang = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
        // Uses the designer's report language if set; otherwise the connector Culture string,
        // whose first two letters, lowercased, form the short code and must exist.
        string designerLangTag = designerLang != null ? designerLang.IetfLanguageTag :
                                 TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
        string designerLang2Letters = designerLang != null ? designerLang.TwoLetterISOLanguageName :
                                 TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();

        ReportBook retValue = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
        // An exact tag such as "de-DE" wins; otherwise the two-letter code "de" is tried, then any
        // key starting with "de" (the last match wins), and finally the book's UniqueName if
        // nothing was found.
        if (!retValue.LocalizedNames.TryGetValue(designerLangTag, out nameLocale)) {
            // [RT-167405]
            foreach (KeyValuePair<string, string> item in retValue.LocalizedNames) {
                if (item.Key.StartsWith(designerLangTag.ToLower()))
                    nameLocale = item.Value;
            }
            if (!retValue.LocalizedNames.TryGetValue(designerLang2Letters, out nameLocale)) {
                foreach (KeyValuePair<string, string> item in retValue.LocalizedNames) {
                    if (item.Key.StartsWith(designerLang2Letters.ToLower()))
                        nameLocale = item.Value;
                }

                if (string.IsNullOrEmpty(nameLocale)) {
                    // if there is no localized version set the name as the unique name of the report/book
                    nameLocale = retValue.UniqueName;
                }
            }
        }
        TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
        // For a name "Sales", session "abc" and timestamp "123", the result is "Sales_abc_123";
        // the zip extension is recorded separately in session.
        string sFileAdress = "_" + connector.SessionID + "_" + connector.getTimeStamp();
        return nameLocale + sFileAdress;
    }

    /// <summary>
    /// Filter only the checked reports from the book for printing.
    /// </summary>
    /// <returns>ReportBook class instance with the reports, which are checked.</returns>
    private ReportBook ModifyReports() {
        ReportBook retValue = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
        // A null or empty report list throws, and StartBookPrintExecution shows that as an error.
        if (null == retValue.Reports || retValue.Reports.Count.Equals(0))
            throw new ReportBookHasNoReportsException();

        int reportsCount = retValue.Reports.Count;
        // Walks from the end so that removing a report does not shift the indexes still to be
        // visited; for three reports it checks indexes 2, 1 and 0.
        for (int i = reportsCount; i > 0; i--) {
            var bookReport = retValue.Reports[i - 1];
            if (!IsReportChecked(bookReport))
                retValue.Reports.Remove(bookReport);
        }

        return retValue;
    }

    /// <summary>
    /// Checks if the instance of BookReport class is checked on the "Select reports" page.
    /// </summary>
    /// <param name="report">BookReport class instance.</param>
    /// <returns>True if the report is checked and otherwise false.</returns>
    private bool IsReportChecked(EvroLix.WSDataProvider.Books.BookReport report) {
        bool isSelectReportPageVisited =
            TORVODEXSessionVariables.Instance.BookPrintWizardSelectReportsIsInitialized;
        // Without this shortcut no report would match, since there would be no list of checked IDs
        // to compare against.
        if (!isSelectReportPageVisited)
            return true; // this is the case when the user clicks on "Export" button from wizard shortcut where select report page is not visited at all
        bool isChecked = false;
        List<string> reportIDList = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
        for (int i = 0; i < reportIDList.Count; i++) {
            // IDs are compared as strings, ignoring case, against the IDs saved from the
            // select-reports page.
            if (string.Compare(report.ID.ToString(), reportIDList[i], true).Equals(0))
                return true;
        }
        return isChecked;
    }

    /// <summary>
    /// Writes information message on the text box, which is replacing the progress bar.
    /// </summary>
    /// <param name="message">Message for displaying</param>
    /// <param name="useDefaultForeColor">If true, the default text color (black) will be used; otherwise red color.</param>
    private void WriteDescription(string message, bool useDefaultForeColor) {
        // Both branches register under the same "readyForStatus" key, so only the first call in a
        // request sets the client flag; later calls change only the label.
        lblDescription.Text = message;
        if (useDefaultForeColor) {
            lblDescription.ForeColor = System.Drawing.Color.Black;
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "readyForStatus", "<script>var readyForStatus = true;</script>");
        }
        else {
            lblDescription.ForeColor = System.Drawing.Color.Red;
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "readyForStatus", "<script>var readyForStatus = false;</script>");
        }
    }
}
