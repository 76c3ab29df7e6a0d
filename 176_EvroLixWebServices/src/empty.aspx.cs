/*
 * Serves as the command endpoint of a frame-based reporting client. Each request's query string or
 * posted form is matched against a fixed list of commands. The matching handler calls the
 * session's connector (m_Connector) and answers with one of these: a redirect to a generated
 * report file under temp, a small script that reloads another frame, a plain text marker such as
 * "DoNothing?" or "RefreshCells?", a file download, or one of the page's login, password or error
 * panels. Flags held in the session variables singleton carry state between requests, for example
 * from a failed direct link to a later error display, or from a write back to the next render. A
 * direct link takes two round trips: the first response reloads this page with directLinkEx and
 * client locale values, and the second request executes the link and loads the report into the
 * frames.
 */
using System;
using System.Collections;
using System.Web;
using System.Xml;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Drawing;
using EvroLix.WebServices.Application.Classes;
using EvroLix.WebServices.Application.Classes.ActionResult;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.PropertyBags.Actions;
using System.IO;

namespace EvroLix.WebServices
{
	/// <summary>
	/// Summary description for empty.
	/// </summary>
	public class empty : System.Web.UI.Page
	{
		/// <summary>
		/// Instance id used whenever the request names none, a blank one or the client-side value
		/// "undefined"; SetInstanceIdForDirectLink also falls back to it for non-numeric ids other
		/// than "new".
		/// </summary>
		private static readonly string DEFAULT_INSTANCE_ID = "1";

		/// <summary>
		/// Script block calling the client's doRestart(); Restart, ChangeDbAliasPasswords and
		/// SetNewPassword register it to send the browser back through the logon flow.
		/// </summary>
		private static readonly string RESTART_SCRIPT =
			"<script language=\"javascript\">doRestart();</script>";

		/// <summary>
		/// Raw query string of the current request; HasQuerystringParameter and the showEmpty test
		/// match commands against it as substrings or as a whole, not as parsed keys.
		/// </summary>
		private string m_QueryString = string.Empty;
		/// <summary>
		/// LoadReport query value; HandleCommands loads that report only when none of the earlier
		/// commands in its chain matched.
		/// </summary>
		private string m_ReportGuid = string.Empty;
		/// <summary>
		/// Folder, relative to the page, that holds generated report files; set to "temp" in
		/// Page_Load and used as the prefix of every report URL built here.
		/// </summary>
		private string m_TempFolder = string.Empty;
		/// <summary>
		/// Set once per request by GetInstanceID and passed to every connector call, so one session
		/// can drive several report instances side by side.
		/// </summary>
		private string m_InstanceId = string.Empty;
		/// <summary>
		/// Connector read from the session at the start of each request; all report, selection,
		/// export and logon work goes through it.
		/// </summary>
		private TORVODEXConnector m_Connector = null;

		#region Webdesigner generated Variables
        protected System.Web.UI.HtmlControls.HtmlForm L2;
		protected System.Web.UI.WebControls.Label lbl_Loading;
        protected EvroLix.WebServices.Controls.LoginControl LoginControl1;
        protected EvroLix.WebServices.Controls.ChangePasswordControl ChangePasswordControl1;
        protected EvroLix.WebServices.Controls.ChangeAliasPasswordsControl ChangeAliasPasswordsControl1;
        protected EvroLix.WebServices.Controls.SetPasswordControl SetPasswordControl1;
        
        protected System.Web.UI.HtmlControls.HtmlGenericControl errorContainer;
		protected System.Web.UI.WebControls.Panel pnlErrorMessage;
		protected System.Web.UI.WebControls.Panel pnlErrorMessageContent;
		protected System.Web.UI.WebControls.Panel PanelCompanyLogo;
		protected System.Web.UI.WebControls.Panel PanelBannerLeft;
		protected System.Web.UI.WebControls.Panel PanelBannerRight;
        protected System.Web.UI.WebControls.Label L_ProductName;
		protected System.Web.UI.WebControls.Label LabelCaption;
		protected System.Web.UI.HtmlControls.HtmlGenericControl messageDIV;
		protected System.Web.UI.WebControls.Label LabelErrorMessage;
		#endregion

		/// <summary>
		/// Runs in a fixed order on every request: cache headers, request state, hiding all panels,
		/// storing portal values, then one of three paths. The fields must be filled before
		/// SetControlInvisible and the dispatch, because every handler reads m_Connector,
		/// m_InstanceId and m_QueryString.
		/// </summary>
		protected void Page_Load(object sender, System.EventArgs e)
		{
            Log.WriteInfo(LogIDs.EnteringEmptyPageLoad);
            Log.WriteInfo(LogIDs.EmptyPageQueryString, Util.GetQueryString(Request));
			
			// Set this property to tell browsers not to cache this response
			Response.Cache.SetCacheability(System.Web.HttpCacheability.NoCache);

			// Set this property to tell intermediary appliances not to cache
			Response.Cache.SetNoStore();

			// Set this property to tell intermediary appliances that the Response
			// has expired. As a result, reverse proxies will not attempt to serve
			// a stale cached copy.
			Response.Cache.SetExpires(DateTime.UtcNow.AddMinutes(-1));

            this.lbl_Loading.Text = Resources.Strings.DL_LoadingText;

			m_QueryString = Util.GetQueryString(Request);

			m_TempFolder = "temp";
			m_ReportGuid = Util.GetQueryStringValue(Server, Request, "LoadReport");
			m_InstanceId = GetInstanceID();
			// Every later branch uses this connector, so a connector must already be stored in the
			// session before any command runs.
			m_Connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			// Starts from a page with every panel hidden and the session login flag cleared; only
			// the chosen handler makes its own control visible again.
			SetControlInvisible();

			// Portal token and failure URL are stored before the dispatch, so they are kept even
			// when the login control is shown instead of a command.
			PreparePortalIntegration();

            // A browser coming back from the pick list to a connector that has neither started nor
            // logged in is sent to default.aspx, and no command runs.
            if (!m_Connector.isExeStarted && !m_Connector.isUserLogedIn && this.Request.QueryString.Get("backFromPicklist") == "1")
            {
                this.Response.Redirect("./default.aspx");
            }
            else if (ShowLoginControl())
			{
                // The manual logon setting decides whether the login control may appear; when it
                // is off, the user gets an information message in black instead.
                if (WebServicesEnvironment.Singleton.WSSettings.AllowManualLogon)
                {
                    Log.WriteInfo(LogIDs.EmptyShowLoginControl);
                    // Session flag mirrors the control's visibility so that other requests can see
                    // the login control is open.
                    TORVODEXSessionVariables.Instance.LoginControlIsVisible = true;
                    this.LoginControl1.Visible = true;
                }
                else
                {
                    ShowErrorMessage(Resources.Strings.LABEL_INFO_MESSAGE_NO_MANUAL_LOGON, false);
                }
            }
			else
			{
				// Reached only when no login is due, so every command handler runs for a session
				// that does not currently need the login control.
				HandleCommands();
			}

			Log.WriteInfo(LogIDs.LeavingEmptyPageLoad);
		}

