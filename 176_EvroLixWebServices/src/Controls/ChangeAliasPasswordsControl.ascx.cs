using System;
using System.ComponentModel;
using System.Configuration;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Security.Principal;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using EvroLix.WSDataProvider;


namespace EvroLix.WebServices.Controls
{
	/// <summary>
	///  A web control that allows to input the necessary passwords for all used database connections (alias)
	/// </summary>
    public partial class ChangeAliasPasswordsControl : System.Web.UI.UserControl
	{
        /// <summary>
        /// The instance id passed to every connector call made from this control.
        /// </summary>
        private const string DEFAULT_INSTANCE_ID = "1";
        
        /// <summary>
        /// Handles the <see cref="E:System.Web.UI.Control.Init" /> event against an <see cref="T:System.Web.UI.HtmlControls.HtmlControl" />
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs" /> that contains the event data</param>
        override protected void OnInit(EventArgs e)
		{
		    // InitializeComponent runs before base.OnInit, so the button Click handlers are wired
		    // before the page processes postback events.
		    InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
            this.B_Skip.Click += new System.EventHandler(this.B_Skip_Click);
			this.B_Cancel.Click += new System.EventHandler(this.B_Cancel_Click);
			this.B_Submit.Click += new System.EventHandler(this.B_Submit_Click);
		}

		protected void Page_Load(object sender, System.EventArgs e)
		{ }

        protected void B_Submit_Click(object sender, EventArgs e)
        {
            Log.WriteInfo(LogIDs.CAPCtrlEnterFunction, "B_Submit_Click()");

            // Save reads its values from Request.Form rather than from the controls. The rows are
            // built dynamically and are not recreated before the events run.
            SaveDatabaseAliasSettings();

            Log.WriteInfo(LogIDs.CAPCtrlLeaveFunction, "B_Submit_Click()");
        }

		private void B_Cancel_Click(object sender, System.EventArgs e)
		{
            Log.WriteInfo(LogIDs.CAPCtrlEnterFunction, "B_Cancel_Click()");

            // if failed connection then log out and show login screen
            if (TORVODEXSessionVariables.Instance.IsFailedConnectionDialogOpen)
            {
                // Resets both failed-connection flags before logging out, so the next load does
                // not reopen this dialog in skip mode.
                TORVODEXSessionVariables.Instance.SkipAfterConnectionFailed = false;
                TORVODEXSessionVariables.Instance.IsFailedConnectionDialogOpen = false;

                TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

                try
                {
                    // log out without setting COS active
                    // (even if Token-Logon, so that Logon-Screen appears):
                    if (torvodexConnector.isUserLogedIn)
                        torvodexConnector.LogOut(String.Empty);
                }
                catch (Exception exp)
                {
                    Log.WriteDebug(exp);
                    ShowErrorMessage(exp.Message);
                    return;
                }

                // Clear Error Messages, and show Login Dialog:
                TORVODEXSessionVariables.Instance.ShowLogin = true;
                // CancelAfterConnectionFailed and forceShowLogin tell the empty page to show the
                // login dialog instead of a report.
                TORVODEXSessionVariables.Instance.CancelAfterConnectionFailed = true;
                Response.Redirect("./empty.aspx?changeAliasPasswords=true" + "&forceShowLogin=true");
            }
            else
            {
                // show old (report) screen
                string sScript = "<script language=\"javascript\">if (this.parent.topFrame != null)" +
                    "	this.parent.topFrame.goBack();" +
                    "</script>";

                // Not in the failed-connection case: the top frame is asked to go back, and the
                // server does no navigation.
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "goBack", sScript);
            }

            Log.WriteInfo(LogIDs.CAPCtrlLeaveFunction, "B_Cancel_Click()");
		}

		private void B_Skip_Click(object sender, System.EventArgs e)
		{
            Log.WriteInfo(LogIDs.CAPCtrlEnterFunction, "B_Skip_Click()");
            
            // The dialog counts as closed before the SkipSkipButton check, so even a swallowed
            // click leaves it closed.
            TORVODEXSessionVariables.Instance.IsFailedConnectionDialogOpen = false;

            // SkipSkipButton swallows exactly one Skip click. It is cleared here, so the next
            // click proceeds normally.
            if (TORVODEXSessionVariables.Instance.SkipSkipButton)
            {
                TORVODEXSessionVariables.Instance.SkipSkipButton = false;
                return;
            }

			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
            
            // TORVODEXConnector now does not contain the User-Variable.
			torvodexConnector.User = GetUserName();

            // An empty name from the session or COS falls back to the NT user name, but only when
            // the connector uses NT authentication.
            if (torvodexConnector.User.Length == 0 && torvodexConnector.useNTAuthentication)
                torvodexConnector.User = torvodexConnector.getNTUserName();
                                    
            string theName = TORVODEXSessionVariables.Instance.Credentials.UserName;
            string thePassword = TORVODEXSessionVariables.Instance.Credentials.Password;

            string theRepository = torvodexConnector.Repository;
            string theProjectName = TORVODEXSessionVariables.Instance.LoginProjectName;
            string theReportCatalogName = TORVODEXSessionVariables.Instance.LoginReportCatalogName;

            try
            {
                // Skipping continues the login with the stored session credentials, leaving out
                // the failed connections.
                ShowFrameset(theName, thePassword, theRepository, 
                                             theProjectName, theReportCatalogName);
            }
            catch (CannotLoadStartReportException cEx)
            {
                Log.WriteDebug(cEx);
                // When the start report cannot load, this control is hidden and the page is
                // replaced with the general error view. Any other exception is logged and
                // shown as an error message.
                TORVODEXSessionVariables.Instance.ShowLogin = false;
                TORVODEXSessionVariables.Instance.GeneralErrorMessage = cEx.Message;
                this.Visible = false;

                string sScript = "<script language=\"javascript\">"
                    + "this.location.replace(\"empty.aspx?showGeneralError=true\");"
                    + "</script>";

                Page.ClientScript.RegisterClientScriptBlock(GetType(), "showGeneralError", sScript);
            }
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
            }

