/*
 * Runs a popup dialog that shows a hierarchical member list as a tree drawn in an HTML table and
 * lets the user pick one member. On the first request it copies query-string values into hidden
 * fields and fetches the list through a command. Later postbacks either run an expand, collapse or
 * double-click action that arrives as text in T_Dummy, or go through a button handler. In most
 * paths the tree is redrawn from the member list held in session state, and BuildASPTable stores
 * each list it draws back into that slot. T_LastHighlight carries the Base64 form of the
 * highlighted unique name between requests, and every command gets the dialog's instance id from
 * T_InstanceId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.UI;
using System.Web.UI.WebControls;
using EvroLix.WebServices.Commands;
using EvroLix.WSDataProvider.PropertyBags.ElementBrowser;
using EvroLix.WebServices.Application.Classes;

namespace EvroLix.WebServices.Forms
{
    /// <summary>
    /// This dialog provides the possibility of creating a new element browser. The dialog
    /// will list all members contains in the specified member list data object (dimension object).
    /// The selection is created by clicking the radio button or the member label.
    /// Pressing the "OK" button assigns the selected element to the process area in Action Studio
    /// (member column).
    /// </summary>

    public partial class SelectMemberAction : System.Web.UI.Page
    {
        /// <summary>
        /// Used when the query string has no instance id, an empty one, or the text "undefined" in
        /// any letter case; see ReadQueryString.
        /// </summary>
        private const String DEFAULT_INSTANCE_ID = "1";

        /// <summary>
        /// Processed when the page is initially displayed
        /// </summary>
        protected void Page_Load(Object sender, EventArgs e)
        {

            // Any exception raised below, including the ones GetList rethrows, is logged and shown
            // in the error panel, so the request still renders the dialog instead of failing.
            try
            {
                Log.WriteDebug("Page_Load of 'Select Member Action' Dialog started...");

                // Without a logged-in user the page only registers a script that closes the
                // window, and returns before localizing, reading input or drawing the tree.
                if (TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.isUserLogedIn == false)
                {
                    Page.ClientScript.RegisterStartupScript(this.GetType(), "closeMe", "<script>self.close();</script>");
                    return;
                }

                //Change language of site
                LocalizeSite();

                //Hide error message panel and resize dialog
                ShowErrorMessage(false, "");

                // The error panel has just been hidden, so only a failure in this request shows a
                // message. A non-empty T_Dummy marks an action posted by the tree; an empty one
                // means an ordinary postback such as a button click.
                if (IsPostBack == false)
                {
                    Log.WriteDebug("Page_Load of 'Select Member Action' Dialog: it is not a post back");

                    //Read parameters from querystring
                    ReadQueryString();

                    //Set up input fields
                    GetList();

                }
                else if (T_Dummy.Value.Length > 0)
                {
                    //Check with which parameter the page is called
                    DateTime dt0 = DateTime.Now;

                    // T_Dummy is tested with IndexOf, so the action word may sit anywhere in the
                    // value, and Expand is checked before Collapse and Dblclick. A value matching
                    // none of the three words does nothing.
                    if (T_Dummy.Value.IndexOf("Expand") > -1)
                    {
                        Log.WriteDebug("Page_Load of 'Select Member Action' Dialog: executing expand operation ...");

                        //Call expand
                        int pos = T_Dummy.Value.IndexOf(";");
                        // For "Expand;X1" pos is 6 and the substring starts at 7, giving "X1".
                        // Without a ';' IndexOf returns -1, Substring(0) returns the whole value,
                        // and the action word becomes part of the name that onExpand decodes.
                        string uniqueName = T_Dummy.Value.Substring(pos + 1);

                        onExpand(uniqueName);
                        DateTime dt1 = DateTime.Now;

                    } else if (T_Dummy.Value.IndexOf("Collapse") > -1)
                    {
                        Log.WriteDebug("Page_Load of 'Select Member Action' Dialog: executing collapse operation ...");

                        //Call collapse
                        int pos = T_Dummy.Value.IndexOf(";");
                        string uniqueName = T_Dummy.Value.Substring(pos + 1);

                        onCollapse(uniqueName);
                        DateTime dt1 = DateTime.Now;

                    } else if (T_Dummy.Value.IndexOf("Dblclick") > -1)
                    {
                        Log.WriteDebug("Page_Load of 'Select Member Action' Dialog: executing doubleclick operation ...");

                        // A double-click runs the same logic as the OK button, using the member
                        // currently stored in T_LastHighlight rather than the name in T_Dummy.
                        onOkButtonClick();
                        DateTime dt1 = DateTime.Now;
                    }
                }
                else
                {
                    // Redraws the tree from session state so a button postback still shows it.
                    // Handlers that draw again clear these rows first in BuildASPTable.
                    onResume();
                }

                // Cleared so the hidden field is rendered empty, and the next plain postback is
                // not taken for the same action again.
                T_Dummy.Value = string.Empty;

                //Page reload after session timeout
                if (Page.ClientScript.IsClientScriptBlockRegistered(this.GetType(), "SessionClose") == false)
                {
                    //Calculate client timeout
                    int clientTimeout = (Session.Timeout * 60000) - 1000;
                    // Session.Timeout is in minutes. With 20 minutes the delay is 20 * 60000 -
                    // 1000 = 1,199,000 ms, so the window closes itself one second before the
                    // session expires. The registration check keeps the block from being added
                    // twice in one request.
                    Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "SessionClose",  "<script>var idTimeoutTimer = setTimeout('self.close();', " + clientTimeout.ToString() + ");self.returnValue=2;</script>");
                }
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                // Only the exception's message reaches the user; the full exception goes to the
                // debug log.
                ShowErrorMessage(true, ex.Message);
            }

        }

        #region Webcontrols event handlers

        /// <summary>
        /// Processes button
        /// </summary>
        protected void btnOk_Click(Object sender, EventArgs e)
        {
            // Shares onOkButtonClick with the Dblclick path in Page_Load, so both ways of
            // confirming behave the same.
            onOkButtonClick();
        }

        /// <summary>
        /// Cancel button
        /// </summary>
        protected void btnCancel_Click(Object sender, EventArgs e)
        {
            Log.WriteDebug("'Select Member Action' Dialog: Cancel button clicked -> closing dialog");

            string instanceId = T_InstanceId.Value;
            // Read before the command runs so the old tree can be drawn again if cancelling fails.
            List<Member> lastMemberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;
            SelectMemberCancel cancel = new SelectMemberCancel();
            cancel.InstanceId = instanceId;

            try
            {
                // If Execute throws, the catch draws the tree and shows the message. The Status
                // check after it still decides whether the window closes or the failure branch
                // replaces that drawing and message.
                cancel.Execute();
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberCancel.Execute() in SelectMemberAction.aspx.btnCancel_Click() threw this exception: " + ex.ToString());
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, ex.Message);
            }

            if (cancel.Status == CommandStatus.Success)
            {
                // returnValue 1 marks a cancel. The OK path uses 0 and the session-timeout script
                // uses 2.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", "<script>window.returnValue=1;window.close();</script>");
            }
            else
            {
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.Ex_ErrorWhileCancelingSelectMemberActionException + " " + cancel.ErrorDescription);
            }
        }

        /// <summary>
        /// Suppress empty cells button
        /// </summary>
        protected void btnSuppress_Click(Object sender, EventArgs e)
        {
            // Only writes a debug line. The tree the user sees on this postback is the one
            // onResume drew in Page_Load.
            Log.WriteDebug("'Select Member Action' Dialog: Suppress empty cells button clicked...");
        }

        /// <summary>
        /// Find all button
        /// </summary>
        protected void btnFindAllInAll_Click(Object sender, ImageClickEventArgs e)
        {
            Log.WriteDebug("'Select Member Action' Dialog: Find all in all data button clicked...");

            // The current session list is kept as the fallback tree for the empty-input and
            // failure branches.
            List<Member> lastMemberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            // The search text is handed to the command as typed, and the command XML-encodes it.
            // An input made only of spaces trims to empty and is rejected below.
            string search = txtSearchString.Text.Trim();

            if (search.Length == 0)
            {
                // No command is sent for empty input. The previous tree is drawn with its last
                // highlight, and the message explains why nothing changed.
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.LABEL_SEARCH_STRING_IS_EMPTY);
                return;
            }

            string instanceId = T_InstanceId.Value;

            SelectMemberFindAllInAllData command = new SelectMemberFindAllInAllData(search);
            command.InstanceId = instanceId;
            // Status starts as Error so an exception in Execute falls into the failure branch, and
            // the previous tree is drawn there as well. That drawing and its message replace the
            // ones from the catch block.
            CommandStatus status = CommandStatus.Error;
            string selectedMember = string.Empty;
            List<Member> newMemberList = new List<Member>();

            try
            {
                // On success newMemberList is the list returned through the out parameter. If
                // Execute throws, the empty list from above stays and status remains Error.
                status = command.Execute(out newMemberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberFind.Execute() in SelectMemberAction.aspx.btnFindAllInAll_Click() threw this exception: " + ex.ToString());
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, ex.Message);
            }

            if (status == CommandStatus.Success)
            {
                // GetSelectedMember also writes the found member's Base64 name into
                // T_LastHighlight. An empty result means no member in the returned tree is marked
                // as selected.
                selectedMember = GetSelectedMember(newMemberList);
                if(selectedMember.Length > 0)
                {
                    //Build html table
                    BuildASPTable(newMemberList, selectedMember);
                }
                else
                {
                    // null makes BuildASPTable highlight the first root member of the result.
                    BuildASPTable(newMemberList, null);
                }
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.btnFindAllInAll_Click()");
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.Ex_FindNextWasNotSuccessful + " " + command.ErrorDescription);
            }
        }

        /// <summary>
        /// Find all button
        /// </summary>
        protected void btnFindAllInPrevious_Click(Object sender, ImageClickEventArgs e)
        {
            // Same flow as the find-all handler, but the command searches within the previous
            // result instead of the whole data set.
            Log.WriteDebug("'Select Member Action' Dialog: Find all button clicked...");

            List<Member> lastMemberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            string search = txtSearchString.Text.Trim();

            if (search.Length == 0)
            {
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.LABEL_SEARCH_STRING_IS_EMPTY);
                return;
            }

            string instanceId = T_InstanceId.Value;

            // Error remains the starting status so an exception in Execute also leads to the
            // failure branch below.
            SelectMemberFindAllInPreviousData command = new SelectMemberFindAllInPreviousData(search);
            command.InstanceId = instanceId;
            CommandStatus status = CommandStatus.Error;
            string selectedMember = string.Empty;
            List<Member> newMemberList = new List<Member>();

            try
            {
                status = command.Execute(out newMemberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberFindAll.Execute() in SelectMemberAction.aspx.btnFindAllInPrevious_Click() threw this exception: " + ex.ToString());
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, ex.Message);
            }

            if (status == CommandStatus.Success)
            {
                selectedMember = GetSelectedMember(newMemberList);
                if (selectedMember.Length > 0)
                {
                    //Build html table
                    BuildASPTable(newMemberList, selectedMember);
                }
                else
                {
                    BuildASPTable(newMemberList, null);
                }
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.btnFindAllInPrevious_Click()");
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.Ex_FindNextWasNotSuccessful + " " + command.ErrorDescription);
            }
        }

        /// <summary>
        /// Find next button
        /// </summary>
        protected void btnNext_Click(Object sender, ImageClickEventArgs e)
        {
            Log.WriteDebug("'Select Member Action' Dialog: Find next button clicked...");

            List<Member> lastMemberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            string search = txtSearchString.Text.Trim();

            if (search.Length == 0)
            {
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.LABEL_SEARCH_STRING_IS_EMPTY);
                return;
            }

            string instanceId = T_InstanceId.Value;

            // The boolean is the only difference from btnPrevious_Click, which passes false for
            // the same command type.
            SelectMemberFind command = new SelectMemberFind(search, true);
            command.InstanceId = instanceId;
            CommandStatus status = CommandStatus.Error;
            string selectedMember = string.Empty;
            List<Member> newMemberList = new List<Member>();

            try
            {
                status = command.Execute(out newMemberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberFind.Execute() in SelectMemberAction.aspx.btnNext_Click() threw this exception: " + ex.ToString());
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, ex.Message);
            }

            if (status == CommandStatus.Success)
            {
                selectedMember = GetSelectedMember(newMemberList);
                // An empty selectedMember is passed on directly. BuildASPTable treats empty like
                // null and falls back to the first member, so the result matches the find-all
                // handlers.
                BuildASPTable(newMemberList, selectedMember);
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.btnNext_Click()");
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.Ex_FindNextWasNotSuccessful + " " + command.ErrorDescription);
            }
        }

        /// <summary>
        /// Find previous button
        /// </summary>
        protected void btnPrevious_Click(Object sender, ImageClickEventArgs e)
        {
            Log.WriteDebug("'Select Member Action' Dialog: Find previous button clicked...");

            List<Member> lastMemberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            string search = txtSearchString.Text.Trim();

            if (search.Length == 0)
            {
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.LABEL_SEARCH_STRING_IS_EMPTY);
                return;
            }

            string instanceId = T_InstanceId.Value;

            // false selects the search direction opposite to btnNext_Click, which passes true.
            SelectMemberFind command = new SelectMemberFind(search, false);
            command.InstanceId = instanceId;
            CommandStatus status = CommandStatus.Error;
            string selectedMember = string.Empty;
            List<Member> newMemberList = new List<Member>();

            try
            {
                status = command.Execute(out newMemberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberFind.Execute() in SelectMemberAction.aspx.btnPrevious_Click() threw this exception: " + ex.ToString());
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, ex.Message);
            }

            if( status == CommandStatus.Success)
            {
                selectedMember = GetSelectedMember(newMemberList);
                BuildASPTable(newMemberList, selectedMember);
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.btnPrevious_Click()");
                BuildASPTable(lastMemberList, Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value));
                ShowErrorMessage(true, Resources.Strings.Ex_FindNextWasNotSuccessful + " " + command.ErrorDescription);
            }
        }

        /// <summary>
        /// Refresh button
        /// </summary>
        protected void btnRefresh_Click(Object sender, ImageClickEventArgs e)
        {
            Log.WriteDebug("'Select Member Action' Dialog: Refresh button clicked...");

            // Decoded before the command runs so the refreshed tree keeps the member highlighted
            // before the refresh.
            string selectedMember = Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value);

            //Get list data
            string instanceId = T_InstanceId.Value;
            List<Member> memberList = new List<Member>();

            SelectMemberRefresh command = new SelectMemberRefresh();
            command.InstanceId = instanceId;
            CommandStatus status = CommandStatus.Error;

            try
            {
                // The returned list replaces the tree only on success. No fallback list is drawn
                // here on failure.
                status = command.Execute(out memberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberRefresh.Execute() in SelectMemberAction.aspx.btnRefresh_Click() threw this exception: " + ex.ToString());
                // Unlike the search handlers, neither branch of failure redraws, so the table
                // keeps the rows onResume drew from session state in Page_Load.
                ShowErrorMessage(true, ex.Message);
            }

            //Build html table
            if(status == CommandStatus.Success)
            {
                BuildASPTable(memberList, selectedMember);
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.btnRefresh_Click() threw this exception");
                // The message comes from a newly built SelectMemberGetListException, not from the
                // command's ErrorDescription.
                ShowErrorMessage(true, (new SelectMemberGetListException()).Message);
            }
        }

        #endregion 

        #region Helpers

        /// <summary>
        /// Runs on every request before any branch, so button texts, tooltips and the page title
        /// are always taken from Resources.Strings.
        /// </summary>
        private void LocalizeSite()
        {
            Log.WriteDebug("Localizing...");

            lblSearchString.Text = Resources.Strings.LABEL_SEARCH_FOR;
            btnOk.Text = Resources.Strings.LABEL_OK;
            btnCancel.Text = Resources.Strings.LABEL_CANCEL;
            btnFindAllInAll.ToolTip = Resources.Strings.TOOLTIP_FIND;
            btnFindAllInPrevious.ToolTip = Resources.Strings.TOOLTIP_FIND_IN_PREVIOUS_RESULT;
            btnNext.ToolTip = Resources.Strings.TOOLTIP_FIND_NEXT;
            btnPrevious.ToolTip = Resources.Strings.TOOLTIP_FIND_PREVIOUS;
            btnRefresh.ToolTip = Resources.Strings.TOOLTIP_CLEAR_SEARCH_RESULTS;
            Page.Title = Resources.Strings.LABEL_SELECT_MEMBER_DIALOG_TITLE;
        }

        /// <summary>
        /// Shows the error label and the error panel.
        /// This method also dynamically resizes the error panel
        /// </summary>
        private void ShowErrorMessage(bool visible, string message)
        {
            // Two layouts are handled. When Util.IsIPadDevice returns true, the server sets the
            // list panel height, with 74 px less room when a message is shown. Otherwise the
            // height is left to the client, and the hidden T_IsError flag reports the state.
            if (visible)
            {
                Log.WriteDebug("Displaying error message...");

                //Msg Container is not hidden
                if (Util.IsIPadDevice() == true)
                {
                    //Set panel/container height for mounted error msg
                    pnlMemberContainer.Height = Unit.Pixel(356);
                }
                else
                {
                    // "1" or "0" in T_IsError is the only server-side signal in this branch. The
                    // doResize script registered below runs in the same branch.
                    T_IsError.Value = "1";
                }
            }
            else
            {
                if (Util.IsIPadDevice() == true)
                {
                    //Set panel/container height
                    pnlMemberContainer.Height = Unit.Pixel(430);
                }
                else
                {
                    T_IsError.Value = "0";
                }
            }

            // Panel and label visibility and text are set in both modes. Hiding them with an empty
            // message is how Page_Load clears an earlier error.
            pnlMessageContainer.Visible = visible;
            lblErrorMessage.Visible = visible;
            lblErrorMessage.Text = message;

            if (Util.IsIPadDevice() == false)
            {
                // Registered under one key, so several calls in one request still produce a single
                // doResize call.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "resizeMe", "<script>doResize();</script>");
            }
        }

        /// <summary>
        /// Populates the dialog input fields by querystring parameter
        /// </summary>
        private void ReadQueryString()
        {
            Log.WriteDebug("Reading querystring...");

            // These hidden fields keep the dialog's parameters across postbacks. The query string
            // is read only on the first request.
            T_ObjectId.Value = Util.GetQueryStringValue(Server, Request, "Object");
            T_ListId.Value = Util.GetQueryStringValue(Server, Request, "GlobalListId");
            // The member and caption name are HTML-decoded here, and GetList HTML-encodes them
            // again before handing them to the command.
            T_SelectedMember.Value = Server.HtmlDecode(Util.GetQueryStringValue(Server, Request, "SelectedMember"));
            T_ColumnCaptionName.Value = Server.HtmlDecode(Util.GetQueryStringValue(Server, Request, "CaptionName"));

            String instanceId = Util.GetQueryStringValue(Server, Request, "InstanceId");
            T_InstanceId.Value = instanceId;
            // The comparison ignores case, so "Undefined" or "UNDEFINED" also fall back to the
            // default instance id.
            if (T_InstanceId.Value == null || T_InstanceId.Value.Length == 0 || String.Compare(T_InstanceId.Value, "undefined", true) == 0)
            {
                T_InstanceId.Value = SelectMemberAction.DEFAULT_INSTANCE_ID;
            }
            // The session flags are reset whenever the dialog opens: not closed with OK, with the
            // incoming member as the selection. Only onOkButtonClick changes them later.
            TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK = false;
            TORVODEXSessionVariables.Instance.SelectMemberDialogSelectedMember = this.T_SelectedMember.Value;
        }
        
        /// <summary>
        /// Helper method
        /// </summary>
        private string GetCurrentReportId()
        {
            try
            {
                // The connector comes from the session, and any exception while reading the report
                // id is logged and rethrown to the caller.
                TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
                return connector.CurrentReportGUID;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Returns the XmlNode Attribute
        /// </summary>
        private string GetXmlNodeAttributeValue(System.Xml.XmlNode xmlNode, string attributeName)
        {
            string nodeValue;
            try
            {
                // When the attribute is missing, the indexer yields null and reading InnerText
                // throws. The catch turns that, and any other failure here, into a null return.
                nodeValue = xmlNode.Attributes[attributeName].InnerText;
                return nodeValue;
            }
            catch (Exception ex)
            {
                Log.WriteDebug(ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the boolean
        /// </summary>
        private Boolean ConvertStringToBoolean(string text)
        {
            try
            {
                // Convert.ToBoolean accepts "true" or "false" in any case with surrounding spaces,
                // and returns false for a null string. Text such as "1" or "yes" throws
                // FormatException, and the catch maps it to false.
                return Convert.ToBoolean(text);
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Produces the label text when isDisplayName is true, and the tooltip text otherwise, from
        /// one caption.
        /// </summary>
        private string formatStringHelper(string input, Boolean isDisplayName)
        {
            //Replace euo sign
            string tempString = input;

            // Only the first euro sign is replaced. The display text gets the HTML entity &#8364;,
            // and the tooltip gets "EUR".
            if (tempString.IndexOf("€") > -1)
            {
                // Only the first euro sign is handled. "100 € net" becomes "100 &#8364; net" for
                // display and "100 EUR net" for the tooltip, while "a€b€" keeps its second sign.
                int euroSignIndex = tempString.IndexOf("€");
                string leftString = tempString.Substring(0, euroSignIndex);
                // The length is everything after the sign, so a sign in the last position leaves
                // an empty right part. "5€" gives "5&#8364;".
                string rightString = tempString.Substring(euroSignIndex + 1, tempString.Length - euroSignIndex - 1);
                if (isDisplayName)
                {
                    tempString = leftString + "&#8364;" + rightString;
                }
                else
                {
                    tempString = leftString + "EUR" + rightString;
                }
            }
            return tempString;
        }

        /// <summary>
        /// Reverses only the four entities handled by xmlEncode. &amp;amp; is replaced first.
        /// </summary>
        private string xmlDecode(string strIn)
        {
            // Replace special chars with XML
            return strIn.Replace("&amp;", "&").Replace("&lt;", "<").Replace("&gt;", ">").Replace("&quot;", "\"");
        }

        /// <summary>
        /// &amp; is replaced first so the entities added by the later replacements are not escaped
        /// again. "&lt;a&amp;b&gt;" becomes "&amp;lt;a&amp;amp;b&amp;gt;".
        /// </summary>
        private string xmlEncode(string strIn)
        {
            // Replace invalid XML characters
            return strIn.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;").Replace("\"", "&quot;");
        }

        /// <summary>
        /// Returns list data
        /// </summary>
        private void GetList()
        {
            // Called only on the first request. Exceptions and failed statuses are thrown so
            // Page_Load's catch shows them.
            Log.WriteDebug("Getting list data...");

            //Get current report id
            string reportId = GetCurrentReportId();
            string objectId = T_ObjectId.Value;
            string listId = T_ListId.Value;
            string selectedElement = T_SelectedMember.Value;
            string instanceId = T_InstanceId.Value;
            string columnCaptionName = T_ColumnCaptionName.Value;
            List<Member> memberList = new List<Member>();

            // The HTML-encoding undoes the decoding done in ReadQueryString before the values
            // reach the command.
            SelectMemberGetList command = new SelectMemberGetList(Server.HtmlEncode(listId),
                                                                  Server.HtmlEncode(selectedElement),
                                                                  Server.HtmlEncode(columnCaptionName));
            command.InstanceId = instanceId;
            CommandStatus status = CommandStatus.Error;

            try
            {
                status = command.Execute(out memberList);
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberGetList.Execute() in SelectMemberAction.aspx.GetList() threw this exception: " + ex.ToString());
                // Rethrown without drawing a tree, so the first request shows only the error panel
                // and an empty table.
                throw ex;
            }

            // Warning is accepted here, so a list returned with a warning is still drawn. The
            // other handlers require Success.
            if (status == CommandStatus.Success || status == CommandStatus.Warning)
            {
                //Build html table
                BuildASPTable(memberList, selectedElement);
            }
            else
            {
                Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.GetList() threw this exception");
                // Any other status becomes an exception carrying the standard get-list message.
                throw new SelectMemberGetListException();
            }
        }

        private void onExpand(string uniqueName)
        {
            // Tree images send unique names Base64-encoded, so the name is decoded before it is
            // searched in the session list.
            uniqueName = Util.ConvertFromBase64ToUtf8String(uniqueName);

            //Get current report id
            string reportId = GetCurrentReportId();
            string objectId = T_ObjectId.Value;
            string listId = T_ListId.Value;
            //Get selected member
            string selectedMember = Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value);
            string instanceId = T_InstanceId.Value;
            // Expansion changes Member objects of the session list in place. BuildASPTable then
            // draws the same list and stores it back.
            List<Member> memberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            // GetMemberByUniqueName returns null when no member matches. The Save call below then
            // throws, and Page_Load's catch shows the error.
            Member expandedMember = GetMemberByUniqueName(memberList, uniqueName);
            string memberXml = expandedMember.Save();

            // Children are fetched only when none have been loaded or only a dummy placeholder is
            // present. Otherwise the server is just told that the member is expanded, and the
            // loaded children are reused.
            if (HaveToGetChildren(expandedMember))
            {
                //Call get list
                SelectMemberGetChildren command = new SelectMemberGetChildren(memberXml);
                command.InstanceId = instanceId;
                CommandStatus status = CommandStatus.Error;
                List<Member> childrenList = new List<Member>();

                try
                {
                    status = command.Execute(out childrenList);
                }
                catch (Exception ex)
                {
                    Log.WriteDebug("SelectMemberGetChildren.Execute() in SelectMemberAction.aspx.onExpand() threw this exception: " + ex.ToString());
                    ShowErrorMessage(true, ex.Message);
                }

                // On success the fetched children replace the placeholder and the member opens. On
                // failure it stays collapsed, but the tree is still redrawn with the message.
                if (status == CommandStatus.Success)
                {
                    expandedMember.Children = childrenList;
                    expandedMember.Expanded = true;
                }
                else
                {
                    Log.WriteDebug("Execute() returned CommandStaus != Success in SelectMemberAction.aspx.onExpand()");
                    ShowErrorMessage(true, Resources.Strings.Ex_FindNextWasNotSuccessful + " " + command.ErrorDescription);
                }
            }
            else
            {
                //Call expand
                SelectMemberExpandMember command = new SelectMemberExpandMember(memberXml);
                // Only the member's saved XML goes to the command; the children already held in
                // the session list are left unchanged.
                command.InstanceId = instanceId;

                try
                {
                    command.Execute();
                    // Expanded is set only when Execute returns without throwing. The command's
                    // status is not read in this branch.
                    expandedMember.Expanded = true;
                }
                catch (Exception ex)
                {
                    Log.WriteDebug("SelectMemberExpandMember.Execute() in SelectMemberAction.aspx.onExpand() threw this exception: " + ex.ToString());
                    ShowErrorMessage(true, ex.Message);
                }
              
            }

            //Build html table
            BuildASPTable(memberList, selectedMember);
        }

        /// <summary>
        /// Collapsing keeps the loaded children in the list, so a later expand takes the no-fetch
        /// branch of onExpand. Finding no member leads to the same exception path as onExpand.
        /// </summary>
        protected void onCollapse(string uniqueName)
        {

            uniqueName = Util.ConvertFromBase64ToUtf8String(uniqueName);

            //Get current report id
            string reportId = GetCurrentReportId();
            string objectId = T_ObjectId.Value;
            string listId = T_ListId.Value;
            //Get selected member
            string selectedMember = Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value);
            string instanceId = T_InstanceId.Value;
            List<Member> memberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;

            Member collapsedMember = GetMemberByUniqueName(memberList, uniqueName);
            string memberXml = collapsedMember.Save();

            //Call collapse
            SelectMemberCollapseMember command = new SelectMemberCollapseMember(memberXml);
            command.InstanceId = instanceId;

            try
            {
                command.Execute();
                // The member is marked collapsed only if Execute does not throw; the tree is
                // redrawn either way.
                collapsedMember.Expanded = false;
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberCollapseMember.Execute() in SelectMemberAction.aspx.onCollapse() threw this exception: " + ex.ToString());
                ShowErrorMessage(true, ex.Message);
            }

            //Build html table
            BuildASPTable(memberList, selectedMember);
        }

        /// <summary>
        /// Helper method for handling OK button
        /// </summary>
        private void onOkButtonClick()
        {
            Log.WriteDebug("'Select Member Action' Dialog: OK button clicked");

            // T_LastHighlight holds the member highlighted in the browser, Base64-encoded, and it
            // is decoded before use.
            string selectedMember = Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value);
            string instanceId = T_InstanceId.Value;
            List<Member> memberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;
            SelectMemberFinish command = new SelectMemberFinish();
            command.InstanceId = instanceId;

            try
            {
                command.Execute();
            }
            catch (Exception ex)
            {
                Log.WriteDebug("SelectMemberFinish.Execute() in SelectMemberAction.aspx.btnOk_Click() threw this exception: " + ex.ToString());
                BuildASPTable(memberList, selectedMember);
                ShowErrorMessage(true, ex.Message);
            }

            if (command.Status == CommandStatus.Success)
            {
                // BuildASPTable sets T_IsMemberSelected to "1" whenever it draws a non-empty list.
                // Only then are the OK flag and the chosen member written to the session.
                if (T_IsMemberSelected.Value == "1")
                {
                    TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK = true;
                    TORVODEXSessionVariables.Instance.SelectMemberDialogSelectedMember = selectedMember;
                }

                // returnValue 0 marks a confirmed selection for the window that opened the dialog.
                Page.ClientScript.RegisterStartupScript(this.GetType(), "CloseMe", "<script>window.returnValue=0;window.close();</script>");
            }
            else
            {
                BuildASPTable(memberList, selectedMember);
                ShowErrorMessage(true, Resources.Strings.Ex_CannotSetSelectedMemberException + " " + command.ErrorDescription);
            }
        }

        /// <summary>
        /// Redraws the session list with the last highlight. Called on postbacks that carry no tree
        /// action.
        /// </summary>
        private void onResume()
        {
            List<Member> memberList = TORVODEXSessionVariables.Instance.SelectMemberDialogList;
            string selectedMember = Util.ConvertFromBase64ToUtf8String(T_LastHighlight.Value);
            BuildASPTable(memberList, selectedMember);
        }

        private Member GetMemberByUniqueName(List<Member> memberList, string uniqueName)
        {
            // Depth-first search in list order, ignoring case. A parent is checked before its
            // children, so the first match in pre-order wins, and "b" finds a member named "B".
            foreach(Member member in memberList)
            {
                // Every member reached here must have a non-null Children list, since Count is
                // read when the name differs.
                if(String.Compare(uniqueName, member.UniqueName, true) == 0)
                {
                    return member;
                }
                else if (member.Children.Count > 0)
                {
                    Member child = GetMemberByUniqueName(member.Children, uniqueName);
                    if (child != null)
                    {
                        return child;
                    }
                }
            }    
            return null;
        }

        /// <summary>
        /// Cases: null gives false; two or more children give false; one dummy child gives true;
        /// one real child gives false; no children give true.
        /// </summary>
        private Boolean HaveToGetChildren(Member member)
        {
            if (member == null)
            {
                return false;
            }

            // Two or more children mean the real children are already loaded, so onExpand only
            // marks the member expanded.
            if (member.Children.Count > 1)
            {
                return false;
            }

            if (member.Children.Count == 1)
            {
                if (member.Children[0].IsDummy == true)
                {
                    return true;
                }
                else
                {
                    //user requested a refresh. do not submit another expand request to the data server
                    return false; 
                }
            }

            // No children loaded yet, so onExpand must fetch them through SelectMemberGetChildren.
            return true;
        }

        /// <summary>
        /// Find the first selected member and returns this value
        /// </summary>
        private string GetSelectedMember(List<Member> members)
        {
            // Pre-order search for the first member with Selected set. Unlike the recursive
            // helper, this method also stores the found name, Base64-encoded, in T_LastHighlight
            // for later postbacks.
            if (members == null)
            {
                return String.Empty;
            }

            foreach (Member member in members)
            {
                if (member.Selected)
                {
                    // A selected parent wins over any selected member below it, because its own
                    // flag is tested before its children are searched.
                    T_LastHighlight.Value = Util.ConvertUtf8StringToBase64(member.UniqueName);
                    return member.UniqueName;
                }
                
                //find recursive in children
                if (member.Children.Count > 0)
                {
                    string retVal = GetSelectedMemberRecursively(member.Children);
                    if (retVal.Length > 0)
                    {
                        T_LastHighlight.Value = Util.ConvertUtf8StringToBase64(retVal);
                        return retVal;                        
                    }
                }
            }


            return String.Empty;
        }

        /// <summary>
        /// Overload for recursion.
        /// </summary>
        private string GetSelectedMemberRecursively(List<Member> members)
        {
            // Same search as GetSelectedMember, but without touching T_LastHighlight, so only the
            // outer call writes the hidden field.
            foreach (Member member in members)
            {
                if (member.Selected)
                {
                    return member.UniqueName;
                }

                //find recursive in children
                if (member.Children.Count > 0)
                {
                    string retVal = GetSelectedMemberRecursively(member.Children);
                    if (retVal.Length > 0)
                    {
                        return retVal;
                    }
                }
            }

            return String.Empty;
        }

        /// <summary>
        /// Chooses whether labels show captions or unique names. The check is case-sensitive and
        /// "caption" is tested first, so "[D].uniqueName" gives false, while "Caption" and an empty
        /// string give true through the default.
        /// </summary>
        private Boolean DisplayCaption(string columnCaption)
        {
            string tempString = columnCaption;

            if (tempString.IndexOf("caption", 0) > -1)
            {
                return true;
            }
            else if (tempString.IndexOf("uniqueName", 0) > -1)
            {
                return false;
            }

            return true;
        }



        #region Routines for dynamic table

        /// <summary>
        /// Inserts the database results into the HTML table row by row. 
        /// </summary>
        private void BuildASPTable(List<Member> memberList, string selectedMember)
        {
            // Rows are built as server controls from the member tree. Every member whose ancestors
            // are all expanded becomes one row, in pre-order.
            Log.WriteDebug("BuildASPTable started...");

            // Rows drawn earlier in the same request are replaced, not appended.
            this.TableDetail.Rows.Clear();

            // For a null or empty list, OK is disabled and the method returns before the session
            // list and T_IsMemberSelected are updated, so the previous list stays in the session.
            if (memberList == null ||  memberList.Count == 0)
            {
                btnOk.Enabled = false;
                return;
            }

            btnOk.Enabled = true;
            // The first root member's name is the fallback highlight and is also passed to the
            // client script as the second argument.
            string firstMember = memberList[0].UniqueName;

            if (String.IsNullOrEmpty(selectedMember))
            {
                selectedMember = firstMember;
            }

            // Shared by reference through the recursion, so it ends as the total number of rows
            // drawn, which is logged below.
            int nodeCounter = 0;
            int currentRootMemberInLevel = 0;
            bool isLastRootMember = false;

            Boolean lShowCaption = DisplayCaption(T_ColumnCaptionName.Value);

            foreach (Member member in memberList)
            {
                // With three root members the flag is false, false, then true, so only the last
                // root is drawn as the last node at its level.
                currentRootMemberInLevel++;

                if (currentRootMemberInLevel == memberList.Count)
                {
                    isLastRootMember = true;
                }

                //add root element and all his children recursive
                this.AddASPTableRowRecursively(member, string.Empty, true, isLastRootMember, true, ref nodeCounter, lShowCaption);
            }

            Log.WriteDebug(String.Format("SelectMemberAction.BuildASPTable() finished adding {0} members.", nodeCounter.ToString()));

            // The drawn list becomes the session list that expand, collapse, resume and the
            // fallback branches work on in later postbacks.
            TORVODEXSessionVariables.Instance.SelectMemberDialogList = memberList;
            T_IsMemberSelected.Value = "1";

            //Generate script for highlighting
            string script = "<script>init_select('" +
                            Util.ConvertUtf8StringToBase64(selectedMember) + "', '" +
                            Util.ConvertUtf8StringToBase64(firstMember) + "');</script>";
            // Both names are Base64-encoded, so the script arguments contain only Base64
            // characters whatever the unique names hold.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "highlight_selectedmember", script);
        }

        /// <summary>
        /// Adds a new ASP table row and if the current member is expanded it calls this method recursively until all child members
        /// are processed.
        /// </summary>
        private void AddASPTableRowRecursively(Member member, string prePicMask,
                                               bool isRootMember, bool isLastMember, bool insertBlank, ref int counter, Boolean showCaption)
        {
            Log.WriteDebug("AddASPTableRow started...");

            // Incremented before the row is built, so the first row gets number 1.
            counter++;
            //Create row and add it to the table
            TableRow row = CreateASPTableRow(member, prePicMask, isRootMember, isLastMember, insertBlank, counter, showCaption);
            this.TableDetail.Rows.Add(row);

            //add root element and all his children recursive
            if (member.Expanded)
            {
                Boolean insertBlankToRow = true;

                // A member whose level is more than one deeper than its parent level makes its
                // children skip the blank filler images in CreateASPTableCell. A ParentLevel of -1
                // always keeps the filler.
                if ((member.ParentLevel > -1) && (member.Level - member.ParentLevel > 1))
                {
                    insertBlankToRow = false;
                }

                int currentChildMemberInLevel = 0;
                bool isLastMemberInSubLevel = false;
                string strNextPicMask = String.Empty;

                foreach (Member childMember in member.Children)
                {
                    currentChildMemberInLevel++;

                    if (currentChildMemberInLevel == member.Children.Count)
                    {
                        isLastMemberInSubLevel = true;
                    }
                    else
                    {
                        isLastMemberInSubLevel = false;
                    }

                    // The new column depends on whether this member, the parent, is last: a blank
                    // if it is, a vertical line if siblings follow, so the line stops after the
                    // last sibling.
                    strNextPicMask = CreateNextPreMask(childMember, prePicMask, isLastMember);

                    // recursion
                    AddASPTableRowRecursively(childMember, strNextPicMask, false, isLastMemberInSubLevel, insertBlankToRow, ref counter, showCaption);
                }
            }
        }

        /// <summary>
        /// A mask is a '|'-joined list of image paths, one per indentation column. From "" with
        /// isLastMember false the result is "~/graphics/vertline.gif", with no separator.
        /// </summary>
        private string CreateNextPreMask(Member member, string prePicMask, Boolean isLastMember)
        {
            string tempNextPicMask = prePicMask;
            string sepString = string.Empty;

            if (prePicMask.Length > 0)
            {
                sepString = "|";
                char[] MyChar = "|".ToCharArray();

                string[] tokens = prePicMask.Split(MyChar);
                // Padding happens only when the first column is not blank. Masks starting with a
                // blank are padded later by the insertBlank loop in CreateASPTableCell.
                if ((tokens.Length > 0) && (String.Compare(tokens[0], "~/graphics/blank.gif", true) != 0))
                {
                    // Pads up to Level - 1 columns. A one-token mask for a member at level 4 gets
                    // two blanks, then the new column, giving four tokens in total.
                    for (int i = tokens.Length; i < member.Level - 1; i++)
                    {
                        tempNextPicMask = tempNextPicMask + sepString + "~/graphics/blank.gif";
                    }
                }
            }

            // The column appended for the children's rows is blank below the last member and a
            // vertical line below the others.
            if (isLastMember)
            {
                return (tempNextPicMask + sepString + "~/graphics/blank.gif");
            }
            else
            {
                return (tempNextPicMask + sepString + "~/graphics/vertline.gif");
            }
        }

        private TableRow CreateASPTableRow(Member member, string prePicMask,
                                           bool isRootMember, bool isLastMember, bool insertBlank, int nodeCounter, Boolean showCaption)
        {
            Log.WriteDebug("CreateASPTableRow started...");

            TableRow tr = new TableRow();
            // Row, cell, button and image IDs all come from NodeID with the prefixes TR, TC, IB
            // and IMG. The label ID uses the Base64 unique name.
            tr.ID = "TR" + member.NodeID.ToString();
            tr.VerticalAlign = VerticalAlign.Middle;
            tr.Height = Unit.Pixel(16);
            tr.BackColor = System.Drawing.Color.White;
            tr.BorderWidth = 0;
            tr.Cells.Add(CreateASPTableCell(member, prePicMask, isRootMember, isLastMember, insertBlank, nodeCounter, showCaption));
            return tr;
        }

        private TableCell CreateASPTableCell(Member member, string prePicMask, bool isRootMember, bool isLastMember, bool insertBlank, int nodeCounter, Boolean showCaption)
        {
            Log.WriteDebug("CreateASPTableCell started...");

            bool isExpandable = false;
            string imageUrl = string.Empty;
            string imageEvent = string.Empty;
            string nameOnClickWithSelect = string.Empty;
            string namejScriptOnMouseOver = string.Empty;
            string namejScriptOnMouseOut = string.Empty;
            string namejScriptOnDblclick = string.Empty;

            // All four label event scripts and the expand or collapse script get the same Base64
            // name, which is the value onExpand and onCollapse decode.
            string memberIdEncoded = Util.ConvertUtf8StringToBase64(member.UniqueName);
            nameOnClickWithSelect = "select(\"" + memberIdEncoded + "\")";
            namejScriptOnMouseOver = "mouseover(\"" + memberIdEncoded + "\")";
            namejScriptOnMouseOut = "mouseout(\"" + memberIdEncoded + "\")";
            namejScriptOnDblclick = "dblclick(\"" + memberIdEncoded + "\")";

            // Only members with HasChildren get plus or minus images and an event script. The root
            // test comes before the last test, so a root that is also last gets the "2" images.
            if (member.HasChildren)
            {
                isExpandable = true;
                if (member.Expanded)
                {
                    //pic is minus
                    if (isRootMember)
                    {
                        imageUrl = "~/graphics/mlastnode2.gif";
                    }
                    else if (isLastMember)
                    {
                        imageUrl = "~/graphics/mlastnode.gif";

                        // An expanded member whose HasChildren is set but whose list is empty gets
                        // a plain connector image, while its collapse script stays attached.
                        if (member.Children.Count == 0)
                        {
                            imageUrl = "~/graphics/lastnode.gif";
                        }
                    }
                    else
                    {
                        imageUrl = "~/graphics/mnode.gif";

                        if (member.Children.Count == 0)
                        {
                            imageUrl = "~/graphics/node.gif";
                        }
                    }

                    // Clicking a minus image calls collapse with the Base64 name.
                    imageEvent = "collapse(\"" + memberIdEncoded + "\")";
                }
                else
                {
                    //pic is plus
                    if (isRootMember)
                    {
                        imageUrl = "~/graphics/plastnode2.gif";
                    }
                    else if (isLastMember)
                    {
                        imageUrl = "~/graphics/plastnode.gif";
                    }
                    else
                    {
                        imageUrl = "~/graphics/pnode.gif";
                    }

                    // Clicking a plus image calls expand with the Base64 name.
                    imageEvent = "expand(\"" + memberIdEncoded + "\")";
                }
            }
            else
            {
                //No children has member
                if (isLastMember)
                {
                    imageUrl = "~/graphics/lastnode.gif";
                }
                else
                {
                    imageUrl = "~/graphics/node.gif";
                }
            }

            //Cell
            TableCell tc = new TableCell();
            tc.ID = "TC" + member.NodeID.ToString();
            tc.BorderWidth = 0;
            tc.BorderColor = System.Drawing.Color.DarkGray;
            tc.BackColor = System.Drawing.Color.White;
            tc.Height = Unit.Pixel(16);
            tc.Width = Unit.Percentage(95);
            tc.Attributes.Add("CellSpacing", "0");
            tc.Attributes.Add("CellPadding", "0");
            tc.Wrap = false;

            //draw row indention
            if (member.ParentNodeID > -1)
            {
                // Indentation is drawn only for members with a parent node. Root members start
                // directly with their node image.
                char[] MyChar = "|".ToCharArray();
                string[] tmpPicTokens = prePicMask.Split(MyChar);
                int tokessAdded = 0;

                if ((tmpPicTokens.Length > 0) && (String.Compare(tmpPicTokens[0], "~/graphics/blank.gif", true) == 0))
                {
                    if (insertBlank)
                    {
                        // For a mask starting with a blank, with one token and ParentLevel 2, two
                        // blanks are added here, then one image from the mask, which reaches
                        // ParentLevel + 1 = 3 columns.
                        for (int i = tmpPicTokens.Length; i < member.ParentLevel + 1; i++)
                        {
                            Image imgIndent = new Image();
                            imgIndent.Height = Unit.Pixel(16);
                            imgIndent.Width = Unit.Pixel(13);
                            imgIndent.ImageUrl = "~/graphics/blank.gif";
                            imgIndent.ImageAlign = ImageAlign.Middle;
                            imgIndent.Style.Add("vertical-align", "middle");
                            tc.Controls.Add(imgIndent);
                            tokessAdded++;
                        }
                    }
                }

                // Each mask token becomes one 13 x 16 image, in mask order, so the mask alone sets
                // which vertical lines appear.
                for (int i = 0; i < tmpPicTokens.Length; i++)
                {
                    string tmpPicMask = tmpPicTokens[i];
                    Image imgVertline = new Image();
                    imgVertline.Height = Unit.Pixel(16);
                    imgVertline.Width = Unit.Pixel(13);
                    imgVertline.ImageUrl = tmpPicMask;
                    imgVertline.ImageAlign = ImageAlign.Middle;
                    imgVertline.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(imgVertline);
                    tokessAdded++;
                }

                // Fills the remaining columns with blanks up to ParentLevel + 1. With ParentLevel
                // 3 and two images added so far, two blanks follow; if more are already present,
                // nothing is added.
                for (int i = tokessAdded; i < member.ParentLevel + 1; i++)
                {
                    Image imgBlank = new Image();
                    imgBlank.Height = Unit.Pixel(16);
                    imgBlank.Width = Unit.Pixel(13);
                    imgBlank.ImageUrl = "~/graphics/blank.gif";
                    imgBlank.ImageAlign = ImageAlign.Middle;
                    imgBlank.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(imgBlank);
                }
            }


            // A member one level below its parent gets its node image right away. When levels are
            // skipped, horizontal lines bridge the gap below.
            if (member.ParentLevel + 1 == member.Level)
            {
                //draw node pic without indention
                if (isExpandable)
                {
                    // The expand or collapse script runs from the button's Onclick attribute.
                    ImageButton nodeButton = new ImageButton();
                    nodeButton.ID = "IB" + member.NodeID.ToString();
                    nodeButton.Height = Unit.Pixel(16);
                    nodeButton.Width = Unit.Pixel(13);
                    nodeButton.ImageUrl = imageUrl;
                    nodeButton.ImageAlign = ImageAlign.Middle;
                    nodeButton.Attributes.Add("Onclick", imageEvent);
                    nodeButton.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(nodeButton);
                }
                else
                {
                    Image nodeBlank = new Image();
                    nodeBlank.ID = "IMG" + member.NodeID.ToString();
                    nodeBlank.Height = Unit.Pixel(16);
                    nodeBlank.Width = Unit.Pixel(13);
                    nodeBlank.ImageUrl = imageUrl;
                    nodeBlank.ImageAlign = ImageAlign.Middle;
                    nodeBlank.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(nodeBlank);
                }
            }
            else
            {
                //draw node pic with indention (positioned after tree must be displayed
                if (isExpandable)
                {
                    // When levels are skipped, a connector comes first, then horizontal lines, and
                    // the plus or minus button comes last.
                    string strGrafix = string.Empty;
                    if (isLastMember)
                    {
                        strGrafix = "~/graphics/lastnode.gif";
                    }
                    else
                    {
                        strGrafix = "~/graphics/node.gif";
                    }

                    string strTreeGrafix = string.Empty;

                    if (member.Expanded)
                    {
                        // An expanded member with an empty Children list gets a horizontal line
                        // instead of a minus image, but the button still carries the collapse
                        // script.
                        strTreeGrafix = "~/graphics/mlastnode2.gif";
                        if (member.Children.Count == 0)
                        {
                            strTreeGrafix = "~/graphics/horzline.gif";
                        }
                    }
                    else
                    {
                        strTreeGrafix = "~/graphics/plastnode2.gif";
                    }

                    Image imgIndentNoExp = new Image();
                    imgIndentNoExp.Height = Unit.Pixel(16);
                    imgIndentNoExp.Width = Unit.Pixel(13);
                    imgIndentNoExp.ImageUrl = strGrafix;
                    imgIndentNoExp.ImageAlign = ImageAlign.Middle;
                    imgIndentNoExp.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(imgIndentNoExp);

                    // The loop starts at ParentLevel + 1, or at ParentLevel + 2 when ParentLevel
                    // is -1. Both ParentLevel 0 and ParentLevel -1 with Level 3 give i = 1 and 2.
                    int startCounter = 1;
                    if (member.ParentLevel == -1)
                    {
                        startCounter = startCounter + 1;
                    }

                    for (int i = member.ParentLevel + startCounter; i < member.Level; i++)
                    {
                        // Caps the images in the cell at Level before the button is added,
                        // counting the indentation drawn above.
                        if (tc.Controls.Count < member.Level)
                        {
                            imgIndentNoExp = new Image();
                            imgIndentNoExp.Height = Unit.Pixel(16);
                            imgIndentNoExp.Width = Unit.Pixel(13);
                            imgIndentNoExp.ImageUrl = "~/graphics/horzline.gif";
                            imgIndentNoExp.ImageAlign = ImageAlign.Middle;
                            imgIndentNoExp.Style.Add("vertical-align", "middle");
                            tc.Controls.Add(imgIndentNoExp);
                        }
                    }

                    // Uses the same IB ID prefix as the direct-child branch, so each expandable
                    // member has one button ID.
                    ImageButton imgIndentNoExpPic = new ImageButton();
                    imgIndentNoExpPic.ID = "IB" + member.NodeID.ToString();
                    imgIndentNoExpPic.Height = Unit.Pixel(16);
                    imgIndentNoExpPic.Width = Unit.Pixel(13);
                    imgIndentNoExpPic.ImageUrl = strTreeGrafix;
                    imgIndentNoExpPic.ImageAlign = ImageAlign.Middle;
                    imgIndentNoExpPic.Attributes.Add("Onclick", imageEvent);
                    imgIndentNoExpPic.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(imgIndentNoExpPic);

                }
                else
                {
                    Image imgBlank = new Image();
                    imgBlank.ID = "IMG" + member.NodeID.ToString();
                    imgBlank.Height = Unit.Pixel(16);
                    imgBlank.Width = Unit.Pixel(13);
                    imgBlank.ImageUrl = imageUrl;
                    imgBlank.ImageAlign = ImageAlign.Middle;
                    imgBlank.Style.Add("vertical-align", "middle");
                    tc.Controls.Add(imgBlank);

                    // A leaf with skipped levels gets its node image first and the horizontal
                    // lines after it, the reverse of the expandable case.
                    int startCounter = 1;
                    if (member.ParentLevel == -1)
                    {
                        startCounter = startCounter + 1;
                    }

                    for (int i = member.ParentLevel + startCounter; i < member.Level; i++)
                    {
                        Image imgIndent = new Image();
                        imgIndent.Height = Unit.Pixel(16);
                        imgIndent.Width = Unit.Pixel(13);
                        imgIndent.ImageUrl = "~/graphics/horzline.gif";
                        imgIndent.ImageAlign = ImageAlign.Middle;
                        imgIndent.Style.Add("vertical-align", "middle");
                        tc.Controls.Add(imgIndent);
                    }

                    // Adds one more horizontal line while the cell holds no more than Level
                    // images, so the label starts at a steady column.
                    if (tc.Controls.Count <= member.Level)
                    {
                        Image imgIndent = new Image();
                        imgIndent.Height = Unit.Pixel(16);
                        imgIndent.Width = Unit.Pixel(13);
                        imgIndent.ImageUrl = "~/graphics/horzline.gif";
                        imgIndent.ImageAlign = ImageAlign.Middle;
                        imgIndent.Style.Add("vertical-align", "middle");
                        tc.Controls.Add(imgIndent);
                    }
                }
            }

            //Draw element Pic
            Image imgElement = new Image();
            // Every row gets the same element icon between the tree images and the label.
            imgElement.Height = Unit.Pixel(16);
            imgElement.Width = Unit.Pixel(13);
            imgElement.ImageUrl = "~/graphics/element_16.png";
            imgElement.ImageAlign = ImageAlign.Middle;
            imgElement.Style.Add("vertical-align", "top");
            tc.Controls.Add(imgElement);

            //Draw label
            string memberLabel = string.Empty;
            // The choice comes from DisplayCaption and applies to every row of one drawing.
            if (showCaption)
            {
                memberLabel = member.Caption;
            }
            else
            {
                memberLabel = member.UniqueName;
            }

            // & is escaped first so the &gt; and &lt; added next are not escaped again. "A<B & C"
            // becomes "A&lt;B &amp; C".
            memberLabel = memberLabel.Replace("&", "&amp;");
            memberLabel = memberLabel.Replace(">", "&gt;");
            memberLabel = memberLabel.Replace("<", "&lt;");

            // Display and tooltip differ only in the first euro sign, which becomes an HTML entity
            // on display and the text EUR in the tooltip.
            String toolTip = formatStringHelper(memberLabel, false);
            String displayString = formatStringHelper(memberLabel, true);

            Label label = new Label();
            // The label ID uses the Base64 unique name, unlike the NodeID-based IDs of the row,
            // cell and images.
            label.ID = "L_" + memberIdEncoded;
            label.Height = Unit.Pixel(16);
            label.Text = displayString;
            label.ToolTip = toolTip;
            label.CssClass = "SpanPLM";

            //untergeordnetes Element
            label.Attributes.Add("Onclick", nameOnClickWithSelect);
            // Click, mouse-over, mouse-out and double-click each call a client function with the
            // Base64 name. Page_Load handles a T_Dummy value containing Dblclick by running the OK
            // logic.
            label.Attributes.Add("RowSpan", "1");
            label.Attributes.Add("Onmouseover", namejScriptOnMouseOver);
            label.Attributes.Add("Onmouseout", namejScriptOnMouseOut);
            label.Attributes.Add("Ondblclick", namejScriptOnDblclick);
            tc.Controls.Add(label);

            return tc;
        }

        #endregion  // END Routines for dynamic table

        #endregion  // END Helpers
    }
}