		/// <summary>
		/// Routes the request. Requests without form fields and directLinkEx requests go through an
		/// ordered chain of query tests where the first match wins. Posts that carry form fields go
		/// to the write-back branch. Order matters because HasQuerystringParameter matches
		/// substrings of the whole query string, so a command name that appears inside another
		/// parameter's name or value can trigger an earlier branch.
		/// </summary>
		private void HandleCommands()
		{
			// A directLinkEx request is routed to the command chain even when the form has fields;
			// any other request with form fields is handled as a write back.
			if ( Request.QueryString.Get("directLinkEx") != null || Request.Form.Count == 0 )
			{
				// Portal error display: redirects to the stored failure URL when both portal
				// values are in the session; otherwise nothing is written for this command.
				if ( HasQuerystringParameter("showPortalErrorMessage") )
				{
					this.SavePortalintegrationValues();
				}
				else if (Request.QueryString.Get("showFailedConnections") != null)
				{
					ShowFailedConnections();
				}
				else if (Request.QueryString.Get("showGeneralError") != null)
				{
					ShowGeneralError();
				}
				else if (Request.QueryString.Get("showErrorMessage") != null)
				{
					// Shows the query value as a red error; ShowErrorMessage HTML-encodes it
					// before it reaches the label.
					ShowErrorMessage(Request.QueryString.Get("showErrorMessage"), true);
				}
				else if (Request.QueryString.Get("AjaxRequestError") != null)
				{
					string errorMsg = Request.QueryString.Get("Msg");
					ShowErrorMessage(errorMsg, true);
				}
				else if ( m_ReportGuid != null )
				{
                    Log.WriteInfo(LogIDs.EmptyLoadReport);

					Response.Redirect("./" + m_TempFolder + "/" +
						m_Connector.loadReport(m_ReportGuid, string.Empty, m_InstanceId) +
						"?sessionId=" + Session.SessionID +
                        "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth);
				}
				else if ( HasQuerystringParameter("PickListMemberChange") )
				{
					// GetCell drops the first three characters of ControlName to get the cell name
					// the connector expects.
					string cell = GetCell();
					string value = Request.QueryString.Get("Value");
					Response.Redirect("./" + m_TempFolder + "/" +
						m_Connector.PickListMemberChange(cell, value, m_InstanceId) +
						"?sessionId=" + Session.SessionID +
                        "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth);
				}
				else if ( HasQuerystringParameter("PickListMemberCollapse") )
				{
					string cell = GetCell();
					string value = Request.QueryString.Get("Value");
					// Collapse only changes connector state and writes no redirect, so the
					// response is the empty page.
					m_Connector.PickListMemberCollapse(cell, value, m_InstanceId);
				}
				else if ( HasQuerystringParameter("PickListMemberExpand") )
				{
					string cell = GetCell();
					string value = Request.QueryString.Get("Value");
					// Unlike the change command, the expand redirect carries no session id or POV
					// width.
					Response.Redirect("./" + m_TempFolder + "/" +
						m_Connector.PickListMemberExpand(cell, value, m_InstanceId));
				}
				else if ( Request.QueryString.Get("directLink") != null )
				{
					// check bufferSelChange
					string bsc = Request.QueryString.Get("bufferSelChange");
					// With bufferSelChange on, the parameters come from this request and are
					// stored for their instance; otherwise they are read back from what an earlier
					// request stored in Application state.
					DirectLink directLinkParameters = DirectLink.IsParameterOn(bsc) ? GetDirectLinkParametersForBufferSelectionChange() : GetDirectLinkParameters();
					if (directLinkParameters == null)
					{
						// With no stored parameters for this instance and session, the
						// empty-direct-link error is shown as a plain message, because a null
						// parameter set skips the custom error page and login choices.
						this.HandleDirectLinkException(null, Resources.Strings.ErrorEmptyDirectLinkException);
					}
					else
					{
                        // First round trip: registers a script that reloads this page as
                        // directLinkEx with client locale values added.
                        this.PrepareDirectLink(directLinkParameters);
					}
				}
				else if ( Request.QueryString.Get("directLinkEx") != null )
				{
					// Second round trip: reads the stored parameters again and adds the values the
					// client script appended (HN, HL, HT and possibly CL) before executing the
					// link.
					DirectLink directLinkParameter = this.GetDirectLinkParameters();
					directLinkParameter.AddAdditionalParameters(Request);					
					this.ExecuteDirectLink(directLinkParameter);
				}
				else if ( Request.QueryString.Get("goBack") != null )
				{
					this.GoBack();
				}
				else if ( Request.QueryString.Get("RenderReport") != null )
				{
					this.RenderReport();
				}
				else if ( Request.QueryString.Get("exportToExcel") != null )
				{
					// An export needs a logged-in connector; otherwise the client is only told to
					// restart.
					if (!m_Connector.isUserLogedIn)
					{
						this.Restart();		
					}
					else
					{
						ExportToExcel();
					}
				}
				else if ( Request.QueryString.Get("ExportReport") != null )
				{
					// Same logon check as the Excel export; without a logged-in connector the
					// client restarts.
					if (!m_Connector.isUserLogedIn)
					{
						this.Restart();		
					}
					else
					{
						this.ExportReport();
					}
				}
				else if (Request.QueryString.Get("backFromPickList") != null)
				{
					// Coming back from the pick list manager window: applies or cancels the picked
					// elements, depending on the return value stored in the session.
					this.ShowPickListManagerResult();
				}
				else if ( Request.QueryString.Get("loadPDF") != null )
				{
					Log.WriteInfo(LogIDs.EmptyLoadPdf);
					// Redirects to the PDF file the connector produces for this instance.
					Response.Redirect("./" + m_TempFolder + "/" + m_Connector.loadPDF(m_InstanceId, string.Empty));
				}
				else if ( Request.QueryString.Get("ListViewName") != null )
				{
					this.HandleDynamicListView();
				}
				else if ( Request.QueryString.Get("doLogout") != null )
				{
					this.Logout();
				}
				else if ( Request.QueryString.Get("doShutdown") != null )
				{
					// Shuts down the instance named by CloseInstanceId, which may differ from
					// m_InstanceId.
					this.Shutdown(Request.QueryString.Get("CloseInstanceId"));
				}
				else if ( Request.QueryString.Get("doRestart") != null )
				{
					this.Restart();
				}
				else if ( HasQuerystringParameter("RMPOVSelChange"))
				{
					this.ChangePOVSelection();
				}
				else if ( HasQuerystringParameter("RMControlSelChange"))
				{
					this.ChangeControlSelection();
				}
				else if ( HasQuerystringParameter("DoAction"))
				{
					ExecuteDoAction();
				}
				else if ( HasQuerystringParameter("RMButtonClick"))
				{
					this.ExecuteButtonClick();
				}
				else if ( HasQuerystringParameter("FinishJump"))
				{
					ExecuteFinishJump();
				}
				else if ( HasQuerystringParameter("FinishAction"))
				{
					this.ExecuteFinishAction();
				}
				else if ( HasQuerystringParameter("changePassword") )
				{
					ChangeCOSPassword();
				}
				else if ( HasQuerystringParameter("changeAliasPasswords") )
				{
					ChangeDbAliasPasswords();
				}
				else if ( m_QueryString == "showEmpty" )
				{
					// Exact match: the whole query string must be showEmpty, with no further
					// parameters.
					this.LoginControl1.Visible = false;
					// Disables the title bar's BACK button. In browsers where window.innerWidth is
					// not a number, it also stretches the report frame body to 2000px. Each part
					// sits in try/catch so missing frames raise no script error.
					string disableBackButtonScript =
						"<script>try {" +
						"   this.parent.topFrame.disableButton(\"BACK\");" +
						"} catch(ex) {}" +
						"try {" +
						"   if( typeof( window.innerWidth ) == 'number' ) { " +
						"   } else " +
						"    this.parent.reportFrame.document.body.style.height = \"2000px\";" +
						"} catch(ex) {}"
						+ "</script>";
					ClientScript.RegisterStartupScript(this.GetType(), "disableBackButton", disableBackButtonScript);

				}
				else if ( HasQuerystringParameter("setNewPassword") )
				{
					SetNewPassword();
				}
				else if ( HasQuerystringParameter("selectPickListManagerElement") )
				{
					this.SelectPickListManagerElement();
				}
				else if ( HasQuerystringParameter("throwError"))
				{
					// Shows the decoded throwError value as a red error and enables BACK in the
					// title bar.
					string errormessage = Util.GetQueryStringValue(Server, Request, "throwError");

					ShowErrorMessage(errormessage, true);

					string enableBackButtonScript = "<script>try {"
													+ "this.parent.topFrame.enableButton(\"BACK\");"
													+ "}catch(ex){}</script>";
					Page.ClientScript.RegisterStartupScript(this.GetType(), "enableBackButton", enableBackButtonScript);
				}

				else if (IsPostBack)
				{
					// Unknown commands throw only on postback; an unmatched first request just
					// renders the empty page.
					Log.WriteInfo(LogIDs.EmptyReceiveUnknownCommand, m_QueryString);
					throw new UnkownCommandException();
				}
			}
			else	// HandleWriteback
			{
				// Check if we have write back request
				if ( Request.Form.Get("Cmd") != null &&
					Request.Form.Get("Cmd").ToLower().IndexOf("rwc", StringComparison.Ordinal) > -1 )
				{
					// Chosen when the Cmd form field contains "rwc" in any letter case; the whole
					// form is then handed to the connector.
					ExecuteWriteBack();
				}
				// Probably SetPassword dialog is closed with OK or Cancel button
				else if ( Request.Form.AllKeys[1].ToLower().IndexOf("password", StringComparison.Ordinal) > -1 &&
					HasQuerystringParameter("setNewPassword=") )
				{
					// The remaining posts are told apart by the second form key. If it contains
					// "password", the post came from one of the password dialogs. These tests read
					// AllKeys[1], so the form must carry at least two keys. A SetPassword post
					// also has setNewPassword= in its query string.
					SetNewPassword();
				}
				else if ( Request.Form.AllKeys[1].ToLower().IndexOf("password", StringComparison.Ordinal) > -1 &&
					m_QueryString.IndexOf("changeAliasPasswords=", StringComparison.Ordinal) < 0 )
				{
					// A password post without changeAliasPasswords= in the query string shows the
					// change password control, unless a skipped connection failure suppresses it.
					ShowChangePasswordControl();
				}
				else if ( Request.Form.AllKeys[1].ToLower().IndexOf("password", StringComparison.Ordinal) > -1  &&
					m_QueryString.IndexOf("changeAliasPasswords=", StringComparison.Ordinal) >= 0 )
				{
					// An alias password post shows the alias control again or logs out, as decided
					// by ChangeDbAliasPasswords.
					ChangeDbAliasPasswords();
				}
				else
				{
					// if no specific command found do nothing but shutdown instance
					Shutdown(string.Empty);
				}
			}

		}

		/// <summary>
		/// Gets the name of the cell represented by this request.
		/// </summary>
		/// <returns>The name of the cell in the query string of this request.</returns>
		private string GetCell()
		{
			// ControlName must hold at least three characters; Remove(0,3) drops them, e.g.
			// "xyzB3" becomes "B3".
			string cell = Request.QueryString.Get("ControlName");
			cell = cell.Remove(0,3);
			return cell;
		}

		/// <summary>
		/// Gets the instance identifier out of the querystring.
		/// </summary>
		/// <returns>The instance identifier or the DEFAULT_INSTANCE_ID instance id if querystring does not contain any instance id.</returns>
		private string GetInstanceID()
		{
            // Values are trimmed, and "undefined" in any letter case maps to the default, e.g. " 3
            // " gives "3" and "Undefined" gives "1".
            string iid = Util.GetQueryStringValue(Server, Request, "InstanceId");
            if ( string.IsNullOrEmpty(iid) )
				return DEFAULT_INSTANCE_ID;

            iid = iid.Trim();

            if ( string.Compare (iid, "undefined", StringComparison.OrdinalIgnoreCase) == 0 )
                return DEFAULT_INSTANCE_ID;

            return iid;
		}

		/// <summary>
		/// set the right instance id for direct link based on param
		/// </summary>
		/// <param name="instanceId"></param>
		/// <returns></returns>
		private string SetInstanceIdForDirectLink(string instanceId)
		{
			// Turns a direct link's InstanceId into the id string to use: numbers are kept, "new"
			// gets a fresh number, and anything else gets the default.
			string id;
			// id must be a number so we have to check this
			try
			{
				// Numeric ids are normalised through int, e.g. "007" becomes "7"; Convert.ToInt32
				// returns 0 for null, so a missing id becomes "0".
				id = (Convert.ToInt32(instanceId)).ToString(System.Globalization.CultureInfo.InvariantCulture);
			}
			catch(Exception )
			{
				// clear id because in case of a invalid id
				// the server should start a new instance
				// the parameter value can be "new"
				// "new" starts a new instance, every other id starts the default instance, currently "1"
				id = DEFAULT_INSTANCE_ID;
				// Non-numeric input falls back to the default id unless it is exactly "new", which
				// is compared case-sensitively.
				if (String.CompareOrdinal(instanceId,"new")==0)
				{
					// Session wide instance count is the number of valid running instances
					ArrayList validInstances = TORVODEXSessionVariables.Instance.validInstances;
					// Searches for a free number starting at Count+1. With valid instances "1" and
					// "3", Count+1 is 3, which is taken, so the loop stops at 4 and the result is
					// "4".
					int ItemCount = validInstances.Count+1;
					// make that sure the id in statement is norer used
					for(;validInstances.Contains(ItemCount.ToString(System.Globalization.CultureInfo.InvariantCulture));ItemCount++ )
					{
					}

					id = ItemCount.ToString(System.Globalization.CultureInfo.InvariantCulture);
				}
			}

			return id;
		}

		/// <summary>
		/// Returns true if we have the given parameter in this.m_QueryString
		/// </summary>
		/// <param name="parameter">The parameter which is searched in this.m_QueryString.</param>
		/// <returns>Returns true if we have the given parameter in this.m_QueryString</returns>
		private bool HasQuerystringParameter(string parameter)
		{
			// Ordinal, case-sensitive substring test on the raw query string, so "FinishJump" also
			// matches inside any longer name or value that contains it.
			if ( m_QueryString.IndexOf(parameter, StringComparison.Ordinal) > -1 )
				return true;

			return false;
		}

		/// <summary>
		/// Gets the direct link parameters out of the session.
		/// </summary>
		/// <returns>The direct link parameters or null if there aren't any direct link parameters available
		/// for this HttpSession.</returns>
		/// <remarks>We need to access these parameters by using the synchronization objects only to protect
		/// Application.Item object against concurrent modifyings.</remarks>
		private DirectLink GetDirectLinkParameters()
		{
			DirectLink parameters;
			// The key joins instance and session, e.g. instance "1" and session "abc" give
			// "DL_1_abc", so each instance in each session has its own stored link.
			lock ( Default.DirectLinkLock )
			{
				parameters = this.Application["DL_" + this.m_InstanceId + "_" + Session.SessionID] as DirectLink;
			}

			return parameters;
		}

		/// <summary>
		/// creates a queryString from params and
		/// encodes them to a URL string to use it inside buffer selection change
		/// </summary>
		/// <returns></returns>
		private DirectLink GetDirectLinkParametersForBufferSelectionChange()
		{
			// Builds the parameters from this request. A load failure is logged and shown as an
			// error, but the partly filled object is still stored and returned.
			DirectLink directLinkParameters = new DirectLink();
			try
			{
				directLinkParameters.LoadParameters(Request);
			}
			catch (Exception e)
			{
				Log.WriteDebug(e);				
				ShowErrorMessage(e.Message, true);
			}
			
			// Saves direct Link parameters on save Instance id
			string instanceId = directLinkParameters.GetParameterValue("InstanceId");
			// Stored under the instance id named in the link, which may differ from m_InstanceId,
			// so a later GetDirectLinkParameters for that instance finds it.
			if (!(instanceId == null))
			{
				lock(Default.DirectLinkLock) 
				{
					this.Application.Set("DL_" + instanceId + "_" + Session.SessionID, directLinkParameters);
				}
			}

			// return the populated directLinkParameter
			return directLinkParameters;
		}

		/// <summary>
		/// prepare the session memory and restart the client with a special query string
		/// </summary>
		/// <param name="parameters">a valid <see cref="DirectLink"/> instance with direct link parameters</param>
		private void PrepareDirectLink(DirectLink parameters)
		{
            string Query_String = m_QueryString;
            // Renaming the key makes the reloaded request hit the directLinkEx branch of
            // HandleCommands instead of preparing again. Single quotes are then escaped because
            // the query string is placed inside a single-quoted JavaScript string below.
            Query_String = Regex.Replace(Query_String, "directLink=", "directLinkEx=", RegexOptions.IgnoreCase);

			// save all keys and data of the current query string, but avoid single quotes!
            Query_String = Util.EscapeStringParameter('\'', Query_String);

			string Add_Parameters = "<script>\n";
			// HN, HL and HT carry number format, locale strings and time zone, computed by
			// functions of the parent frame.
			Add_Parameters += "var hn='&HN=' + encodeURI(parent.toLocaleNumDemo()); \n";
			// Adapt locale string if it was not given as work around of a Firefox-Bug (on browser/client side wrong number detected
			// on UNIX servers)
            Add_Parameters += "var hl='&HL=' + encodeURI(parent.toLocaleStringArray()); \n";
            Add_Parameters += "var ht='&HT=' + encodeURI(parent.calculateTimeZone()); \n";
			Add_Parameters += "var cl=''; \n";
			// CL is added from the browser's userLanguage only when the link carries no CL value,
			// and only in browsers that provide clientInformation.
			if (!HasClientLanguageKey(parameters))
			{
				Add_Parameters += "if ( this.clientInformation ) cl='&CL=' + encodeURI(this.clientInformation.userLanguage); \n";
			}

            // The resulting URL has the form ./empty.aspx?<query with
            // directLinkEx>&HN=..&HL=..[&CL=..]&HT=.., in the order hn, hl, cl, ht.
            Add_Parameters += "this.location.href = './empty.aspx?" + Query_String + "'+hn+hl+cl+ht; \n";
            Add_Parameters += "</script>";

			ClientScript.RegisterStartupScript(this.GetType(), "extendDirectLinkRequest", Add_Parameters);
		}

		/// <summary>
		/// Returns true, if key "CL" is available
		/// </summary>
		/// <param name="parameters">All key value pairs extracted from the direct link</param>
		/// <returns>true, if key is available in the key value pair list</returns>
		private bool HasClientLanguageKey (DirectLink parameters) 
		{
			// An empty CL value counts as absent, so the browser language is then added.
			string clientLanguageKey = parameters.GetParameterValue ("CL");
			return ! string.IsNullOrEmpty(clientLanguageKey);
		}

		/// <summary>
		/// executes the direct link, showing login if connection is failed
		/// redirects to the java script error page in case of exception
		/// </summary>
		/// <param name="parameters">a valid <see cref="DirectLink"/> instance with direct link parameters</param>
		private void ExecuteDirectLink(DirectLink parameters)
		{
            // Runs the stored link through the connector. It then either sends a raw response (an
            // NUnit file, report tree HTML or tree XML) or loads the resulting report into the
            // frames; each failure type leads to a different screen.
            Log.WriteInfo(LogIDs.EmptyExecuteDirectLink);

			string ret;
			try
			{
                // Reuses the session's COS wrapper, or creates one and stores it for later direct
                // links.
                COSWrapper cosWrapper = GetOrCreateCosWrapper();

                // do direct link
				ret = m_Connector.DoDirectLink(parameters, cosWrapper, Session.LCID);

				// extended functionality (NUnit)
				if ( DirectLink.IsParameterOn(parameters.GetParameterValue("Nunit")) )
				{
					// The NUnit option is tested before the length check, and it replaces the
					// whole response with the file named by the connector's result.
					ExecuteNUnitRequest(ret);
					return;
				}

				// ReportTree and getReportTreeAsXml apply only when the connector returned
				// content; for them the result is XML text, not a file name.
				if ( ret.Length > 0 )
				{
                    if (DirectLink.IsParameterOn(parameters.GetParameterValue("ReportTree")))
					{
						ExecuteReportTreeRequest(ret);
						return;
					}

                    if (DirectLink.IsParameterOn(parameters.GetParameterValue("getReportTreeAsXml")))
                    {
                        ExecuteReportTreeAsXmlRequest(ret);
                        return;
                    }
				}
			}
			catch (LoginCannotConnectToDBException lcce)
			{
				Log.WriteDebug(lcce);
				// These flags make the next requests show the failed connection list without login
				// and without the skip button, and clear the direct link failure.
				TORVODEXSessionVariables.Instance.ShowFailedConnections = true;
				TORVODEXSessionVariables.Instance.ShowLogin = false;
				TORVODEXSessionVariables.Instance.DirectLinkFailed = false;
				TORVODEXSessionVariables.Instance.SkipSkipButton = true;
				this.ShowFailedConnections();
				return;
			}
            catch (DirectLinkSingleReportCatalogException dlsrce)
            {
				Log.WriteDebug(dlsrce);
                // A single report catalog failure shows its message and collapses the top
                // frameset.
                this.ShowDirectLinkErrorMessageForSingleReportCatalogException(dlsrce.Message);
                return;
            }
			catch (Exception e )
			{
				Log.WriteDebug(e);
                Log.WriteInfo(LogIDs.EmptyShowLoginControl);
                Log.WriteError(LogIDs.EmptyDirectLinkFailure);

				// Any other failure goes to the custom error page, the login control or an error
				// message, chosen from the link's parameters.
				HandleDirectLinkException(parameters, e.Message);

				return;
			}
			// Reached only when no raw response was written and no exception occurred.
			this.LoadDirectLinkedReport(parameters, ret);
		}

        private static COSWrapper GetOrCreateCosWrapper()
        {
            // The new wrapper is stored back in the session so the next direct link reuses the
            // same one.
            COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
            if (cosWrapper == null)
            {
                cosWrapper = new COSWrapper();
                TORVODEXSessionVariables.Instance.CurrentCOSWrapper = cosWrapper;
            }

            return cosWrapper;
        }

		private void HandleDirectLinkException(DirectLink directLinkParameters, string errorMessage)
		{
			// Failure flag and message are saved first, so a later showGeneralError request can
			// still show them even when this request ends with the login control.
			TORVODEXSessionVariables.Instance.DirectLinkFailed = true;
			TORVODEXSessionVariables.Instance.GeneralErrorMessage = errorMessage;
			if (directLinkParameters == null)
			{
				ShowErrorMessage(errorMessage, true);
				return;
			}

			// A custom error page is used only when RedirectError is on and RedirectErrorPage maps
			// to an existing file ending in .htm or .html, in any letter case.
			if(GetDirectLinkRedirectErrorParameter(directLinkParameters))
			{
				string errorPage = this.GetDirectLinkRedirectErrorPageParameter(directLinkParameters);
				if(!string.IsNullOrEmpty(errorPage))
				{
					string mapPath = Server.MapPath(errorPage);
					if(File.Exists(mapPath) && Regex.IsMatch(Path.GetExtension(mapPath), @"^\.html?$", RegexOptions.IgnoreCase))
					{
						try
						{
							string page = File.ReadAllText(mapPath);
							TORVODEXSessionVariables.Instance.LoginControlIsVisible = false;
							LoginControl1.Visible = false;
							// Writes the page with each occurrence of that fixed string replaced
							// by the HTML-encoded message, and hides the login control.
							Response.Write(page.Replace("F1F11ED4-81A0-4c88-A580-C6B49AD4284D", HttpUtility.HtmlEncode(errorMessage)));
							return;
						}
						catch (Exception ex)
						{
							// A read failure is only logged; processing then falls through to the
							// login or message choice below.
							Log.WriteDebug("DirectLink redirection to error page failed! Exception:" + ex);
						}
					}
				}
			}

			string showLogin = directLinkParameters.GetParameterValue("ShowLogin");
			// ShowLogin "1" or "2" asks for the login control; any other value, including none,
			// leads to the error message.
			bool doShowLogin = (string.CompareOrdinal(showLogin, "1") == 0  ||  string.CompareOrdinal(showLogin, "2") == 0 );
			if (WebServicesEnvironment.Singleton.WSSettings.AllowManualLogon)
			{
				if (doShowLogin)
				{
					// Showing login clears the failure flag and message, so the login is not
					// followed by an error display.
					TORVODEXSessionVariables.Instance.LoginControlIsVisible = true;
					TORVODEXSessionVariables.Instance.DirectLinkFailed = false;
					TORVODEXSessionVariables.Instance.GeneralErrorMessage = string.Empty;
					LoginControl1.Visible = true;
					return;
				}
			}
			ShowErrorMessage(errorMessage, true);
		}

		public bool GetDirectLinkRedirectErrorParameter(DirectLink parameters)
		{
			// A missing value means off; otherwise DirectLink.IsParameterOn decides.
			string redirectError = parameters.GetParameterValue("RedirectError");
			if (redirectError == null)
				return false;
			return DirectLink.IsParameterOn(redirectError);	
		}

		public string GetDirectLinkRedirectErrorPageParameter(DirectLink parameters)
		{
			// A missing page name gives an empty string, which HandleDirectLinkException treats as
			// no custom page.
			string redirectErrorPage = parameters.GetParameterValue("RedirectErrorPage");
			if (redirectErrorPage == null)
				return string.Empty;
			return redirectErrorPage;
		}

        /// <summary>
		/// executes a NUnit request and displays the NUnit results
		/// </summary>
		/// <param name="reportName">fileName to load</param>
		private void ExecuteNUnitRequest(string reportName)
		{
			// The path is <RealPath>/temp/<reportName>, built with the platform's separator, and
			// the file becomes the whole response.
			string Docfile = m_Connector.RealPath + Path.DirectorySeparatorChar + m_TempFolder + Path.DirectorySeparatorChar + reportName;

			Response.Clear();
			Response.WriteFile(Docfile);
			Response.End();
		}

		/// <summary>
		/// Executes a XML ReportTree request
		/// </summary>
		/// <param name="reportName">Name of the report to load.</param>
		private void ExecuteReportTreeRequest(string reportName)
		{
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.XmlResolver = null;
            // The argument is XML text, not a file name; with XmlResolver set to null, no external
            // resources are fetched while parsing.
            xmlDoc.LoadXml(reportName);

            XmlWriterSettings settings = new XmlWriterSettings();
			settings.Indent = true;
			settings.IndentChars = "\t";

			StringBuilder outStrBuilder = new StringBuilder();
            XmlWriter.Create(outStrBuilder);
            XslCompiledTransform tranformer = new XslCompiledTransform();

			// tree1.xsl, next to the page, turns the tree XML into the HTML that replaces this
			// page's response.
			tranformer.Load(Server.MapPath("tree1.xsl"));

			StringBuilder sb = new StringBuilder();
			StringWriter sw = new StringWriter(sb);
			tranformer.Transform(xmlDoc, null, sw);

			this.ExecuteRequestHelper(sb.ToString());
		}

        /// <summary>
        /// Executes a report tree as xml request.
        /// </summary>
        /// <param name="reportName">Name of the report.</param>
        private void ExecuteReportTreeAsXmlRequest(string reportName)
        {
            this.ExecuteRequestHelper(reportName);
        }

		/// <summary>
		/// Executes the request helper.
		/// </summary>
		/// <param name="content">The content.</param>
		private void ExecuteRequestHelper(string content)
		{
			// Clears whatever was buffered, writes only the content and ends the request, so no
			// page markup follows it.
			Response.Clear();
            Response.Write(content);
			Response.End();
		}

		/// <summary>
		/// set vsible parameters from direct link
		/// </summary>
		/// <param name="parameters"></param>
		/// <returns></returns>
		private string PreSetParameters(DirectLink parameters)
		{
            // Maps showTopFrame to a title bar parameter. A missing value gives "". "false" in any
            // letter case, or "0", gives "&showTopFrame=0". Any other value, e.g. "yes", gives
            // "&showTopFrame=1".
            if ( parameters == null )
				return string.Empty;
			
			
            string tempString = parameters.GetParameterValue("showTopFrame");
			if ( tempString == null)
			{
				return string.Empty;
			}
            if ( tempString.ToLower().Equals("false") || tempString.Equals("0"))
			{
				return "&showTopFrame=0";
			}
			return "&showTopFrame=1";
		}

		/// <summary>
		/// loads report which comes with direct link
		/// sets user interface in respect of direct link
		/// </summary>
		/// <param name="reportName">the report which came from direct link</param>
		/// <param name="parameters">usefull parameters send with direct link</param>
		private void LoadDirectLinkedReport(DirectLink parameters, string reportName)
		{
			Log.WriteInfo(LogIDs.EmptyExecuteDirectLink);

			// The flag stays true if the helper throws, so a failed load is still marked as a
			// failed direct link; it is cleared only after the script has been registered.
			TORVODEXSessionVariables.Instance.DirectLinkFailed = true;
			this.LoadDirectLinkedReportHelper(parameters, reportName);
			TORVODEXSessionVariables.Instance.DirectLinkFailed = false;
		}

		/// <summary>
		/// hilper method
		/// </summary>
		/// <param name="reportName">fileName to load</param>
		/// <param name="directLinkParameters">list of parameters send with DirectLink</param>
		private void LoadDirectLinkedReportHelper(DirectLink directLinkParameters, string reportName)
		{
			// Builds one client script that reloads the title bar, sets up or hides the report
			// tree frame, and replaces this document with the report.
			string instanceId = directLinkParameters.GetParameterValue("InstanceId");

			string JSParameters = this.PreSetParameters(directLinkParameters);
			string ButtonsOnlyParameters = RequestHelper.GetToolBarButtonControlParametersOnly(directLinkParameters);
			// For InstanceId "new" in any letter case, the title bar gets only "&InstanceId=new"
			// plus button parameters, and the showTopFrame value is dropped. Otherwise
			// showTopFrame and the button parameters are kept, e.g. "&showTopFrame=0&<buttons>".
			if (String.Compare(instanceId, "new", StringComparison.OrdinalIgnoreCase) == 0)
			{
				// new unique it is always the default instance id
                JSParameters = "&InstanceId=new";
				if (ButtonsOnlyParameters.Length > 0) 
				{
					JSParameters += "&"+ButtonsOnlyParameters;
				}
			} 
			else 
			{
				if (ButtonsOnlyParameters.Length > 0) 
				{
					JSParameters += "&"+ButtonsOnlyParameters;
				}
			}
			string reloadTopFrame = "if (this.parent.topFrame != null)\n"
				+ "\tthis.parent.topFrame.location.replace('./titlebar.aspx?enableButtons=true"+JSParameters+"');\n";

			string reloadLeftFrame;
			if (ShowReportTree(directLinkParameters))
			{
				Log.WriteInfo(LogIDs.ShowTree);

				// Tree data is loaded for the instance only when the session's tree has no root
				// yet.
				if (!TORVODEXSessionVariables.Instance.LodReportTree.HasRoot)
				{
					m_Connector.LoadRepositoryTree(m_InstanceId);
				}

				// With the tree shown, the bottom frameset is widened to the parent's
				// reportTreeFrameWidth, the right frameset columns become '9,*' and
				// ReportPane.aspx is loaded in the left frame.
				reloadLeftFrame = "if (this.parent.leftFrame != null) {\n"
					+"\tif (this.parent.document.getElementById(\"bottomFrameset\") != null) {\n"
					+ "       this.parent.document.getElementById(\"bottomFrameset\").cols = this.parent.reportTreeFrameWidth + ',*';\n"
					+ "       this.parent.document.getElementById(\"rightFrameset\").cols = '9,*'; \n"
					+"    }\n"
					+"\tthis.parent.leftFrame.location.replace(\"./Forms/ReportPane.aspx?load\");\n"
					+"}\n";
			}
			else
			{
				Log.WriteInfo(LogIDs.DontShowTree);

				// With the tree hidden, the bottom frameset's first column becomes 0 wide; the
				// left frame's page stays as it is.
				reloadLeftFrame = "if (this.parent.leftFrame != null) {\n"
					+"\tif (this.parent.document.getElementById(\"bottomFrameset\") != null)\n"
					+"\t\tthis.parent.document.getElementById(\"bottomFrameset\").cols = \"0,*\";\n"
					+"}\n";
			}

			Log.WriteInfo(LogIDs.EmptyShowReport, reportName);

			string reloadRightFrame = string.Empty;
			// Without a report name the other frames are still reloaded, but this document stays
			// in place.
			if ((reportName != null) && (reportName.Length > 0))
			{
                string keepSessionParamString = string.Empty;
				if (DirectLink.IsParameterOn(directLinkParameters.GetParameterValue("keepSession")))
				{
					// With keepSession on, isKeepSession is set in the parent window before the
					// report replaces this page.
					keepSessionParamString = "this.parent.isKeepSession = true;\n";
				}
				reloadRightFrame = keepSessionParamString + "document.location.replace('./temp/" + reportName
                                    + "?sessionID=" + Session.SessionID + "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth
									+ "');\n";
			}
			string jsCode = "<script language=\"javascript\">\n"
                + reloadTopFrame
				+ reloadLeftFrame
				+ reloadRightFrame
				+ "</script>\n";
			// RegisterClientScriptBlock places the script near the top of the form, so it runs
			// while the page loads.
			this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "executeDirectLink", jsCode);
		}

		/// <summary>
		/// checks with method shows report tree
		/// </summary>
		/// <param name="parameters">parameters from direct link</param>
		/// <returns>true if tree must be shown</returns>
		private bool ShowReportTree(DirectLink parameters)
		{
			// Without link parameters, the connector's stored setting decides.
			if (parameters == null)
				return m_Connector.showTree;
			// Links opened as a dialog never show the tree.
			if (parameters.GetParameterValue("showAsOpenDialog") != null)
				return false;

			string showTreeString = parameters.GetParameterValue("showTree");
			// True only for a non-empty bufferSelChange value.
			bool bufferSelChange = (parameters.GetParameterValue("bufferSelChange") != null) &&
				(!string.IsNullOrEmpty(parameters.GetParameterValue("bufferSelChange")));
			// only posible if new instance
			if (!string.IsNullOrEmpty(showTreeString))
			{
				// An explicit showTree value wins. For a normal link it is stored in the connector
				// and kept for later requests; a buffer selection change only uses it for this
				// response.
				bool showTree = DirectLink.IsParameterOn(showTreeString); 
				if (!bufferSelChange)
				{
					m_Connector.showTree = showTree;
				} 
				else
					return showTree;
			}
		
		
			// buffer selection change before new instance,
			// so we ignore this and showTree must be false
			// else use the m_Connector.showTree which must be
			// set by the report tool
			else if (!bufferSelChange)
			{
                // With no showTree and no buffer selection change, a new instance gets no tree
                // without touching the stored setting, while any other instance has the stored
                // setting turned off.
                if (String.CompareOrdinal(parameters.GetParameterValue("InstanceId"), "new") == 0)
					return false;
				m_Connector.showTree = false;
			}
			
		
			// Also reached for a buffer selection change without showTree, which keeps the stored
			// setting as it is.
			return m_Connector.showTree;
		}

		/// <summary>
		/// Sets the value of the picked up picklist member.
		/// </summary>
		private void SelectPickListManagerElement()
		{
			// Toggles one pick list element through the connector and mirrors the change in the
			// session copy of that pick list.
			string plmName = Request.QueryString.Get("PLMButtonName");

			string plmUniqueName = Request.QueryString.Get("PLMUniqueName");
			string plmselString = Request.QueryString.Get("PLMSelected");
			// PLMSelected gives the current state: "0" means not yet selected, so the element gets
			// selected; any other value, including none, unselects it.
			bool plmSelected = true;
			if (String.Compare (plmselString, "0", true) == 0)
			{
				plmSelected = false;
			}
			string plmInstanceId = Request.QueryString.Get("InstanceId");
			Log.WriteInfo(LogIDs.EmptySelectPickListManagerElement, plmUniqueName);

			if ( plmSelected )
			{
				// The session copy is updated only when the connector reports success.
				if (m_Connector.UnselectPickListElementByName(plmName, plmUniqueName, plmInstanceId))
					this.ChangeSelectedProperty(plmName, plmUniqueName, false);
			}
			else
			{
				if (m_Connector.SelectPickListElementByName(plmName, plmUniqueName, plmInstanceId))
					this.ChangeSelectedProperty(plmName, plmUniqueName, true);
			}
		}

		/// <summary>
		/// Changes the selected property.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <param name="uniqueName">Name of the unique.</param>
		/// <param name="selected">if set to <c>true</c> [selected].</param>
		private void ChangeSelectedProperty(string key, string uniqueName, bool selected)
		{
			// Updates the first item whose unique name matches, ignoring case, then writes the
			// list back under both session keys; when nothing matches, the list is written back
			// unchanged.
			ArrayList arrayList = GetPickListArray(key);

			for ( int i = 0; i < arrayList.Count; i++ )
			{
				PickListItem picklistItem = (PickListItem) arrayList[i];
				if ( string.Compare(picklistItem.UniqueName, uniqueName, true) == 0 )
				{
					picklistItem.Selected = selected;
					break;
				}
			}

			SetPickListArray(arrayList, key);
		}

		/// <summary>
		/// Gets the pick list array.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		private ArrayList GetPickListArray(string key)
		{
			// Session keys are the key plus "PickListArray" or "PickListArraySave", e.g.
			// "Btn1PickListArray". When the working copy is gone, the saved copy is put back as
			// the working copy.
			ArrayList  plrdata = (ArrayList)Session[(key + "PickListArray")];
			if (plrdata == null)
			{
				plrdata = (ArrayList)Session[(key + "PickListArraySave")];
				Session[(key + "PickListArray")] = plrdata;
			}
			return plrdata;
		}

		/// <summary>
		/// Sets the pick list array.
		/// </summary>
		/// <param name="array">The array.</param>
		/// <param name="key">The key.</param>
		private void SetPickListArray(ArrayList array, string key)
		{
			// Both keys then refer to the same list object, so later edits through either key
			// affect both.
			Session[(key + "PickListArray")] = array;
			Session[(key + "PickListArraySave")] = array;
		}

		/// <summary>
		/// Use the result set from PickList Manager Window.
		/// </summary>
		private void ShowPickListManagerResult()
		{
			Log.WriteInfo(LogIDs.EmptyShowPickListManagerResult);

			// A return value of "1" in any letter case means OK; anything else is handled as
			// cancel.
			string result = TORVODEXSessionVariables.Instance.PickListReturnValue;
			// OK Button is pressed
			if (  string.Compare (result,"1",true) == 0 )
			{
				// If applying the picks fails, the connector's last error text is logged and then
				// thrown.
				if (m_Connector.SetPickedElementsIntoList(TORVODEXSessionVariables.Instance.PickListButtonName, m_InstanceId))
					this.ReloadCurrentReportFile();
				else 
				{
					Log.WriteError(LogIDs.EmptyThrowError, m_Connector.LastErrorText);
					throw new SetPickedElementsIntoListFailedException(m_Connector.LastErrorText);
				}
			}
			// Cancel Button is pressed
			else if (m_Connector.CancelPickListManager(TORVODEXSessionVariables.Instance.PickListButtonName, m_InstanceId))
			{
				// Cancel reloads the report only when the connector accepts the cancel; otherwise
				// the empty page is returned.
				this.ReloadCurrentReportFile();
			}
		}

		private void ReloadCurrentReportFile()
		{
			// The redirect carries only the session id, no POV width; with no current file,
			// nothing is written.
			string reportFile = m_Connector.CurrentReportFileName;
			if (reportFile != null)
				Response.Redirect("./" + m_TempFolder + "/" + reportFile + "?sessionId=" + Session.SessionID);
		}

		/// <summary>
		/// this method calles the expandNode.aspx site to
		/// request query result for dynamic list view type
		/// and starts redirect by himself to highlitghtTreeView.aspx
		/// if highlight must be done
		/// </summary>
		private void HandleDynamicListView()
		{
			Log.WriteInfo(LogIDs.EmptyHandleDynamicListView);

			// Server.Transfer runs expandNode.aspx within this request with the same query string
			// and ends this page's processing.
			Server.Transfer("expandNode.aspx?"+m_QueryString);
		}

		#region Commands

		/// <summary>
		/// Logs out the connector related to the instance given by the instance identifier.
		/// </summary>
		/// <param name="instanceId">The instance id.</param>
		/// <param name="showLoginControl">if set to <c>true</c> [show login control].</param>
		private void LogoutHelper(string instanceId, bool showLoginControl)
		{
            Log.WriteDebug("[EMPTY.ASPX][LogoutHelper] started");
			
			// Logs out only the given instance; an empty id is passed to the connector as it is.
			m_Connector.LogOut(instanceId);

			// The login control appears only when requested and manual logon is allowed. When
			// manual logon is off, an information message is shown even if no login was requested,
			// as with Shutdown.
			if (WebServicesEnvironment.Singleton.WSSettings.AllowManualLogon)
			{
				if (showLoginControl)
				{
					// we need to save values in this case and show the login control
					TORVODEXSessionVariables.Instance.LoginControlIsVisible = true;
					TORVODEXSessionVariables.Instance.ShowLogin = true;
					this.LoginControl1.Visible = true;
				}
			}
			else
			{
				this.ShowErrorMessage(Resources.Strings.LABEL_INFO_MESSAGE_NO_MANUAL_LOGON, false);
			}
		}

		/// <summary>
		/// Logs out the default instance.
		/// </summary>
		private void Logout()
		{
            Log.WriteInfo(LogIDs.EmptyLogout);
			// Logs out the current instance and asks for the login control.
			LogoutHelper(m_InstanceId, true);

			// if NT Authentication is used and only one mag-file, one report-catalog, one project and
			// NO password for OLAP-System is needed; the user is shown the login-page only once after
			// he closes Vision
			if(m_Connector.useNTAuthentication == true && 
				WebServicesEnvironment.Singleton.WSSettings.ShowDetails == false &&
                WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS == true &&
                WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject == true &&
                WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog == true)
			{
				// With NT authentication and a single choice for every logon setting, IsFirstLogin
				// is cleared after logout.
				TORVODEXSessionVariables.Instance.IsFirstLogin = false;
			}
		}

		/// <summary>
		/// Shutdowns an instance of a corresponding instance id.
		/// </summary>
		/// <param name="instanceId">The instance id.</param>
		private void Shutdown(string instanceId)
		{
            Log.WriteInfo(LogIDs.EmptyShutdown);
            // Same as logout, but the login control is not requested.
            LogoutHelper(instanceId, false);
		}

		private void Restart()
		{
            Log.WriteInfo(LogIDs.EmptyRestart);
			// Only registers the script; the browser performs the restart when the page loads.
			Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "callRestart", RESTART_SCRIPT);
		}