            Log.WriteInfo(LogIDs.CAPCtrlLeaveFunction, "B_Skip_Click()");
		}
		
		/// <summary>
		/// loads all Database-connections and shows them in Fix-fields and drop-downlists
		/// </summary>
		public void loadDatabases()
		{
            Log.WriteInfo(LogIDs.CAPCtrlEnterFunction, "loadDatabases()");

            // Set a new active Cos every time the DB-Aliases
            // are loaded (otherwise this COS wont be used.)
            TORVODEXSessionVariables.Instance.ChangedAlias = true;

            TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

			// TORVODEXConnector now does not contain the User-Variable.
			torvodexConnector.User = GetUserName();
			
			LabelMessage.Visible = false;
			
			try 
			{
				LocalizeSite();

                // The report tree is loaded lazily, only when it has no root yet. Root.Text then
                // gives the repository label.
                if (TORVODEXSessionVariables.Instance.LodReportTree.Root == null)
                    TORVODEXSessionVariables.Instance.LodReportTree.Load(); 

                L_Repository.Text = TORVODEXSessionVariables.Instance.LodReportTree.Root.Text;
            }
			catch (Exception exp) 
			{
				Log.WriteDebug(exp);
				ShowErrorMessage(exp.Message);
				return;
			}

            DataSources aliases = null;

			try
			{
                Log.WriteInfo(LogIDs.CAPCtrlCallFunction, "getBusinessDatabases", "loadDatabases()");
				aliases = torvodexConnector.GetBusinessDatabases(DEFAULT_INSTANCE_ID);
			}
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
                return;
            }

            ShowAliasData(aliases);

            Log.WriteInfo(LogIDs.CAPCtrlLeaveFunction, "loadDatabases()");
		}

        /// <summary>
        /// Shows the alias data.
        /// </summary>
        /// <param name="aliases">The aliases.</param>
        private void ShowAliasData(DataSources aliases)
        {
            // Remove rows
            if (T_DBConnection.Rows.Count > 1)
            {
                while (T_DBConnection.Rows.Count > 1)
                {
                    T_DBConnection.Rows.RemoveAt(T_DBConnection.Rows.Count - 1);
                }
            }

            if (aliases == null)
            {
                Log.WriteInfo(LogIDs.CAPCtrlError, Resources.Strings.ERROR_CANNOT_GET_ANY_DATABASE_CONNECTIONS, "ShowAliasData()");
                ShowErrorMessage(Resources.Strings.ERROR_CANNOT_GET_ANY_DATABASE_CONNECTIONS);
                return;
            }

            // Add rows
            try
            {
                // First row is header, so start at 1
                int iCounter = 1;

                // Count and list are stored before the empty check, so an empty result also resets
                // the saved count to 0.
                TORVODEXSessionVariables.Instance.DBConnectionCount = aliases.Count;

                TORVODEXSessionVariables.Instance.CurrentDataSources = aliases;

                if (aliases.Count <= 0)
                    ShowErrorMessage(Resources.Strings.MSG_NO_CONNECTION_AVAILABLE);
                else
                {
                    Log.WriteInfo(LogIDs.CAPCtrlShowData, "ShowAliasData()");

                    for (int i = 0; i < aliases.Count; i++)
                    {
                        DataSourceUserSettings item = aliases.Settings[i];

                        TableRow row = new TableRow();

                        bool bHasSAPClient = false;

                        if (item.SAPClient != null && item.SAPClient.Trim().Length > 0)
                            bHasSAPClient = true;

                        bool bHasSAPLanguage = false;

                        if (item.SAPLanguage != null && item.SAPLanguage.Trim().Length > 0)
                            bHasSAPLanguage = true;

                        bool bHasAleaEVAState = false;

                        // AleaEVAState is an enum. The value -1 marks "no setting", as
                        // GetWSEventAgentState also uses.
                        if (item.AleaEVAState.ToString().Trim().Length > 0 && (int) (item.AleaEVAState) != -1)		// -1 means no settng
                            bHasAleaEVAState = true;

                        // Only rows with at least one SAP or state value get editable specific
                        // fields. Other rows get a disabled empty box.
                        bool bSpecificEnabled = bHasSAPClient || bHasSAPLanguage || bHasAleaEVAState;

                        bool bIsNTAuthentication = false;

                        if (item.Authentication == WSAuthenticationType.NT)
                            bIsNTAuthentication = true;

                        row.Controls.Add(AddTextBox(item.Name, "TB_Alias" + i, TextBoxMode.SingleLine, 100, false, true, i));
                        row.Controls.Add(AddFakedCheckBox(item.Connect, "CH_Connect" + i, true));
                        row.Controls.Add(AddComboBox(item.Authentication.ToString(), "LV_AuthType" + i, true, 120, item, i));
                        // The enabled flag is bIsNTAuthentication, so credential fields are
                        // editable only for NT rows. This matches the NT-only check on save.
                        row.Controls.Add(AddTextBox(item.UserName, "TB_UserName" + i, TextBoxMode.SingleLine, 100, bIsNTAuthentication, false, i));
                        row.Controls.Add(AddCheckBox(item.RememberUserName, "CH_StoreUser" + i, bIsNTAuthentication));
                        // The stored password is not written into the page: its box starts empty, and
                        // an empty box keeps the stored password on save.
                        row.Controls.Add(AddTextBox(string.Empty, "TB_Password" + i, TextBoxMode.Password, 100, bIsNTAuthentication, false, i));
                        row.Controls.Add(AddCheckBox(item.RememberPassword, "CH_StorePassword" + i, bIsNTAuthentication));
                        row.Controls.Add(CreateSpecificDataContent(bHasSAPClient, item.SAPClient, bHasSAPLanguage, item.SAPLanguage, bHasAleaEVAState, item.AleaEVAState.ToString(), bSpecificEnabled, i));

                        // iCounter starts at 1, so data rows go after the header. For three
                        // aliases, rows 1 to 3 are added.
                        T_DBConnection.Rows.AddAt(iCounter++, row);
                    }
                }
            }
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
            }
        }
		
		/// <summary>
		/// Called when the Server Wants to the Datasource-Properties.
		/// Get the Failed connections (alias) from the Server
		/// and loads them into the menu. </summary>
		public void LoadFailedConnections()
		{
            Log.WriteInfo(LogIDs.CAPCtrlEnterFunction, "LoadFailedConnections()");

            TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

            // although we still need the USER Variable.
            torvodexConnector.User = GetUserName();

            // Set Datatbase-connection variables, setting CurrentDataSourceSession.
            torvodexConnector.SetConnectionData();

            LabelMessage.Visible = false;

            try
            {
                LocalizeSite();

                L_Repository.Text = GetFullRepositoryName(torvodexConnector);
            }
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
                return;
            }

            DataSources aliases = null;

            try
            {
                Log.WriteInfo(LogIDs.CAPCtrlCallFunction, "getFailedConnections", "LoadFailedConnections()");
                aliases = torvodexConnector.GetFailedConnections(DEFAULT_INSTANCE_ID);
            }
            catch (Exception exp)			// not logged on yet
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
                return;
            }

            // The dialog is marked open before the null and empty checks, so Cancel takes the
            // logout path even when no rows are shown.
            TORVODEXSessionVariables.Instance.IsFailedConnectionDialogOpen = true;

            if (aliases == null)
            {
                Log.WriteInfo(LogIDs.CAPCtrlError, Resources.Strings.ERROR_NO_FAILED_DATABASE_CONNECTIONS, "LoadFailedConnections()");
                ShowErrorMessage(Resources.Strings.ERROR_NO_FAILED_DATABASE_CONNECTIONS);
                return;
            }

            try
            {
                // first row is header
                int iCounter = 1;

                TORVODEXSessionVariables.Instance.DBConnectionCount = aliases.Count;

                // An empty failed list is reported as the OLAP server not running, and the skip
                // flags are not set.
                if (aliases.Count <= 0)
                {
                    Log.WriteInfo(LogIDs.CAPCtrlError, Resources.Strings.MSG_OLAP_SERVER_NOT_RUNNING, "LoadFailedConnections()");
                    ShowErrorMessage(Resources.Strings.MSG_OLAP_SERVER_NOT_RUNNING);
                    return;
                }
                else
                    B_Skip.Enabled = true;

                Log.WriteInfo(LogIDs.CAPCtrlShowData, "LoadFailedConnections()");

                // The failed-connection view hides the header columns it does not fill. Only
                // alias, a zero-width placeholder, auth type and user name are shown.
                L_Connect.Visible = false;
                L_StoreUsername.Visible = false;
                L_Password.Visible = false;
                L_StorePassword.Visible = false;
                L_Specific.Visible = false;

                for (int i = 0; i < aliases.Count; i++)
                {
                    DataSourceUserSettings item = aliases.Settings[i];

                    TableRow row = new TableRow();

                    row.Width = Unit.Pixel(750);
                    T_DBConnection.Width = Unit.Pixel(750);

                    string authSysName = GetAuthenticationSystemName(item);

                    row.Controls.Add(AddTextBox(item.Name, "TB_Alias" + i, TextBoxMode.SingleLine, 120, false, true, i));
                    row.Controls.Add(AddTextBox("", "TB_Connect" + i, TextBoxMode.SingleLine, 0, false, true, i));
                    row.Controls.Add(AddTextBox(authSysName, "TB_AuthType" + i, TextBoxMode.SingleLine, 120, false, true, i));
                    row.Controls.Add(AddTextBox(item.UserName, "TB_UserName" + i, TextBoxMode.SingleLine, 120, false, true, i));
                    
                    T_DBConnection.Rows.AddAt(iCounter++, row);
                }//end for

                // Set only after all rows were added successfully, and LastException is cleared at
                // the same time.
                TORVODEXSessionVariables.Instance.SkipAfterConnectionFailed = true;
                TORVODEXSessionVariables.Instance.LastException = null;
            }//end try
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                ShowErrorMessage(exp.Message);
                return;
            }

            Log.WriteInfo(LogIDs.CAPCtrlLeaveFunction, "LoadFailedConnections()");
		}//end LoadFailedConnections
		
		/// <summary>
		/// Gets the full repository name.
		/// </summary>
		/// <param name="connector"> A Client-Connector Object </param>
		/// <returns> repository / project / reportcatalog </returns>
		private string GetFullRepositoryName(TORVODEXConnector connector)
		{
			// Joins the non-empty parts with " / ". For example, repository "R" and catalog "C"
			// with no project give "R / C".
			string s = string.Empty;
		
			if (connector.Repository != null && connector.Repository.Length > 0)
				s += connector.Repository;

			if (connector.ProjectName != null && connector.ProjectName.Length > 0)
			{
				if (s.Length > 0)
					s += " / ";
					
				s += connector.ProjectName;
			}
				
			if (connector.ReportCatalogName != null && connector.ReportCatalogName.Length > 0)
			{
				if (s.Length > 0)
					s += " / ";

				s += connector.ReportCatalogName;
			}

			return s;
		}

		/// <summary>
		/// Changes the label texts according to the browser localestring
		/// </summary>
		private void LocalizeSite()
		{
			try
			{
				L_Alias.Text = Resources.Strings.LABEL_ALIAS;
				L_Connect.Text = Resources.Strings.LABEL_CONNECT_AUTOMATICALLY;
				L_AuthenticationType.Text = Resources.Strings.LABEL_AUTHENTICATION;
				L_UserName.Text = Resources.Strings.LABEL_ALIAS4; //user name
				L_StoreUsername.Text = Resources.Strings.LABEL_STORE_USERNAME;
				L_Password.Text = Resources.Strings.LABEL_PWD;
				L_StorePassword.Text = Resources.Strings.LABEL_STORE_PASSWORD;
				L_Specific.Text = Resources.Strings.LABEL_TITLEBAR_SETTINGS;
				B_Submit.Text = Resources.Strings.LABEL_SAVE;
				B_Skip.Text = Resources.Strings.LABEL_SKIP;
				B_Cancel.Text = Resources.Strings.LABEL_CANCEL;

                // ShowSkipButton clears its session flag when read. LocalizeSite must be called
                // only once per load, or the second call sees false.
                if (ShowSkipButton())
                {
					LabelCaption.Text = Resources.Strings.LABEL_CONNECTION_TO_LISTED_DATABASES_FAILED;
                    // In skip mode Submit is hidden. The handler added again here would fire twice
                    // if the button were shown.
                    B_Submit.Visible = false;
                    // Link to Submit action:
                    B_Submit.Click += new System.EventHandler(this.B_Submit_Click);
                }
				else 
				{
					LabelCaption.Text = Resources.Strings.LABEL_ALIAS_TEXT;
                    //don't want to skip a connection failed the first time
                    B_Skip.Visible = false;
					
                    // no current report set
					if (string.IsNullOrEmpty(TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.CurrentReportGUID))
                        B_Cancel.Enabled = false;

                    // Link to Skip and Cancel actions:
                    B_Skip.Click += new System.EventHandler(this.B_Skip_Click);
                    B_Cancel.Click += new System.EventHandler(this.B_Cancel_Click);
				}
			}
			catch (Exception exp)
			{
                Log.WriteDebug(exp);
                // Rethrowing with "throw exp" resets the stack trace. The full stack is only in
                // the debug log written just before.
                throw exp;
			}
		}
		

		/// <summary>
		/// Just shows the input message
		/// </summary>
		/// <param name="message"> the error message </param>
		private void ShowErrorMessage(string message)
		{
			Visible = true;
			errorContainer.Visible = true;
			LabelMessage.Visible = true;
			helpContainer.Visible = false;
			LabelCaption.Visible = false;

			LabelMessage.ForeColor = Color.Red;
			LabelMessage.Text = message;

			B_Submit.Visible = false;
			// Skip is always enabled on error, even in the normal view where it is hidden.
			B_Skip.Enabled = true;
		}
		
		/// <summary>
		/// Just shows success message (No errors)
		/// </summary>
		private void ShowSuccessMessage()
		{
			Visible = true;
			errorContainer.Visible = true;
			LabelMessage.Visible = true;
			helpContainer.Visible = false;
			LabelCaption.Visible = false;

			LabelMessage.ForeColor = Color.Black;
		}

        /// <summary>
        /// Shows the skip button.
        /// </summary>
		private bool ShowSkipButton()
		{
			// Read-once flag: it is returned and reset to false in one step.
			bool bShow = TORVODEXSessionVariables.Instance.ShowFailedConnections;
			TORVODEXSessionVariables.Instance.ShowFailedConnections = false;
			return bShow;
		}
		
		/// <summary>
		/// Creates a Textbox added to a TableCell
		/// </summary>
		/// <param name="Text"> text of the textbox</param>
		/// <param name="ID"> id of the textbox</param>
		/// <param name="Mode"> textbox mode</param>
		/// <param name="Width"> width in pixels</param>
		/// <param name="enabled">Is Enabled?</param>
        /// <param name="only_display">show only (no Password)</param>
        /// <param name="index">Textbox index.</param>
        /// <returns>
        ///   <para>a textbox added to a tablecell</para>
        /// </returns>
        private TableCell AddTextBox(string Text, string ID, TextBoxMode Mode, int Width, bool enabled, bool only_display, int index)
		{
			try
			{
				TableCell cell = new TableCell();
				cell.Wrap = false;
			
				TextBox tb = new TextBox();
				tb.ID = ID;
				tb.TextMode = Mode;
			
				// Any Width of 0 or more takes the first branch, so the "0%" branch is never
				// reached. Only negative values get "100%".
				if (Width > -1)
					tb.Style["Width"] = Width.ToString() ;
                else if (Width == 0)
                    tb.Style["Width"] = "0%";
                else
                    tb.Style["Width"] = "100%";

                tb.CssClass = "labelHeader2";

				tb.Text = Text;

				if (enabled == false)
				{
					tb.ReadOnly = true;

					if (only_display == false)
					{
						tb.Style["background-color"] = "#efefef";
						// Disabled editable fields, such as credentials on non-NT rows, are shown
						// empty, so stored values are not shown there.
						tb.Text         = "";
					}
				}
				
				// The tooltip repeats the text, so it is left off for password boxes.
				if (!Mode.Equals(TextBoxMode.Password))
					tb.ToolTip = Text;		//use tooltip only if nothing hidden
				else
				{
					// Password-mode text boxes do not render their Text, so the value attribute
					// refills them. Only enabled boxes get it.
					if (enabled)		//for filling the form
						tb.Attributes.Add("value", Text);
				}
				
				if (only_display == true)
				{
					tb.BorderStyle = BorderStyle.None;
					tb.BorderWidth = Unit.Pixel(0);
					tb.CssClass = "labelHeader2";
				}
                else
                {
                    tb.CssClass = "labelHeader2";
                }

				cell.Controls.Add(tb);
				
				return cell;
			}
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
		}
		
		/// <summary>
		/// Creates a checkbox containg 2 values
		/// </summary>
        /// <param name="Checked">if set to <c>true</c> [checked].</param>
		/// <param name="ID"> id of the checkbox</param>
		/// <param name="enabled">Is Enabled?</param>
        /// <returns>
        ///   <para>a Dropdown with 2 values added to a tablecell</para>
        /// </returns>
		private TableCell AddCheckBox(bool Checked, string ID, bool enabled)
		{
		    try
		    {
		        TableCell cell = new TableCell();
		        cell.Wrap = false;
		    
		        // Despite the name, this is a true/false drop-down. Index 0 is "true" and index 1
		        // is "false", which the selection below relies on.
		        DropDownList cb = new DropDownList();
			
		        cb.AutoPostBack = false;
		        cb.ID = ID;
		        cb.Width=Unit.Pixel(60);
		        cb.Enabled = enabled;
                cb.CssClass = "labelHeader2";
			
		        cb.Items.Clear();
		        ListItem li = new ListItem("true","true");
		        cb.Items.Add(li);
		        li = new ListItem("false","false");
		        cb.Items.Add(li);
			
		        if (enabled == false)
		        {
		            cb.Style["background-color"]="#efefef";

                    // Script needed for FireFox (otherwise: Combobox empty)
                    string sCBFireFox = "ChangeAliasPasswordsControl1_" + ID;
                    string script = "<script>document.getElementById(\"" + sCBFireFox + "\").selectedIndex = -1</script>";
                    this.Page.ClientScript.RegisterStartupScript(GetType(), "disable" + ID, script);
                }
		        else if (Checked == true)
		        {
		            cb.SelectedIndex = 0;
		        }
		        else
		        {
		            cb.SelectedIndex = 1;
		        }
			
		        cell.Controls.Add(cb);
			
		        return cell;
		    }
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
		}
		
		/// <summary>
		/// Creates a ComboBox containg values according to the list that comes with the item created into the page
		/// </summary>
        /// <param name="text">The text.</param>
        /// <param name="id">The id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
        /// <param name="width">The width.</param>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        /// <returns>
        ///   <para>a combobox added to a tablecell</para>
        /// </returns>
        private TableCell AddComboBox(string text, string id, bool enabled, int width, DataSourceUserSettings item, int index)
		{
			try
			{
				TableCell cell = new TableCell();
				cell.Wrap = false;
			
				DropDownList cb = new DropDownList();
			
				cb.AutoPostBack = false;
				cb.ID = id;
				cb.Enabled = enabled;
				cb.Width=Unit.Pixel(width);
				cb.CssClass = "labelHeader2";
				int selectedIndex = -1;
			
				cb.Items.Clear();
			
				// If no item value matches the text, selectedIndex stays -1 and no entry is
				// selected.
				if (item.SupportedAuthentications.Count > 0)
				{
					for (int c = 0 ; c < item.SupportedAuthentications.Count ; c++)
					{
						Authentication authInfo = item.SupportedAuthentications[c];
						string itemValue = authInfo.Value.ToString();
						string itemName = authInfo.Name;
					
						if (String.Compare(itemValue, text, true) == 0)
						{
							selectedIndex = c;
						}
					
						ListItem li = new ListItem(itemName,itemValue);
						cb.Items.Add(li);
					}
				}
			
				cb.SelectedIndex = selectedIndex;
			
				if (enabled == false)
				{
					cb.Style["background-color"]="#efefef";
					cb.Attributes.Add("onclick","javascript: return false;");
					cb.BorderStyle=BorderStyle.None;
				}
				else
				{
					// The row index is passed to the client script changeComboBoxSelection, so it
					// must match the i used in the field ids.
					cb.Attributes.Add ("onchange", "changeComboBoxSelection(" + index + ");");
				}
			
				cell.Controls.Add(cb);
			
				return cell;
			}
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
		}

		/// <summary>
		/// Adds a checkbox like image with its state
		/// </summary>
        /// <param name="Checked">if set to <c>true</c> [checked].</param>
        /// <param name="ID">The id.</param>
        /// <param name="enabled">if set to <c>true</c> [enabled].</param>
		/// <returns> 
		/// <para>A checkbox like image with its state </para>
		///</returns>
		private TableCell AddFakedCheckBox(bool Checked, string ID, bool enabled)
		{
			try
			{
				TableCell cell = new TableCell();
				cell.Wrap = false;
				ImageButton ib = new ImageButton();

                if (Checked == true)
					ib.ImageUrl="../img/checked.gif";
				else
					ib.ImageUrl="../img/unchecked.gif";

				ib.ImageAlign=ImageAlign.Middle;

				// The image button only shows a state. The click returns false, so it never posts
				// back.
				ib.Attributes.Add("Onclick","javascript: return false;");
				ib.Style["cursor"]="default";
				
				cell.Controls.Add(ib);
				
				return cell;
			}
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
		}
		
	
		/// <summary>
		/// Creates specific html help code for an alias containing : 
		/// SAPClient ; SAPLanguage ; AleaEVAState           
		/// </summary>
		/// <param name="bHasSAPClient"> If an alias contains this property</param>
		/// <param name="sSAPClientValue"> Cotains the value of the SAPClient </param>
		/// <param name="bHasSAPLanguage"> If an alias contains this property</param>
		/// <param name="sSAPLanguageValue"> Cotains the value of the SAPLanguage </param>
		/// <param name="bHasAleaEVAState"> If an alias contains this property</param>
		/// <param name="sAleaEVAStateValue"> Cotains the value of the AleaEVAState </param>
		/// <param name="bSpecificEnabled"> If it will be disabled </param>
		/// <param name="iIndex"> Iteration variable so we can show more alias data at once </param>
        /// <returns>
        ///   <para>Specific content of a tablell</para>
        /// </returns>
        private TableCell CreateSpecificDataContent(bool bHasSAPClient, string sSAPClientValue, bool bHasSAPLanguage, string sSAPLanguageValue, bool bHasAleaEVAState, string sAleaEVAStateValue, bool bSpecificEnabled, int iIndex)
		{
			try
			{
				// No Specific Data so show an Empty textbox
				if (!bSpecificEnabled) 
				{
                    return AddTextBox("", "TB_Specific" + iIndex, TextBoxMode.SingleLine, -1, false, false, iIndex);
                }
				else
				{
					// Initiate Table Cell:
					TableCell cell = new TableCell();
					cell.Wrap = false;

					Label lb;

					if (bHasSAPClient)		// Create SAPClient TextBox
					{
						lb = new Label();
						lb.Text = Resources.Strings.LABEL_SAPCLIENT;
                        lb.CssClass = "labelHeader2";
						cell.Controls.Add(lb);

						TextBox tb = new TextBox();
						tb.ID = "TB_SAPClient" + iIndex.ToString();
						tb.TextMode = TextBoxMode.SingleLine;
						tb.Style["Width"] = "50";
						tb.CssClass = "labelHeader2";
						tb.Text = sSAPClientValue;;
						cell.Controls.Add(tb);

						lb = new Label();
						lb.Text = " ;  ";
                        lb.CssClass = "labelHeader2";
						cell.Controls.Add(lb);
					}

					if (bHasSAPLanguage)		// Create SAPLanguage TextBox
					{
						lb = new Label();
						lb.Text = Resources.Strings.LABEL_SAPLANGUAGE;
                        lb.CssClass = "labelHeader2";
						cell.Controls.Add(lb);

						TextBox tb = new TextBox();
						tb.ID = "TB_SAPLanguage" + iIndex.ToString();
						tb.TextMode = TextBoxMode.SingleLine;
						tb.Style["Width"] = "50";
						tb.CssClass = "labelHeader2";
						tb.Text = sSAPLanguageValue;;
						cell.Controls.Add(tb);

						lb = new Label();
						lb.Text = " ;  ";
                        lb.CssClass = "labelHeader2";
						cell.Controls.Add(lb);
					}

					if (bHasAleaEVAState)		// Create AleaEVAState DropDownList
					{
						lb = new Label();
						lb.Text = Resources.Strings.LABEL_PMOLAPEVASTATE; 
                        lb.CssClass = "labelHeader2";
						cell.Controls.Add(lb);

						DropDownList cb = new DropDownList();
						
						cb.AutoPostBack = false;
						cb.ID = "LV_AleaEVAState" + iIndex.ToString();
						cb.Enabled = true;
						cb.Width=Unit.Pixel(100);
						cb.CssClass = "labelHeader2";
			
						cb.Items.Clear();
			
						ListItem li = new ListItem(WSEventAgentState.NotInitialized.ToString(),WSEventAgentState.NotInitialized.ToString());
						cb.Items.Add(li);
						li = new ListItem(WSEventAgentState.Running.ToString(),WSEventAgentState.Running.ToString());
						cb.Items.Add(li);
						li = new ListItem(WSEventAgentState.Accepting.ToString(),WSEventAgentState.Accepting.ToString());
						cb.Items.Add(li);
						li = new ListItem(WSEventAgentState.Waiting.ToString(),WSEventAgentState.Waiting.ToString());
						cb.Items.Add(li);
						li = new ListItem(WSEventAgentState.Shutdown.ToString(),WSEventAgentState.Shutdown.ToString());
						cb.Items.Add(li);
			
						for (int i = 0 ; i < cb.Items.Count ; i++)
						{							
							// The compare ignores case, so a stored state selects the entry with
							// the same name. A value not in the list, such as -1, leaves the
							// default first entry selected.
							if (String.Compare( sAleaEVAStateValue, cb.Items[i].Value, true) == 0)
							{
								cb.SelectedIndex = i;
							}
						}

						cell.Controls.Add(cb);
					}

					return cell;
				}
			}
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
		}

        /// <summary>
        /// Gets the name of the authentication system.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns/>
        private string GetAuthenticationSystemName(DataSourceUserSettings item)
        {
            if (item.SupportedAuthentications.Count > 0)
            {
                for (int i = 0; i < item.SupportedAuthentications.Count; i++)
                {
                    Authentication authInfo = item.SupportedAuthentications[i];
                    // The value is compared with the item's current authentication. With no match,
                    // an empty name is shown.
                    if (authInfo.Value.Equals(item.Authentication))
                        return authInfo.Name;
                }
            }
            
            return string.Empty;
        }

        /// <summary>
        /// Shows the frameset.
        /// </summary>
        /// <param name="theName">The name.</param>
        /// <param name="thePassword">The password.</param>
        /// <param name="theRepository">The repository.</param>
        /// <param name="theProjectName">Name of the project.</param>
        /// <param name="theReportCatalogName">Name of the report catalog.</param>
        private void ShowFrameset(string theName, string thePassword, string theRepository, string theProjectName, string theReportCatalogName)
        {
            try
            {
                TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

                HttpCookie lastUserCookie = new HttpCookie("TORVODEX");
                // The cookie keeps the last user, repository, project and catalog for 365 days.
                lastUserCookie.Expires = DateTime.Now + new TimeSpan(365, 0, 0, 0);	//ein Jahr
                lastUserCookie.Values.Add("lastUser", theName);
                lastUserCookie.Values.Add("lastRepository", theRepository);
                lastUserCookie.Values.Add("lastProject", theProjectName);
                lastUserCookie.Values.Add("lastReportCatalog", theReportCatalogName);

                // Set replaces a cookie already sent by the browser, and Add creates it the first
                // time.
                if (Request.Cookies.Get("TORVODEX") == null)
                    Response.Cookies.Add(lastUserCookie);
                else
                    Response.Cookies.Set(lastUserCookie);

                // Mark this user as logged in:
                torvodexConnector.isUserLogedIn = true;

                // Get Setting:
                torvodexConnector.GetRepositorySettings(theRepository, theProjectName, theReportCatalogName);

                // set current date format and currency
                try
                {
                    // A failure to apply regional settings is only logged and does not stop the
                    // start-up sequence.
                    torvodexConnector.SetUserRegionalSettings(DEFAULT_INSTANCE_ID);
                }
                catch (Exception e)
                {
                    Log.WriteDebug(e);
                }

                if (torvodexConnector.showTree)
                {
                    // Load report tree
                    Log.WriteInfo(LogIDs.ShowTree);
                    
                    torvodexConnector.LoadRepositoryTree(DEFAULT_INSTANCE_ID);

                    string sScript = "<script language=\"javascript\">" +
                        "if (this.parent.leftFrame != null){" +
                        "	this.parent.leftFrame.location.replace(\"./Forms/ReportPane.aspx?load\");" +
                        "}" +
                        "</script>";

                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "activateTree", sScript);
                }
                else
                {
                    Log.WriteInfo(LogIDs.DontShowTree);

                    // all frames are loaded so hide tree (this should
                    // prevent to show tree after failed connection)
                    string sScript = "<script language=\"javascript\">" +
                        "if (this.parent.leftFrame != null){" +
                        "	if (this.parent.document.getElementById(\"bottomFrameset\") != null)" +
                        "		this.parent.document.getElementById(\"bottomFrameset\").cols = \"0,*\";" +
                        " }" +
                        "</script>";

                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "hideTree", sScript);
                }

                //enable buttons
                string sJavaScript = "<script language=\"javascript\">" +
                    "if (this.parent.topFrame != null)" +
                    "	this.parent.topFrame.location.replace('./titlebar.aspx?enableButtons=true');" +
                    "</script>";

                Page.ClientScript.RegisterClientScriptBlock(GetType(), "enableTitleBar", sJavaScript);

                // Load start report: (OLAP: PANE GUID)
                string sURL = torvodexConnector.loadStartReport(DEFAULT_INSTANCE_ID);

                if (sURL != null)
                {
                    Log.WriteInfo(LogIDs.ShowStartReport, sURL);

                    // The start report URL is placed into a script string as is, with the session
                    // id and MinimumPOVWidth added as query values.
                    string sScriptLoad = "<script language=\"javascript\">document.location.replace('./temp/" + sURL + "?sessionID=" + Session.SessionID
                        + "&POVWidth=" + torvodexConnector.RepositorySettings.MinimumPOVWidth + "');</script>";


                    Page.ClientScript.RegisterClientScriptBlock(GetType(), "loadStartReport", sScriptLoad);
                }
                else
                {
                    Log.WriteInfo(LogIDs.DontShowStartReport);
                }
            }
            catch (Exception exp)
            {
                Log.WriteDebug(exp);
                throw exp;
            }
        }

        /// <summary>
		/// Saves the Datasource Aliases.
		/// </summary>
		private void SaveDatabaseAliasSettings()
		{			
            // DBConnectionCount and CurrentDataSources are set together in ShowAliasData. The loop
            // relies on CurrentDataSources still holding the list shown, in the same order,
            // because index i picks the posted fields for row i.
            int iDBCount = TORVODEXSessionVariables.Instance.DBConnectionCount;

			// LoadFailedConnections sets DBConnectionCount but not CurrentDataSources. In that
			// case the loop runs over whatever list was stored last.
			if (iDBCount == 0)
				return; // Nothing to do...

			DataSources origAliases = TORVODEXSessionVariables.Instance.CurrentDataSources;

			int iChanged = 0;

			// Loop through all aliases
			for (int i = 0; i < origAliases.Count; i++)
			{
                DataSourceUserSettings aliasSettings = origAliases.Settings[i];

                if (ChangedDataSourceData(aliasSettings, i))
				{
                    aliasSettings.Changed = true;
                    iChanged++;
                    // The settings are written back into the same list. That list is then both
                    // sent to SetDatabases and re-rendered, so the session copy matches what was
                    // saved.
                    origAliases.Settings[i] = aliasSettings;
				}
			}

			// Get connector
			TORVODEXConnector torvodexConnector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
            torvodexConnector.User = GetUserName();

			bool bSaved = false;

			try
			{
				// Execute
				if (iChanged > 0)
				{
                    Log.WriteInfo(LogIDs.CAPCtrlCallFunction, "changeBusinessDatabasePasswords", "SaveDatabaseAliasSettings()");
                    torvodexConnector.SetDatabases(origAliases, DEFAULT_INSTANCE_ID);
                    bSaved = true;
				}

				// Always set session variable with last loaded data source
                TORVODEXSessionVariables.Instance.CurrentDataSources = origAliases;
			}
            catch (WSException wex)
            {
                Log.WriteDebug(wex);
                Log.WriteInfo(LogIDs.CAPCtrlError, wex.Message.ToString(), "SaveDatabaseAliasSettings()");
                ShowErrorMessage(wex.Message);
                // ShowErrorMessage hides Submit, so it is shown again here to let the user retry
                // the save.
                B_Submit.Visible = true;
                return;
            }
			catch (Exception exp)
			{
                Log.WriteDebug(exp);
                Log.WriteInfo(LogIDs.CAPCtrlError, exp.Message.ToString(), "SaveDatabaseAliasSettings()");
                ShowErrorMessage(exp.Message);
				B_Submit.Visible = true;
				return;
			}
			
			// No errors...

			if (bSaved)
			{
				// The table is rebuilt from the updated list so the rows show the values just
				// saved.
				ShowAliasData(origAliases);
				// ShowSuccessMessage does not set any text, so the message text has to be set
				// after it is called.
				ShowSuccessMessage();
				LabelMessage.Text = Resources.Strings.LABEL_SUCCESS_CHANGE_ALIAS;
			}
			else
			{
				// This path is reached when no row differs from the stored list. No server call is
				// made.
				ShowSuccessMessage();
				LabelMessage.Text = Resources.Strings.LABEL_NOTHING_TO_SAVE;
			}
		}

        /// <summary>
        /// Changeds the data source data.
        /// </summary>
        /// <param name="item">The item.</param>
        /// <param name="index">The index.</param>
        /// <returns/>
        private bool ChangedDataSourceData(DataSourceUserSettings item, int index)
        {
            bool bItemChanged = false;

            // Posted values are read straight from Request.Form by their client names. The
            // "ChangeAliasPasswordsControl1:" prefix must match the ID this control has on the
            // page, or every lookup returns null and each field counts as changed.
            string sNewAuth = Request.Form["ChangeAliasPasswordsControl1:LV_AuthType" + index.ToString()];
            // A missing form field gives null, which never compares equal to the stored value, so
            // the item is marked changed and its authentication falls back to the enum default.
            if (String.Compare(item.Authentication.ToString(), sNewAuth, true) != 0)
            {
                bItemChanged = true;
                item.Authentication = GetWSAuthenticationType(sNewAuth);
            }

            bool bNTAuth = false;
            if (String.Compare(sNewAuth, WSAuthenticationType.NT.ToString(), true) == 0)
                bNTAuth = true;

            string sNewUserName = Request.Form["ChangeAliasPasswordsControl1:TB_UserName" + index.ToString()];
            // The comparison ignores case, so changing only the case of a user name
            // does not count as a change.
            if (String.Compare(item.UserName, sNewUserName, true) != 0)
            {
                // User name, password and the two remember flags are only taken over when the
                // posted authentication is NT. For any other type, edits to these fields are read
                // but dropped.
                if (bNTAuth)
                {
                    bItemChanged = true;
                    item.UserName = sNewUserName;
                }
            }

            string sNewRememberUserName = Request.Form["ChangeAliasPasswordsControl1:CH_StoreUser" + index.ToString()];
            if (String.Compare(item.RememberUserName.ToString(), sNewRememberUserName, true) != 0)
            {
                if (bNTAuth)
                {
                    bItemChanged = true;

                    if (String.Compare(sNewRememberUserName, "true", true) == 0)
                        item.RememberUserName = true;
                    else
                        item.RememberUserName = false;
                }
            }

            string sNewPwd = Request.Form["ChangeAliasPasswordsControl1:TB_Password" + index.ToString()];
            // The password check is exact, so a new password that differs from the stored
            // one only in letter case is saved. The box is shown empty, so an empty (or
            // missing) value leaves the stored password as it is.
            if (!String.IsNullOrEmpty(sNewPwd) && String.CompareOrdinal(item.Password, sNewPwd) != 0)
            {
                if (bNTAuth)
                {
                    bItemChanged = true;
                    item.Password = sNewPwd;
                }
            }

            string sNewRememberPwd = Request.Form["ChangeAliasPasswordsControl1:CH_StorePassword" + index.ToString()];
            if (String.Compare(item.RememberPassword.ToString(), sNewRememberPwd, true) != 0)
            {
                if (bNTAuth)
                {
                    bItemChanged = true;

                    if (String.Compare(sNewRememberPwd, "true", true) == 0)
                        item.RememberPassword = true;
                    else
                        item.RememberPassword = false;
                }
            }

            string sNewSAPClient = Request.Form["ChangeAliasPasswordsControl1:TB_SAPClient" + index.ToString()];
            // The SAP and state fields exist in the form only for rows where
            // CreateSpecificDataContent rendered them. A null value means the field was absent,
            // not that it was cleared.
            if (sNewSAPClient != null)
                if (String.Compare(item.SAPClient, sNewSAPClient, true) != 0)
                {
                    bItemChanged = true;
                    item.SAPClient = sNewSAPClient;
                }

            string sNewSAPLanguage = Request.Form["ChangeAliasPasswordsControl1:TB_SAPLanguage" + index.ToString()];
            if (sNewSAPLanguage != null)
                if (String.Compare(item.SAPLanguage, sNewSAPLanguage, true) != 0)
                {
                    bItemChanged = true;
                    item.SAPLanguage = sNewSAPLanguage;
                }

            string sNewEVAState = Request.Form["ChangeAliasPasswordsControl1:LV_AleaEVAState" + index.ToString()];
            if (sNewEVAState != null)
                if (String.Compare(item.AleaEVAState.ToString(), sNewEVAState, true) != 0)
                {
                    bItemChanged = true;
                    item.AleaEVAState = GetWSEventAgentState(sNewEVAState);
                }

            return bItemChanged;
        }

        /// <summary>
        /// Gets the type of the ws authentication.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns/>
        private WSAuthenticationType GetWSAuthenticationType(string value)
        {
            // Default
            WSAuthenticationType returnValue = default(WSAuthenticationType);

            if (String.Compare(value, WSAuthenticationType.NT.ToString(), true) == 0)
                returnValue = WSAuthenticationType.NT;

            if (String.Compare(value, WSAuthenticationType.LDAP.ToString(), true) == 0)
                returnValue = WSAuthenticationType.LDAP;

            if (String.Compare(value, WSAuthenticationType.Database.ToString(), true) == 0)
                returnValue = WSAuthenticationType.Database;

            if (String.Compare(value, WSAuthenticationType.SingleSignOn.ToString(), true) == 0)
                returnValue = WSAuthenticationType.SingleSignOn;

            if (String.Compare(value, WSAuthenticationType.WinDomain.ToString(), true) == 0)
                returnValue = WSAuthenticationType.WinDomain;

            return returnValue;
        }

        /// <summary>
        /// Gets the type of the WS event agent.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns/>
        private WSEventAgentState GetWSEventAgentState(string value)
        {
            // Default: -1 means no setting
            WSEventAgentState returnValue = (WSEventAgentState)(-1);

            if (String.Compare(value, WSEventAgentState.NotInitialized.ToString(), true) == 0)
                returnValue = WSEventAgentState.NotInitialized;

            if (String.Compare(value, WSEventAgentState.Shutdown.ToString(), true) == 0)
                returnValue = WSEventAgentState.Shutdown;

            if (String.Compare(value, WSEventAgentState.Accepting.ToString(), true) == 0)
                returnValue = WSEventAgentState.Accepting;

            if (String.Compare(value, WSEventAgentState.Running.ToString(), true) == 0)
                returnValue = WSEventAgentState.Running;

            if (String.Compare(value, WSEventAgentState.Waiting.ToString(), true) == 0)
                returnValue = WSEventAgentState.Waiting;

            return returnValue;
        }

        /// <summary>
        /// Gets the name of the user.
        /// </summary>
        /// <returns/>
        private string GetUserName()
        {
            // Session credentials come first. Without them the name is taken from the current COS
            // SSO provider.
            if (!string.IsNullOrEmpty(TORVODEXSessionVariables.Instance.Credentials.UserName))
            {
                return TORVODEXSessionVariables.Instance.Credentials.UserName;
            }

            // Get from COS:
            return TORVODEXSessionVariables.Instance.CurrentCOSWrapper.GetCurrentUserName(
                TORVODEXSessionVariables.Instance.CurrentCOSWrapper.getSsoProviderInformation(
                TORVODEXSessionVariables.Instance.CurrentCOSWrapper.COSName,
                TORVODEXSessionVariables.Instance.CurrentCOSWrapper.ProviderGuid));
        }
	}
}
