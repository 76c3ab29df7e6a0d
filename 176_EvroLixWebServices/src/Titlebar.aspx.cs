/*
 * Builds the toolbar page for the top frame of a frameset. Once the session's connector reports a
 * logged-in user, it reads request keys that hide the bar or its buttons. It then builds one row
 * of buttons from repository settings and from per-request flags stored in session, and can
 * generate a PDF when loadPDF is in the query string. Last, it registers script blocks that define
 * localized strings as client variables and resize the parent frameset. The two _canEnable fields
 * are set while buttons are built and read when the localization script is written, so
 * CreateAllButtons must run before LocalizeToolbar.
 */
using System;
using Resources;
using System.ComponentModel;
using System.Drawing;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WSDataProvider;
using AlnoLix.ServerLibrary;
using ZalneZa.Repository.Sso;

namespace EvroLix.WebServices
{
    public class Titlebar : System.Web.UI.Page
    {
        /// <summary>
        /// Compared case-insensitively with the connector's AuthenticationSystemGuid in
        /// CanChangePassword. Only when they match can the single change-password button or menu
        /// entry appear, and then only if the COS wrapper allows it.
        /// </summary>
        private const string DecisionwareProviderGUID = "00000000-0000-0000-0000-000000000000";
        /// <summary>
        /// Used by Page_Load when InstanceId is missing, empty or the text "undefined".
        /// </summary>
        private const string DefaultInstanceID = "1";
        /// <summary>
        /// Starts true and is set false in CreateAspTableRow when the PDF button is rendered in its
        /// disabled form because PDF printing is off. LocalizeToolbar turns it into the client
        /// variable blnCanEnablePDFButton. ASP.NET creates a new page object per request, so the
        /// value resets each time.
        /// </summary>
        private bool _canEnablePdfButton = true;
        /// <summary>
        /// Works like _canEnablePdfButton for the folder print button, feeding the client variable
        /// blnCanEnableFolderPrintButton.
        /// </summary>
        private bool _canEnableFolderPrintButton = true;

        protected HtmlForm titlebar;
        protected Label L_Welcome;
        protected Label L_UserName;
        protected Label L_Seperator;
        protected HyperLink H_SignOut;
        /// <summary>
        /// P_Lower and the three divLower panels are shrunk to 1 pixel by CreateAllButtons when no
        /// buttons are to be shown.
        /// </summary>
        protected Panel P_Lower;
        protected Panel divLowerLeft;
        protected Panel divLowerRight;
        protected Panel divLowerCenter;
        /// <summary>
        /// Receives the generated button table in CreateAllButtons.
        /// </summary>
        protected Panel P_Buttons;