		/// <summary>
		/// Changes the pove selection.
		/// </summary>
		private void ChangePOVSelection()
		{
			Log.WriteInfo(LogIDs.EmptyChangePOVSelection);

			// The POV id arrives escaped and is unescaped here; the control name in
			// ChangeControlSelection is used as sent.
			string name = System.Uri.UnescapeDataString(Request.QueryString.Get("POVID"));
			string value = Request.QueryString.Get("Value");

			ChangeSelection(true, name, value);
		}

		/// <summary>
		/// Changes the control selection.
		/// </summary>
		private void ChangeControlSelection()
		{
			Log.WriteInfo(LogIDs.EmptyChangeControlSelection);

			string name = Request.QueryString.Get("ControlName");
			string value = Request.QueryString.Get("Value");

			// name and value for a POV selection are the only different parameters
			// in the querystring
			ChangeSelection(false, name, value);
		}

		/// <summary>
		/// Changes the selection.
		/// </summary>
		/// <param name="isPov">if set to <c>true</c> [is pov].</param>
		/// <param name="controlName">Name of the control.</param>
		/// <param name="indexValue">The index value.</param>
		private void ChangeSelection(bool isPov, string controlName, string indexValue)
		{
			string range = Request.QueryString.Get("Range");
			// mouseButton is passed to HandleExtendedAction in the button name position, so the
			// action result receives it as its button name.
			string mouseButton = Request.QueryString.Get("mousebutton");
            string extendedAction = string.Empty;
			// The connector returns a new report file name, or an empty string when the current
			// file stays, and fills extendedAction when the selection triggers a further action.
			string changeSelection = m_Connector.changeSelection(isPov, controlName, indexValue, m_InstanceId, ref extendedAction);
			
            // A new file gets the session id and POV width; the current file name is used without
            // them.
            if (!string.IsNullOrEmpty(changeSelection))
			{
				changeSelection += "?sessionId=" + Session.SessionID +
                    "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
			}
			else
			{
				changeSelection = m_Connector.CurrentReportFileName;
			}

            // if no extendedaction exists write the result to the client
			if(!HandleExtendedAction(extendedAction, mouseButton, range))
			{

                // With no extended action, a script tells the report frame to load the file, and
                // the request ends.
                Response.Write("<script>\n");
                Response.Write("parent.frames['reportFrame'].document.location.replace ('./" + m_TempFolder + "/" + changeSelection + "');\n");
				Response.Write("</script>");
				Response.End();
			}
		}
			
