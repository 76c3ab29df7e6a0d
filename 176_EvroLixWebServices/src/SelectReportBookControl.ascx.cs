/*
 * Code-behind for the wizard step where the user chooses between printing the current report and
 * printing a report book. The client side records the choice in hidden inputs. "0" in
 * hiddenRadioButton means current report, and "1" means report book, whose GUID is then held in
 * hiddenSelectedReportBook. ValidateAndSaveData checks these values, writes the choice into
 * session variables, shows black or red messages in lblDescription and raises HasValidData for
 * report books. ValidateData performs a quieter check without side effects. On first load the
 * control localizes its labels and clears the hidden fields.
 */
using System;
using System.Linq;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using EvroLix.WebServices;


public partial class Controls_SelectReportBookControl : System.Web.UI.UserControl
{
    #region Logging.

    /// <summary>
    /// These are fixed debug-log texts; the ones containing {0} are filled with String.Format.
    /// </summary>
    private const String c_sLogMsgPageLoad = "SelectReportBookControl: Let's localize";

    private const String c_sLogMsgValidateData = "SelectReportBookControl: Validating data";

    private const String c_sLogMsgNoSelectedReportBook = "SelectReportBookControl: No Report Book is selected";

    private const String c_sLogMsgSelectedReportBook = "SelectReportBookControl: Report Book with GUID '{0}' is selected";

    private const String c_sLogMsgLocalizeSite = "SelectReportBookControl: LocalizeSite() is called";

    private const String c_sLogMsgThrowEvent = "SelectReportBookControl: event 'HasValidData' is thrown";

    private const String c_sLogMsgWriteErrorMessage = "SelectReportBookControl: write error message '{0}'";

    private const String c_sLogMsgCheckStatus = "SelectReportBookControl: Check, if data are valid";

    #endregion


    # region Events.

    /// <summary>
    /// throws an event to inform about valid data.
    /// </summary>
    public event HasValidDataEventHandler HasValidData = null;

    /// <summary>
    /// throws an event to inform about valid data.
    /// Inherit classes should use this method to throw the event.
    /// </summary>
    protected virtual void OnHasValidData(ValidDataEventArgs e)
    {
        // The event is raised only when someone has subscribed, so a control without listeners
        // stays silent.
        if (null != HasValidData)
        {
            Log.WriteDebug(c_sLogMsgThrowEvent);
            HasValidData(this, e);
        }
    }

    #endregion


    #region Base class overrides.

    protected void Page_Load(object sender, EventArgs e)
    {
        try
        {
            // Localisation and the reset of the hidden fields happen only on first load, so on
            // postbacks the values set by the client survive until validation.
            if (!IsPostBack)
            {
                Log.WriteDebug(c_sLogMsgPageLoad);
                LocalizeSite();
                SetInitialValues();
            }
        }
        catch (Exception ex)
        {
            Log.WriteDebug(ex);
        }
    }

    #endregion


    #region Help methods

    /// <summary>
    /// Localizes all sites.
    /// </summary>
    private void LocalizeSite()
    {
        Log.WriteDebug(c_sLogMsgLocalizeSite);

        lblSelectReportBook.Text = Resources.Strings.LABEL_SELECT_REPORT_OR_REPORT_BOOK_CAPTION;
        lblReportBookRadioButton.InnerText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_REPORT_BOOK_RADIO_BUTTON;
        lblCurrentReportRadioButton.InnerText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_CURRENT_REPORT_RADIO_BUTTON;

        // Are there an report books to print in project?
        bool IsReportBookAvailable = AreThereAnyReportBooks();
        // The report-book description is written only when books are considered available;
        // otherwise lblDescription keeps its markup text.
        if (IsReportBookAvailable == true)
        {
            WriteDescription(Resources.Strings.LABEL_SELECT_REPORT_BOOK_DESCRIPTION, true);
        }

        //Are there a current report?
        String reportGuid = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.CurrentReportGUID;
        // The client receives "1" when the session has a current report GUID and "0" otherwise.
        if(!String.IsNullOrEmpty(reportGuid))
        {
            this.hiddenHasCurrentReport.Value = "1";
        }
        else
        {
            this.hiddenHasCurrentReport.Value = "0";
        }
    }

