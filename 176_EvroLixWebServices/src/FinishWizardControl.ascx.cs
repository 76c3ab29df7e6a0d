/*
 * Wizard user control that shows localized captions and reduces the session's current report book
 * to the reports the user checked, storing the result for the scheduler.
 * ProvideReportBookForScheduler calls ModifyReports, which removes unchecked reports from the
 * book's Reports list, and then stores the returned book in ReportBookForScheduler.
 * ShowErrorMessage writes red text into the description label, while LocalizeSite writes black
 * text.
 */
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvroLix.WebServices;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Books;
using System.Drawing;

public partial class Controls_FinishWizardControl : System.Web.UI.UserControl
{
    #region Constants

    private const string c_sLogMsgPageLoad = "FinishWizardForSchedulerControl: page loading";

    #endregion

    #region Event handlers

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            Log.WriteDebug(c_sLogMsgPageLoad);

            LocalizeSite();
        }
        catch (Exception ex)
        {
            // Failures during load are only logged, so the page still renders.
            Log.WriteDebug(ex);
        }
    }

    #endregion


    private void LocalizeSite()
    {
        lblHeader.Text = Resources.Strings.LABEL_EXPORT_WIZARD_CAPTION;

        lblMessage.Text = string.Empty;

        WriteDescription(Resources.Strings.LABEL_BOOK_PRINT_EXPORTING, true);
    }

    public void ProvideReportBookForScheduler()
    {
        ReportBook reportBook = ModifyReports();
        TORVODEXSessionVariables.Instance.ReportBookForScheduler = reportBook;
    }

    private ReportBook ModifyReports()
    {
        ReportBook book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;

        // Throws only for a null or empty list; if no report is checked, a book with no reports is
        // returned.
        if (book.Reports == null || book.Reports.Count == 0)
        {
            throw new ReportBookHasNoReportsException();
        }

        int nNumberOfReports = book.Reports.Count;

        // Walks from the end so a removal does not shift reports still to be visited; with three
        // reports the indexes are 2, 1, 0.
        for (int i = nNumberOfReports; i > 0; i--)
        {
            BookReport report = book.Reports[i - 1];
            if (!IsReportChecked(report))
            {
                book.Reports.Remove(report);
            }
        }
        return book;
    }

    private bool IsReportChecked(BookReport report)
    {
        List<string> checkedReports = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
        for (int i = 0; i < checkedReports.Count; i++)
        {
            // IDs are compared as text, ignoring case.
            if (string.Compare(report.ID.ToString(), checkedReports[i], true) == 0)
            {
                return true;
            }
        }
        return false;
    }

    public void ShowErrorMessage(string ErrorMessage)
    {
        WriteDescription(ErrorMessage, false);
    }

    private void WriteDescription(string message, bool useDefaultForeColor)
    {
        lblDescription.Text = message;
        if (useDefaultForeColor)
        {
            lblDescription.ForeColor = Color.Black;
        }
        else
        {
            lblDescription.ForeColor = Color.Red;
        }
    }
}