		/// <summary>
		/// Renders the report.
		/// </summary>
		private void RenderReport()
		{
			// Render info is read once and cleared, so a repeated RenderReport request renders
			// with empty info.
			string ActionExecutionResult = TORVODEXSessionVariables.Instance.ExtendedActionRenderInfo;
			TORVODEXSessionVariables.Instance.ExtendedActionRenderInfo = string.Empty;

			// A render region type of "1" or "2" in the info means cells or a cell range.
			bool bRegionType = IsRenderRegionTypeCellOrCellRange(ActionExecutionResult);

			//If we clicked in a cell or a cell range and a write back has been executed immediate
			//and there is no value to write back, we will get the information to RenderRegion = Cell or CellRange
			//but we do not WANT to render the cells or cell ranges. So we have to change the RenderInfo
			//to RenderRegion = Report. This is indicated by the Session-Variable WriteBackBySaveDialogExecuted.
			//This Session-Variable is set to true when a write back has been executed.
			//After that we change the RenderInfo and set the Session-Variable WriteBackBySaveDialogExecuted
			//to false, because we need this variable only for the next extendedAction
			if(bRegionType && TORVODEXSessionVariables.Instance.WriteBackBySaveDialogExecuted)
			{
				TORVODEXSessionVariables.Instance.WriteBackBySaveDialogExecuted = false;

				// Replaces the info with a serialized RenderInfo for the whole report, keeping
				// only its RenderInfo element.
				RenderInfo renderReportInfo = new RenderInfo();
				renderReportInfo.RenderRegion = RenderRegion.Report;
  
				ActionExecutionResult = Util.GetXmlTagString(renderReportInfo.SerializeToXML(), "RenderInfo");
				bRegionType = false;
			}

			if(bRegionType)
			{
				// For a cell refresh, the client gets "RefreshCells?" followed by the cells' HTML,
				// and CellRefreshExecuted tells a later GoBack to reload the report.
				string refreshCells = m_Connector.RenderRefreshedCells(ActionExecutionResult, m_InstanceId);
				TORVODEXSessionVariables.Instance.CellRefreshExecuted = true;

				// if only cells are refreshed, don't render the whole report but only the needed cells
				Response.Clear();
				Response.Write("RefreshCells?"); // Info for client to handle action correctly
				Response.Write(refreshCells);
				Response.End();
				return;
			}
		//Else we do a render report command
		//  uses already shown report and render it a new
		//  for example after a doAction
			bool bImmediateWriteBack = TORVODEXSessionVariables.Instance.ImmediateWriteBackExecuted;
			// Immediate write-back values are consumed and cleared before rendering, so they apply
			// to this render only.
			string immediateWriteBackDirection = TORVODEXSessionVariables.Instance.ImmediateWriteBackDirection;
			string immediateWriteBackCell = TORVODEXSessionVariables.Instance.ImmediateWriteBackCell;
			TORVODEXSessionVariables.Instance.ImmediateWriteBackExecuted = false;
			TORVODEXSessionVariables.Instance.ImmediateWriteBackDirection = string.Empty;
			TORVODEXSessionVariables.Instance.ImmediateWriteBackCell = string.Empty;

			// For the whole report, the new file name is loaded into the report frame by a script.
			string reportName = m_Connector.RenderReport(ActionExecutionResult, bImmediateWriteBack, immediateWriteBackCell, immediateWriteBackDirection, m_InstanceId);

			Response.Clear();
			Response.Write("<script>\n");
			Response.Write("parent.frames['reportFrame'].document.location.replace('./" + m_TempFolder + "/" + reportName + "');\n");
			Response.Write("</script>");
			Response.End();
		}