    /// <summary>
    /// Checks, if any report book is available.
    /// </summary>
    private bool AreThereAnyReportBooks()
    {
        // Availability is derived solely from the settings error flag: with no error, books are
        // assumed to exist.
        if (TORVODEXSessionVariables.Instance.GetReportBookSettingsError == true)
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    /// <summary>
    /// Writes default values to hidden input fields.
    /// </summary>
    private void SetInitialValues()
    {
        hiddenRadioButton.Value = String.Empty;
        hiddenSelectedReportBook.Value = String.Empty;
        hiddenInitialized.Value = String.Empty;
    }

    #region Control data interface methods.

    /// <summary>
    /// Validates and stores all values from hidden input fields.
    /// </summary>
    public bool ValidateAndSaveData()
    {
        try
        {
            Log.WriteDebug(c_sLogMsgValidateData);
            // An empty value means no radio button was chosen, and the user sees a red message.
            String sSelectedRadioButton = hiddenRadioButton.Value;
            if (String.IsNullOrEmpty(sSelectedRadioButton))
            {
                WriteDescription(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_NO_CHECKED_RADIO_BUTTON, false);
                return false;
            }

            // if current report is selected, set flag in session variable and end method.
            if (String.Compare("0", sSelectedRadioButton) == 0)
            {
                // Choosing the current report needs no book GUID, and HasValidData is not raised
                // on this path.
                TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport = true;
                return true;
            }

            if (String.Compare("1", sSelectedRadioButton) == 0)
            {
                // The flag is cleared before the GUID is checked, so even a failed book selection
                // leaves the session set to "report book".
                TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport = false;
                String sSelectedReportBook = hiddenSelectedReportBook.Value;
                if (String.IsNullOrEmpty(sSelectedReportBook))
                {
                    NotifyNoneSelectedReportBook();
                    return false;
                }
                else
                {
                    NotifySelectedReportBook(sSelectedReportBook);
                    return true;
                }
            }
            // Any radio value other than "0" or "1" is rejected without a message.
            return false;
        }
        catch (Exception ex)
        {
            // Exceptions are logged and reported as invalid data instead of being rethrown to the
            // wizard.
            Log.WriteDebug(ex);
            return false;
        }
    }

    /// <summary>
    /// Validates data without save data to session variables.
    /// </summary>
    public bool ValidateData()
    {
        // This changes no session state, writes no message and raises no event. Unlike
        // ValidateAndSaveData, it accepts any non-empty radio value other than "1", for example
        // "2".
        Log.WriteDebug(c_sLogMsgValidateData);
        String sSelectedRadioButton = hiddenRadioButton.Value;
        if (String.IsNullOrEmpty(sSelectedRadioButton))
        {
            return false;
        }

        if (String.Compare("1", sSelectedRadioButton) == 0)
        {
            String sSelectedReportBook = hiddenSelectedReportBook.Value;
            if (String.IsNullOrEmpty(sSelectedReportBook))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Shows an error message to user.
    /// </summary>
    public void ShowErrorMessage(String errorMessage)
    {
        Log.WriteDebug(String.Format(c_sLogMsgWriteErrorMessage, errorMessage));
        WriteDescription(errorMessage, false);
    }

    /// <summary>
    /// Notify that no report book is selected.
    /// </summary>
    private void NotifyNoneSelectedReportBook()
    {
        Log.WriteDebug(c_sLogMsgNoSelectedReportBook);
        // The stored GUID is cleared, so no book selected earlier in the session remains in
        // effect.
        TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = String.Empty;
        WriteDescription(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_NO_SELECTED_REPORT_BOOK, false);
        // Listeners are told that the data is invalid.
        CheckStatus(false);
    }

    /// <summary>
    /// Notify selected report book.
    /// </summary>
    private void NotifySelectedReportBook(String reportBookGuid)
    {
        Log.WriteDebug(String.Format(c_sLogMsgSelectedReportBook, reportBookGuid));
        TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = reportBookGuid;
        WriteDescription(Resources.Strings.LABEL_SELECT_REPORT_BOOK_DESCRIPTION, true);
        // The GUID is stored before listeners are told the data is valid, so handlers can already
        // read it from the session.
        CheckStatus(true);
    }

    /// <summary>
    /// Writes a message to the description label.
    /// </summary>
    private void WriteDescription(string message, bool useDefaultForeColor)
    {
        // The default colour is black and the error colour is red; callers choose with
        // useDefaultForeColor.
        lblDescription.Text = message;
        if (useDefaultForeColor)
        {
            lblDescription.ForeColor = System.Drawing.Color.Black;
        }
        else
        {
            lblDescription.ForeColor = System.Drawing.Color.Red;
        }
    }

    /// <summary>
    /// Starts an event to check the status of the control values.
    /// </summary>
    private void CheckStatus(Boolean isValid)
    {
        Log.WriteDebug(c_sLogMsgCheckStatus);
        ValidDataEventArgs eventArgs = new ValidDataEventArgs();
        eventArgs.DataIsValid = isValid;
        OnHasValidData(eventArgs);
    }

    #endregion

    #endregion
}
