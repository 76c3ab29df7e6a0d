/*
 * Serves the XML progress report that the book print wizard polls while a book print runs. Each
 * request runs a BookPrintProgress command for the wizard's instance and output file, which are
 * taken from session state. It then writes a small XML document with the current index, the
 * estimated count, the output file name, the current report, the finished flag and an optional
 * error. When the job has finished, the output may be a zip archive. In that case
 * GetFileToDownload unpacks a single-file archive and returns the PDF name instead. Long error
 * texts are cut to 25 lines by TrimmMessage before they are sent.
 */
using System;
using System.Threading;
using EvroLix.WebServices;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Commands;


/// <summary>
/// Display status page during the Book Print process.
/// </summary>
public partial class Forms_BookPrintStatus : System.Web.UI.Page
{
    /// <summary>
    /// Page load.
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    protected void Page_Load(object sender, EventArgs e)
    {
        // progress is filled by the command's out parameter, and outputFilePath by its ref
        // parameter; both are read only after Execute succeeds or warns.
        ProgressInfo progress = null;
        String outputFilePath = String.Empty;
        // Every branch below appends its child elements to this opening and then appends closing,
        // so the root element always matches.
        String strXml = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + "\n" + "<int>";
        String closing = "</int>";

        try
        {
            // A cancel request only logs and writes no XML body, because the response-writing
            // block sits in the else branch.
            if (Request.QueryString.Get("cancel") != null)
            {
                Log.WriteDebug("BookPrint: Status: cancelled request.");
            }
            else
            // Get current status.
            {
                // Instantiate a command.
                BookPrintProgress cmd = new BookPrintProgress();

                // Set Command parameters.
                cmd.InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard;
                // File name, extension and instance all come from the session, so this page
                // reports on the job that the current session's wizard started.
                cmd.OutputFileName = TORVODEXSessionVariables.Instance.BookPrintOutputFileName;
                cmd.OutputFileExtension = TORVODEXSessionVariables.Instance.BookPrintOutputFileExtension;
                cmd.OutputPath = "../temp";

                // Execute command.
                EvroLix.WebServices.Commands.CommandStatus cmdStatus = EvroLix.WebServices.Commands.CommandStatus.None;

                // The command reports through its status, progress and outputFilePath instead of
                // throwing; any exception it does raise falls to the general catch below.
                cmdStatus = cmd.Execute(out progress, ref outputFilePath);
                // A warning counts as success: the progress values are still sent, and the warning
                // text is added as ErrDescription.
                if ((cmdStatus == EvroLix.WebServices.Commands.CommandStatus.Success) || (cmdStatus == EvroLix.WebServices.Commands.CommandStatus.Warning))
                {
                    Boolean isSuccess = true;
                    // Download resolution happens only after the job has finished; while it is
                    // running, the raw path is passed through unchanged.
                    if (progress.finished == true)
                    {
                        String fileToDownload = GetFileToDownload(outputFilePath);
                        // An empty result from GetFileToDownload turns a finished job into the
                        // error response, even though the command itself succeeded.
                        if (String.IsNullOrEmpty(fileToDownload))
                        {
                            isSuccess = false;
                        }
                        else
                        {
                            outputFilePath = fileToDownload;
                        }
                    }
                    if (isSuccess == true)
                    {
                        // Free-text values are HTML-encoded before insertion; the numeric counters
                        // and the boolean are written with ToString.
                        strXml += "<currentIndex>" + progress.currentIndex.ToString() + "</currentIndex>" + "\n";
                        strXml += "<estimatedCount>" + progress.estimatedCount.ToString() + "</estimatedCount>" + "\n";
                        strXml += "<sPDFFilename>" + Server.HtmlEncode(outputFilePath) + "</sPDFFilename>" + "\n";

                        if (cmdStatus == EvroLix.WebServices.Commands.CommandStatus.Warning)
                        {
                            strXml += "<ErrDescription>" + Server.HtmlEncode(cmd.ErrorDescription) + "</ErrDescription>" + "\n";
                        }

                        strXml += "<currentReport>" + Server.HtmlEncode(progress.currentReport) + "</currentReport>" + "\n";
                        strXml += "<finished>" + progress.finished.ToString() + "</finished>" + "\n";
                        strXml += closing;
                    }
                    else
                    {
                        // The generic "no output file" resource text is used unless the progress
                        // object carries its own error text.
                        String err = Resources.Strings.Ex_ExportWizardNoOutputFileCreated;

                        if (!String.IsNullOrEmpty(progress.errors))
                        {
                            err = progress.errors;
                        }

                        // On failure the client's own "i" query value is echoed back as
                        // currentIndex, and estimatedCount is set to -1 to mark the error.
                        strXml += "<currentIndex>" + Server.HtmlEncode(Request.QueryString.Get("i")) + "</currentIndex>" + "\n";
                        strXml += "<estimatedCount>-1</estimatedCount>" + "\n";
                        strXml += "<sPDFFilename></sPDFFilename>" + "\n";
                        strXml += "<ErrDescription>" + Server.HtmlEncode(TrimmMessage(err)) + "</ErrDescription>" + "\n";

                        strXml += "<currentReport></currentReport>" + "\n";
                        strXml += "<finished>" + false.ToString() + "</finished>" + "\n";
                        strXml += closing;
                    }
                }
                else
                {
                    // This is the same error layout as above, except that the message comes from
                    // the command's ErrorDescription.
                    strXml += "<currentIndex>" + Server.HtmlEncode(Request.QueryString.Get("i")) + "</currentIndex>" + "\n";
                    strXml += "<estimatedCount>-1</estimatedCount>" + "\n";
                    strXml += "<sPDFFilename></sPDFFilename>" + "\n";
                    strXml += "<ErrDescription>" + Server.HtmlEncode(TrimmMessage(cmd.ErrorDescription)) + "</ErrDescription>" + "\n";

                    strXml += "<currentReport></currentReport>" + "\n";
                    strXml += "<finished>" + false.ToString() + "</finished>" + "\n";
                    strXml += closing;
                }

                Response.Clear();
                // Client and server caching are both disabled, so that each poll reaches the page
                // and gets fresh progress.
                Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);
                Response.Cache.SetNoServerCaching();
                Response.ContentType = "text/xml";
                Response.Charset = "utf-8";
                Response.Write(strXml);
                // Response.End ends the request by throwing ThreadAbortException, so the log call
                // after this block is reached only on the cancel path.
                Response.End();
            }

            Log.WriteDebug("BookPrint: Status: " + strXml);
        }
        catch (ThreadAbortException)
        {
            //Response.End() ends the request by aborting the thread.
        }
        catch (Exception ex)
        {
            // Other exceptions are only logged, and the client then receives no XML body.
            Log.WriteDebug("BookPrint: Status: " + ex.ToString());
        }
    }

    /// <summary>
    /// Returns a file to download.
    /// If file is compressed, it decompresses file before it retruns the filepath. 
    /// </summary>
    /// <param name="originalFileName">the name of the output file retrieved from WSDataProvider.</param>
    private String GetFileToDownload(String originalFileName)
    {
        TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
        // When the count comes back as -1, an empty string is returned, which Page_Load treats as
        // a failed finish.
        Int32 numberOfFiles = Util.NumberOfFilesInZipFile(torvodexConnector.WorkingFolderPath, originalFileName);
        if (numberOfFiles == -1)
        {
            return String.Empty;
        }

        // Only an archive that holds exactly one file is unpacked; for any other count the
        // original name is returned unchanged.
        if (numberOfFiles == 1)
        {
            String fileToReceive = TORVODEXSessionVariables.Instance.BookPrintOutputFileName + ".pdf";
            Util.UnZipSingleFile(torvodexConnector.WorkingFolderPath, originalFileName, fileToReceive);

            // The last three characters are replaced, for example "book.zip" becomes "book.pdf",
            // so a three-character extension is assumed.
            originalFileName = originalFileName.Substring(0, originalFileName.Length - 3) + "pdf";
        }
        return originalFileName;
    }

    /// <summary>
    /// Trimms the length of an execption message to a conform length.
    /// Only used for showing error message in progress bar.
    /// </summary>
    /// <param name="message">the whole exception message.</param>
    /// <returns>trimmed message.</returns>
    private String TrimmMessage(String message)
    {
        // Lines are split only on CRLF, so a message that uses bare LF counts as a single line.
        String[] strArray = message.Split(new String[] { "\r\n" }, StringSplitOptions.None);
        String newMessage = String.Empty;
        Int32 maxLinesToShow = 25;

        // A message of 25 lines or fewer is returned as it stands.
        if (strArray.Length <= maxLinesToShow)
        {
            return message;
        }

        // With 30 lines, the first 25 are kept, each followed by CRLF, and then a blank line and
        // "..." are appended.
        for (Int32 i = 0; i < maxLinesToShow; i++)
        {
            newMessage += strArray[i] + "\r\n";
        }
        return newMessage + "\r\n" + "...";
    }
}