		/// <summary>
		/// Goes back in the current report.
		/// </summary>
		private void GoBack()
		{
			Log.WriteInfo(LogIDs.EmptyExecuteGoBack);

			// Get the report file name and the report GUID
            string reportGuid = Request.QueryString.Get("ReportGuid");
			// Chooses between reloading the report through its GUID, which rebuilds the cell HTML,
			// and showing the current file again.
			bool refreshCellsHTML = false;

			// Decide if a page refresh is executed
			// Because of the different parameter cellHTMLRefreshed
			// given inside the querystring, we have to determine this in different
			// manners

			// Cells are refreshed
			if ( TORVODEXSessionVariables.Instance.CellRefreshExecuted == true)
			{
				refreshCellsHTML = true;
			}
			// Case if the single report catalog flag is turned off, so that
			// currentReportFile is not null
			else if ( !string.IsNullOrEmpty(m_Connector.CurrentReportFileName) )
			{
                // A current file containing "_<instanceId>_" belongs to this instance and is
                // reused; e.g. instance 2 and file "r_2_a.htm" reuse the file. Otherwise a
                // ReportGuid in the query switches the connector to that report and forces a
                // reload. Without a ReportGuid, the current file is reused.
                if (m_Connector.CurrentReportFileName.Contains("_" + m_InstanceId + "_"))
					refreshCellsHTML = false;
				else if (!string.IsNullOrEmpty(reportGuid))
				{
					m_Connector.CurrentReportGUID = reportGuid;
					refreshCellsHTML = true;
				}
			}
			// Case with single report catalog flag turned on - so that currentReportFileName
			// is null
			else if ( !string.IsNullOrEmpty(m_Connector.CurrentReportGUID) )
			{
				// With no current file but a known GUID, the report is reloaded through the GUID.
				refreshCellsHTML = true;
			}

			string gotoURL = string.Empty;
			if(refreshCellsHTML)
			{
				// Case 1: We need to refresh the cell HTMLs, so we need 
				// to reload the report by loading the report with the report's GUID
				gotoURL = "./" + m_TempFolder + "/"
					+ m_Connector.loadReport(m_Connector.CurrentReportGUID,
                        string.Empty, m_InstanceId)
					+ "?sessionId=" + Session.SessionID +
                    "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
			}
			else
			{
				// Case 2: The current page is the current one so we can use
				// a page refresh
				gotoURL = "./" + m_TempFolder + "/"
					+ m_Connector.CurrentReportFileName
					+ "?sessionId=" + Session.SessionID +
                    "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
			}

			Response.Redirect(gotoURL);
		}
		
