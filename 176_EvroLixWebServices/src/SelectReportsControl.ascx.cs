/*
 * A wizard step where the user chooses which reports of the session's current report book to
 * print. On the first request it fills labels and hidden inputs with localized captions and shows
 * a description; ShowData later sets the parameter-editing flag and the description for the
 * current book. BuildReportsDataTableContent renders one HTML table row per report, sorted by
 * Position, and the checked state of each report lives in a session list of report IDs. The first
 * build checks every report and seeds that list, then sets a session flag so later builds read the
 * state back from it. ValidateAndSaveData accepts the step only if that list is non-empty, and
 * raises HasValidData with the result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using EvroLix.WebServices;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WSDataProvider.Books;

public class Controls_SelectReportsControl : System.Web.UI.UserControl
{
  #region Constants for log messages

  private const string c_sLogMsgPageLoad = "SelectReportsControl: Initialization phase";
  private const string c_sLogMsgValidateData = "SelectReportsControl: Validating data";
  private const string c_sLogMsgLocalize = "SelectReportsControl: Localizing";
  private const string c_sLogMsgThrowEvent = "SelectReportsControl: event 'HasValidData' is thrown";
  private const string c_sLogMsgWriteErrorMessage = "SelectReportsControl: write error message '{0}'";

  #endregion

  #region Controls

  protected Panel pnlHeader;
  protected Label lblPrintFolder;
  protected Label lblDescription;
  protected HtmlGenericControl reportsContainerDiv;
  protected HtmlGenericControl lblReports;
  protected HtmlInputHidden hiddenMenuAutomatic;
  protected HtmlInputHidden hiddenMenuSelectElement;
  protected HtmlInputHidden hiddenMenuAllElements;
  protected HtmlInputHidden hiddenParameter;
  protected HtmlInputHidden hiddenValue;
  protected HtmlInputHidden hiddenLevel;
  protected HtmlInputHidden hiddenChildrenOf;
  protected HtmlInputHidden hiddenDescendantsOf;
  protected HtmlInputHidden hiddenRangeOnLevelFrom;
  protected HtmlInputHidden hiddenRangeOverLevelsFrom;
  protected HtmlInputHidden hiddenTo;
  protected HtmlInputHidden hiddenParameterEnabled;
  protected HtmlInputHidden selectElementResult;
  protected HtmlGenericControl lblParameters;

  #endregion

  #region Event, delegate and methods to work with them

  public event HasValidDataEventHandler HasValidData;

  protected virtual void OnHasValidData(ValidDataEventArgs e)
  {
    // The handler is copied to a local first so that an unsubscribe between the null check and the
    // call cannot make the invocation hit null.
    HasValidDataEventHandler hasValidDataEventHandler = HasValidData;

    if (hasValidDataEventHandler != null)
    {
      Log.WriteDebug(c_sLogMsgThrowEvent);

      hasValidDataEventHandler(this, e);
    }
  }

  #endregion

  #region Methods

  protected void Page_Load(object sender, EventArgs e)
  {
    try
    {
      // Captions are set only on the first request; on postbacks the labels and hidden inputs keep
      // their values through the page's state and post data.
      if (!IsPostBack)
      {
        Log.WriteDebug(c_sLogMsgPageLoad);

        LocalizeSite();
      }
    }
    catch (Exception ex)
    {
      // Any failure during loading is only logged, so the page still renders with whatever
      // captions were already set.
      Log.WriteDebug(ex);
    }
  }

  private void LocalizeSite()
  {
    Log.WriteDebug(c_sLogMsgLocalize);

    lblPrintFolder.Text = Resources.Strings.LABEL_EXPORT_RANGES_CAPTION;
    lblReports.InnerText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_REPORTS;
    lblParameters.InnerText = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS;
    hiddenParameter.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_PARAMETER;
    hiddenValue.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_DATA_TABLE_COLUMN_VALUE;

    hiddenMenuAutomatic.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS_CURRENT_ELEMENT;
    hiddenMenuSelectElement.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS_SELECT_ELEMENTS_WITHOUT_BRACES;
    hiddenMenuAllElements.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETERS_ALL_ELEMENTS;
    hiddenLevel.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_LEVEL_CLIENT;
    hiddenChildrenOf.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_CHILDREN_OF_CLIENT;
    hiddenDescendantsOf.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_DESCENDANTS_OF_CLIENT;
    hiddenRangeOnLevelFrom.Value =
      Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_ON_LEVEL_CLIENT;
    hiddenRangeOverLevelsFrom.Value =
      Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_RANGE_OVER_LEVELS_CLIENT;
    hiddenTo.Value = Resources.Strings.LABEL_BOOK_PRINT_WIZARD_PARAMETER_SELECTION_TO_CLIENT;


    // When the book settings could not be loaded, the description is left unchanged, so an error
    // text written elsewhere is not overwritten.
    if (TORVODEXSessionVariables.Instance.GetReportBookSettingsError)
    {
      return;
    }

    if (TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport)
    {
      WriteDescription(Resources.Strings.LABEL_EXPORT_RANGES_DESCRIPTION, true);
    }
    else
    {
      WriteDescription(Resources.Strings.LABEL_REPORTS_AND_EXPORT_RANGES_DESCRIPTION, true);
    }

  }

  public void ShowData()
  {
    ReportBook currentBook = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;


    // The hidden flag is "0" when the book's parameters may be changed and "1" when they may not.
    if (HasPermissionToChangeParameters(currentBook))
    {
      hiddenParameterEnabled.Value = "0";
    }
    else
    {
      hiddenParameterEnabled.Value = "1";
    }

    // A book without reports gets a red message and none of the normal descriptions.
    if (currentBook.Reports == null || currentBook.Reports.Count == 0)
    {
      WriteDescription(Resources.Strings.LABEL_BOOK_PRINT_WIZARD_NO_REPORTS_DEFINED, false);
      return;
    }

    if (TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport)
    {
      WriteDescription(Resources.Strings.LABEL_EXPORT_RANGES_DESCRIPTION, true);
    }
    else
    {
      WriteDescription(Resources.Strings.LABEL_REPORTS_AND_EXPORT_RANGES_DESCRIPTION, true);
    }
  }

  public void SaveData()
  {
  }

  public bool ValidateAndSaveData()
  {
    try
    {
      Log.WriteDebug(c_sLogMsgValidateData);

      // ValidateData also writes the description label, so the user sees the outcome whether or
      // not the event has listeners.
      bool blnDataIsValid = ValidateData();

      ValidDataEventArgs args = new ValidDataEventArgs();
      args.DataIsValid = blnDataIsValid;

      OnHasValidData(args);

      return blnDataIsValid;
    }
    catch (Exception e)
    {
      Log.WriteDebug(e);

      return false;
    }
  }

  /// <summary>
  /// Validates the data in the UserControl
  /// </summary>
  /// <returns>True, if the data in the UserControl are valid. Otherwise false</returns>
  public bool ValidateData()
  {
    Log.WriteDebug(c_sLogMsgValidateData);

    // Validity depends only on the session's checked-report list, not on anything posted in this
    // control's own fields.
    if (!IsAnyReportChecked())
    {
      WriteDescription(Resources.Strings.LABEL_NO_REPORT_IS_CHECKED, false);

      return false;
    }

    if (TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport)
    {
      WriteDescription(Resources.Strings.LABEL_EXPORT_RANGES_DESCRIPTION, true);
    }
    else
    {
      WriteDescription(Resources.Strings.LABEL_REPORTS_AND_EXPORT_RANGES_DESCRIPTION, true);
    }

    return true;
  }

  private bool IsAnyReportChecked()
  {


    // Both null and empty lists mean no report is selected.
    List<string> listCheckedItems = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
    if (listCheckedItems == null)
    {
      return false;
    }

    if (listCheckedItems.Count == 0)
    {
      return false;
    }

    return true;
  }

  public void ShowErrorMessage(string ErrorMessage)
  {
    Log.WriteDebug(string.Format(c_sLogMsgWriteErrorMessage, ErrorMessage));

    // Error messages are always shown in red.
    WriteDescription(ErrorMessage, false);
  }

  public string BuildReportsDataTableContent()
  {
    return BuildReportsDataTableContentHelper();
  }

  private string BuildReportsDataTableContentHelper()
  {
    try
    {
      // A hidden control renders no rows and leaves the session's checked list and initialized
      // flag untouched.
      if (!Visible)
      {
        return string.Empty;
      }

      Log.WriteDebug("Fill Reports' data table");



      string tableBody = string.Empty;
      // True only before the first successful build for this session; on that pass every report is
      // rendered checked and its ID is added to the session list.
      bool blnSetCheckmark = !TORVODEXSessionVariables.Instance.BookPrintWizardSelectReportsIsInitialized;

      ReportBook currentBook = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
      if (currentBook == null)
      {
        return string.Empty;
      }

      // The permission is computed once per build and applies to every row, deciding whether
      // checkboxes are rendered.
      bool blnHasPermissionToChangeReports = HasPermissionToChangeReports(currentBook);

      // Ordering by Position fixes the row order, so a child report is drawn right after the rows
      // that precede it by position.
      foreach (BookReport currentReport in currentBook.Reports.OrderBy(rep => rep.Position))
      {
        string name = GetReportName(currentReport);
        string id = currentReport.ID.ToString();
        string uniqueName = currentReport.UniqueName;
        bool isChild = currentReport.IsChild;
        bool isChecked = true;

        if (blnSetCheckmark == false)
        {
          isChecked = IsReportChecked(currentReport);
        }
        else
        {
          if (TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports == null)
          {
            TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports = new List<string>();
          }

          TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports.Add(id);
        }

        // Rows are built by string concatenation into a single tbody fragment; each call to
        // WriteReportDataTableRow returns one complete tr element.
        tableBody += WriteReportDataTableRow(name, id, uniqueName, isChecked, isChild, blnHasPermissionToChangeReports);
      }

      // Set after the loop, so later builds take each row's checked state from the session list
      // instead of checking everything again.
      TORVODEXSessionVariables.Instance.BookPrintWizardSelectReportsIsInitialized = true;

      return tableBody;
    }
    catch (Exception e)
    {
      // Any exception, including one from GetReportName, yields an empty table rather than a
      // partial one.
      Log.WriteDebug(e);

      return string.Empty;
    }
  }

  private string GetReportName(BookReport report)
  {
    // The report language comes from the connector; when it is null the connector's Culture string
    // supplies both the full tag and the two-letter prefix (for example "en-US" gives "en").
    System.Globalization.CultureInfo language = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
    string languageAsString = language != null ? language.IetfLanguageTag : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture;
    string twoLetterIsoLanguageName = language != null
                                        ? language.TwoLetterISOLanguageName
                                        : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();


    string localizedName = string.Empty;

    // Lookup order: exact tag, any key starting with the lower-cased tag, exact two-letter code,
    // any key starting with it, then UniqueName, then the first entry. Example: tag "de-DE" with
    // names {"de": "Bericht", "en": "Report"} misses "de-DE" and any "de-de" prefix, then matches
    // "de" and returns "Bericht".
    if (!report.LocalizedNames.TryGetValue(languageAsString, out localizedName))
    {
      foreach (var lName in report.LocalizedNames)
      {
        if (lName.Key.StartsWith(languageAsString.ToLower()))
        {
          return lName.Value;
        }
      }

      //mitsprache Deutsch de nur zu 2.Buchstaben passt
      if (!report.LocalizedNames.TryGetValue(twoLetterIsoLanguageName, out localizedName))
      {
        foreach (var lName in report.LocalizedNames)
        {
          if (lName.Key.StartsWith(twoLetterIsoLanguageName.ToLower()))
          {
            return lName.Value;
          }
        }

        //falls gar keine Sprache passt nimm einfach Namen von Report
        if (!string.IsNullOrEmpty(report.UniqueName))
        {
          localizedName = report.UniqueName;
        }
        else
        {
          // If LocalizedNames is empty and UniqueName is blank, ElementAt(0) throws and the
          // caller's catch turns the whole table into an empty string.
          localizedName = report.LocalizedNames.ElementAt(0).Value; //sonst nimm irgendeinen
        }
      }
    }

    return localizedName;
  }

  private string WriteReportDataTableRow(string name, string id, string uniqueName, bool isChecked, bool isChild, bool isEnabled)
  {
    // Child reports use their own row layout; the top-level layout below never applies to them.
    if (isChild)
    {
      return WriteSubReportDataTableRow(name, id, uniqueName, isChecked, isEnabled);
    }

    // Without permission an empty cell replaces the checkbox so the row still has four cells:
    // check, name, ID and unique name.
    string check = string.Empty;

    if (isEnabled)
    {
      check = BuildCheckBox(isChecked);
    }
    else
    {
      check = WriteEmptyCell();
    }

    // Every text value is HTML-encoded before being wrapped in its cell.
    string report = Util.ToTag("td", Server.HtmlEncode(name));
    string reportID = Util.ToTag("td", Server.HtmlEncode(id));
    string reportUniqueName = Util.ToTag("td", Server.HtmlEncode(uniqueName));

    return Util.ToTag("tr", check + report + reportID + reportUniqueName);
  }

  private string WriteSubReportDataTableRow(string name, string id, string uniqueName, bool isChecked, bool isEnabled)
  {
    // The leading empty cell occupies the check column, so the child's checkbox and name fall
    // under the name column and appear indented.
    string emptyCell = WriteEmptyCell();

    string check = string.Empty;

    if (isEnabled)
    {
      check = BuildSubReportCell(Server.HtmlEncode(name), isChecked);
    }
    else
    {
      // Without permission the name is still shown, preceded by a hidden spacer image instead of a
      // checkbox.
      check = BuildSubReportCellWithoutCheckBox(Server.HtmlEncode(name));
    }

    string reportID = Util.ToTag("td", Server.HtmlEncode(id));
    string reportUniqueName = Util.ToTag("td", Server.HtmlEncode(uniqueName));

    return Util.ToTag("tr", emptyCell + check + reportID + reportUniqueName);
  }

  /// <summary>
  /// Builds the check-column cell for a top-level report; the checkbox carries no ID, so the row's
  /// ID cell is what identifies it.
  /// </summary>
  private string BuildCheckBox(bool isChecked)
  {
    string check = "<td class=\"yui-dt0-col-check yui-dt-col-check\" headers=\"yui-dt0-th-check \">";
    check += "<div class=\"yui-dt-liner\">";
    if (isChecked)
    {
      check += "<INPUT class=\"yui-dt-checkbox\" checked=\"checked\" type=\"checkbox\" />";
    }
    else
    {
      check += "<INPUT class=\"yui-dt-checkbox\" type=\"checkbox\" />";
    }
    check += "</div></td>";
    return check;
  }

  private string WriteEmptyCell()
  {
    string empty = "<td></td>";
    return empty;
  }

  /// <summary>
  /// The name is inserted unencoded here; callers must pass an already encoded name, as
  /// WriteSubReportDataTableRow does.
  /// </summary>
  private string BuildSubReportCell(string name, bool isChecked)
  {
    string check = "<td class=\"yui-dt0-col-check yui-dt-col-check\" \">";
    check += "<div class=\"yui-dt-liner\">";
    if (isChecked)
    {
      check += "<INPUT class=\"yui-dt-checkbox\" checked=\"checked\" type=\"checkbox\" />" + name;
    }
    else
    {
      check += "<INPUT class=\"yui-dt-checkbox\" type=\"checkbox\" />" + name;
    }

    check += "</div></td>";
    return check;
  }

  private string BuildSubReportCellWithoutCheckBox(string name)
  {
    string check = "<td class=\"yui-dt0-col-check yui-dt-col-check\" \">";
    check += "<div class=\"yui-dt-liner\">";
    // The invisible 20px-wide image takes the checkbox's place so names of read-only child rows
    // stay aligned with the editable ones.
    check += "<img src=\"../graphics/blank.gif\" alt=\"\" style=\"width:20px; height: 1pt; visibility:hidden\" />";
    check += name;
    check += "</div></td>";
    return check;
  }

  private bool IsReportChecked(BookReport report)
  {



    List<string> listCheckedItems = TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports;
    if (listCheckedItems != null)
    {
      for (int j = 0; j < listCheckedItems.Count; j++)
      {
        // IDs are compared as strings, ignoring case, against the report's ID converted with
        // ToString; a linear scan is used, so duplicates in the list do not matter.
        if (string.Compare(listCheckedItems[j], report.ID.ToString(), true) == 0)
        {
          return true;
        }
      }
    }

    return false;
  }

  private void WriteDescription(string message, bool useDefaultForeColor)
  {
    // All status text goes through this one label; black is used for normal guidance, red for
    // errors and warnings.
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

  private bool HasPermissionToChangeParameters(ReportBook book)
  {

    // Books that are not global are always editable by the user.
    if (!TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook)
    {
      return true;
    }


    // A global book usable for bursting is never editable here, regardless of its edit mode.
    if (book.CanUseForBursting)
    {
      return false;
    }

    // Otherwise either the Script or the Parameters flag of the edit mode grants permission.
    return book.EditMode.HasFlag(BookEditMode.Script) || book.EditMode.HasFlag(BookEditMode.Parameters);
  }

  private bool HasPermissionToChangeReports(ReportBook book)
  {


    if (!TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook)
    {
      return true;
    }


    if (book.CanUseForBursting)
    {
      return false;
    }


    // Same rule as for parameters, except that the Reports flag is checked instead of Parameters.
    return book.EditMode.HasFlag(BookEditMode.Script) || book.EditMode.HasFlag(BookEditMode.Reports);
  }
  #endregion
}
