/*
 * Runs a multi-step book printing wizard on one ASP.NET page: choose a report book, pick its
 * reports, set page settings and layout, then print or hand the book back to the scheduled task
 * manager. Wizard state is kept in TORVODEXSessionVariables.Instance, so every request reads the
 * current step and the loaded ReportBook from there. Page_Load hooks the controls' HasValidData
 * events on each request and, on the first load only, picks the starting step from the query
 * string. Back, Next and Finish each save the visible control, choose the target step from the
 * book's EditMode flags and global flag, and show one user control with a matching button set.
 * Cancel, the scheduler finish, a logged-out connector and the session timer all close the window
 * through startup scripts.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Globalization;
using EvroLix.WebServices;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Commands;
using EvroLix.WSDataProvider.Books;

/// <summary>
/// The six user controls below are the wizard's pages; SetUserControlsInvisible hides them all and
/// each Prepare method then shows one. The step logic lives in private helpers called from
/// Page_Load and the four button handlers.
/// </summary>
public class Forms_BatchPrintingDialog : Page
{
	#region Members

	private const string c_sMySessionVariables = "mySessionVariables";
	/// <summary>
	/// Query string keys read by IsReportBookGiven: a report book GUID that, when parsable, makes
	/// the wizard start on that book, and a report GUID copied to the connector for
	/// HandleCurrentReportSelection.
	/// </summary>
	private const string c_sReportBookId = "ReportBookId";
	private const string c_sReportGUID = "ReportGUID";

	private const string c_sLogMsgInitializingLocalizing = "BatchPrintingDialog: Initializing and Localizing";
	private const string c_sLogMsgInitializingLocalizingReady = "BatchPrintingDialog: Initializing and Localizing is ready";
	private const string c_sLogMsgDeterminingWhatUserControl = "BatchPrintingDialog: Determining what user control has to be displayed first";
	private const string c_sLogMsgStartWithSelectingReports = "BatchPrintingDialog: Start with 'Selecting the reports'";
	private const string c_sLogMsgStartWithSelectingFolder = "BatchPrintingDialog: Start with 'Selecting a folder'";
	private const string c_sLogMsgStartWithPrintProgress = "BatchPrintingDialog: Start with 'Printing'";

	private const string c_sPrevButtonClickStart = "BatchPrintingDialog: Back button started";
	private const string c_sPrevButtonClickEnd = "BatchPrintingDialog: Back button clicked event finished";
	private const string c_sNextButtonClickStart = "BatchPrintingDialog: Next button started";
	private const string c_sNextButtonClickEnd = "BatchPrintingDialog: Next button clicked event finished";
	private const string c_sCancelButtonClickStart = "BatchPrintingDialog: Cancel button started";
	private const string c_sCancelButtonClickEnd = "BatchPrintingDialog: Cancel button clicked event finished";
	private const string c_sFinishButtonClickStart = "BatchPrintingDialog: Finish button started";
	private const string c_sFinishButtonClickEnd = "BatchPrintingDialog: Finish button clicked event finished";

	private const string c_sPrepareSelectReportBookControl = "BatchPrintingDialog: Prepare SelectFolderControl";
	private const string c_sPrepareSelectReportsControl = "BatchPrintingDialog: Prepare SelectReportsControl";
	private const string c_sPrepareLayoutControl = "BatchPrintingDialog: Prepare LayoutControl";
	private const string c_sPreparePageSettingsControl = "BatchPrintingDialog: Prepare PageSettingsControl";
	private const string c_sPreparePrintProgressControl = "BatchPrintingDialog: Prepare PrintProgressControl";

	/// <summary>
	/// Format string for debug logs; {0} receives the BookPrintWizardStep name, for example
	/// "SelectReports".
	/// </summary>
	private const string c_sSetCurrentFolderPrintStep = "BatchPrintingDialog: Set current Batch Print step to {0}";
	/// <summary>
	/// Instance id used when the InstanceId query value is missing, blank or the text undefined; it
	/// is passed to the BookPrintCancel, SerializeBookDefinition and GetBookDefinitionForReport
	/// commands.
	/// </summary>
	private const string DEFAULT_INSTANCE_ID = "1";

	protected System.Web.UI.HtmlControls.HtmlForm BatchPrintingDialog;
	/// <summary>
	/// The first four controls raise HasValidData, which DefineEventHandler wires to the button
	/// handlers; print progress and finish controls are not hooked, so their pages never change the
	/// buttons through events.
	/// </summary>
	protected Controls_PageSettingsControl PageSettingsControl1;
	protected Controls_LayoutControl LayoutControl1;
	protected Controls_SelectReportsControl SelectReportsControl1;
	protected Controls_SelectReportBookControl SelectReportBookControl1;
	protected Controls_PrintProgressControl PrintProgressControl1;
	protected Controls_FinishWizardControl FinishWizardControl1;
	protected System.Web.UI.WebControls.Image imgSplitter;
	/// <summary>
	/// EnableButtons makes all four buttons visible and sets their enabled state, while
	/// VisibleButtons only changes visibility.
	/// </summary>
	protected Button btnPrev;
	protected Button btnNext;
	protected Button btnFinish;
	protected Button btnCancel;

	#endregion

	#region Methods

	#region ASP.NET Standard Events

	/// <summary>
	/// Inits the start values for session variables.
	/// Sets page titel.
	/// </summary>
	/// <param name="sender"></param>
	/// <param name="e"></param>
	protected void Page_Load(object sender, EventArgs e)
    {
		// IsBookPrintWizardPrepared runs on every request, postbacks included, because event
		// handlers added in code are not kept between requests. The early returns leave the method
		// before RegisterSessionTimeoutScript, so the timeout timer is only registered when the
		// load runs to its end or throws.
		try
        {
			if (IsBookPrintWizardPrepared() == false)
            {
				return;
			}
			// Display page title
			this.Title = Resources.Strings.LABEL_EXPORT_WIZARD_CAPTION;
			// First load only: a tidy request ends here, a second open wizard stops after
			// PrepareNoControl, otherwise the starting step is chosen.
			if (IsPostBack == false)
            {
				if (IsBookPrintWizardTidy())
                {
					return;
				}
				if (InitializeCommon() == false)
                {
					return;
				}
				SetStartingPage(sender, e);
				// Sets the client variable isInit to true, only on the first render.
				this.Page.ClientScript.RegisterStartupScript(this.GetType(), "setinit", "<script type=\"text/javascript\">var isInit = true;</script>");
				Log.WriteDebug(c_sLogMsgInitializingLocalizingReady);
				// Next is switched on after the starting page was prepared, replacing the state
				// that page set, unless loading the book failed (GetReportBookSettingsError, set
				// by ShowErrorMessageAtStart) or the scheduled task manager opened the wizard.
				if (TORVODEXSessionVariables.Instance.GetReportBookSettingsError == false
					&& TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager == false)
                {
					btnNext.Enabled = true;
				}
			}
		}
        catch (Exception exc)
        {
			// A failure during load is only logged; the page still renders with whatever controls
			// were made visible so far.
			Log.WriteDebug(exc);
		}
		// Register TimerWindow
		RegisterSessionTimeoutScript();
	}

	/// <summary>
	/// Returns false when the user is no longer logged in; a close script is then already
	/// registered and Page_Load stops.
	/// </summary>
	private bool IsBookPrintWizardPrepared()
    {
		DefineEventHandler();
		SetSessionVariables();
		if (IsSessionTimeout())
        {
			return false;
		}
		return true;
	}

	private void DefineEventHandler()
    {
		this.SelectReportBookControl1.HasValidData +=
			new HasValidDataEventHandler(SelectReportBookControl1_HasValidData);
		this.SelectReportsControl1.HasValidData +=
			new HasValidDataEventHandler(SelectReportsControl1_HasValidData);
		this.LayoutControl1.HasValidData +=
			new HasValidDataEventHandler(LayoutControl1_HasValidData);
		this.PageSettingsControl1.HasValidData +=
			new HasValidDataEventHandler(PageSettingsControl1_HasValidData);
	}

	/// <summary>
	/// Treats a logged-out connector as a timed-out session: the startup script sets returnValue 3
	/// and closes the window, the same value the timer from RegisterSessionTimeoutScript uses.
	/// </summary>
	private bool IsSessionTimeout()
    {
		if (TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.isUserLogedIn == false)
        {
			string timer = "<script type=\"text/javascript\"> self.returnValue = 3; self.close(); </script>";
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "closeMe", timer);
			return true;
		}
		return false;
	}

	/// <summary>
	/// A request with doTidy=true sets the step to Invalid, which
	/// IsAnotherBookPrintWizardInstanceOpen accepts as free, and ends the response without
	/// rendering. After printing the step stays at PrintProgress until a Cancel click or this
	/// request resets it.
	/// </summary>
	private bool IsBookPrintWizardTidy()
    {
		if (Request["doTidy"] == "true")
        {
			TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.Invalid;
			Response.End();
			return true;
		}
		return false;
	}

	/// <summary>
	/// Buttons are localized before the instance check so PrepareNoControl shows labelled buttons,
	/// and the values for a new run are only written when no other run is active, so an open
	/// wizard's session state is not cleared.
	/// </summary>
	private bool InitializeCommon()
    {
		Log.WriteDebug(c_sLogMsgInitializingLocalizing);
		// Disables caching so each wizard page is fetched from the server again.
		Response.Cache.SetCacheability(HttpCacheability.NoCache);
		SetUserControlsInvisible();
		LocalizeSite();
		if (IsAnotherBookPrintWizardInstanceOpen())
        {
			PrepareNoControl();
			return false;
		}
		SetSessionVariablesForBookPrintWizard();
		return true;
	}

	private void LocalizeSite()
    {
		this.btnPrev.Text = Resources.Strings.LABEL_BUTTON_PREV;
		this.btnNext.Text = Resources.Strings.LABEL_BUTTON_NEXT;
		this.btnCancel.Text = Resources.Strings.LABEL_CANCEL;
		this.btnFinish.Text = Resources.Strings.LABEL_BUTTON_FINISH;
	}

	/// <summary>
	/// Any step other than None or Invalid means a run in this session has not been closed; for
	/// example a step of DefineLayout left by another open dialog returns true.
	/// </summary>
	private bool IsAnotherBookPrintWizardInstanceOpen()
    {
		if (TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep != BookPrintWizardStep.None
			&& TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep != BookPrintWizardStep.Invalid)
        {
			return true;
		}
		return false;
	}

	/// <summary>
	/// Starts a run from clean values: no selected book, no settings, a global book assumed, and
	/// the instance id from the query string. ShowWizard is true only when showWizard equals "true"
	/// under a case-sensitive culture compare, so "True" or a missing value give false.
	/// </summary>
	private void SetSessionVariablesForBookPrintWizard()
    {
		TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = string.Empty;
		TORVODEXSessionVariables.Instance.BookPrintWizardSettings = null;
		TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook = true;
		TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard = SetInstanceIdForBookPrintWizard();
		if (string.Compare(Util.GetQueryStringValue(Server, Request, "showWizard"), "true", StringComparison.CurrentCulture) == 0)
        {
			TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard = true;
		}
        else
        {
			TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard = false;
		}
	}

	/// <summary>
	/// Example: InstanceId absent, "  " or "Undefined" (the compare ignores case) all yield "1";
	/// any other value is returned untrimmed, so " 7 " stays " 7 ".
	/// </summary>
	private string SetInstanceIdForBookPrintWizard()
    {
		string instanceId = Util.GetQueryStringValue(Server, Request, "InstanceId");
		if (null == instanceId || instanceId.Trim().Length == 0 || string.Compare(instanceId.Trim(), @"undefined", true) == 0)
        {
			instanceId = DEFAULT_INSTANCE_ID;
		}
		return instanceId;
	}

	/// <summary>
	/// Chooses the first page in priority order: a scheduler call wins, then a report book given in
	/// the query string, otherwise the user starts by selecting a book.
	/// </summary>
	private void SetStartingPage(object sender, EventArgs e)
    {
		if (IsCalledFromScheduledTaskManager())
        {
			ManageScheduledTaskBehavior();
			return;
		}

		Log.WriteDebug(c_sLogMsgDeterminingWhatUserControl);
		if (IsReportBookGiven())
        {
			InitializeForGivenReportBook(sender, e);
			return;
		}

		Log.WriteDebug(c_sLogMsgStartWithSelectingFolder);
		PrepareSelectReportBookControl();
	}

	/// <summary>
	/// Besides answering, this writes session state: a non-empty ReportGUID is copied to the
	/// connector, and IsReportBookGivenWithinWizard plus the selected GUID are set from
	/// ReportBookId. A missing or unparsable id, or one that parses to Guid.Empty, counts as not
	/// given.
	/// </summary>
	private bool IsReportBookGiven()
    {
		string currentReportId = Util.GetQueryStringValue(this.Server, this.Request, c_sReportGUID);
		if (currentReportId != null && currentReportId.Length > 0)
        {
			TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.CurrentReportGUID = currentReportId;
		}
		string reportBookId = Util.GetQueryStringValue(this.Server, this.Request, c_sReportBookId);
		Guid reportBookGuid = Guid.Empty;
		try
		{
			if (string.IsNullOrEmpty(reportBookId) == false)
			{
				// Guid.Parse accepts the usual GUID text formats; anything else throws and falls
				// into the empty catch below, leaving Guid.Empty.
				reportBookGuid = Guid.Parse(reportBookId);
			}
		}
		catch (Exception) // no valid book id defined. Normal behavior if no wizard is used
		{
		}

		if (reportBookGuid == Guid.Empty)
        {
			TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard = false;
			TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = string.Empty;
			return false;
		}
        else
		{
			TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard = true;
			// The GUID is stored in its default lowercase hyphenated text, which
			// AreCurrentReportBookSettingsAvailable later compares without regard to case.
			TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = reportBookGuid.ToString();
			return true;
		}
	}

	/// <summary>
	/// With showWizard on, the book is loaded and a bursting book goes straight to finishing while
	/// others open on report selection; with it off, the book is loaded and finished at once.
	/// btnFinish_Click then sees a step of None or Invalid, since InitializeCommon only continues
	/// in that case, so its default branch starts printing.
	/// </summary>
	private void InitializeForGivenReportBook(object sender, EventArgs e)
    {
		if (TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard)
        {
			Log.WriteDebug(c_sLogMsgStartWithSelectingReports);
			StartCurrentReportBookSettingsAvailable();
			if (TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.CanUseForBursting)
            {
				btnFinish_Click(sender, e);
				return;
			}
			PrepareSelectReportsControl();
			return;
		}
		Log.WriteDebug(c_sLogMsgStartWithPrintProgress);
		StartCurrentReportBookSettingsAvailable();
		btnFinish_Click(sender, e);
	}

	/// <summary>
	/// Wraps the book load for the start path: on failure the error goes to the print progress
	/// control, Cancel stays the only enabled button, and GetReportBookSettingsError keeps
	/// Page_Load from enabling Next.
	/// </summary>
	private void StartCurrentReportBookSettingsAvailable()
    {
		try
		{
			SetCurrentReportBookSettingsAvailable();
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessageAtStart(BookPrintWizardStep.PrintProgress, exc.Message);
		}
	}

	/// <summary>
	/// Registers once per page a client timer that closes the window with returnValue 3 one second
	/// before the server session expires. Example: a Session.Timeout of 20 minutes gives 20 * 60000
	/// - 1000 = 1199000 ms.
	/// </summary>
	private void RegisterSessionTimeoutScript()
    {
		if (this.Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "SessionClose") == false)
        {
			int timeoutMs = this.Session.Timeout * 60000 - 1000;
			string sessionClose =
				"<script type=\"text/javascript\"> var idTimeoutTimer = " +
				"setTimeout( 'self.returnValue = 3; self.close();', " + timeoutMs.ToString() + "); </script>";
			this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "SessionClose", sessionClose);
		}
	}

	#endregion

	#region Event Handler

	/// <summary>
	/// Shown when another run is active: only the book selection control is visible and only Cancel
	/// is enabled, so this dialog can do nothing but close.
	/// </summary>
	private void PrepareNoControl()
    {
		Log.WriteDebug(c_sPrepareSelectReportsControl);
		SetUserControlsInvisible();
		this.SelectReportBookControl1.Visible = true;
		EnableButtons(false, false, true, false);
	}

	private void SetSessionVariables()
    {
		// This runs on every request, postbacks included; ShowWizard is set back to true only on
		// the first load, before SetSessionVariablesForBookPrintWizard reads the query string.
		if (IsPostBack == false)
        {
			TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard = true;
		}
		// Cleared on each request so an error flag from an earlier request does not block Next;
		// ShowErrorMessageAtStart sets it again when loading fails.
		TORVODEXSessionVariables.Instance.GetReportBookSettingsError = false;
	}

	/// <summary>
	/// Used only while the first page is chosen: it makes the target control visible itself instead
	/// of going through a Prepare method, and steps other than SelectReports and PrintProgress show
	/// no message but still get the Cancel-only buttons.
	/// </summary>
	private void ShowErrorMessageAtStart(BookPrintWizardStep currentStep, string errorMessage)
    {
		TORVODEXSessionVariables.Instance.GetReportBookSettingsError = true;
		switch (currentStep)
        {
			case BookPrintWizardStep.SelectReports:
				this.SelectReportsControl1.Visible = true;
				this.SelectReportsControl1.ShowErrorMessage(errorMessage);
				break;
			case BookPrintWizardStep.PrintProgress:
				this.PrintProgressControl1.Visible = true;
				this.PrintProgressControl1.ShowErrorMessage(errorMessage);
				break;
		}
		EnableButtons(false, false, true, false);
	}

	/// <summary>
	/// Any non-empty fromScheduler value counts, so "false" also returns true.
	/// </summary>
	private bool IsCalledFromScheduledTaskManager()
    {
		var fromScheduler = Util.GetQueryStringValue(Server, Request, "fromScheduler");
		if (String.IsNullOrEmpty(fromScheduler))
        {
			return false;
		}
		return true;
	}

	/// <summary>
	/// A missing value means not global; otherwise Convert.ToBoolean parses it, so "True" or
	/// "false" work and any other text throws FormatException, which ManageScheduledTaskBehavior
	/// catches and shows.
	/// </summary>
	private bool IsGlobalReportBook()
    {
		var isGlobal = Util.GetQueryStringValue(Server, Request, "isGlobalBook");
		if (String.IsNullOrEmpty(isGlobal))
        {
			return false;
		}
		return Convert.ToBoolean(isGlobal);
	}

	/// <summary>
	/// Scheduler path: the book comes from ReportBookForScheduler in session instead of from the
	/// server, its ID becomes the selected GUID, and the wizard opens on report selection. A
	/// missing book or a bad isGlobalBook value is shown on the SelectReports control.
	/// </summary>
	private void ManageScheduledTaskBehavior()
    {
		try
        {
			TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager = true;
			TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook = IsGlobalReportBook();
			TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook = TORVODEXSessionVariables.Instance.ReportBookForScheduler;
			if (TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook == null)
            {
				throw new Exception(Resources.Strings.EX_NO_REPORT_BOOK_IS_AVAILABLE);
			}
			TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid
				= TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.ID.ToString();
			PrepareSelectReportsControl();
		}
		catch (Exception exc)
        {
			Log.WriteDebug(exc);
			ShowErrorMessageAtStart(BookPrintWizardStep.SelectReports, exc.Message);
		}
	}

	/// <summary>
	/// Finish is first turned off, then turned on with Next off when a book is loaded and it is
	/// either not global or global with none of All, OriginalLayout, Original and OriginalSettings.
	/// e.DataIsValid is not read; with no book loaded Next keeps its previous state.
	/// </summary>
	private void SelectReportBookControl1_HasValidData(object sender, ValidDataEventArgs e)
    {
		this.btnFinish.Enabled = false;
		if (TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook != null)
        {
			if (TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false
				|| (TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.EditMode.HasFlag(BookEditMode.All) == false
				&& TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.EditMode.HasFlag(BookEditMode.OriginalLayout) == false
				&& TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.EditMode.HasFlag(BookEditMode.Original) == false
				&& TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.EditMode.HasFlag(BookEditMode.OriginalSettings) == false))
            {
				this.btnNext.Enabled = false;
				this.btnFinish.Enabled = true;
			}
		}
	}

	/// <summary>
	/// Next is enabled without looking at e.DataIsValid or at the report and edit mode checks
	/// PrepareSelectReportsControl made.
	/// </summary>
	private void SelectReportsControl1_HasValidData(object sender, ValidDataEventArgs e)
    {
		this.btnNext.Enabled = true;
	}

	/// <summary>
	/// Next depends only on a book being loaded (EnableNextButton), while Finish follows the
	/// control's validity.
	/// </summary>
	private void PageSettingsControl1_HasValidData(object sender, ValidDataEventArgs e)
    {
		this.btnNext.Enabled = EnableNextButton(BookPrintWizardStep.DefinePageSettings);
		this.btnFinish.Enabled = e.DataIsValid;
	}

	/// <summary>
	/// Layout is the last editable page, so only Finish follows its validity; Next stays as
	/// PrepareLayoutControl left it, disabled.
	/// </summary>
	private void LayoutControl1_HasValidData(object sender, ValidDataEventArgs e)
    {
		this.btnFinish.Enabled = e.DataIsValid;
	}

	/// <summary>
	/// Back saves the current page without the validation Next uses and moves on whether or not the
	/// save succeeded; a failed save is logged and its message passed to the current control.
	/// </summary>
	protected void btnPrev_Click(object sender, EventArgs e)
    {
		Log.WriteDebug(c_sPrevButtonClickStart);
		BookPrintWizardStep currentStep = TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep;
		CloseCurrentProcessingStep(currentStep);
		BookPrintWizardStep nextStep = GetPreviousStep(currentStep);
		PreparePreviousControl(nextStep);
		Log.WriteDebug(c_sPrevButtonClickEnd);
	}

	/// <summary>
	/// Only SelectReports, DefinePageSettings and DefineLayout save anything here; the book step
	/// and later steps pass through.
	/// </summary>
	private void CloseCurrentProcessingStep(BookPrintWizardStep currentStep)
    {
		try
		{
			switch (currentStep)
            {
				case BookPrintWizardStep.SelectReports:
					this.SelectReportsControl1.SaveData();
					break;

				case BookPrintWizardStep.DefinePageSettings:
					this.PageSettingsControl1.SaveData();
					break;

				case BookPrintWizardStep.DefineLayout:
					this.LayoutControl1.SaveData();
					break;
			}
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(currentStep, exc.Message);
		}
	}

	/// <summary>
	/// Mirror of GetNextStep. For a global book with All, DefineLayout goes back to
	/// DefinePageSettings and that to SelectReports; with only OriginalSettings, DefineLayout goes
	/// back to DefinePageSettings and that to SelectReportBook; with only Original, DefineLayout
	/// goes back to SelectReports. Any other current step yields None.
	/// </summary>
	private BookPrintWizardStep GetPreviousStep(BookPrintWizardStep currentStep)
    {
		try
		{
			var book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
			var step = BookPrintWizardStep.None;
			switch (currentStep)
			{
				case BookPrintWizardStep.SelectReports:
					step = BookPrintWizardStep.SelectReportBook;
					break;

				case BookPrintWizardStep.DefinePageSettings:
					if (book.EditMode.HasFlag(BookEditMode.All)
						|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
					{
						step = BookPrintWizardStep.SelectReports;
					}
					else if (book.EditMode.HasFlag(BookEditMode.OriginalLayout)
						|| book.EditMode.HasFlag(BookEditMode.Original))
					{
						step = BookPrintWizardStep.SelectReports;
					}
					else
					{
						step = BookPrintWizardStep.SelectReportBook;
					}
					break;

				case BookPrintWizardStep.DefineLayout:
					if (book.EditMode.HasFlag(BookEditMode.All)
						|| book.EditMode.HasFlag(BookEditMode.OriginalSettings)
						|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
					{
						step = BookPrintWizardStep.DefinePageSettings;
					}
					else if (book.EditMode.HasFlag(BookEditMode.OriginalLayout)
						|| book.EditMode.HasFlag(BookEditMode.Original))
					{
						step = BookPrintWizardStep.SelectReports;
					}
					else
					{
						step = BookPrintWizardStep.SelectReportBook;
					}
					break;
			}
			return step;
		}
		catch (Exception exc)
		{
			// A null book or other failure yields Invalid, for which PreparePreviousControl
			// prepares no page; Next and Finish are switched off and Back keeps its state.
			Log.WriteDebug(exc);
			ShowErrorMessage(currentStep, String.Format(Resources.Strings.Ex_CannotDefineNextUserControl, exc.Message));
			EnableButtons(this.btnPrev.Enabled, false, true, false);
			return BookPrintWizardStep.Invalid;
		}
	}

	/// <summary>
	/// Only the steps GetPreviousStep can return are handled. Finish is then recomputed by
	/// IsFinishButtonEnabled, replacing the value the Prepare method set.
	/// </summary>
	private void PreparePreviousControl(BookPrintWizardStep nextStep)
    {
		try
		{
			switch (nextStep)
            {
				case BookPrintWizardStep.SelectReportBook:
					PrepareSelectReportBookControl();
					break;

				case BookPrintWizardStep.SelectReports:
					PrepareSelectReportsControl();
					break;

				case BookPrintWizardStep.DefinePageSettings:
					PreparePageSettingsControl();
					break;
			}
			this.btnFinish.Enabled = IsFinishButtonEnabled();
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(nextStep, exc.Message);
		}
	}

	/// <summary>
	/// Finish is off when no book was chosen in the book control and none came from the query
	/// string or the scheduler. For a book with All, OriginalLayout or Original, or one that is not
	/// global, the reports, page settings and layout controls must all validate. Example: a global
	/// book with only OriginalSettings skips those checks and returns true.
	/// </summary>
	private bool IsFinishButtonEnabled()
    {
		if (this.SelectReportBookControl1.ValidateData() == false
			&& TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard == false
			&& TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager == false)
        {
			return false;
		}
		var book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
		if (book.EditMode.HasFlag(BookEditMode.All)
			|| book.EditMode.HasFlag(BookEditMode.OriginalLayout)
			|| book.EditMode.HasFlag(BookEditMode.Original)
			|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
        {
			if (this.SelectReportsControl1.ValidateData() == false)
            {
				return false;
			}
		}
		if (book.EditMode.HasFlag(BookEditMode.All) || book.EditMode.HasFlag(BookEditMode.OriginalLayout)
			|| book.EditMode.HasFlag(BookEditMode.Original) || TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
        {
			if (this.PageSettingsControl1.ValidateData() == false)
            {
				return false;
			}
			if (this.LayoutControl1.ValidateData() == false)
            {
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Next saves and validates the current page first; if that fails the wizard stays where it is
	/// and the error is already shown.
	/// </summary>
	protected void btnNext_Click(object sender, EventArgs e)
    {
		Log.WriteDebug(c_sNextButtonClickStart);
		BookPrintWizardStep currentStep = TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep;
		if (SaveControlSettings(currentStep) == false)
        {
			return;
		}
		BookPrintWizardStep nextStep = GetNextStep(currentStep);
		PrepareNextControl(nextStep);
		Log.WriteDebug(c_sNextButtonClickEnd);
	}

	/// <summary>
	/// For the book step the book's settings are loaded right after a successful save, because
	/// GetNextStep reads the loaded book's flags. Steps not listed, such as DefineLayout, return
	/// true without saving.
	/// </summary>
	private bool SaveControlSettings(BookPrintWizardStep currentStep)
    {
		try
		{
			switch (currentStep)
            {
				case BookPrintWizardStep.SelectReportBook:
					if (SaveSelectReportBookControlSettings())
                    {
						SetCurrentReportBookSettingsAvailable();
					}
                    else
                    {
						return false;
					}
					break;

				case BookPrintWizardStep.SelectReports:
					if (SaveSelectReportsControlSettings() == false)
                    {
						return false;
					}
					break;

				case BookPrintWizardStep.DefinePageSettings:
					if (SavePageSettingsControlSettings() == false)
                    {
						return false;
					}
					break;
			}
			return true;
		}
		catch (RequestedReportBookIsNotAvailableException exc)
		{
			// Book loading errors go to the book control whatever the current step, with Back
			// keeping its state and only Cancel otherwise usable.
			Log.WriteDebug(exc);
			this.SelectReportBookControl1.ShowErrorMessage(exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
		catch (CannotGetReportBookDefinitionException exc)
		{
			Log.WriteDebug(exc);
			this.SelectReportBookControl1.ShowErrorMessage(exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(currentStep, exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
		return false;
	}

	/// <summary>
	/// The order of checks fixes the route from the book step: bursting goes straight to printing,
	/// a run without showWizard goes to the end, and only then do EditMode and the global flag pick
	/// the first editable page. Example: a global book with only OriginalSettings goes to
	/// DefinePageSettings, then DefineLayout, where Finish prints or, from the scheduler, ends on
	/// FinishWizard.
	/// </summary>
	private BookPrintWizardStep GetNextStep(BookPrintWizardStep currentStep)
    {
		try
		{
			var book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
			var step = BookPrintWizardStep.None;

			switch (currentStep)
            {
				case BookPrintWizardStep.SelectReportBook:
					if (book.CanUseForBursting)
					{
						step = BookPrintWizardStep.PrintProgress;
					}
					else if (TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard == false)
					{
						if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
						{
							step = BookPrintWizardStep.FinishWizard;
						}
						else
						{
							step = BookPrintWizardStep.PrintProgress;
						}
					}
					else if (book.EditMode.HasFlag(BookEditMode.All)
						|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
					{
						step = BookPrintWizardStep.SelectReports;
					}
					else if (book.EditMode.HasFlag(BookEditMode.OriginalLayout)
						 || book.EditMode.HasFlag(BookEditMode.Original))
					{
						step = BookPrintWizardStep.SelectReports;
					}
					else if (book.EditMode.HasFlag(BookEditMode.OriginalSettings))
					{
						step = BookPrintWizardStep.DefinePageSettings;
					}
					else if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
					{
						step = BookPrintWizardStep.FinishWizard;
					}
					else
					{
						step = BookPrintWizardStep.PrintProgress;
					}
					break;

				// Example: a global book with only Original goes from here to PrintProgress, so
				// its page settings and layout are never shown.
				case BookPrintWizardStep.SelectReports:
					if (book.EditMode.HasFlag(BookEditMode.All)
						|| book.EditMode.HasFlag(BookEditMode.OriginalSettings)
						|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
					{
						step = BookPrintWizardStep.DefinePageSettings;
					}
					else if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
					{
						step = BookPrintWizardStep.FinishWizard;
					}
					else
					{
						step = BookPrintWizardStep.PrintProgress;
					}
					break;

				case BookPrintWizardStep.DefinePageSettings:
					if (book.EditMode.HasFlag(BookEditMode.All)
						|| book.EditMode.HasFlag(BookEditMode.OriginalSettings)
						|| TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
					{
						step = BookPrintWizardStep.DefineLayout;
					}
					else if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
					{
						step = BookPrintWizardStep.FinishWizard;
					}
					else
					{
						step = BookPrintWizardStep.PrintProgress;
					}
					break;
			}
			return step;
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(currentStep, String.Format(Resources.Strings.Ex_CannotDefineNextUserControl, exc.Message));
			EnableButtons(this.btnPrev.Enabled, false, true, false);
			return BookPrintWizardStep.Invalid;
		}
	}

	/// <summary>
	/// None and Invalid match no case, so after a failed GetNextStep no other page is prepared.
	/// </summary>
	private void PrepareNextControl(BookPrintWizardStep nextStep)
    {
		try
		{
			switch (nextStep)
            {
				case BookPrintWizardStep.SelectReports:
					PrepareSelectReportsControl();
					break;

				case BookPrintWizardStep.DefinePageSettings:
					PreparePageSettingsControl();
					break;

				case BookPrintWizardStep.DefineLayout:
					PrepareLayoutControl();
					break;

				case BookPrintWizardStep.PrintProgress:
					PreparePrintProgressControl();
					break;

				case BookPrintWizardStep.FinishWizard:
					PrepareFinishWizardControl();
					break;
			}
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(nextStep, exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
	}

	/// <summary>
	/// The step is read before it is set to Invalid so a failure can still be shown on the page the
	/// user was on; Invalid frees the session for the next wizard run.
	/// </summary>
	protected void btnCancel_Click(object sender, EventArgs e)
    {
		BookPrintWizardStep currentStep = TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep;
		try
		{
			Log.WriteDebug(c_sCancelButtonClickStart);
			TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.Invalid;
			TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = string.Empty;
			ResetSessionVariables();
			CancelBookPrint(currentStep);
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			ShowErrorMessage(currentStep, exc.Message);
		}
	}

	/// <summary>
	/// The BookPrintCancel command runs only while the button still shows the Cancel label
	/// (compared ignoring case); after PrepareFinishWizardControl relabels it OK, a click only
	/// closes the window. The command's outcome is only logged.
	/// </summary>
	private void CancelBookPrint(BookPrintWizardStep step)
    {
		if (string.Compare(btnCancel.Text, Resources.Strings.LABEL_CANCEL, true) == 0)
        {
			var command = new BookPrintCancel();
			command.InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard;
			var cancelBookPrint = command.Execute();
			if (cancelBookPrint == CommandStatus.Success)
            {
				Log.WriteDebug("BOOK PRINT WIZARD CANCELLED BY USER");
			}
            else
            {
				Log.WriteDebug("CANCELLING BOOK PRINT WIZARD BY USER FAILED");
			}
		}
		{
			// Closes the dialog with returnValue 1.
			string closeWindow = "<script type=\"text/javascript\"> self.returnValue=1; window.close(); </script>";
			this.ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", closeWindow);
		}
	}

	/// <summary>
	/// Finish validates and saves the visible page and jumps to the last page: printing, or the
	/// finish page when called from the scheduler. From the book step the book is loaded first and
	/// printing starts directly. Session values are reset afterwards, while the step keeps the
	/// value the last Prepare method wrote.
	/// </summary>
	protected void btnFinish_Click(object sender, EventArgs e)
    {
		try
		{
			Log.WriteDebug(c_sFinishButtonClickStart);
			BookPrintWizardStep currentStep = TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep;
			switch (currentStep)
            {
				case BookPrintWizardStep.SelectReportBook:
					if (SaveSelectReportBookControlSettings() == false)
                    {
						return;
					}
					SetCurrentReportBookSettingsAvailable();
					PreparePrintProgressControl();
					break;
				case BookPrintWizardStep.SelectReports:
					if (SaveSelectReportsControlSettings())
                    {
						PrepareLastControl();
					}
                    else
                    {
						return;
					}
					break;

				// A failed save on page settings or layout returns early, so the session state
				// below is kept while the wizard stays on that page.
				case BookPrintWizardStep.DefinePageSettings:
					if (SavePageSettingsControlSettings())
                    {
						PrepareLastControl();
					}
                    else
                    {
						return;
					}
					break;

				case BookPrintWizardStep.DefineLayout:
					if (SaveLayoutControlSettings())
                    {
						PrepareLastControl();
					}
                    else
                    {
						return;
					}
					break;

				// Reached from Page_Load for a given book, where the step is still None or
				// Invalid, and for PrintProgress or FinishWizard.
				default:
					PreparePrintProgressControl();
					break;
			}
			ResetSessionVariables();
			Log.WriteDebug(c_sFinishButtonClickEnd);
		}
		catch (RequestedReportBookIsNotAvailableException exc)
		{
			// Book loading errors from SetCurrentReportBookSettingsAvailable are shown on the book
			// control, as in SaveControlSettings.
			Log.WriteDebug(exc);
			this.SelectReportBookControl1.ShowErrorMessage(exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
		catch (CannotGetReportBookDefinitionException exc)
		{
			Log.WriteDebug(exc);
			this.SelectReportBookControl1.ShowErrorMessage(exc.Message);
			EnableButtons(this.btnPrev.Enabled, false, true, false);
		}
		catch (Exception exc)
		{
			// Other errors are shown on the last page the run was heading to, chosen by the
			// scheduler flag.
			Log.WriteDebug(exc);
			BookPrintWizardStep stepToShowMessage = BookPrintWizardStep.None;
			if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
            {
				stepToShowMessage = BookPrintWizardStep.FinishWizard;
			}
            else
            {
				stepToShowMessage = BookPrintWizardStep.PrintProgress;
			}
			ShowErrorMessage(stepToShowMessage, exc.Message);
		}
	}

	/// <summary>
	/// Chooses the end page from the scheduler flag; btnFinish_Click clears that flag through
	/// ResetSessionVariables right after.
	/// </summary>
	private void PrepareLastControl()
    {
		if (TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
        {
			PrepareFinishWizardControl();
		}
        else
        {
			PreparePrintProgressControl();
		}
	}

	/// <summary>
	/// Returning to book selection drops the checked reports and the reports-initialized flag, so
	/// the reports page for the next book starts without the earlier selection.
	/// </summary>
	private void PrepareSelectReportBookControl()
    {
		Log.WriteDebug(c_sPrepareSelectReportBookControl);
		SetUserControlsInvisible();
		TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports = null;
		this.SelectReportBookControl1.Visible = true;
		EnableButtons(false, EnableNextButton(BookPrintWizardStep.SelectReportBook), true, false);
		TORVODEXSessionVariables.Instance.BookPrintWizardSelectReportsIsInitialized = false;
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.SelectReportBook;
	}

	private bool SaveSelectReportBookControlSettings()
    {
		return this.SelectReportBookControl1.ValidateAndSaveData();
	}

	/// <summary>
	/// Back is off when the book came from the query string or the scheduler, since the run did not
	/// start on the book page. Next is on only for a loaded global book with OriginalSettings that
	/// has reports; Finish is off when the book has no reports. Example: a global book with All and
	/// three reports gets Next off and Finish on.
	/// </summary>
	private void PrepareSelectReportsControl()
    {
		Log.WriteDebug(c_sPrepareSelectReportsControl);
		SetUserControlsInvisible();
		this.SelectReportsControl1.Visible = true;
		bool visibleBack = true;
		if (TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard
			|| TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager)
        {
			visibleBack = false;
		}
		bool enableNext = EnableNextButton(BookPrintWizardStep.SelectReports);
		bool enableFinish = true;
		// The book is read without a null check, so it must be loaded before this page is
		// prepared.
		var book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
		if (book.Reports == null || book.Reports.Count == 0)
        {
			enableFinish = false;
			enableNext = false;
		}
        else if (book.EditMode.HasFlag(BookEditMode.OriginalSettings) == false ||
			TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook == false)
        {
			enableNext = false;
		}
		EnableButtons(visibleBack, enableNext, true, enableFinish);
		this.SelectReportsControl1.ShowData();
		Log.WriteDebug(String.Format(c_sSetCurrentFolderPrintStep,
			BookPrintWizardStep.SelectReports.ToString()));
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.SelectReports;
	}

	private bool SaveSelectReportsControlSettings()
    {
		return this.SelectReportsControl1.ValidateAndSaveData();
	}

	/// <summary>
	/// Back and Finish are on; Next is on when a book is loaded.
	/// </summary>
	private void PreparePageSettingsControl()
    {
		Log.WriteDebug(c_sPreparePageSettingsControl);
		SetUserControlsInvisible();
		this.PageSettingsControl1.Visible = true;
		EnableButtons(true, EnableNextButton(BookPrintWizardStep.DefinePageSettings), true, true);
		this.PageSettingsControl1.ShowData();
		Log.WriteDebug(String.Format(c_sSetCurrentFolderPrintStep,
			BookPrintWizardStep.DefinePageSettings.ToString()));
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.DefinePageSettings;
	}

	private bool SavePageSettingsControlSettings()
    {
		return this.PageSettingsControl1.ValidateAndSaveData();
	}

	/// <summary>
	/// Layout is the last editable page, so Next is always off here.
	/// </summary>
	private void PrepareLayoutControl()
    {
		Log.WriteDebug(c_sPrepareLayoutControl);
		SetUserControlsInvisible();
		this.LayoutControl1.Visible = true;
		EnableButtons(true, false, true, true);
		this.LayoutControl1.ShowData();
		Log.WriteDebug(String.Format(c_sSetCurrentFolderPrintStep,
			BookPrintWizardStep.DefineLayout.ToString()));
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.DefineLayout;
	}

	private bool SaveLayoutControlSettings()
    {
		return this.LayoutControl1.ValidateAndSaveData();
	}

	/// <summary>
	/// Printing starts in the same request as soon as this page is prepared. Only Cancel stays
	/// visible, and it gets a client confirm built from the localized text, with backslashes and
	/// line breaks escaped for the JavaScript string, so stopping a running print asks first.
	/// </summary>
	private void PreparePrintProgressControl()
    {
		Log.WriteDebug(c_sPreparePrintProgressControl);
		SetUserControlsInvisible();

		this.PrintProgressControl1.Visible = true;
		VisibleButtons(false, false, true, false);
		this.PrintProgressControl1.StartBookPrintExecution();
		Log.WriteDebug(String.Format(c_sSetCurrentFolderPrintStep,
			BookPrintWizardStep.PrintProgress.ToString()));
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.PrintProgress;
		btnCancel.OnClientClick = @"return confirm('"
			+ Resources.Strings.LABEL_EXPORT_WIZARD_CANCEL.Replace(@"\", @"\\").Replace("\n", "\\n").Replace("'", "\\\"") + @"');";
	}

	/// <summary>
	/// Scheduler end: the book is handed over through FinishWizardControl1, the run is marked
	/// Invalid, the scheduler flag is cleared, and the window closes with returnValue 0. Cancel is
	/// relabelled OK, which stops CancelBookPrint from sending the cancel command.
	/// </summary>
	private void PrepareFinishWizardControl()
    {
		Log.WriteDebug(c_sPreparePrintProgressControl);
		SetUserControlsInvisible();

		this.FinishWizardControl1.Visible = true;
		VisibleButtons(false, false, true, false);
		btnCancel.Text = Resources.Strings.LABEL_OK;

		this.FinishWizardControl1.ProvideReportBookForScheduler();
		TORVODEXSessionVariables.Instance.CurrentBookPrintWizardStep = BookPrintWizardStep.Invalid;
		TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager = false;
		string closeWindow = "<script type=\"text/javascript\"> self.returnValue=0; window.close(); </script>";
		this.ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", closeWindow);
	}

	private void SetUserControlsInvisible()
    {
		this.SelectReportBookControl1.Visible = false;
		this.SelectReportsControl1.Visible = false;
		this.LayoutControl1.Visible = false;
		this.PageSettingsControl1.Visible = false;
		this.PrintProgressControl1.Visible = false;
		this.FinishWizardControl1.Visible = false;
	}

	/// <summary>
	/// Every button is made visible before the enabled states are set, undoing the hiding
	/// VisibleButtons does on the print and finish pages.
	/// </summary>
	private void EnableButtons(bool enableBack, bool enableNext, bool enableCancel, bool enableFinish)
    {
		VisibleButtons(true, true, true, true);
		this.btnPrev.Enabled = enableBack;
		this.btnNext.Enabled = enableNext;
		this.btnCancel.Enabled = enableCancel;
		this.btnFinish.Enabled = enableFinish;
	}

	private void VisibleButtons(bool visibleBack, bool visibleNext, bool visibleCancel, bool visibleFinish)
    {
		this.btnPrev.Visible = visibleBack;
		this.btnNext.Visible = visibleNext;
		this.btnCancel.Visible = visibleCancel;
		this.btnFinish.Visible = visibleFinish;
	}

	/// <summary>
	/// Returns true only when a book is loaded and the step is one of the first three; DefineLayout
	/// and later steps never enable Next.
	/// </summary>
	private bool EnableNextButton(BookPrintWizardStep currentStep)
    {
		try
		{
			EvroLix.WSDataProvider.Books.ReportBook book = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook;
			if (book == null)
            {
				return false;
			}
			switch (currentStep)
            {
				case BookPrintWizardStep.SelectReportBook:
				case BookPrintWizardStep.SelectReports:
				case BookPrintWizardStep.DefinePageSettings:
					return true;
			}
			return false;
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			return false;
		}
	}

	/// <summary>
	/// Routes a message to the control of the given step; None, Invalid and unknown steps drop it
	/// silently.
	/// </summary>
	private void ShowErrorMessage(BookPrintWizardStep currentStep, string ErrorMessage)
    {
		switch (currentStep)
        {
			default:
				return;
			case BookPrintWizardStep.SelectReportBook:
				this.SelectReportBookControl1.ShowErrorMessage(ErrorMessage);
				return;
			case BookPrintWizardStep.SelectReports:
				this.SelectReportsControl1.ShowErrorMessage(ErrorMessage);
				return;
			case BookPrintWizardStep.DefinePageSettings:
				this.PageSettingsControl1.ShowErrorMessage(ErrorMessage);
				return;
			case BookPrintWizardStep.DefineLayout:
				this.LayoutControl1.ShowErrorMessage(ErrorMessage);
				return;
			case BookPrintWizardStep.PrintProgress:
				this.PrintProgressControl1.ShowErrorMessage(ErrorMessage);
				return;
			case BookPrintWizardStep.FinishWizard:
				this.FinishWizardControl1.ShowErrorMessage(ErrorMessage);
				return;
		}
	}

	/// <summary>
	/// Restores the per-run values to the defaults SetSessionVariablesForBookPrintWizard and
	/// SetSessionVariables start from. CurrentBookPrintWizardStep and the selected GUID are left to
	/// the callers.
	/// </summary>
	private void ResetSessionVariables()
    {
		TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook = null;
		TORVODEXSessionVariables.Instance.BookPrintWizardListCheckedReports = null;
		TORVODEXSessionVariables.Instance.BookPrintWizardShowWizard = true;
		TORVODEXSessionVariables.Instance.GetReportBookSettingsError = false;
		TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport = false;
		TORVODEXSessionVariables.Instance.BookPrintWizardSelectReportsIsInitialized = false;
		TORVODEXSessionVariables.Instance.BookPrintWizardCalledFromScheduledTaskManager = false;
		TORVODEXSessionVariables.Instance.BookPrintIsGlobalReportBook = true;
	}

	/// <summary>
	/// Fetches the book definition by GUID with the SerializeBookDefinition command. A null book
	/// after success becomes RequestedReportBookIsNotAvailableException when the book came from the
	/// query string, else CannotGetReportBookDefinitionException; a failed command and any other
	/// error also become the latter, so callers only see these two types.
	/// </summary>
	private EvroLix.WSDataProvider.Books.ReportBook GetReportBookSettings(string ReportBookGuid)
    {
		try
		{
			EvroLix.WSDataProvider.Books.ReportBook book = new EvroLix.WSDataProvider.Books.ReportBook();
			var serializeBookSettings = new SerializeBookDefinition(ReportBookGuid);
			serializeBookSettings.InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard;
			// Execute fills book through its out parameter, replacing the empty ReportBook created
			// above.
			var serializeReportBookSettings = serializeBookSettings.Execute(out book);
			if (serializeReportBookSettings.Equals(CommandStatus.Success))
			{
				if (book != null)
				{
					return book;
				}
				else
				{
					Log.WriteDebug("GetReportBookSettings() in BatchPrintdingDialog.aspx returned null!");
					if (TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard)
						throw new RequestedReportBookIsNotAvailableException();
					else
						throw new CannotGetReportBookDefinitionException();
				}
			}
			else
			{
				Log.WriteDebug("Command SerializeBookDefinition failed to get Book object!");
				throw new CannotGetReportBookDefinitionException();
			}
		}
		catch (RequestedReportBookIsNotAvailableException exc)
		{
			Log.WriteDebug("GetReportBookSettings() in BatchPrintdingDialog.aspx threw: " + exc.ToString());
			throw exc;
		}
		catch (Exception exc)
		{
			Log.WriteDebug("GetReportBookSettings() in BatchPrintdingDialog.aspx threw: " + exc.ToString());
			throw new CannotGetReportBookDefinitionException();
		}
	}

	/// <summary>
	/// Loads the book only when needed: a current-report run resolves the book from that report;
	/// otherwise the server is asked only if no book is cached or the cached book's ID differs from
	/// the selected GUID. With an empty selected GUID nothing is loaded and any cached book stays.
	/// </summary>
	private void SetCurrentReportBookSettingsAvailable()
    {
		if (TORVODEXSessionVariables.Instance.BookPrintWizardUseCurrentReport)
        {
			HandleCurrentReportSelection();
			return;
		}
		if (AreCurrentReportBookSettingsAvailable() == false)
        {
			string reportBookGuidForSettings = TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid;
			if (String.IsNullOrEmpty(reportBookGuidForSettings) == false)
            {
				EvroLix.WSDataProvider.Books.ReportBook book
					= GetReportBookSettings(reportBookGuidForSettings);
				TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook = book;
			}
		}
	}

	private bool AreCurrentReportBookSettingsAvailable()
    {
		try
		{
			if (TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook == null)
            {
				return false;
			}
			string currentGuidBookSettings = TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook.ID.ToString();
			// The compare ignores case, so an upper-case selected GUID still matches the
			// lower-case text of the cached ID. Any error below returns false, which makes the
			// caller reload the book.
			if (String.Compare(currentGuidBookSettings, TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid, true) == 0)
            {
				return true;
			}
            else
            {
				return false;
			}
		}
		catch (Exception exc)
		{
			Log.WriteDebug(exc);
			return false;
		}
	}

	/// <summary>
	/// Replaces the selected GUID with the book found for the connector's current report, so later
	/// checks in AreCurrentReportBookSettingsAvailable match this book.
	/// </summary>
	private void HandleCurrentReportSelection()
    {
		string currentReportId = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.CurrentReportGUID;
		EvroLix.WSDataProvider.Books.ReportBook book = GetCurrentReportBookDefinition(currentReportId);
		TORVODEXSessionVariables.Instance.BookPrintWizardSelectedReportBookGuid = book.ID.ToString();
		TORVODEXSessionVariables.Instance.BookPrintWizardCurrentReportBook = book;
	}

	/// <summary>
	/// Get book settings and book definiton for current report book with 
	/// report linked to it.
	/// </summary>
	private EvroLix.WSDataProvider.Books.ReportBook GetCurrentReportBookDefinition(string currentReportID)
    {
		// Same error mapping as GetReportBookSettings, but through GetBookDefinitionForReport; on
		// success each report's file name is set before the book is returned.
		try
		{
			EvroLix.WSDataProvider.Books.ReportBook book = new EvroLix.WSDataProvider.Books.ReportBook();
			var serializeBookSettings = new GetBookDefinitionForReport(currentReportID);
			serializeBookSettings.InstanceId = TORVODEXSessionVariables.Instance.CurrentInstanceIdWhileBookPrintWizard;
			var serializeReportBookSettings = serializeBookSettings.Execute(out book);
			if (serializeReportBookSettings.Equals(CommandStatus.Success))
			{
				if (book != null)
				{
					SetReportFileNamesForCurrentReport(book);
					return book;
				}
				else
				{
					Log.WriteDebug("GetCurrentReportBookDefinitions() in BatchPrintdingDialog.aspx returned null!");
					if (TORVODEXSessionVariables.Instance.IsReportBookGivenWithinWizard)
						throw new RequestedReportBookIsNotAvailableException();
					else
						throw new CannotGetReportBookDefinitionException();
				}
			}
			else
			{
				Log.WriteDebug("Command GetBookDefinitionForReport failed to get Book object!");
				throw new CannotGetReportBookDefinitionException();
			}
		}
		catch (RequestedReportBookIsNotAvailableException exc)
		{
			Log.WriteDebug("GetCurrentReportBookDefinitions() in BatchPrintdingDialog.aspx threw: " + exc.ToString());
			throw exc;
		}
		catch (Exception exc)
		{
			Log.WriteDebug("GetCurrentReportBookDefinitions() in BatchPrintdingDialog.aspx threw: " + exc.ToString());
			throw new CannotGetReportBookDefinitionException();
		}
	}

	/// <summary>
	/// Sets the file name of each report from its localized name.
	/// </summary>
	/// <param name="book"></param>
	private void SetReportFileNamesForCurrentReport(EvroLix.WSDataProvider.Books.ReportBook book)
    {
		var torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
		// Suffix shared by all reports in the book: underscore, session id, underscore, timestamp.
		string uniqueFileName = "_" + torvodexConnector.SessionID + "_" + torvodexConnector.getTimeStamp();
		System.Globalization.CultureInfo reportLanguage = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.ReportLanguage;
		// Without a report language the connector's Culture string is used, and its first two
		// characters lowercased give the short tag, for example "fr-FR" gives "fr"; this needs a
		// Culture of at least two characters.
		string reportLanguageIetfTag = reportLanguage != null ? reportLanguage.IetfLanguageTag : torvodexConnector.Culture;
		string reportLanguageTwoLetterTag = reportLanguage != null ? reportLanguage.TwoLetterISOLanguageName : TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.Culture.Substring(0, 2).ToLower();
		// Lookup per report: exact IETF tag, then a key starting with the lowercased IETF tag,
		// then the exact two-letter tag, then a key starting with it, and finally UniqueName.
		// Example: tag de-DE with keys "de" and "en-US" finds no exact or prefix match for de-DE,
		// then the exact "de" succeeds, giving that name plus the suffix.
		foreach (var report in book.Reports)
        {
			string newReportName = string.Empty;
			if (report.LocalizedNames.TryGetValue(reportLanguageIetfTag, out newReportName) == false)
            {
				// A failed TryGetValue leaves newReportName null, which the IsNullOrEmpty checks
				// below rely on.
				foreach (KeyValuePair<string, string> localizedName in report.LocalizedNames)
                {
					if (localizedName.Key.StartsWith(reportLanguageIetfTag.ToLower()))
                    {
						newReportName = localizedName.Value;
						break;
					}
				}
				if (String.IsNullOrEmpty(newReportName))
                {
					if (report.LocalizedNames.TryGetValue(reportLanguageTwoLetterTag, out newReportName) == false)
                    {
						foreach (KeyValuePair<string, string> localizedName in report.LocalizedNames)
                        {
							if (localizedName.Key.StartsWith(reportLanguageTwoLetterTag.ToLower()))
                            {
								newReportName = localizedName.Value;
								break;
							}
						}
					}
					if (String.IsNullOrEmpty(newReportName))
                    {
						newReportName = report.UniqueName;
					}
				}
			}
			report.ReportFileName = newReportName + uniqueFileName;
		}
	}

	#endregion

	#endregion
}