		private bool IsRenderRegionTypeCellOrCellRange(string RenderInfo)
		{
			// Null or empty info means no cell rendering.
			if(string.IsNullOrEmpty(RenderInfo))
				return false;
			XmlDocument _xmlDoc = new XmlDocument();
			_xmlDoc.XmlResolver = null;
			XmlNode		_xmlNode = null;
			_xmlDoc.LoadXml(RenderInfo);
			// Reads the first type element anywhere in the info; its text is compared ignoring
			// case.
			_xmlNode = _xmlDoc.SelectSingleNode("//type");
			string RegionType = _xmlNode.InnerText;
			if(string.Compare(RegionType,"1",true) == 0)
				return true;
			if(string.Compare(RegionType,"2",true) == 0)
				return true;
			return false;
		}

		private bool IsRenderRegionNone(string RenderInfo)
		{
			// True when the first type element holds "0"; the info must be XML that contains a
			// type element.
			XmlDocument _xmlDoc = new XmlDocument();
			_xmlDoc.XmlResolver = null;
			XmlNode		_xmlNode = null;
			_xmlDoc.LoadXml(RenderInfo);
			_xmlNode = _xmlDoc.SelectSingleNode("//type");
			string RegionType = _xmlNode.InnerText;
			if(string.Compare(RegionType,"0",true) == 0)
				return true;
			return false;
		}
		

		/// <summary>
		/// Executes the doAction.
		/// </summary>
		private void ExecuteDoAction()
		{
			Log.WriteInfo(LogIDs.EmptyExecuteDoAction);

			// ActionType is parsed as a base-10 short, so values outside -32768..32767 or
			// non-digit text throw.
			int ActionType = Convert.ToInt16(Request.QueryString.Get("ActionType"), 10);
			string range = Request.QueryString.Get("Range");
			string mouseButton = Request.QueryString.Get("mousebutton");

			// Builds a cell id from the range by replacing colons, e.g. range "B2:C4" gives
			// "AB2_C4"; it is passed to HandleExtendedAction in the button name position.
			StringBuilder TempString = new StringBuilder(range);
			TempString.Replace(":","_");
            string id = ("A" + TempString);
            string sExtendedActionExecutionResult = string.Empty;
			string sDoActionResult = string.Empty;

			// The connector returns a file name and fills the extended action result.
			string actionResult = m_Connector.doAction(ActionType, range, mouseButton, m_InstanceId, ref sExtendedActionExecutionResult);
			if (!string.IsNullOrEmpty(actionResult))
			{
                sDoActionResult = actionResult + "?sessionId=" + Session.SessionID
                    + "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
			}
			else
			{
				sDoActionResult = m_Connector.CurrentReportFileName;
			}

			if (!HandleExtendedAction(sExtendedActionExecutionResult, id, range))
			{
				// POV selections: We can't use '?goBack=' again, 
				// because the connector needs the instance id. Therefore
				// we load the report directly
				if (!string.IsNullOrEmpty(actionResult))
				{
                    // When the action produced a file, the report is reloaded through the current
                    // GUID rather than through the returned file, so the connector gets the
                    // instance id.
                    sDoActionResult = m_Connector.loadReport(m_Connector.CurrentReportGUID, string.Empty, m_InstanceId)
                        + "?sessionId=" + Session.SessionID
                        + "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
					Response.Write("<script>\n");
					Response.Write("parent.frames['reportFrame'].document.location.replace ('./" + m_TempFolder + "/" + sDoActionResult + "');\n");
					Response.Write("</script>");
					Response.End();
				}
				else
				{
					Response.Clear();
					// "DoNothing?" tells the client that no reload is needed.
					Response.Write("DoNothing?");
					Response.End();
				}
			}
		}

		/// <summary>
		/// Executes the button click.
		/// </summary>
		private void ExecuteButtonClick()
		{
			Log.WriteInfo(LogIDs.EmptyExecuteButtonClick);

			// Parameters from querystring
			string buttonName = Request.QueryString.Get("ButtonName");
			string mouseButton = Request.QueryString.Get("mousebutton");
			// ButtonMode must be an integer; int.Parse throws otherwise.
			int buttonMode = int.Parse(Request.QueryString.Get("ButtonMode"));
			// Only "2" is kept; any other or missing mouse button becomes "1".
			if (mouseButton != "2")
				mouseButton = "1";
			string cell = string.Empty;

			// A pending immediate write-back cell is handed to the click, and the write-back state
			// is cleared so it is used only once.
			if (!string.IsNullOrEmpty(TORVODEXSessionVariables.Instance.ImmediateWriteBackCell))
			{
				cell = TORVODEXSessionVariables.Instance.ImmediateWriteBackCell;
				TORVODEXSessionVariables.Instance.ImmediateWriteBackExecuted = false;
				TORVODEXSessionVariables.Instance.ImmediateWriteBackDirection = string.Empty;
				TORVODEXSessionVariables.Instance.ImmediateWriteBackCell = string.Empty;
			}
			// Variables for ExecuteButtonClick
			string clickResult = string.Empty;
			string sExtendedActionExecutionResult = string.Empty;

			//
			// Click a button with the event: click, doubleclick or drag and drop
			//
			clickResult = m_Connector.doButtonClick(buttonName,
                mouseButton, buttonMode, cell, m_InstanceId, ref sExtendedActionExecutionResult);

			// An extended action response wins. Otherwise the returned file is loaded in the
			// report frame, or "DoNothing?" is sent when there is no file.
			if (!HandleExtendedAction(sExtendedActionExecutionResult, buttonName, null))
			{
				if (!string.IsNullOrEmpty(clickResult))
				{
					Response.Write("<script>\n");
			     	Response.Write("parent.frames['reportFrame'].document.location.replace ('./" + m_TempFolder + "/" + clickResult +
						"?sessionId=" + Session.SessionID + 
						"&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth +
						"');\n");
					Response.Write("</script>");
					Response.End();
				}
				else
				{
					Response.Clear();
					Response.Write("DoNothing?");
					Response.End();
				}
			}
			Response.End();
		}

		/// <summary>
		/// Executes the finish jump.
		/// </summary>
		private void ExecuteFinishJump()
		{
			string buttonName = Request.QueryString.Get("ButtonName");
			// A missing or empty Index becomes -1; any other value must convert to int.
			int index = (string.IsNullOrEmpty(Request.QueryString.Get("Index"))) ? - 1 : Convert.ToInt32(Request.QueryString.Get("Index"));
			// Variables for ExecuteFinishJump
			string sJumpResult = string.Empty;
			string sExtendedActionExecutionResult = string.Empty;

			sJumpResult = m_Connector.doFinishJump(buttonName,
				index, m_InstanceId, ref sExtendedActionExecutionResult);

			if (!HandleExtendedAction(sExtendedActionExecutionResult, buttonName, null))
			{
				if (!string.IsNullOrEmpty(sJumpResult))
				{
					string js = "<script>\n";
					js += "parent.frames['reportFrame'].location.replace('" + "./" + m_TempFolder + "/" + sJumpResult +
						"?sessionId=" + Session.SessionID + 
						"&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth
                        + "');\n";
					js += "</script>";
					Response.Write(js);
					Response.End();
				}
				else
				{
					Response.Clear();
					Response.Write("DoNothing?");
					Response.End();
				}
			}
			Response.End();
		}

		/// <summary>
		/// Executes the finish action.
		/// </summary>
		private void ExecuteFinishAction()
		{
			Log.WriteInfo(LogIDs.EmptyExecuteFinishAction);

			// Variables for ExecuteFinishAction
			string result = string.Empty;
            string actionResult = string.Empty;
			// Stays null unless the action is OpenDialog; a non-null id is removed from the valid
			// instances after the finish call.
			string engineId = null;

			string token = Request.QueryString.Get("Token");
			string actionName = Request.QueryString.Get("Action");

			string actionExecutionResult = string.Empty;
			bool isReload = true;
			// SelectMember and OpenDialog build an XML result for the connector from session or
			// query values; any other action sends an empty result with reload on.
			if ( String.Compare(actionName, "SelectMember") == 0 )
			{
				// Set action result from select member dialog
				bool bReload = Convert.ToBoolean(Request.QueryString.Get("ReloadReportWhenCanceled"));
				actionExecutionResult = GetSelectElementResultParameter(bReload);
				isReload = GetSelectElementReloadParameter(bReload);

				// Reset Select Member Session Variables
				ResetSelectElementSessionVariables();
			}
			else if ( String.Compare(actionName, "OpenDialog") == 0 )
			{
				// Set action result from select member dialog
				engineId = Request.QueryString.Get("EngineId");
				actionExecutionResult = GetOpenDialogResultParameter();
			}

			string range = Request.QueryString.Get("Range");
			string mouseButton = Request.QueryString.Get("mousebutton");
			// save for iteration parameter
			string sExtendedActionExecutionResult = string.Empty;
			string iterationAction = string.Empty;
			// receive action result string
			actionResult = m_Connector.doFinishAction(token,
                actionExecutionResult, m_InstanceId, isReload, ref sExtendedActionExecutionResult);
			
			if ( engineId != null )
			{
				// Remove Engine Id from InstanceIdList
				ArrayList instanceIdList = TORVODEXSessionVariables.Instance.validInstances;
				// ArrayList.Remove drops the first matching entry and does nothing when the id is
				// absent.
				instanceIdList.Remove(engineId);
			}

			// Check for non iterating action
			if (!HandleExtendedAction(sExtendedActionExecutionResult, mouseButton, range))
			{
				if (!string.IsNullOrEmpty(actionResult))
				{
                    result = actionResult
                        + "?sessionId=" + Session.SessionID
                        + "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;

					// With isReload false, which happens when SelectMember was not closed with OK
					// and no reload after cancel was requested, the current file is reloaded
					// instead of the returned one.
					if(isReload)
					{
						// Normal handling of finishAction
						Response.Write("<script>\n");
						Response.Write("parent.frames['reportFrame'].document.location.replace ('./" + m_TempFolder + "/" + actionResult + "');\n");
						Response.Write("</script>");
						Response.End();
					}
					else
					{
						// If we need no reload of the current page, but print the current report like
						// after setting a recalcmode because of an doAction call, we need to print the
						// current one, so we use the temporary reportname of the connector

						// JavaScript cannot load accurately the report with one string of js so we need to make two seperate
						// replace calls that is why we require "reportFrame.document.location.replace('reportFrame.document.location.href');"
						Response.Write("<script>\n");
						Response.Write("parent.frames['reportFrame'].document.location.replace ('./temp/" + m_Connector.CurrentReportFileName + "?sessionId=" + Session.SessionID + "');\n");
						Response.Write("</script>");
						Response.End();
					}
				}
					// do nothing
				else
				{
					Response.Clear();
					Response.Write("DoNothing?");
					Response.End();
				}
			}
		}