        /// <summary>
        /// Runs the whole page build: login check, request flags, buttons, optional PDF, then
        /// client scripts. A WSException still emits the localization script and sends the report
        /// frame to an error page, while any other exception is only logged.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            try
            {
                Log.WriteInfo(LogIDs.EnteringTitleBarPageLoad);

                // The connector held in session supplies login state, request keys and repository
                // settings for every later step.
                TORVODEXSessionVariables instance = TORVODEXSessionVariables.Instance;
                TORVODEXConnector connector = instance.CurrentTorvodexConnector;

                // Only update if user is logged
                if (!connector.isUserLogedIn)
                {
                    // Returning here registers none of the scripts, not even the localization
                    // block, so the page renders without client variables.
                    return;
                }

                bool disableTitleBar = false;
                // A null result is treated as the key not being given, which leaves the bar shown.
                string showTopFrame = connector.GetKeys(this.Request, "showTopFrame");
                if (showTopFrame != null)
                {
                    // Only "false" in any letter case or exactly "0" hides the bar; any other
                    // value, such as "no", keeps it.
                    if (showTopFrame.ToLower().Equals("false") || showTopFrame == "0")
                        disableTitleBar = true;
                }

                bool disableButtons = false;
                string sDisableButtons = connector.GetKeys(this.Request, "DisableButtons");
                if (sDisableButtons != null)
                {
                    // Mirrors the showTopFrame test: only "true" in any case or exactly "1" hides
                    // the buttons.
                    if (sDisableButtons.ToLower().Equals("true") || sDisableButtons == "1")
                        disableButtons = true;
                }

                // Must come before WriteAndExecuteScripts, because building the buttons sets the
                // _canEnable fields that LocalizeToolbar writes into the page.
                CreateAllButtons(connector, disableTitleBar, disableButtons);

                // The key only has to be present; its value is not checked.
                if (Request.QueryString.Get("loadPDF") != null)
                {
                    string sInstanceID = Request.QueryString.Get("InstanceId");

                    // The literal "undefined", in any case and with surrounding spaces, counts as
                    // missing. For example, InstanceId= Undefined falls back to "1".
                    if (string.IsNullOrEmpty(sInstanceID) || string.Compare(sInstanceID.Trim(), "undefined", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        sInstanceID = DefaultInstanceID;
                    }

                    string sReportGUID = Request.QueryString.Get("ReportGUID");

                    if (string.IsNullOrEmpty(sReportGUID) || string.Compare(sReportGUID.Trim(), "undefined", StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        // An empty GUID is passed on to the connector and also ends up as
                        // currentPDFReportGUID in the client script.
                        sReportGUID = string.Empty;
                    }

                    // LoadPdf may register a block that assigns window.onload. The enableTitleBar
                    // block in WriteAndExecuteScripts also assigns it. Blocks are emitted in
                    // registration order, so the later assignment replaces the earlier one.
                    LoadPdf(sInstanceID, sReportGUID);
                }

                // Runs after CreateAllButtons and any PDF load, so the _canEnable fields already
                // hold their final values.
                WriteAndExecuteScripts();

                Log.WriteInfo(LogIDs.LeavingTitleBarPageLoad);
            }
            catch (WSException wsex)
            {
                // Writes the localized client variables on the error path too. If LocalizeToolbar
                // had already registered its block, ASP.NET ignores the second registration with
                // the same type and key.
                LocalizeToolbar();

                // Kept in session so the error page opened below can show the message.
                TORVODEXSessionVariables.Instance.GeneralErrorMessage = wsex.Message;

                // Points the report frame at empty.aspx with showGeneralError=true and enables
                // Back, so the user has a way out of the error.
                this.Page.ClientScript.RegisterClientScriptBlock(
                    this.GetType(),
                    "showGeneralError",
                    "<script language=\"javascript\">" +
                        "this.parent.reportFrame.location.href = \"./empty.aspx?showGeneralError=true\";" +
                        "enableButton(\"BACK\");" +
                    "</script>");
            }
            catch (Exception ex)
            {
                // Any other failure is only logged. The page still renders whatever controls and
                // scripts were registered before the exception.
                Log.WriteDebug(ex);
            }
        }

        /// <summary>
        /// Fills the welcome and user name labels, refreshes the per-request button flags in
        /// session, and decides whether the sign-off link and its separator are shown. With NT
        /// authentication, DisplayUser wins when it is non-empty; otherwise the name comes from the
        /// COS wrapper through its SSO provider lookup. Without NT authentication, the stored
        /// credentials' user name is used.
        /// </summary>
        private void SetUserName(TORVODEXConnector connector, bool isNewInstance)
        {
            L_Welcome.Text = Strings.LABEL_WELCOME;

            if (connector.useNTAuthentication)
            {
                if (!string.IsNullOrEmpty(connector.DisplayUser))
                {
                    L_UserName.Text = connector.DisplayUser;
                }
                else
                {
                    var ssoProvider = TORVODEXSessionVariables.Instance.CurrentCOSWrapper.getSsoProviderInformation(TORVODEXSessionVariables.Instance.CurrentCOSWrapper.COSName, TORVODEXSessionVariables.Instance.CurrentCOSWrapper.ProviderGuid);
                    L_UserName.Text = TORVODEXSessionVariables.Instance.CurrentCOSWrapper.GetCurrentUserName(ssoProvider);
                }
            }
            else
            {
                L_UserName.Text = TORVODEXSessionVariables.Instance.Credentials.UserName;
            }
            // Must run before the sign-off check below and before the button checks in
            // CreateAspTableRow, since both read the ShowXByDirectLink session flags written here.
            CheckButtonVisibilityForDirectLink(connector);
            // Hidden by default so that all four conditions below must hold to show it.
            H_SignOut.Visible = false;
            // Sign-off needs the repository setting, manual logon allowed in the web service
            // settings, a page not opened as a new instance or extra tab, and the tfLogoff key not
            // set to "0".
            if (connector.RepositorySettings.ShowLogoffButton && WebServicesEnvironment.Singleton.WSSettings.AllowManualLogon && !isNewInstance && TORVODEXSessionVariables.Instance.ShowLogoffButtonByDirectLink)
            {
                H_SignOut.Visible = true;
                H_SignOut.Text = Strings.LABEL_SIGN_OFF;
            }
            // The separator only makes sense between the user name and the sign-off link, so it
            // follows the link's visibility.
            L_Seperator.Visible = H_SignOut.Visible;
        }

        private void CheckButtonVisibilityForDirectLink(TORVODEXConnector connector)
        {
            // Each flag is true unless its request key equals exactly "0". A missing key (null) or
            // any other value such as "false" keeps the button. Because each page load rewrites
            // all ten flags, the session only holds the last request's choices.
            TORVODEXSessionVariables.Instance.ShowLogoffButtonByDirectLink = connector.GetKeys(this.Request, "tfLogoff") != "0";
            TORVODEXSessionVariables.Instance.ShowBackButtonByDirectLink = connector.GetKeys(this.Request, "tfBack") != "0";
            TORVODEXSessionVariables.Instance.ShowWritebackButtonByDirectLink = connector.GetKeys(this.Request, "tfWriteback") != "0";
            TORVODEXSessionVariables.Instance.ShowExcelButtonByDirectLink = connector.GetKeys(this.Request, "tfExcel") != "0";
            TORVODEXSessionVariables.Instance.ShowPDFButtonByDirectLink = connector.GetKeys(this.Request, "tfPDF") != "0";
            TORVODEXSessionVariables.Instance.ShowExportWizardButtonByDirectLink = connector.GetKeys(this.Request, "tfPrintFolder") != "0";
            TORVODEXSessionVariables.Instance.ShowPasswordButtonByDirectLink = connector.GetKeys(this.Request, "tfChangePW") != "0";
            TORVODEXSessionVariables.Instance.ShowAliasButtonByDirectLink = connector.GetKeys(this.Request, "tfEditAlias") != "0";
            TORVODEXSessionVariables.Instance.ShowScheduleTasksManagerButtonByDirectLink = connector.GetKeys(this.Request, "tfScheduleTasks") != "0";
            TORVODEXSessionVariables.Instance.ShowHelpButtonByDirectLink = connector.GetKeys(this.Request, "tfHelp") != "0";
        }

        /// <summary>
        /// Reads localized resource strings and page state and emits them as global client
        /// variables in one script block keyed "hiddenWriteBack". The client toolbar and write-back
        /// code reads its messages, tooltips, labels and enable flags from these variables. The
        /// block also sets the parent frameset's row sizes from the parent's topFrameHeight.
        /// </summary>
        private void LocalizeToolbar()
        {
            string MSG_DATA_ARE_CHANGED_WRITEBACK = Strings.MSG_DATA_ARE_CHANGED_WRITEBACK;
            string MSG_COMBOBOX_SELECTION_HAS_CHANGED_WRITEBACK = Strings.MSG_COMBOBOX_SELECTION_HAS_CHANGED_WRITEBACK;
            string LABEL_WRITE_BACK_MESSAGE_BOX_DIALOG = Strings.LABEL_WRITE_BACK_MESSAGE_BOX_DIALOG;
            string TOOLTIP_WRITEBACK_AS_QUESTION = Strings.TOOLTIP_WRITEBACK_AS_QUESTION;
            string LABEL_YES = Strings.LABEL_YES;
            string LABEL_NO = Strings.LABEL_NO;
            string LABEL_CANCEL = Strings.LABEL_CANCEL;
            string MSG_ONBEFOREUNLOAD = Strings.MSG_ONBEFOREUNLOAD;

            string MSG_MP_MSGSOURCEERRORMISSINGCOLS = Strings.MSG_MP_MSGSOURCEERRORMISSINGCOLS;
            string MSG_MP_MSGSOURCEERRORMISSINGROWS = Strings.MSG_MP_MSGSOURCEERRORMISSINGROWS;
            string MSG_MP_MSGSOURCEERRORMxN = Strings.MSG_MP_MSGSOURCEERRORMxN;
            string MSG_MP_TARGETERROR = Strings.MSG_MP_NOSUFFICIENTTARGETRANGE;
            string MSG_MP_MISSINGLINEFEED = Strings.MSG_MP_MISSINGLINEFEED;
            string MSG_MP_STARTCELLREACHEDAGAIN = Strings.MSG_MP_STARTCELLREACHEDAGAIN;
            string MSG_MP_INVALIDCLIPBOARDDATAFORMAT = Strings.MSG_MP_INVALIDCLIPBOARDDATAFORMAT;

            string sTOOLTIP_MANAGETASKS = Strings.TOOLTIP_MANAGETASKS;
            string sTOOLTIP_HELP = Strings.TOOLTIP_HELP;
            string sTOOLTIP_CHANGE_PASSWORD = Strings.TOOLTIP_CHANGE_PASSWORD;
            string sTOOLTIP_CHANGE_ALIAS_PASSWORDS = Strings.TOOLTIP_CHANGE_ALIAS_PASSWORDS;

            string sLABEL_MANAGETASKS = Strings.LABEL_MANAGETASKS;
            string sLABEL_HELP = Strings.LABEL_HELP;
            string sLABEL_PASSWORD = Strings.LABEL_SETTING_PASSWORD;
            string sLABEL_ALIASES = Strings.LABEL_SETTING_ALIASES;

            // Reflects _canEnablePdfButton as set while the buttons were built. On the WSException
            // path, if the buttons were never built, it stays true.
            string strCanEnablePDFButton = " var blnCanEnablePDFButton = true;";
            if (!this._canEnablePdfButton)
            {
                strCanEnablePDFButton = " var blnCanEnablePDFButton = false;";
            }
            string strCanEnableFolderPrintButton = " var blnCanEnableFolderPrintButton = true;";
            if (!this._canEnableFolderPrintButton)
            {
                strCanEnableFolderPrintButton = " var blnCanEnableFolderPrintButton = false;";
            }
            // Mirrors the repository's EnableImmediateWriteback setting into
            // blnReportCatalogEnabledImediateWriteback.
            string strEnablereportCatalogImediateWriteback = "var blnReportCatalogEnabledImediateWriteback = false;";
            if (TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.RepositorySettings.EnableImmediateWriteback)
            {
                strEnablereportCatalogImediateWriteback = "var blnReportCatalogEnabledImediateWriteback = true;";
            }

            string strOpenedAsMultipleTab = "var blnOpenedAsMultipleTab = false;";
            // UrlReferrer is null when the browser sends no referrer, which leaves
            // blnOpenedAsMultipleTab false.
            if (Request.UrlReferrer != null)
            {
                // Uses the same test as isNewInstance in CreateAspTableRow. Query starts with "?",
                // so a match needs the parameter to follow an ampersand: "?a=1&InstanceId=new"
                // matches at index 4, while "?InstanceId=new" does not. The ordinal search is
                // case-sensitive, so "&instanceid=new" does not match either.
                if (Request.UrlReferrer.Query.IndexOf("&InstanceId=new",StringComparison.Ordinal) > 0 || Request.UrlReferrer.Query.IndexOf("&OpenedAsMultipleTab=1",StringComparison.Ordinal) > 0)
                {
                    strOpenedAsMultipleTab = "var blnOpenedAsMultipleTab = true;";
                }
            }

            // Each resource string is placed between double quotes as it stands. The last
            // statement sets the frameset rows to the parent's topFrameHeight, the rest of the
            // space, and a zero-height last frame.
            string sHiddenWriteBackScript = "<script language=\"javascript\">" +
                " var sMSGHiddenWriteback = \"" + MSG_DATA_ARE_CHANGED_WRITEBACK + "\";" +
                " var sMSGComboBoxSelectionChanged = \"" + MSG_COMBOBOX_SELECTION_HAS_CHANGED_WRITEBACK + "\";" +
                " var sMSGWriteBackMessageBoxDialog = \"" + LABEL_WRITE_BACK_MESSAGE_BOX_DIALOG + "\";" +
                " var sMSGWriteBackCaption = \"" + TOOLTIP_WRITEBACK_AS_QUESTION + "\";" +
                " var sMSGWriteBackYes = \"" + LABEL_YES + "\";" +
                " var sMSGWriteBackNo = \"" + LABEL_NO + "\";" +
                " var sMSGWriteBackCancel = \"" + LABEL_CANCEL + "\";" +
                " var sMSGonBeforeUnload = \"" + MSG_ONBEFOREUNLOAD + "\";" +

                " var MSG_MP_MSGSOURCEERRORMISSINGCOLS = \"" + MSG_MP_MSGSOURCEERRORMISSINGCOLS + "\";" +
                " var MSG_MP_MSGSOURCEERRORMISSINGROWS =\"" + MSG_MP_MSGSOURCEERRORMISSINGROWS + "\";" +
                " var MSG_MP_MSGSOURCEERRORMxN = \"" + MSG_MP_MSGSOURCEERRORMxN + "\";" +
                " var MSG_MP_TARGETERROR = \"" + MSG_MP_TARGETERROR + "\";" +
                " var MSG_MP_MISSINGLINEFEED = \"" + MSG_MP_MISSINGLINEFEED + "\";" +
                " var MSG_MP_STARTCELLREACHEDAGAIN = \"" + MSG_MP_STARTCELLREACHEDAGAIN + "\";" +
                " var MSG_MP_INVALIDCLIPBOARDDATAFORMAT = \"" + MSG_MP_INVALIDCLIPBOARDDATAFORMAT + "\";" +

                " var sTOOLTIP_MANAGETASKS = \"" + sTOOLTIP_MANAGETASKS + "\";" +
                " var sTOOLTIP_HELP = \"" + sTOOLTIP_HELP + "\";" +
                " var sTOOLTIP_CHANGE_PASSWORD = \"" + sTOOLTIP_CHANGE_PASSWORD + "\";" +
                " var sTOOLTIP_CHANGE_ALIAS_PASSWORDS = \"" + sTOOLTIP_CHANGE_ALIAS_PASSWORDS + "\";" +

                " var sLABEL_MANAGETASKS = \"" + sLABEL_MANAGETASKS + "\";" +
                " var sLABEL_HELP = \"" + sLABEL_HELP + "\";" +
                " var sLABEL_PASSWORD = \"" + sLABEL_PASSWORD + "\";" +
                " var sLABEL_ALIASES = \"" + sLABEL_ALIASES + "\";" +
                strCanEnablePDFButton + strCanEnableFolderPrintButton + strEnablereportCatalogImediateWriteback + strOpenedAsMultipleTab +
                " this.parent.document.getElementById(\"topFrameset\").rows = this.parent.topFrameHeight + ',*,0'; \n" +

                "</script>";

            // RegisterClientScriptBlock emits near the start of the form, so these variables exist
            // before later scripts on the page run.
            this.Page.ClientScript.RegisterClientScriptBlock(
                this.GetType(),
                "hiddenWriteBack",
                sHiddenWriteBackScript);
        }

        /// <summary>
        /// Always writes the localization block, and when the enableButtons key is present, also
        /// sets window.onload to call the client enableButtons function.
        /// </summary>
        private void WriteAndExecuteScripts()
        {
            LocalizeToolbar();

            // Only the key's presence matters; any value, including an empty one, triggers the
            // onload handler.
            if (Request.QueryString.Get("enableButtons") != null)
            {
                this.Page.ClientScript.RegisterClientScriptBlock(
                    this.GetType(),
                    "enableTitleBar",
                    "<script language=\"javascript\"> window.onload  = new Function('enableButtons();')</script>");
            }
        }

        /// <summary>
        /// Returns the top frame height for the frameset script. A hidden bar gives 0; otherwise
        /// the result is 31 whether or not buttons are disabled. For showTopFrame=0 with
        /// DisableButtons=1, it logs the advice and returns 0, because the hidden bar takes
        /// precedence.
        /// </summary>
        private int GetTitleBarHeight(bool disableTitleBar, bool disableButtons)
        {
            if (disableTitleBar && disableButtons)
                Log.WriteDebug("DirectLink advice: DisableButtons=1 won't be applied if showTopFrame=0!");
            // Checked before disableButtons so a hidden bar always yields 0.
            if (disableTitleBar)
                return 0;
            if (disableButtons)
                return 31;
            else
                return 31;
        }

        /// <summary>
        /// Adds the button table to P_Buttons. It shrinks the bar when there are no buttons or the
        /// request asked to hide them, and always registers a startup script that may hide the
        /// Write button.
        /// </summary>
        private void CreateAllButtons(TORVODEXConnector connector, bool disableTitleBar, bool disableButtons)
        {
            Table table = CreateAspTable(connector);

            // The table is added even when it ends up collapsed, so the button controls still
            // exist in the page.
            P_Buttons.Controls.Add(table);

            // Rows[0] always exists because CreateAspTable adds exactly one row. A row with no
            // cells means every button was ruled out by settings or flags.
            if ((table.Rows[0].Cells.Count == 0) ||   // no buttons
                disableTitleBar || disableButtons)   // user doesn't want buttons
            {
                int titleBarHeight = GetTitleBarHeight(disableTitleBar, disableButtons);

                // Collapses the table and all lower panels to 1 pixel so they take no visible
                // space.
                table.Height = Unit.Pixel(1);
                P_Buttons.Height = Unit.Pixel(1);
                divLowerLeft.Height = Unit.Pixel(1);
                divLowerCenter.Height = Unit.Pixel(1);
                divLowerRight.Height = Unit.Pixel(1);
                P_Lower.Height = Unit.Pixel(1);

                // Produces frameset rows such as "0,*,0", which hides the top frame, or "31,*,0"
                // when only the buttons are hidden.
                string sScript = string.Format(
                    "<script language=\"javascript\">" +
                        " this.parent.document.getElementById(\"topFrameset\").rows = \"{0},*,0\";\n" +
                    "</script>", titleBarHeight);

                // Startup scripts are emitted near the end of the form, after the localization
                // block, so this row size replaces the one set from topFrameHeight.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "decreaseTitleBar", sScript);
            }
            // Asks the report frame whether immediate write-back is enabled and passes that to
            // hideButton for WRITE. The try/catch in the script swallows errors, such as when the
            // report frame or its variable is not available yet.
            this.Page.ClientScript.RegisterStartupScript(
                this.GetType(),
                "showWriteButton",
                "<script language=\"javascript\"> try { hideButton(this.parent.reportFrame.g_isImmediateWriteBackEnabled, \"WRITE\"); } catch (e) {}\n</script>");
        }

        // Create the general button-table
        private Table CreateAspTable(TORVODEXConnector connector)
        {
            // The outer button table is right-aligned, borderless and 30 pixels high.
            Table table = new Table();
            table.ID = "tableAllButtons";
            table.BorderWidth = Unit.Pixel(1);
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.Height = Unit.Pixel(30);
            table.BorderStyle = BorderStyle.None;
            table.Attributes.Add("align", "right");
            // CreateAllButtons relies on this table always having exactly this one row.
            table.Rows.Add(CreateAspTableRow(connector));
            return table;
        }

        /// <summary>
        /// Builds the single row of button cells in a fixed order: Back, Refresh, Write, Excel,
        /// PDF, folder print, settings, then Help. Most buttons need both a repository setting and
        /// their request flag, and several are left out on iPad devices or when the page was opened
        /// as a new instance or extra tab.
        /// </summary>
        private TableRow CreateAspTableRow(TORVODEXConnector connector)
        {
            TableRow row = new TableRow();
            row.ID = "rowAllButtons";
            row.Height = Unit.Pixel(16);

            // True when the referrer's query contains "&InstanceId=new" or
            // "&OpenedAsMultipleTab=1" past its first character. It is passed to SetUserName and
            // also suppresses sign-off, folder print, settings and help.
            bool isNewInstance = Request.UrlReferrer != null && (Request.UrlReferrer.Query.IndexOf("&InstanceId=new",StringComparison.Ordinal) > 0 || Request.UrlReferrer.Query.IndexOf("&OpenedAsMultipleTab=1",StringComparison.Ordinal) > 0);
            // SetUserName refreshes the ShowXByDirectLink session flags, so it must run before any
            // of the button checks below.
            SetUserName(connector, isNewInstance);


            //Back Button
            if (connector.RepositorySettings.ShowBackButton && TORVODEXSessionVariables.Instance.ShowBackButtonByDirectLink)
            {
                string caption = Strings.LABEL_TITLEBAR_BACK;
                string toolTip = Strings.TOOLTIP_GOBACK;

                // Back starts disabled with its disabled icon. Its image gets no onclick, but the
                // caption link still receives goBack() because AddHyperlink attaches the handler
                // regardless of the enabled flag.
                TableCell tCell = CreateAspTableCell("BACK", "./img/btn_back16x16_disabled.gif", caption, toolTip, false, "goBack()");

                row.Cells.Add(tCell);
            }

            //Refresh Button
            if (connector.RepositorySettings.ShowUpdateSelectionButton)
            {
                string caption = Strings.LABEL_TITLEBAR_REFRESH;
                string toolTip = Strings.TOOLTIP_UPDATE;

                // Refresh depends only on the repository setting; no request key can hide it, and
                // it starts disabled like Back.
                TableCell tCell = CreateAspTableCell("REFRESH", "./img/btn_refresh16x16_disabled.gif", caption, toolTip, false,"updateSelections()");

                row.Cells.Add(tCell);
            }

            //Write Back Button
            if (connector.RepositorySettings.ShowWriteBackButton && !Util.IsIPadDevice() && TORVODEXSessionVariables.Instance.ShowWritebackButtonByDirectLink)
            {
                // Write-back is also left out on iPad devices, and it starts disabled.
                string caption = Strings.LABEL_TITLEBAR_WRITE;
                string toolTip = Strings.TOOLTIP_WRITEBACK;

                TableCell tCell = CreateAspTableCell("WRITE", "./img/btn_save16x16_disabled.gif", caption, toolTip, false, "doWriteBack()");

                row.Cells.Add(tCell);
            }

            //Excel Button
            if (connector.RepositorySettings.ShowExportToExcelButton && !Util.IsIPadDevice() && TORVODEXSessionVariables.Instance.ShowExcelButtonByDirectLink)
            {
                // Excel starts enabled with its export action attached.
                string caption = Strings.LABEL_TITLEBAR_EXCEL;
                string toolTip = Strings.TOOLTIP_EXPORT_TO_EXCEL;

                TableCell tCell = CreateAspTableCell("EXCEL", "./img/btn_export_excel16x16_enabled.gif", caption, toolTip, true, "exportToExcel()");

                row.Cells.Add(tCell);
            }

            //PDF Button
            if (connector.RepositorySettings.ShowPrintPDFButton)
            {
                // With PDF printing enabled, the button is active and calls loadPDF(). Otherwise a
                // disabled variant with the PDF_OFF tooltip and no handler is shown.
                if (connector.RepositorySettings.EnablePDFPrint)
                {
                    if (TORVODEXSessionVariables.Instance.ShowPDFButtonByDirectLink)
                    {
                        string caption = Strings.LABEL_TITLEBAR_PDF;
                        string toolTip = Strings.TOOLTIP_PDF;

                        TableCell tCell = CreateAspTableCell("PDF", "./img/btn_export_pdf16x16_enabled.gif", caption, toolTip, true, "loadPDF()");

                        row.Cells.Add(tCell);
                    }
                }
                else
                {
                    if (TORVODEXSessionVariables.Instance.ShowPDFButtonByDirectLink)
                    {
                        string caption = Strings.LABEL_TITLEBAR_PDF;
                        string toolTip = Strings.TOOLTIP_PDF_OFF;

                        TableCell tCell = CreateAspTableCell("PDF", "./img/btn_export_pdf16x16_disabled.gif", caption, toolTip, false, "");

                        row.Cells.Add(tCell);

                        // Tells the client through blnCanEnablePDFButton that this button must
                        // stay disabled.
                        this._canEnablePdfButton = false;
                    }
                }
            }

            //Print Folder Button
            if (connector.RepositorySettings.ShowFolderPrintButton && !isNewInstance && !Util.IsIPadDevice())
            {
                // Uses the same EnablePDFPrint switch as the PDF button. The disabled variant
                // keeps the same icon but gets the PDF_OFF tooltip and no handler.
                if (connector.RepositorySettings.EnablePDFPrint)
                {
                    if (TORVODEXSessionVariables.Instance.ShowExportWizardButtonByDirectLink)
                    {
                        string caption = Strings.LABEL_TITLEBAR_EXPORT_WIZARD;
                        string toolTip = Strings.TOOLTIP_EXPORT_WIZARD;

                        TableCell tCell = CreateAspTableCell("FOLDERPRINT", "./img/btn_print16x16.gif", caption, toolTip, true, "printReportBook(null, true)");

                        row.Cells.Add(tCell);
                    }
                }
                else
                {
                    if (TORVODEXSessionVariables.Instance.ShowExportWizardButtonByDirectLink)
                    {
                        string caption = Strings.LABEL_TITLEBAR_EXPORT_WIZARD;
                        string toolTip = Strings.TOOLTIP_PDF_OFF;

                        TableCell tCell = CreateAspTableCell("FOLDERPRINT", "./img/btn_print16x16.gif", caption, toolTip, false, "");

                        row.Cells.Add(tCell);

                        // Tells the client through blnCanEnableFolderPrintButton that this button
                        // must stay disabled.
                        this._canEnableFolderPrintButton = false;
                    }
                }
            }

            //Password settings
            string currentProviderGuid = connector.AuthenticationSystemGuid;
            // Password change also requires the provider GUID check in CanChangePassword, which
            // can throw and abort the row build.
            bool canPassword = CanChangePassword(currentProviderGuid)
                               && connector.RepositorySettings.ShowChangePasswordButton
                               && !isNewInstance
                               && TORVODEXSessionVariables.Instance.ShowPasswordButtonByDirectLink;

            bool canAlias = connector.RepositorySettings.ShowChangeAliasPasswordButton
                            && !isNewInstance
                            && TORVODEXSessionVariables.Instance.ShowAliasButtonByDirectLink;

            // Scheduled tasks need the login report catalog's admin right, the repository setting,
            // the request flag and a non-iPad device.
            bool canManageSchedules = CanAdministerScheduledTasks()
                                      && connector.RepositorySettings.ShowSchedulingTasksButton
                                      && !isNewInstance
                                      && TORVODEXSessionVariables.Instance.ShowScheduleTasksManagerButtonByDirectLink
                                      && !Util.IsIPadDevice();

            // Counts how many of the three settings entries apply, to choose between one combined
            // menu button, a single dedicated button, or nothing.
            int canSettings = 0;
            if (canPassword) { canSettings++; }
            if (canAlias) { canSettings++; }
            if (canManageSchedules) { canSettings++; }

            // With two or more entries, a menu button is built whose flags are passed to
            // showSettings. For example, password and alias allowed but schedules not gives
            // "showSettings([true, true, false])".
            if (canSettings > 1)
            {
                string caption = Strings.LABEL_TITLEBAR_SETTINGS;
                string toolTip = string.Empty;

                /* Creates a composite function string calling showSettings, with a setting show option for each of the 3 menu entries. 
                 * If the user can access only 1 entry, change password, for example. Then the result string may look like this:
                 * "showSettings([true, false, false])"
                 */
                string functionName = "showSettings([" + Convert.ToString(canPassword).ToLowerInvariant() + ", " + Convert.ToString(canAlias).ToLowerInvariant() + ", " + Convert.ToString(canManageSchedules).ToLowerInvariant() + "])";

                // The SETTINGSWITHMENU identifier makes AddImageButton use a 28-pixel-wide icon
                // instead of 16.
                TableCell tCell = CreateAspTableCell("SETTINGSWITHMENU", "./img/btn_settingswithmenu28x16.gif", caption, toolTip, true, functionName);

                row.Cells.Add(tCell);
            }
            else if (canPassword)
            {
                // Only one entry applies here, so a plain settings button opens that entry
                // directly.
                string caption = Strings.LABEL_SETTING_PASSWORD;
                string toolTip = Strings.TOOLTIP_CHANGE_PASSWORD;

                TableCell tCell = CreateAspTableCell("SETTINGS", "./img/btn_settings16x16.gif", caption, toolTip, true, "changePW(false)");

                row.Cells.Add(tCell);
            }
            else if (canAlias)
            {
                string caption = Strings.LABEL_SETTING_ALIASES;
                string toolTip = Strings.TOOLTIP_CHANGE_ALIAS_PASSWORDS;

                TableCell tCell = CreateAspTableCell("SETTINGS", "./img/btn_settings16x16.gif", caption, toolTip, true, "changeAliasPasswords(false)");

                row.Cells.Add(tCell);
            }
            else if (canManageSchedules)
            {
                string caption = Strings.LABEL_MANAGETASKS;
                string toolTip = Strings.TOOLTIP_MANAGETASKS;

                TableCell tCell = CreateAspTableCell("SETTINGS", "./img/btn_settings16x16.gif", caption, toolTip, true, "manageScheduledTasks(false)");

                row.Cells.Add(tCell);
            }

            //Help Button
            if (connector.RepositorySettings.ShowHelpButton && !isNewInstance && TORVODEXSessionVariables.Instance.ShowHelpButtonByDirectLink)
            {
                string caption = Strings.LABEL_HELP;
                string toolTip = Strings.TOOLTIP_HELP;

                // The help subfolder is lowercased and placed inside single quotes as the second
                // argument of showHelp.
                var helpSubFolder = connector.GetHelpSubFolder();

                TableCell tCell = CreateAspTableCell("HELP", "./img/icon_Help16x16.png", caption, toolTip, true, "showHelp(false, '" + helpSubFolder.ToLower() + "')");

                row.Cells.Add(tCell);
            }

            return row;
        }

        /// <summary>
        /// Wraps one button's inner table in a cell with the "cell" CSS class.
        /// </summary>
        private TableCell CreateAspTableCell(string identifier, string imageUrl, string caption, string toolTip, bool enabled, string fname)
        {
            TableCell cell = new TableCell();
            cell.CssClass = "cell";
            cell.Controls.Add(CreateSingleButtonTable(identifier, imageUrl, caption, toolTip, enabled, fname));

            return cell;
        }

        /// <summary>
        /// Lays out one button as a row of four cells: an empty leading cell, the icon, a 4-pixel
        /// spacer image and the caption link. The three controls share the identifier with
        /// different prefixes; for example, PDF gives IB_PDF, DB_PDF and HY_PDF.
        /// </summary>
        private Table CreateSingleButtonTable(string identifier, string imageUrl, string caption, string toolTip, bool enabled, string fname)
        {
            // True only when the user agent contains both "MSIE" and "5.5", compared
            // case-sensitively. Those browsers get the "hand" cursor instead of "pointer".
            bool useHandCursor = (Request.UserAgent != null && (Request.UserAgent.IndexOf("MSIE",StringComparison.Ordinal) > -1 && Request.UserAgent.IndexOf("5.5",StringComparison.Ordinal) > -1));

            Table table = new Table();
            table.CellPadding = 0;
            table.CellSpacing = 0;
            table.CssClass = "F_Table";

            TableRow tRow = new TableRow();
            TableCell tCell = new TableCell();
            tCell.CssClass = "dummyCell1";
            tRow.Cells.Add(tCell);

            tCell = new TableCell();
            System.Web.UI.WebControls.Image aButton = AddImageButton("IB_" + identifier, imageUrl, toolTip, fname, enabled, useHandCursor);
            tCell.Controls.Add(aButton);
            tRow.Cells.Add(tCell);

            TableCell dummyImageCell = new TableCell();
            System.Web.UI.WebControls.Image dummyImage = AddDummyImageButton("DB_" + identifier, toolTip, fname, enabled, useHandCursor);
            dummyImageCell.Controls.Add(dummyImage);
            dummyImageCell.CssClass = "dummyCell2";
            tRow.Cells.Add(dummyImageCell);

            tCell = new TableCell();
            System.Web.UI.WebControls.HyperLink aLink = AddHyperlink("HY_" + identifier, caption, toolTip, fname, enabled);
            tCell.Controls.Add(aLink);
            tRow.Cells.Add(tCell);

            table.Rows.Add(tRow);

            return table;
        }

        /// <summary>
        /// Builds the 4-by-16-pixel spacer image between icon and caption. When enabled, it gets
        /// the same cursor and click handler as the icon, so the gap is clickable too.
        /// </summary>
        private System.Web.UI.WebControls.Image AddDummyImageButton(string identifier, string tooltip, string fname, bool enabled, bool useHandCursor)
        {
            try
            {
                System.Web.UI.WebControls.Image imageButton = new System.Web.UI.WebControls.Image();
                imageButton.ID = identifier;
                imageButton.Width = Unit.Pixel(4);
                imageButton.Height = Unit.Pixel(16);
                imageButton.Enabled = enabled;

                if (enabled)
                {
                    // The cursor style is only set for enabled buttons, so disabled ones keep the
                    // default cursor.
                    imageButton.Style.Add("cursor", useHandCursor ? "hand" : "pointer");

                    // An empty function name, as for the disabled PDF and folder print variants,
                    // leaves the image without a handler.
                    if (fname.Length > 0)
                    {
                        imageButton.Attributes.Add("onclick", fname);
                    }
                }

                // The tooltip is written both as a CustomToolTip attribute and as the standard
                // title.
                imageButton.Attributes.Add("CustomToolTip", tooltip);
                imageButton.ToolTip = tooltip;
                imageButton.ImageUrl = "./img/spacer.gif";

                return imageButton;
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
                throw;
            }
        }

        /// <summary>
        /// Builds a button's icon image. Its size depends on the identifier, and only enabled icons
        /// get a cursor style and click handler.
        /// </summary>
        private System.Web.UI.WebControls.Image AddImageButton(string identifier, string imageUrl, string tooltip, string fname, bool enabled, bool useHandCursor)
        {
            try
            {
                System.Web.UI.WebControls.Image imageButton = new System.Web.UI.WebControls.Image();
                imageButton.ID = identifier;
                // The case-insensitive match means only the combined settings menu icon is 28
                // pixels wide; all other icons are 16 by 16.
                if (string.Compare(identifier, "IB_SETTINGSWITHMENU", StringComparison.OrdinalIgnoreCase) == 0)
                {
                    imageButton.Width = Unit.Pixel(28);
                    imageButton.Height = Unit.Pixel(16);
                }
                else
                {
                    imageButton.Width = Unit.Pixel(16);
                    imageButton.Height = Unit.Pixel(16);
                }
                imageButton.Enabled = enabled;

                if (enabled)
                {
                    if (useHandCursor)
                    {
                        imageButton.Style.Add("cursor", "hand");
                    }
                    else
                    {
                        imageButton.Style.Add("cursor", "pointer");
                    }

                    // Empty function names attach no handler, so the icon does nothing when
                    // clicked.
                    if (fname.Length > 0)
                    {
                        imageButton.Attributes.Add("onclick", fname);
                    }
                }

                imageButton.Attributes.Add("CustomToolTip", tooltip);
                imageButton.ToolTip = tooltip;
                imageButton.ImageUrl = imageUrl;

                return imageButton;
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
                throw;
            }
        }

        /// <summary>
        /// Builds the caption link. The url parameter actually carries the client function call,
        /// which becomes the onclick handler, while NavigateUrl stays "#".
        /// </summary>
        private HyperLink AddHyperlink(string identifier, string caption, string toolTip, string url, bool enabled)
        {
            try
            {
                HyperLink hLink = new HyperLink();
                hLink.ID = identifier;
                hLink.Text = caption;
                hLink.NavigateUrl = "#";
                hLink.Enabled = enabled;
                // Disabled captions get the hyperlinksDisabled class so they can be styled
                // differently.
                hLink.CssClass = enabled ? "hyperlinks" : "hyperlinksDisabled";
                hLink.Attributes.Add("CustomToolTip", toolTip);
                hLink.ToolTip = toolTip;

                // Unlike the image builders, this attaches the handler whether or not the link is
                // enabled.
                if (url.Length > 0)
                {
                    hLink.Attributes.Add("onclick", url);
                }

                return hLink;
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the provider GUID matches DecisionwareProviderGUID
        /// case-insensitively and the session's COS wrapper reports that the user can change the
        /// password. Exceptions are logged and rethrown.
        /// </summary>
        private bool CanChangePassword(string providerGuid)
        {
            try
            {

                // The descendant authentication systems are responsible for the password updating
                if (string.Compare(providerGuid, DecisionwareProviderGUID, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
                    if (cosWrapper.UserCanChangePassword)
                        return true;
                }

                return false;
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
                throw;
            }
        }

        /// <summary>
        /// Reads the login report catalog's scheduled-task admin right from session. Any exception
        /// is swallowed and treated as no right.
        /// </summary>
        private bool CanAdministerScheduledTasks()
        {
            try
            {
                TORVODEXSessionVariables sessionVariables = TORVODEXSessionVariables.Instance;

                return sessionVariables.LoginReportCatalogCanAdministerScheduledTasks;
            }
            catch (Exception)
            { }

            return false;
        }

        /// <summary>
        /// Generates a PDF through the connector and, when a file name comes back, registers the
        /// script that shows it. If the user is not logged in, it registers a doRestart() call
        /// instead. Exceptions are logged and rethrown, and from Page_Load they reach its catch
        /// blocks.
        /// </summary>
        protected void LoadPdf(string instanceId, string reportGuid)
        {
            TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

            // Only update if user is logged
            if (!connector.isUserLogedIn)
            {
                // Registered as a block so doRestart runs as the page is parsed, before any PDF
                // work.
                this.Page.ClientScript.RegisterClientScriptBlock(
                    this.GetType(),
                    "callRestart",
                    "<script language=\"javascript\">doRestart();</script>"
                );
                return;
            }

            try
            {
                Log.WriteInfo(LogIDs.EnteringTitlebarPdfLoad);

                string savedDataBefore = Request.QueryString.Get("savedDataBefore");

                if (!string.IsNullOrEmpty(savedDataBefore))
                {
                    // A non-empty savedDataBefore value marks in session that a cell refresh has
                    // been executed.
                    TORVODEXSessionVariables.Instance.CellRefreshExecuted = true;
                }

                // The connector returns the generated file name; null or empty means nothing to
                // show.
                string fileName = connector.loadPDF(instanceId, reportGuid);

                // With no file name, no script is registered and the page loads without opening a
                // PDF.
                if (!string.IsNullOrEmpty(fileName))
                {
                    Log.WriteInfo(LogIDs.EnableTitleBarForPdfLoad);

                    ExecutePdfLoad(connector, fileName, reportGuid);
                }

                Log.WriteInfo(LogIDs.LeavingTitleBarPageLoad);
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
                throw;
            }
        }

        /// <summary>
        /// Emits doPDF and doButtons functions and sets window.onload to run both. doPDF records
        /// the report GUID and opens the file from ./temp either in the report frame or in a
        /// separate window.
        /// </summary>
        private void ExecutePdfLoad(TORVODEXConnector connector, string pdfFileName, string reportGuid)
        {
            // The report GUID is JavaScript-string-encoded before it goes into double quotes; an
            // empty GUID gives currentPDFReportGUID = "".
            string callParam = "currentPDFReportGUID = \"" + HttpUtility.JavaScriptStringEncode(reportGuid) + "\"; ";
            string enableButtons = "";
            string fullPath = "./temp/" + pdfFileName;
            // Any non-empty isiPad value forces the PDF into a separate window, whatever the
            // repository's PDF target setting.
            bool isIPad = !string.IsNullOrEmpty(Request.QueryString.Get("isiPad"));

            // In the report frame case, the toolbar buttons are disabled except Back, so the user
            // can return from the PDF.
            if (connector.RepositorySettings.PDFTargetWindow == BrowserWindow.ReportFrame && !isIPad)
            {
                callParam += "this.parent.reportFrame.location.href = '" + fullPath + "'; ";
                enableButtons = "disableButtons(); enableButton(\"BACK\"); ";
            }
            else
            {
                // A separate window is opened with the value of BrowserWindow.TopWindow as its
                // target name, and Back is disabled since the report frame is unchanged.
                callParam += "window.open('" + fullPath + "', '" + BrowserWindow.TopWindow + "'); ";
                enableButtons = "disableButton(\"BACK\"); ";
            }

            string funcDOPDF = "function doPDF() { " + callParam + " } ";
            // doButtons also enables WRITE when the report frame reports isDataChanged, so unsaved
            // edits stay savable after the PDF opens.
            string funcDoButtons = "function doButtons() {" + enableButtons + "if (this.parent.reportFrame.isDataChanged) { this.parent.topFrame.enableButton(\"WRITE\"); } } ";
            // window.onload runs doPDF before doButtons.
            string wOnLoad = funcDOPDF + funcDoButtons + "window.onload = new Function('doPDF(); doButtons();');";

            string sJSCodeWrite = "<script language=\"javascript\">" + wOnLoad + "</script>";

            // Uses the "doPDF" key, so a second registration in the same request would be ignored.
            this.Page.ClientScript.RegisterClientScriptBlock(
                this.GetType(),
                "doPDF",
                sJSCodeWrite);
        }

        #region Web Form Designer generated code

        /// <summary>
        /// Raises the Init event
        /// </summary>
        /// <param name="e">The event data</param>
        protected override void OnInit(EventArgs e)
        {
            //
            // Required for Web Form Designer
            //
            InitializeComponent();
            // InitializeComponent runs before the base Init, so any handlers it wires are in place
            // when Init fires.
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not alter contents with code editor
        /// </summary>
        private void InitializeComponent()
        {

        }

        #endregion
    }
}