		/// <summary>
		/// this method executes the submit mode
		/// </summary>
		private void ExecuteWriteBack()
		{
			Log.WriteInfo(LogIDs.EmptyExecuteWriteBack);

			// The whole posted form is handed to the connector, which returns a new file name and
			// any extended action.
			string sExtendedActionExecutionResult = string.Empty;
			// Forms.Item returns the key-value pairs for string member and a hash sets
			string result = m_Connector.DoWriteBack(Request.Form, m_InstanceId, ref sExtendedActionExecutionResult);

			if (!string.IsNullOrEmpty(result))
			{
              	string continueWB = string.Empty;
                // The Request indexer looks through query string, form, cookies and server
                // variables; the value is JavaScript-encoded because it ends up inside the
                // script's quoted URL.
                string continueWBValue = Request["_querystring"];
                if (!string.IsNullOrEmpty(continueWBValue))
                {
                    continueWB = "&ContinueWB=" + HttpUtility.JavaScriptStringEncode(continueWBValue);
                }
                result = result + "?sessionId=" + Session.SessionID
                    + "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth + continueWB;
			}
			else
			{
				// An empty result keeps the current report file, without session id or POV width.
				result = m_Connector.CurrentReportFileName;
			}

			if(!HandleExtendedAction(sExtendedActionExecutionResult, null, null))
			{
				Response.Write("<script>\n");
				Response.Write("parent.frames['reportFrame'].document.location.replace ('./" + m_TempFolder + "/" + result + "');\n");
				Response.Write("</script>");
				Response.End();
			}
		}
		#endregion

		/// <summary>
		/// Returns false when there is no extended action or it yields no response, so the caller
		/// writes its own reload. Otherwise it writes the response and ends the request, and the
		/// caller's fallback never runs.
		/// </summary>
		private bool HandleExtendedAction(string actionExecutionResult, string buttonName, string range)
		{
			// check for extended action..
			if(string.IsNullOrEmpty(actionExecutionResult))
			{			
				return false;
			}

			string result = GetActionResponse(actionExecutionResult, buttonName, range);
			if (string.IsNullOrEmpty(result))
			{
				return false;
			}

			Response.Clear();
			Response.Write(result);
			Response.End();
			return true;
		}

		/// <summary>
		/// Handles the extended action and get the response for the client.
		/// </summary>
		/// <param name="actionExecutionResult">The action execution result.</param>
		/// <param name="buttonName">Name of the button.</param>
		/// <param name="range">The range.</param>
		/// <returns></returns>
		private string GetActionResponse(string actionExecutionResult, string buttonName, string range)
		{
			// The factory picks the result type from the execution result text; that result builds
			// the client response from the connector, this page, the button name and the range.
			ActionResultFactory actionResultFactory = new ActionResultFactory();
			ActionResult actionResult = actionResultFactory.createActionResult(actionExecutionResult);
			string response = actionResult.GetResponse(this.m_Connector, this, buttonName, range);
			return response;
		}

		private string GetSelectElementResultParameter(bool reload)
		{
			// Serializes the dialog's OK flag, the selected member and the reload-after-cancel
			// choice through SelectMemberResult.Save.
			SelectMemberResult result = new SelectMemberResult();
			result.ClosedWithOk = TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK;
			result.SelectedMember = TORVODEXSessionVariables.Instance.SelectMemberDialogSelectedMember;
			result.ReloadReportAfterCancel = reload;
			return result.Save();
		}
		
		private bool GetSelectElementReloadParameter(bool reload)
		{
			// Reload is skipped only when reload after cancel is off and the dialog did not close
			// with OK; closing with OK always reloads.
			if ( !reload && !TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK )
				return false;
			else
				return true;
		}

		private void ResetSelectElementSessionVariables()
		{
			// Clears the dialog's list, OK flag and selection so the next dialog starts empty.
			TORVODEXSessionVariables.Instance.SelectMemberDialogList = null;
			TORVODEXSessionVariables.Instance.SelectMemberDialogClosedWithOK = false;
			TORVODEXSessionVariables.Instance.SelectMemberDialogSelectedMember = "";
		}

		private string GetOpenDialogResultParameter()
		{
			string openDialogResult;
            string actionResult = Request.QueryString.Get("ActionResult");

			// convert the input to boolean to be sure that contains 
			// only a boolean value
			try
			{
				// Any value Convert.ToBoolean rejects becomes "False"; a missing value passes the
				// check and leaves the element empty.
				Convert.ToBoolean(actionResult);
			}
			catch (Exception)
			{
				bool bFalse = false;
				actionResult = System.Convert.ToString(bFalse);
			}

			//engineId
			openDialogResult = Request.QueryString.Get("EngineId");
			if (string.IsNullOrEmpty(openDialogResult))
			{
				// A missing engine id is written as -1.
				openDialogResult = "-1";
			}
            StringBuilder openDialogResultSB = new StringBuilder();

            // The result looks like
            // <OpenDialogResult><ActionResult>True</ActionResult><EngineId>3</EngineId></OpenDialogResult>.
            openDialogResultSB.Append("<OpenDialogResult><ActionResult>");
			openDialogResultSB.Append(actionResult);
            openDialogResultSB.Append("</ActionResult><EngineId>");
			openDialogResultSB.Append(openDialogResult);
			openDialogResultSB.Append("</EngineId></OpenDialogResult>");

            return openDialogResultSB.ToString();
		}

		private void ChangeCOSPassword()
		{
			// With a logged-out connector, the client restarts instead of showing the dialog.
			if ( !m_Connector.isUserLogedIn )
			{
				Restart();
			}
			else 
			{
				Log.WriteInfo(LogIDs.EmptyChangeCOSPassword);

				ChangePasswordControl1.Visible = true;
			}
		}

		private void ChangeDbAliasPasswords()
		{
			// A logged-in connector shows the alias control and loads its database list.
			if ( m_Connector.isUserLogedIn)
			{
				Log.WriteInfo(LogIDs.EmptyChangeDbAliasPasswords);

				ChangeAliasPasswordsControl1.Visible = true;
				ChangeAliasPasswordsControl1.loadDatabases();
			}
				// we have to log out
			else
			{
				bool cancelAfterConnectionFailed = TORVODEXSessionVariables.Instance.CancelAfterConnectionFailed;
				// After a cancelled connection failure the session is reset: the
				// CancelNotSkipClicked entry is removed, ShowLogin is set, all instances are
				// logged out and the restart script is registered under its own key.
				if ( cancelAfterConnectionFailed )
				{
					Log.WriteInfo(LogIDs.EmptyRestart);

					// reset flags to default;
					Session.Remove("CancelNotSkipClicked");
					TORVODEXSessionVariables.Instance.ShowLogin = true;
					
					// reset all Session Variables
					m_Connector.LogOut("");

					// show Login-Messages without FailedConnections
					Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "callLogout", RESTART_SCRIPT);
				}
				else
				{
					// Otherwise only the restart script is sent.
					Restart();
				}
			}


		}

		/// <summary>
		/// Decide if a password change dialog has to be displayed or not
		/// </summary>
		private void ShowChangePasswordControl()
		{
			// SkipAfterConnectionFailed suppresses the dialog once. The flag is always cleared
			// afterwards, and an error while reading it shows the dialog.
			bool showChange = true;
			try
			{
				if(TORVODEXSessionVariables.Instance.SkipAfterConnectionFailed)
				{
					showChange = false;
				}
			}
			catch(Exception ex)
			{
				Log.WriteDebug(ex);
				showChange = true;
			}
						
			TORVODEXSessionVariables.Instance.SkipAfterConnectionFailed = false;

			if (showChange)
			{
				ChangePasswordControl1.Visible = true;
			}
		}

		/// <summary>
		/// create mht file and call the reader
		/// </summary>
		private void ExportToExcel()
		{
			// Asks the connector for the Excel content of the named report and streams the
			// resulting file as a download.
			Log.WriteInfo(LogIDs.EmptyExportToExcel);

			// determine file name
            string fileName = Request.QueryString.Get("ReportName");

            // backend function get the mhtml
            string dataFileName = m_Connector.GetExportToExcelContent(fileName, m_InstanceId);

			// The name loses < > / : \ " and ?, and is then adapted to the browser: MSIE gets URL
			// encoding, and a browser type containing "NS;" gets spaces replaced by '+'.
			fileName = EliminateSomeChars(fileName);
			if (m_Connector.BrowserType(Request.ServerVariables).StartsWith("MSIE"))
			{
				fileName = HttpUtility.UrlEncode(fileName);
			}
			if (m_Connector.BrowserType(Request.ServerVariables).IndexOf("NS;") > -1)
			{
                fileName = fileName.Replace(" ", "+");
			}

			Response.ClearContent();
			Response.ClearHeaders();
			// Buffering is off and TransmitFile streams the generated file; the download is named
			// <name>.xls.
			Response.Buffer = false;
			Response.Charset = "utf-8";
			Response.AddHeader("Content-Disposition", "attachment; filename=" + fileName + ".xls");
			Response.ContentType = "application/download";
            Response.TransmitFile(dataFileName);
			Response.End();
		}

		private void ExportReport()
		{
			Log.WriteInfo(LogIDs.EmptyExportToExcel);

			// not needed so far
			Request.QueryString.Get("Token");

			// Reads the export info XML left in the session by the extended action, then picks a
			// path by ExportType. "4" sends a PDF file that already exists, "0" opens an HTML
			// export window, and any other value is sent as a download.
			XmlDocument _xmlDoc = new XmlDocument();
			_xmlDoc.XmlResolver = null;
			XmlNode		_xmlNode = null;
			string documentNameString = string.Empty;	
			string fileExtension = string.Empty;
			string exportType = string.Empty;
			string data = string.Empty;
			_xmlDoc.LoadXml(TORVODEXSessionVariables.Instance.ExtendedActionExportReportInfo);

			_xmlNode = _xmlDoc.SelectSingleNode("//DocumentName");
			documentNameString = ModifyDocumentName(m_Connector, _xmlNode.InnerText);
            if (string.IsNullOrEmpty(documentNameString))
            {
                // An empty name after cleaning becomes "_", so the download still has a file name.
                documentNameString = "_";
            }

			_xmlNode = _xmlDoc.SelectSingleNode("//FileExtension");
			fileExtension =  _xmlNode.InnerText;
			
			_xmlNode = _xmlDoc.SelectSingleNode("//Data");
			// Data holds the PDF's path for type 4 and the content to export for the other types.
			data = _xmlNode.InnerText;

			_xmlNode = _xmlDoc.SelectSingleNode("//ExportType");
			exportType =  _xmlNode.InnerText;

			if(string.Compare(exportType, "4", true) == 0)
			{
				//file has already been created at repository
				ExportPdfExportType(documentNameString, fileExtension, data);
			}
			else if(string.Compare(exportType, "0", true) == 0)
			{
				ExportHtmlExportType(documentNameString, fileExtension, data, exportType);
			}
			else
			{
				ExportXmlExportType(documentNameString, fileExtension, data, exportType);
			}

		}

		private string ModifyDocumentName(TORVODEXConnector connector, string inputString)
		{
			// Cut off stuff
			string documentNameString = inputString;
			// Same cleaning and browser rules as ExportToExcel, applied to the export's document
			// name.
			documentNameString = EliminateSomeChars(documentNameString);

			// Modify document name depending on browser type
			if (connector.BrowserType(Request.ServerVariables).StartsWith("MSIE"))
			{
				documentNameString = HttpUtility.UrlEncode(documentNameString);
			}
			if (connector.BrowserType(Request.ServerVariables).IndexOf("NS;") > -1)
			{
				documentNameString = documentNameString.Replace(" ", "+");
			}

			return documentNameString;
		}

		private string EliminateSomeChars(string s)
		{
			// e.g. "Q1: A/B?" becomes "Q1 AB".
			return s.Replace("<", "").Replace(">", "").Replace("/", "").Replace(":", "").Replace("\\", "").Replace("\"", "").Replace("?", "");
		}

		private void ExportPdfExportType(string documentName, string fileExtension, string fileName )
		{
			// Sends the renamed file as application/pdf under <documentName>.<fileExtension>.
			string newFileName = RenamePdfFile(fileName);

			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "utf-16";
			Response.AddHeader("Content-Disposition", "attachment; filename=" + documentName + "." + fileExtension);
			Response.ContentType = "application/pdf";
			
			Response.WriteFile(newFileName);
			Response.End();

		}

		/// <summary>
		/// Exports the HTML export type.
		/// </summary>
		/// <param name="documentName">Name of the document.</param>
		/// <param name="fileExtension">The file extension.</param>
		/// <param name="data">The data.</param>
		/// <param name="exportType">Type of the export.</param>
		private void ExportHtmlExportType(string documentName, string fileExtension, string data, string exportType)
		{
			// create the mht file
            string fileName = m_Connector.GetExportReportContent(documentName, fileExtension, data, m_InstanceId);
			
			// create a new query string parameter string for export report page  
			string exportQueryString = "fileName=." + fileName + "&documentName=" + documentName + "&fileExtension=" + fileExtension;
			// create a url string
			string queryExportURL = m_Connector.WebPath + "Forms/ExportReport.aspx?" + exportQueryString;
			
			// reload temp page
			string reloadTempUrl = "./temp/";

			// the current file name
			if (File.Exists("./temp/" + m_Connector.CurrentReportFileName))
			{
				// The current file is reused with only the session id; otherwise the report is
				// loaded again through its GUID.
				reloadTempUrl += m_Connector.CurrentReportFileName + "?sessionId=" + Session.SessionID;
			}	
			else
			{
                reloadTempUrl += m_Connector.loadReport(m_Connector.CurrentReportGUID, string.Empty, m_InstanceId)
                    + "?sessionId=" + Session.SessionID + 
                    "&POVWidth=" + m_Connector.RepositorySettings.MinimumPOVWidth;
			}

			// Opens Forms/ExportReport.aspx in a window named ExportReport with file, name and
			// extension. It sets hasToRenderReport to false so the client does not render the
			// response itself, then reloads the report frame.
			string jsCode = "<script language=\"javascript\">\n" + 
				"var QueryString = encodeURI(\"" + queryExportURL + "\") ;\n" +
				// open new window with the help query string
				"window.open( QueryString, 'ExportReport');\n" +
				// frame is implicit exists at the moment the client receives this message
				// the default route is render report method executed, because the posted msxml tag
				// the incoming response will be rendered by html dom (msxml dll interpretND rende typ expoted)
				// the flag hasToRenderReport prevent this automatism 
				// let's the client (javascript) do the rendering after the report is loaded back again
				"hasToRenderReport = false;\n" +
				"parent.frames['reportFrame'].document.location.replace ('" + reloadTempUrl + "');\n" +
				"</script>\n";
		
			// Add javascript on client
			Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "load_mht", jsCode);
		}


        /// <summary>
        /// Exports the XML export type.
        /// </summary>
        /// <param name="documentName">Name of the document.</param>
        /// <param name="fileExtension">The file extension.</param>
        /// <param name="data">The data.</param>
        /// <param name="exportType">Type of the export.</param>
		private void ExportXmlExportType(string documentName, string fileExtension, string data, string exportType)
		{
			// create the mht file
            string fileName = m_Connector.GetExportReportContent(documentName, fileExtension, data, m_InstanceId);

			Response.Clear();
			Response.Buffer = true;
			Response.Charset = "utf-16";
			Response.AddHeader("Content-Disposition", "attachment; filename=" + documentName + "." + fileExtension);
			Response.ContentType = "application/download";
			
			// The generated file is streamed as a download named <documentName>.<fileExtension>.
			Response.TransmitFile(fileName);
			Response.End();
		}

		string RenamePdfFile(string fileName)
		{
			// Prefixes the file name with session and instance, e.g. "C:\out\r.pdf" with session
			// "s1" and instance "1" becomes "C:\out\_s1_1_r.pdf", and moves the file there. A name
			// without a backslash is returned unchanged and is not moved.
			string newFileName = fileName;
			int intIdx = fileName.LastIndexOf("\\");
            if (intIdx >= 0)
            {
                string prefix = fileName.Substring(0, intIdx + 1);
                string postfix = fileName.Substring(intIdx + 1);
                newFileName = prefix + string.Format("_{0}_{1}_{2}", Session.SessionID, m_InstanceId, postfix);
                File.Move(fileName, newFileName);
            }

			return newFileName;
		}

		#region Web Form-Designer generierter Code
		override protected void OnInit(EventArgs e)
		{
            // InitializeComponent runs before base.OnInit, so anything it wires is in place when
            // the base raises Init.
            InitializeComponent();
			base.OnInit(e);

		}
		
		private void InitializeComponent()
		{    
		}
		#endregion

		/// <summary>
		/// shows the text of the label as error message
		/// </summary>
		/// <param name="errorMessage">The message to show.</param>
		/// <param name="bIsError">true to show the message as an error, false as an information.</param>
		private void ShowErrorMessage(string errorMessage, bool bIsError)
		{
			// show error message
			pnlErrorMessage.Visible = true;
			// The message is HTML-encoded, so markup in query values is shown as text.
			LabelErrorMessage.Text = HttpUtility.HtmlEncode(errorMessage);
			// Errors get the error caption in red; information gets the information caption in
			// black.
			if (bIsError)
			{
				LabelCaption.Text = Resources.Strings.LABEL_ERROR;
				LabelErrorMessage.ForeColor = Color.Red;
			}
			else
			{
                LabelCaption.Text = Resources.Strings.LABEL_INFORMATION;
				LabelErrorMessage.ForeColor = Color.Black;
			}
			string enableBackButtonScript = "<script>try {"
				+ "this.parent.topFrame.enableButton(\"BACK\");"
				+ "}catch(ex){}</script>";
			// Enables the title bar's BACK button; try/catch keeps the script quiet when the frame
			// is missing.
			Page.ClientScript.RegisterStartupScript(this.GetType(), "enableBackButton", enableBackButtonScript);
		}

		private void ShowDirectLinkErrorMessageForSingleReportCatalogException(string message)
		{
			// if we have an single report catalog then we can close the frameset
			// this was done originally in the applet - after calling connector dll
			// we check here the exception message - if it did pop up an 
			// SingleReportCatalogException then we create a new Exception with a
			// message that we can parse here.
			
			// show error message
			pnlErrorMessage.Visible = true;
			LabelErrorMessage.Text = HttpUtility.HtmlEncode(message);
			LabelCaption.Text = Resources.Strings.LABEL_ERROR;
			LabelErrorMessage.ForeColor = Color.Red;

			// Collapses the top frameset by setting its height to 0 and its rows to '0,*,0'.
			this.Page.ClientScript.RegisterStartupScript(this.GetType(), "HideTopFrameScript",
				"<script type=\"text/javascript\" language=\"javascript\">" +
				"this.parent.topFrameHeight = 0; " +
				"this.parent.document.getElementById('topFrameset').rows = '0,*,0';" +
				"</script>");
		}

		/// <summary>
		/// Sets all controls invisible. We override this behaviour by calling
		/// methods for some specific commands.
		/// </summary>
		private void SetControlInvisible()
		{
			this.LoginControl1.Visible = false;
			this.ChangePasswordControl1.Visible = false;
			this.ChangeAliasPasswordsControl1.Visible = false;
			this.SetPasswordControl1.Visible = false;
			this.pnlErrorMessage.Visible = false;
			this.LabelCaption.Text = string.Empty;
			this.LabelErrorMessage.Text = string.Empty;
			// Also clears the session login flag, which Page_Load sets again only when it shows
			// the login control.
			TORVODEXSessionVariables.Instance.LoginControlIsVisible = false;
		}

		/// <summary>
		/// check if login control should be shown based upon current vision session
		/// </summary>
		/// <returns></returns>
		private bool ShowLoginControl()
		{
			// Shutdown and logout requests never show login.
			if (Request.QueryString.Get("doshutdown") == "true" || Request.QueryString.Get("dologout")  == "true")
			{
				return false;
			}
			
			// load report as direct link or pick out a report from site
			if (Request.QueryString.Get("dodirectlink") == "1" || Request.QueryString.Get("dodirectlink")  == "true")
			{
				// A direct link request shows login only when its showLogin key is "1"; in every
				// other case the session's ShowLogin flag decides.
				if (this.m_Connector.GetKeys(Request, "showLogin") != "1") 
				{
					return false;
				}
			}
			return TORVODEXSessionVariables.Instance.ShowLogin;
		}

		/// <summary>
		/// get query string parameters from portal and initialize members
		/// </summary>
		private void PreparePortalIntegration ()
		{
            Log.WriteInfo(LogIDs.EmptyPreparePortalIntegration);

			// Values are kept in the session under SUtoken and SUfailURL until
			// SavePortalintegrationValues uses them.
			if (Request.QueryString.Get("token") != null)
			{
				this.Session["SUtoken"] = Request.QueryString.Get("token");
			}

			if(Request.QueryString.Get("failURL") != null)
			{
				this.Session["SUfailURL"] = Request.QueryString.Get("failURL");
			}
		}

		/// <summary>
		/// call an error page with error message from portal integration
		/// </summary>
		/// <returns></returns>
		private bool SavePortalintegrationValues()
		{
            Log.WriteInfo(LogIDs.EmptySaveValuePortalIntegration);

			// Both values must be present; the redirect appends a fixed message and the token,
			// e.g. <failURL>?msg=...&token=<token>.
			if (Session["SUtoken"] != null && Session["SUfailURL"] != null  )
			{
				string SUfailURL = Session["SUfailURL"].ToString();
				string SUtoken = Session["SUtoken"].ToString();

				Response.Redirect(SUfailURL + "?msg=Error Incorrect Username or Password&token="+SUtoken);

				return true;
			}

			return false;
		}

		/// <summary>
		/// Shows the details of failed connections.
		/// </summary>
		private void ShowFailedConnections()
		{
            Log.WriteInfo(LogIDs.EmptyHandleError);

			// Failed connection details are shown inside the alias passwords control.
			ChangeAliasPasswordsControl1.Visible = true;
			ChangeAliasPasswordsControl1.LoadFailedConnections();
		}

		/// <summary>
		/// Shows the details of a general error.
		/// </summary>
		private void ShowGeneralError()
		{
			Log.WriteInfo(LogIDs.EmptyHandleError);
			
			// Displays the message stored in the session, e.g. by HandleDirectLinkException.
			ShowErrorMessage(TORVODEXSessionVariables.Instance.GeneralErrorMessage, true);
		}

		/// <summary>
		/// Sets the new password.
		/// </summary>
		private void SetNewPassword()
		{
			
			// password was successfully set
			if ( TORVODEXSessionVariables.Instance.SetNewPasswordExecuted )
			{
				// On success the flag is cleared, login is shown with the COS wrapper account
				// still in use, all instances are logged out and the restart script is sent.
				TORVODEXSessionVariables.Instance.SetNewPasswordExecuted = false;
				TORVODEXSessionVariables.Instance.ShowLogin = true;
				// password for cos was wrong so it must be left open
				// in login control; account _CosWrapper is still valid!
				TORVODEXSessionVariables.Instance.UseCosWrapperAccount = true;
				
				// reset all Session Variables
				this.m_Connector.LogOut("");
				  
				// show Login-Messages without FailedConnections         
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "callLogout", RESTART_SCRIPT);			
			}
			
			// cancel after password management command executed
			else if ( TORVODEXSessionVariables.Instance.SetNewPasswordCanceled)
			{
				
				// On cancel, the same reset runs without keeping the wrapper account; with neither
				// flag set, the set password dialog is shown.
				TORVODEXSessionVariables.Instance.SetNewPasswordCanceled = false;
				TORVODEXSessionVariables.Instance.ShowLogin = true;
				
				// reset all Session Variables
				this.m_Connector.LogOut("");

				// show Login-Messages without FailedConnections
				Page.ClientScript.RegisterClientScriptBlock(this.GetType(), "callLogout", RESTART_SCRIPT);
			}
			else
			{
				// Just show the SetPasswordControl
				SetPasswordControl1.Visible = true;
			}
		}

	}
}
