/*
 * Drives a sample page for assembling direct-link settings against a repository. On the first
 * request it fills the repository dropdown and the authentication-system list for the first
 * repository. On postbacks it rebuilds the client-side parameter rows from the posted form fields
 * and writes the password back into its field. Connecting pushes repository, user, password and
 * provider GUID into the session's COSWrapper, loads the projects that have an ApplicationStudio
 * report catalog, and fills the project and report-catalog dropdowns, preselecting entries
 * remembered in the TORVODEX cookie. Changing the repository, provider, user name or password
 * clears the dependent dropdowns, and all cross-request state lives in
 * TORVODEXSessionVariables.Instance.
 */
using System;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;

using QuateTo.Tools;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.Tree;

using Classes = EvroLix.WebServices.Application.Classes;

namespace EvroLix.WebServices
{
    /// <summary>
    /// Code-behind page whose protected control fields are bound by ASP.NET to the controls with
    /// the same IDs in the page markup, so renaming a field means renaming its control as well.
    /// </summary>
    public class SampleDirectLbnk : System.Web.UI.Page
    {
        // Well known authentication providers GUIDs
        private const string WindowsProviderGUID = "7F59033D-A4BD-4D98-9493-0886580FFE3D";
        /// <summary>
        /// Value of the built-in Decisionware entry in the authentication dropdown, and the
        /// provider GUID sent on connect whenever GetCurrentProvider finds no matching provider
        /// object.
        /// </summary>
        private const string DecisionwareProviderGUID = "00000000-0000-0000-0000-000000000000";

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label lblVersion;
        protected System.Web.UI.WebControls.Label Label40;
        /// <summary>
        /// HTML button whose caption is set from the Submit resource string in SetLabels.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputButton Button7;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button6;
        /// <summary>
        /// Disabled by AddAuthenticationSystems when the repository offers no authentication system
        /// at all, and re-enabled as soon as one is listed.
        /// </summary>
        protected System.Web.UI.HtmlControls.HtmlInputButton Button1;
        /// <summary>
        /// Server text box that shows the generated command.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox theCommand;
        protected System.Web.UI.WebControls.HiddenField hdn_ScrollPos;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button10;
        protected System.Web.UI.WebControls.Label Label47;
        protected System.Web.UI.WebControls.TextBox txtPostData;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.Label Label3;
        /// <summary>
        /// Drives showLogin_CheckedChanged, which enables or disables the whole block of login
        /// controls together.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox showLogin;
        protected System.Web.UI.WebControls.Label Label6;
        /// <summary>
        /// Item values are provider GUID strings, which GetCurrentProvider matches against
        /// ProviderType and Button1_Click compares with DecisionwareProviderGUID.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList loginAuthSysGuid;
        protected System.Web.UI.WebControls.TextBox TextBox1;
        protected System.Web.UI.WebControls.Label Label4;
        /// <summary>
        /// Pre-filled from the connector or the TORVODEX cookie on the first request, and greyed
        /// out when NT authentication is active.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox loginName;
        /// <summary>
        /// Holds the last user name seen, so txtLoginName_TextChanged clears the project and
        /// catalog lists only on a real change. It is emptied on the first request.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox savedLoginName;
        protected System.Web.UI.WebControls.Label Label5;
        /// <summary>
        /// Its text is re-added as the value attribute on every non-NT postback so the field
        /// renders filled again, and it is emptied in SetUserNameFromCookie on the first request.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox loginPassword;
        /// <summary>
        /// Carries the password produced by EncryptString between requests. txtLoginPW_TextChanged
        /// compares against it, and showLogin_CheckedChanged restores the password from it.
        /// </summary>
        protected System.Web.UI.WebControls.TextBox loginPW;
        protected System.Web.UI.WebControls.Label Label7;
        /// <summary>
        /// Item text is the repository name and item value is its list position, for example "0"
        /// for the first entry. The code always reads SelectedItem.Text, never the value.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList loginRepositoryGuid;
        protected System.Web.UI.WebControls.Button btnLoginConnect;
        protected System.Web.UI.WebControls.Label Label8;
        /// <summary>
        /// Item values are project GUID strings, which loginProjectGuid_SelectedIndexChanged passes
        /// to getCosProjectByGuid.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList loginProjectGuid;
        protected System.Web.UI.WebControls.TextBox txtProjectGuid;
        protected System.Web.UI.WebControls.Label lblError;
        protected System.Web.UI.WebControls.Label Label9;
        /// <summary>
        /// Item values are report catalog IDs converted with ToString, and item texts are catalog
        /// names used for cookie matching.
        /// </summary>
        protected System.Web.UI.WebControls.DropDownList loginReportCatalogGuid;
        protected System.Web.UI.WebControls.TextBox txtReportCatalogGuid;
        protected System.Web.UI.WebControls.Label Label42;
        protected System.Web.UI.WebControls.TextBox loginParamEx;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.Label Label11;
        /// <summary>
        /// When checked, chkStartReport_CheckedChanged disables the report GUID box.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox useStartReport;
        protected System.Web.UI.WebControls.Label Label12;
        protected System.Web.UI.WebControls.TextBox reportGuid;
        protected System.Web.UI.WebControls.Label Label14;
        protected System.Web.UI.WebControls.Label Label15;
        protected System.Web.UI.WebControls.CheckBox showTree;
        protected System.Web.UI.WebControls.Label Label16;
        /// <summary>
        /// Master switch for the tf* checkboxes, whose Enabled state is copied from it in
        /// showTopFrame_CheckedChanged.
        /// </summary>
        protected System.Web.UI.WebControls.CheckBox showTopFrame;
        protected System.Web.UI.WebControls.Label Label17;
        protected System.Web.UI.WebControls.CheckBox redirectError;
        protected System.Web.UI.WebControls.Label Label18;
        protected System.Web.UI.WebControls.TextBox redirectErrorPage;
        protected System.Web.UI.WebControls.Label Label20;
        protected System.Web.UI.WebControls.TextBox txtRegSettings;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button2;
        protected System.Web.UI.WebControls.Label Label19;
        protected System.Web.UI.WebControls.Label Label22;
        protected System.Web.UI.WebControls.TextBox instanceId;
        protected System.Web.UI.WebControls.Label Label13;
        protected System.Web.UI.WebControls.CheckBox autologout;
        protected System.Web.UI.WebControls.Label Label23;
        protected System.Web.UI.WebControls.CheckBox SingleReportCatalog;
        protected System.Web.UI.WebControls.Label Label21;
        protected System.Web.UI.WebControls.CheckBox keepSession;
        protected System.Web.UI.WebControls.Label Label25;
        protected System.Web.UI.WebControls.CheckBox chkLogoff;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnLogoff;
        protected System.Web.UI.WebControls.Label Label26;
        protected System.Web.UI.WebControls.TextBox txtCloseInstanceId;
        protected System.Web.UI.HtmlControls.HtmlInputButton btnInstanceClose;
        protected System.Web.UI.WebControls.Label Label27;
        protected System.Web.UI.WebControls.Label Label28;
        protected System.Web.UI.WebControls.CheckBox tfLogoff;
        protected System.Web.UI.WebControls.Label Label29;
        protected System.Web.UI.WebControls.CheckBox tfChangePW;
        protected System.Web.UI.WebControls.Label Label30;
        protected System.Web.UI.WebControls.CheckBox tfEditAlias;
        protected System.Web.UI.WebControls.Label Label32;
        protected System.Web.UI.WebControls.CheckBox tfBack;
        protected System.Web.UI.WebControls.Label Label31;
        protected System.Web.UI.WebControls.CheckBox tfPrintFolder;
        protected System.Web.UI.WebControls.Label Label33;
        protected System.Web.UI.WebControls.CheckBox tfExcel;
        protected System.Web.UI.WebControls.Label Label34;
        protected System.Web.UI.WebControls.CheckBox tfPDF;
        protected System.Web.UI.WebControls.Label Label43;
        protected System.Web.UI.WebControls.CheckBox tfWriteback;
        protected System.Web.UI.WebControls.Label Label44;
        protected System.Web.UI.WebControls.CheckBox tfScheduleTasks;
        protected System.Web.UI.WebControls.Label Label45;
        protected System.Web.UI.WebControls.CheckBox tfHelp;
        protected System.Web.UI.WebControls.Label Label35;
        protected System.Web.UI.WebControls.Label Label36;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button3;
        protected System.Web.UI.WebControls.Label Label37;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button4;
        protected System.Web.UI.WebControls.Label Label38;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button9;
        protected System.Web.UI.WebControls.Label Label24;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button8;
        protected System.Web.UI.WebControls.Label Label39;
        protected System.Web.UI.HtmlControls.HtmlInputButton Button5;

        /// <summary>
        /// Filled only by LocalizeSite on the first request. InitializeAllCos throws with this
        /// text, so LocalizeSite has to run before it, which InitializeLoginPart ensures.
        /// </summary>
        private string _strNoCosRegistrationFound = string.Empty;

        #region Page Event Methods

        /// <summary>
        /// Runs on every request. The login controls are initialised only on the first one, while
        /// postbacks restore the dynamic rows and the password field.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Session-wide connector whose useNTAuthentication flag decides throughout the page
            // whether name and password are typed or taken from the Windows login.
            TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;

            if (!IsPostBack)
            {
                // Dropdowns are filled only here and in the event handlers, so on later requests
                // they keep whatever state the controls carry between requests.
                InitializeLoginPart(connector);
            }
            else
            {
                // Re-emits the client-side rows from the posted form fields; without this step
                // rows added in the browser would vanish after each postback.
                CheckDynamicControls();

                if (!connector.useNTAuthentication)
                {
                    // Skipped under NT authentication, where the name and password boxes are
                    // disabled and carry no typed password.
                    loginPassword.Attributes.Add("value", loginPassword.Text);
                }
            }

            // Tooltips, labels and the script variables are set on first load and on postback
            // alike, after the branch above.
            SetTooltips();

            SetLabels();

            // The connector's WebPath is embedded here, so the connector must already be available
            // in the session.
            SetAdditionalErrorMessages(connector);
        }

        #endregion

        #region Local Methods

        /// <summary>
        /// Order matters: the resource string for the no-repository error is loaded before
        /// InitializeAllCos can throw with it, and the user name is set before the dropdowns are
        /// filled.
        /// </summary>
        private void InitializeLoginPart(TORVODEXConnector connector)
        {
            // Shared COSWrapper from the session; the same instance is later configured and used
            // by Button1_Click.
            COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;

            // Starting from an empty saved name means the first differing user name posted back
            // counts as a change.
            savedLoginName.Text = string.Empty;

            LocalizeSite();

            // In NT mode this shows the connector's DisplayUser; otherwise it shows the cookie's
            // last user.
            SetUserNameFromCookie(connector);

            // Initialize "CurrentCos" 
            InitializeAllCos(connector, cosWrapper);
        }

        /// <summary>
        /// Sets the user name from session cookie
        /// </summary>
        /// <param name="connector">connector object</param>
        private void SetUserNameFromCookie(TORVODEXConnector connector)
        {
            // Reset Login PW
            loginPassword.Attributes.Add("value", string.Empty);

            // Under NT authentication the box shows the connector's display user and is disabled
            // later by EnableLoginTextBoxes.
            if (connector.useNTAuthentication)
            {
                loginName.Text = connector.DisplayUser;
            }
            else
            {
                // The same TORVODEX cookie also supplies lastRepository, lastProject and
                // lastReportCatalog to the Select methods below.
                HttpCookie cookie = Request.Cookies.Get("TORVODEX");

                // "Admin" is used only when no cookie exists at all. A cookie without a lastUser
                // entry does not fall back to it.
                loginName.Text = (cookie != null) ? Server.UrlDecode(cookie.Values.Get("lastUser")) : "Admin";
            }
        }

        /// <summary>
        /// Initializes the repository list and initializes the authentication systems dropdown 
        /// </summary>
        /// <param name="connector">connector object</param>
        /// <param name="cosWrapper">cos wrapper</param>
        private void InitializeAllCos(TORVODEXConnector connector, COSWrapper cosWrapper)
        {
            //get list of cos registrations
            System.Collections.Generic.List<string> cosRegistrations = connector.getRepositoryNames(cosWrapper, string.Empty);
            // With no repositories there is nothing to select, so initialisation stops with the
            // localized message loaded by LocalizeSite.
            if (cosRegistrations.Count == 0)
            {
                throw new TORVODEXException(_strNoCosRegistrationFound, false);
            }

            // The loop index becomes the item value. For example, the names ["Main", "Test"] give
            // items Main/"0" and Test/"1".
            for (int i = 0; i < cosRegistrations.Count; i++)
            {
                string cosName = cosRegistrations[i];
                // Invariant culture keeps the index text as plain digits whatever the request
                // culture is.
                loginRepositoryGuid.Items.Add(CreateListItem(cosName, i.ToString(CultureInfo.InvariantCulture)));
            }

            // The first repository is always preselected on the first request, and its providers
            // are loaded next.
            loginRepositoryGuid.SelectedIndex = 0;
            // The title attribute repeats the selected name as a tooltip, in case the dropdown is
            // too narrow to show it.
            loginRepositoryGuid.Attributes["title"] = loginRepositoryGuid.SelectedItem.Text;

            // Initialize Authentication systems dropdown
            AddAuthenticationSystems(loginRepositoryGuid.SelectedItem.Text, connector.useNTAuthentication);
        }

        /// <summary>
        /// Restores the panel POV, LE, Variables and CR.
        /// </summary>
        private void CheckDynamicControls()
        {
            // Accumulates one addrow(...) call per posted row and registers all of them as a
            // single startup script at the end.
            string script = string.Empty;
            //povs

            int i = 1;

            // Rows are numbered from 1 and read until the first missing index. With povn1, povn2
            // and povn4 posted, only rows 1 and 2 are restored.
            while (null != Request.Form["povn" + i])
            {
                // Each posted name and value is passed through Util.EscapeStringParameter with the
                // single quote, because both are placed inside single-quoted JavaScript literals.
                // The call arguments are view id, name prefix, value prefix, translate prefix
                // (null here), name, value, translate flag and row index.
                script += "addrow('povView', 'povn','povs',null,'" + Classes.Util.EscapeStringParameter('\'', Request.Form["povn" + i]) + "','" + Classes.Util.EscapeStringParameter('\'', Request.Form["povs" + i]) + "',null,'" + i + "');\n";
                i++;
            }

            i = 1;

            // List view rows use the lvn/lvs field pairs in the same contiguous numbering.
            while (null != Request.Form["lvn" + i])
            {
                script += "addrow('lstView', 'lvn','lvs',null,'" + Classes.Util.EscapeStringParameter('\'', Request.Form["lvn" + i]) + "','" + Classes.Util.EscapeStringParameter('\'', Request.Form["lvs" + i]) + "',null,'" + i + "');\n";
                i++;
            }

            i = 1;

            // Variable rows also post a third field, varni, that carries the translate flag.
            string varn = "varn" + i;
            string var = Request.Form[varn];
            while (null != var)
            {
                string value = Classes.Util.EscapeStringParameter('\'', Request.Form["vars" + i]);
                // Only checked for emptiness below; any non-empty value, or none at all, is
                // reduced to the flag "1" or "".
                string translate = Classes.Util.EscapeStringParameter('\'', Request.Form["varni" + i]);

                // For example, varn1="Year", vars1="2020" and varni1="on" produce
                // addrow('varView','varn','vars','varni','Year','2020','1','1').
                script += "addrow('varView', 'varn','vars','varni','" + Classes.Util.EscapeStringParameter('\'', var) + "','" + value + "','" + ((string.IsNullOrEmpty(translate)) ? "" : "1") + "','" + i + "');\n";

                i++;

                varn = "varn" + i;
                var = Request.Form[varn];
            }

            i = 1;

            // Report variable rows follow the same pattern with the varr, varv and varri field
            // names.
            string varRepname = "varr" + i;
            string varRep = Request.Form[varRepname];
            while (null != varRep)
            {
                string val = Classes.Util.EscapeStringParameter('\'', Request.Form["varv" + i]);
                // As with variables, only whether this is empty matters for the emitted flag.
                string translate = Classes.Util.EscapeStringParameter('\'', Request.Form["varri" + i]);

                script += "addrow('varRep', 'varr','varv','varri','" + Classes.Util.EscapeStringParameter('\'', varRep) + "','" + val + "','" + ((string.IsNullOrEmpty(translate)) ? "" : "1") + "','" + i + "');\n";

                i++;

                varRepname = "varr" + i;
                varRep = Request.Form[varRepname];
            }

            i = 1;

            // Cell reference rows use celn/cels pairs and no translate flag.
            while (null != Request.Form["celn" + i])
            {
                script += "addrow('celView', 'celn','cels',null,'" + Classes.Util.EscapeStringParameter('\'', Request.Form["celn" + i]) + "','" + Classes.Util.EscapeStringParameter('\'', Request.Form["cels" + i]) + "',null,'" + i + "');\n";
                i++;
            }

            Page.ClientScript.RegisterStartupScript(GetType(), "povs", "<script>" + script.Replace("<", "\\u003c") + "\n</script>");
        }

        /// <summary>
        /// Sets Labels.
        /// </summary>
        private void LocalizeSite()
        {
            // Only this one string is localized here; labels and tooltips are set on every request
            // by SetLabels and SetTooltips.
            _strNoCosRegistrationFound = Resources.Strings.LABEL_NO_COS_FOUND;
        }

        private void SetTooltips()
        {
            // The shown version is the executing assembly's version, so it changes with each build
            // of this assembly.
            System.Reflection.AssemblyName assemblyName = System.Reflection.Assembly.GetExecutingAssembly().GetName();
            lblVersion.Text = "Version: " + assemblyName.Version;

            // Tooltips are set as title attributes. For web controls the ToolTip property used on
            // a few lines below renders the same attribute.
            showLogin.Attributes.Add("title", Resources.Strings.DL_Showthelogindialog);
            loginName.Attributes.Add("title", Resources.Strings.DL_Enterloginnamehere);
            loginPassword.Attributes.Add("title", Resources.Strings.DL_Enterpasswordforloginhere);
            loginAuthSysGuid.Attributes.Add("title", Resources.Strings.DL_DecisionWareauthentication);
            loginRepositoryGuid.Attributes.Add("title", Resources.Strings.DL_Selectthenameofcommonobjectstorehere);
            btnLoginConnect.ToolTip = Resources.Strings.DL_ToolTip_LoginConnect;
            loginProjectGuid.Attributes.Add("title", Resources.Strings.DL_Selectthenameofprojecthere);
            loginReportCatalogGuid.Attributes.Add("title", Resources.Strings.DL_Selectthenameofreportcataloghere);
            useStartReport.Attributes.Add("title", Resources.Strings.DL_titleString1);
            reportGuid.Attributes.Add("title", Resources.Strings.DL_titleString2);
            showTree.Attributes.Add("title", Resources.Strings.DL_titleString4);
            showTopFrame.Attributes.Add("title", Resources.Strings.DL_titleString5);
            redirectError.Attributes.Add("title", Resources.Strings.DL_titleString6);
            redirectErrorPage.Attributes.Add("title", Resources.Strings.DL_titleString7);
            txtRegSettings.Attributes.Add("title", Resources.Strings.DL_titleString8);
            autologout.ToolTip = Resources.Strings.DL_ToolTip_AutoLogout;
            SingleReportCatalog.ToolTip = Resources.Strings.DL_ToolTip_SingleReportCatalog;
            keepSession.Attributes.Add("title", Resources.Strings.DL_ToolTip_KeepSession);
            instanceId.Attributes.Add("title", Resources.Strings.DL_titleString10);
            chkLogoff.Attributes.Add("title", Resources.Strings.DL_titleString13);
            txtCloseInstanceId.Attributes.Add("title", Resources.Strings.DL_titleString14);
            tfBack.Attributes.Add("title", Resources.Strings.DL_titleString15);
            tfChangePW.Attributes.Add("title", Resources.Strings.DL_titleString16);
            tfEditAlias.Attributes.Add("title", Resources.Strings.DL_titleString17);
            tfExcel.Attributes.Add("title", Resources.Strings.DL_titleString18);
            tfLogoff.Attributes.Add("title", Resources.Strings.DL_titleString19);
            tfPDF.Attributes.Add("title", Resources.Strings.DL_titleString20);
            tfPrintFolder.Attributes.Add("title", Resources.Strings.DL_titleString21);
            tfWriteback.Attributes.Add("title", Resources.Strings.DL_titleString22);
            Button1.Attributes.Add("title", Resources.Strings.DL_ToolTip_Button1);
            Button2.Attributes.Add("title", Resources.Strings.DL_ToolTip_InitCultures);
            Button6.Attributes.Add("title", Resources.Strings.DL_ToolTip_ShowCommand);
            btnLogoff.Attributes.Add("title", Resources.Strings.DL_ToolTip_CloseAllInstances);
            btnInstanceClose.Attributes.Add("title", Resources.Strings.DL_ToolTip_CloseSelectedInstance);
        }

        private void SetLabels()
        {
            // All captions come from Resources.Strings, so they follow the request's UI culture on
            // every request.
            Label1.Text = Resources.Strings.DL_DirectlinkSamplePage;
            Label2.Text = Resources.Strings.DL_Login_Parameters;
            Label3.Text = Resources.Strings.DL_Show_Login_Page;
            Label4.Text = Resources.Strings.DL_Login_Name;
            Label5.Text = Resources.Strings.DL_Login_Password;
            Label6.Text = Resources.Strings.DL_Login_Authentication_System;
            Label7.Text = Resources.Strings.DL_Login_Reporitory;
            Label8.Text = Resources.Strings.DL_Login_Project;
            Label9.Text = Resources.Strings.DL_Login_Report_Catalog;
            Label10.Text = Resources.Strings.DL_Report_Parameters;
            Label11.Text = Resources.Strings.DL_Use_Start_Report;
            Label12.Text = Resources.Strings.DL_Report_GUID;
            Label14.Text = Resources.Strings.DL_Frameset_Settings;
            Label15.Text = Resources.Strings.DL_Show_Report_Tree;
            Label16.Text = Resources.Strings.DL_Show_Top_Frame;
            Label17.Text = Resources.Strings.DL_Redirect_Errors_to_Page;
            Label18.Text = Resources.Strings.DL_Redirection_Page;
            Label19.Text = Resources.Strings.DL_Directlink_Control;
            Label20.Text = Resources.Strings.DL_Client_Regional_Settings;
            Label21.Text = Resources.Strings.DL_Keep_Session_Alive;
            Label22.Text = Resources.Strings.DL_Instance_Id;
            Label24.Text = Resources.Strings.DL_ReportVariable;
            Label25.Text = Resources.Strings.DL_Logoff;
            Label26.Text = Resources.Strings.DL_CloseInstance;
            Label27.Text = Resources.Strings.DL_Top_Frame_Settings;
            Label28.Text = Resources.Strings.DL_Show_Logoff_button;
            Label29.Text = Resources.Strings.DL_Show_ChangPassword_button;
            Label30.Text = Resources.Strings.DL_Show_EditAlias_button;
            Label31.Text = Resources.Strings.DL_SHOW_EXPORT_WIZARD_BUTTON;
            Label32.Text = Resources.Strings.DL_Show_Back_button;
            Label33.Text = Resources.Strings.DL_Show_Export_to_Excel_button;
            Label34.Text = Resources.Strings.DL_Show_Print_PDF_button;
            Label35.Text = Resources.Strings.DL_Report_depended_Settings;
            Label36.Text = Resources.Strings.DL_Point_of_View_preselection;
            Label37.Text = Resources.Strings.DL_List_View_preselection;
            Label38.Text = Resources.Strings.DL_Variables;
            Label39.Text = Resources.Strings.DL_Cell_References;
            Label40.Text = Resources.Strings.DL_Directlink_Querystring;
            Label42.Text = Resources.Strings.DL_EXTENDED_PARAMETERS;
            btnLoginConnect.Text = Resources.Strings.DL_BTN_Connect;
            // HTML input buttons take their caption from Value rather than Text.
            Button2.Value = Resources.Strings.DL_BTN_Culture;
            Button9.Value = Resources.Strings.DL_BTN_Add;
            Button3.Value = Resources.Strings.DL_BTN_Add;
            Button4.Value = Resources.Strings.DL_BTN_Add;
            Button5.Value = Resources.Strings.DL_BTN_Add;
            Button8.Value = Resources.Strings.DL_BTN_Add;
            Button1.Value = Resources.Strings.DL_BTN_Open;
            Button7.Value = Resources.Strings.DL_BTN_Submit;
        }

        /// <summary>
        /// Set some additional messages to a javascript fragment
        /// </summary>
        private void SetAdditionalErrorMessages(TORVODEXConnector connector)
        {
            // Defines sWebPath and the message strings as global JavaScript variables that the
            // page's client script reads. The values are placed inside double-quoted literals.
            string script = @"<script language=""javascript""> var " +
                "sWebPath = \"" + connector.WebPath + "\"; " +
                "var sMSGNoProjectIsSelected = \"" + Resources.Strings.Ex_NoProjectSelected + "\"; " +
                "var sMSGNoReportCatalogIsSelected = \"" + Resources.Strings.Ex_NoReportCatalogSelected + "\"; " +
                "var sMSGNoReportIsSpecified = \"" + Resources.Strings.ERROR_REPORT_NAME_IS_NULL + "\"; " +
                "var sMSGTheseCharactersAintAllowed = \"" + Resources.Strings.Ex_TheseCharacterAintAllowed + "\"; " +
                "var sMSGUnableToConnectToServer = \"" + Resources.Strings.Ex_UnableToConnectToServer + "\"; " +
                "var sMSGConfirmLogOffAllInstances = \"" + Resources.Strings.LABEL_DIRECT_LINK_CONFIRM_LOGOFF_ALL_INSTANCES_WS + "\"; " +
                "var sMSGConfirmCloseInstancePrefix = \"" + Resources.Strings.LABEL_CONFIRM_CLOSE_INSTANCE_PREFIX + "\";" +
                "</script>"
            ;

            // A client script block is rendered near the top of the form, ahead of startup
            // scripts, so these variables exist before any startup code runs.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), "additionalErrorMessages", script);
        }

        /// <summary>
        /// Builds a dropdown entry with display text name and posted value value.
        /// </summary>
        private System.Web.UI.WebControls.ListItem CreateListItem(string name, string value)
        {
            System.Web.UI.WebControls.ListItem item = new System.Web.UI.WebControls.ListItem
            {
                Text = name,
                Value = value
            };

            return item;
        }

        /// <summary>
        /// Liefert den ausgewählten Authentication Provider anhand seiner GUID.
        /// Voraussetzung: Session-Variable "Providers" muss initialisiert sein.
        /// </summary>
        /// <returns>Provider/Authentication System Info Object.</returns>
        private ZalneZa.Repository.Sso.ISsoProviderInformation GetCurrentProvider()
        {
            // Set by AddAuthenticationSystems. It is null when the repository returned no
            // providers or the fetch failed.
            ZalneZa.Repository.Sso.ISsoProviderInformations currentProviders = TORVODEXSessionVariables.Instance.CurrentProviders;

            if (currentProviders == null)
            {
                Log.WriteDebug("providers is null!!!!");
                return null;
            }

            // The selected value is the provider GUID string stored when the list was built.
            string guid = loginAuthSysGuid.SelectedValue;

            foreach (ZalneZa.Repository.Sso.ISsoProviderInformation pi in currentProviders)
            {
                // The first provider whose type matches wins. The Decisionware entry has no
                // provider object of its own here, so choosing it normally ends with null.
                if (string.Compare(pi.ProviderType.ToString(), guid, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    return pi;
                }
            }

            // A null result makes Button1_Click fall back to DecisionwareProviderGUID, or refuse
            // to connect.
            return null;
        }


        /// <summary>
        /// Updates the list of authentication systems for a repository.
        /// </summary>
        /// <param name="cosName">the name of the repository for that we want to update the authentication systems</param>
        /// <param name="useWindowsAuthentication">if restricted system available use it</param>
        private void AddAuthenticationSystems(string cosName, bool useWindowsAuthentication)
        {
            // The entry and exit log calls bracket the whole rebuild of the provider list.
            Log.WriteInfo(LogIDs.EnteringAddAuthenticationSystems);

            // Session COSWrapper used only to query the repository's SSO providers by name.
            COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;

            // remove all entries
            loginAuthSysGuid.Items.Clear();

            // Stays null when the provider query throws, and HaveProviders treats that like an
            // empty list.
            ZalneZa.Repository.Sso.ISsoProviderInformations providers = null;
            bool noError = true;

            try
            {
                // Queried on every call; the result replaces the session's provider list further
                // down.
                providers = cosWrapper.getSsoProvider(cosName);
            }
            catch (WSException ws_ex)
            {
                // The failure is logged and shown as a browser alert, and the dropdown stays empty
                // because every item is added inside the noError branch.
                Log.WriteDebug(ws_ex);
                noError = false;

                string msg = ws_ex.Message;
                // Apostrophes are removed because the message is placed inside a single-quoted
                // alert literal.
                msg = msg.Replace("'", "");
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script type='text/javascript'>\n" +
                                                               "alert ( '" + msg + "');\n" +
                                                               "</script>");
            }

            // Only reached on a successful query, so the Decisionware entry and the providers
            // appear together or not at all.
            if (noError)
            {
                // Decisionware authentication
                if (!useWindowsAuthentication)
                {
                    string strDwAuthSysDisplayName = Resources.Strings.LABEL_DECISIONWARE_AUTHENTICATION;
                    // The Decisionware entry is listed first, so index 0 preselects it whenever it
                    // is present.
                    loginAuthSysGuid.Items.Add(CreateListItem(strDwAuthSysDisplayName, DecisionwareProviderGUID));
                }

	            // With one Windows provider and one other provider, Windows mode lists only the
	            // Windows entry, while the other mode lists Decisionware followed by the other
	            // provider.
	            foreach (ZalneZa.Repository.Sso.ISsoProviderInformation provider in providers)
	            {
	                // we have authenticationsystems which can be selected in RS
	                if (useWindowsAuthentication)
	                {
	                    // only use windows authenticationsystems which can be selected in RS
	                    string checkGuid = provider.ProviderType.ToString();
	                    // In Windows mode only the provider whose type equals WindowsProviderGUID
	                    // is offered.
	                    if (string.Compare(checkGuid, WindowsProviderGUID, StringComparison.OrdinalIgnoreCase) == 0)
		                {
		                    loginAuthSysGuid.Items.Add(CreateListItem(provider.Name, provider.ProviderType.ToString()));
		                }
					}
		            else
					{
		                // WI 18955
		                // only use NON-windows authenticationsystems which can be selected in RS
		                string checkGuid = provider.ProviderType.ToString();
		                // Outside Windows mode the Windows provider is left out and every other
		                // provider is listed.
		                if (string.Compare(checkGuid, WindowsProviderGUID, StringComparison.OrdinalIgnoreCase) != 0)
		                {
			                loginAuthSysGuid.Items.Add(CreateListItem(provider.Name, provider.ProviderType.ToString()));
		                }
		            }
	            }
            }

            // WI 18955: Saving session object as null, so that GetCurrentProvider returns null even if providers is having good value.
            if (!HaveProviders(providers))
            {
                // Reached when the dropdown is empty and the query returned nothing or failed.
                // Clearing the session list makes GetCurrentProvider return null.
                Log.WriteDebug("TORVODEXSessionVariables.Instance.CurrentProviders = null or count == 0");

                // Session-Variable auf Null setzen
                TORVODEXSessionVariables.Instance.CurrentProviders = null;
                // With nothing selectable, the selection and tooltip are cleared and the connect
                // button is disabled.
                loginAuthSysGuid.SelectedIndex = -1;

                loginAuthSysGuid.Attributes["title"] = string.Empty;
                Button1.Disabled = true;
            }
            else
            {
                // Stored only after the dropdown is built, so the GetCurrentProvider call below
                // sees the fresh list for this repository.
                TORVODEXSessionVariables.Instance.CurrentProviders = providers;

                // The existing tooltip from an earlier selection is discarded by resetting the
                // index.
                if (loginAuthSysGuid.SelectedItem != null)
                {
                    // The selected index must be '-1 ', otherwise the tooltip remains, until someone does not change the list entry
					loginAuthSysGuid.SelectedIndex = -1;
                    loginAuthSysGuid.Attributes["title"] = string.Empty;
                }
                else
                {
                    // If nothing is selected, the first entry is chosen and its text becomes the
                    // tooltip.
                    loginAuthSysGuid.SelectedIndex = 0;
                    if (loginAuthSysGuid.SelectedItem != null)
                        loginAuthSysGuid.Attributes["title"] = loginAuthSysGuid.SelectedItem.Text;
                }

                // At least one entry is listed, so connecting is allowed again.
                Button1.Disabled = false;
            }

            // Runs after the session update, because in Windows mode the text-box state depends on
            // the provider GetCurrentProvider now finds.
            if (useWindowsAuthentication)
            {
                EnableLoginTextBoxes(GetCurrentProvider());
            }
            else
            {
                // Passing null enables both boxes unless NT authentication is on, in which case
                // they are disabled regardless.
                EnableLoginTextBoxes(null);
            }

            Log.WriteInfo(LogIDs.LeavingAddAuthenticationSystems);
        }

        /// <summary>
        ///.WI 18955: Checks if providers exists in SessionVariables or in combo box.
        /// </summary>
        /// <param name="providers">provider object</param>
        /// <returns>true or flase</returns>
        private bool HaveProviders(ZalneZa.Repository.Sso.ISsoProviderInformations providers)
        {
            // Returns false only when the dropdown is empty and the provider list is null or
            // empty. Any listed item, such as the Decisionware entry alone, makes it true.
            if ((providers == null) && (loginAuthSysGuid.Items.Count == 0))
            {
                return false;
            }

            // For example, a successful query with zero providers in non-Windows mode still lists
            // Decisionware, so this check fails and the method returns true.
            if ((providers != null) && (providers.Count == 0) && (loginAuthSysGuid.Items.Count == 0))
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Enables Login Textboxes name and password when needed by provider - is provider is null, everything gets enabled
        /// </summary>
        /// <param name="provider">The current authentication provider</param>
        private void EnableLoginTextBoxes(ZalneZa.Repository.Sso.ISsoProviderInformation provider)
        {
            // NT authentication overrides any provider: both boxes are locked and greyed, because
            // the identity comes from the Windows login.
            if (TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.useNTAuthentication)
            {
                // Disable input of name and pw
                loginName.Enabled = false;
                loginPassword.Enabled = false;

                // Make it visible for the user that there is no input possible
                loginName.BackColor = System.Drawing.Color.LightGray;
                loginPassword.BackColor = System.Drawing.Color.LightGray;

            }
            else
            {

                // Both boxes follow NeedsUserName; the password box does not use NeedsUserPassword
                // here, although Button1_Click does.
                if (null != provider)
                {
                    loginName.Enabled = provider.NeedsUserName;
                    // A provider that needs no user name therefore disables both name and password
                    // input.
                    loginPassword.Enabled = provider.NeedsUserName;
                }
                else
                {
                    // if currently there is no provider selected enable all 

                    loginName.Enabled = true;
                    // Without a provider, for instance with the Decisionware entry selected, both
                    // boxes accept input.
                    loginPassword.Enabled = true;
                }

                // Make it visible for the user that there is no input possible
                if (!loginName.Enabled)
                {
                    loginName.BackColor = System.Drawing.Color.LightGray;
                }

                if (!loginPassword.Enabled)
                {
                    loginPassword.BackColor = System.Drawing.Color.LightGray;
                }

                // When "windows" auth is selected get then the name of the current logged on user to UI
                if (null != provider)
                {
                    string strGuid = provider.ProviderType.ToString();
                    // For the Windows provider the box is filled with the connector's DisplayUser
                    // instead of keeping the typed or cookie name.
                    if (string.Compare(strGuid, WindowsProviderGUID, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        TORVODEXConnector torvodex = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
                        loginName.Text = torvodex.DisplayUser;
                    }
                }
            }
        }

        /// <summary>
        /// This method eliminates the projects witch have no folders of type Reporting.
        /// </summary>
        /// <param name="cosWrapper">COSWrapper object</param>
        /// <param name="projectList">List of CosProject objects</param>
        /// <returns>List<CosProject></returns>
        private System.Collections.Generic.List<CosProject> 
            EliminateEmptyProjects(COSWrapper cosWrapper, System.Collections.Generic.List<CosProject> projectList)
        {
            // A new list is built, so the caller's list is not modified and the original project
            // order is preserved.
            System.Collections.Generic.List<CosProject> projects = new System.Collections.Generic.List<CosProject>();
            
            foreach (CosProject project in projectList)
            {
                // One catalog query is made per project, so the cost grows with the number of
                // projects in the repository.
                System.Collections.Generic.List<CosReportCatalog> catalogs 
                    = cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());
                
                // A project whose catalog query returns null is dropped, just like one without a
                // matching catalog.
                if (catalogs != null)
                {
                    bool hasReporting = false;
                    foreach (CosReportCatalog catalog in catalogs)
                    {
                        // Only ApplicationStudio catalogs count, and the first one found is enough
                        // to keep the project.
                        if (catalog.TypeEnum == EReportingType.ApplicationStudio)
                        {
                            hasReporting = true;
                            break;
                        }
                    }

                    if (hasReporting)
                    {
                        // For example, a project with catalogs of other types plus one
                        // ApplicationStudio catalog is kept, while a project with only other types
                        // is dropped.
                        projects.Add(project);
                    }
                }
            }

            return projects;
        }

        /// <summary>
        ///  Initialize the Reportcatalog and project-combobox.
        /// </summary>
        /// <param name="cosWrapper">COSWrapper object</param>
        /// <param name="projectList">List of CosProject</param>
        private void FillProjects(COSWrapper cosWrapper, System.Collections.Generic.List<CosProject> projectList)
        {
            // Called only after a successful getCosProjects in Button1_Click.
            Log.WriteInfo(LogIDs.EnteringFillProjects);

            // The old projects are removed first so that a reconnect never mixes lists from two
            // logins.
            loginProjectGuid.Items.Clear();
            System.Collections.Generic.List<CosProject> projects 
                = EliminateEmptyProjects(cosWrapper, projectList);

            // Nothing usable was found: both lists are emptied and disabled, and no catalog lookup
            // is made.
            if (projects.Count == 0)
            {
                loginReportCatalogGuid.Items.Clear();
                loginProjectGuid.Enabled = false;
                loginReportCatalogGuid.Enabled = false;
                return;
            }

            // Despite its name, this ends up holding the last project accepted by InsertProject.
            // It is used only when exactly one project was inserted, so it is that project.
            CosProject firstProject = null;
            foreach (CosProject project in projects)
            {
                // With single-repository and single-project settings, only the configured project
                // name passes.
                if (InsertProject(project.Name))
                {
                    loginProjectGuid.Items.Add(CreateListItem(project.Name, project.Guid.ToString()));
                    firstProject = project;
                }
            }

            // Selection must happen before the catalog fill, because SelectReportCatalog reads the
            // selected project's text.
            SelectProject();

            // If project is selected, take it. Else get first report catalog out of first project
            if (loginProjectGuid.Items.Count > 0)
            {
                // The dropdown index is used against the filtered projects list, so the two line
                // up as long as every filtered project was also inserted.
                if (1 == loginProjectGuid.Items.Count)
                    FillReportCatalogs(cosWrapper, firstProject);
                else
                    FillReportCatalogs(cosWrapper, projects[loginProjectGuid.SelectedIndex]);
            }
            else
            {
                // Every project was rejected by InsertProject, so no catalogs are shown.
                loginReportCatalogGuid.Items.Clear();
            }

            Log.WriteInfo(LogIDs.LeavingFillProjects);
        }

        /// <summary>
        /// Determines, whether the project should be inserted to the dropdown.
        /// </summary>
        /// <param name="projectName">project name to be verified</param>
        /// <returns>true/false</returns>
        private bool InsertProject(string projectName)
        {
            // Filtering applies only when both ShowOnlyOneCOS and ShowOnlyOneProject are set;
            // otherwise every project is accepted.
            if ( WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneCOS
                 && WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneProject )
            {
                string projectNameForProfile = WebServicesEnvironment.Singleton.WSSettings.ProjectName;

                // The comparison ignores case, so a configured "Sales" accepts the project
                // "SALES".
                if ( 0 != string.Compare(projectNameForProfile, projectName, StringComparison.OrdinalIgnoreCase) )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Preselects the cookie's last project only when the cookie's last repository is the
        /// repository currently selected; every other case selects the first project.
        /// </summary>
        private void SelectProject()
        {
            // Look for cookie with last project
            HttpCookie cookie = Request.Cookies.Get( "TORVODEX" );

            // The count is taken once and used both for the empty check and for the search loop.
            int itemCount = loginProjectGuid.Items.Count;

            if ( 0 == itemCount )
            {
                // An empty list gets no selection, and there is nothing to match against the
                // cookie.
                loginProjectGuid.SelectedIndex = -1;
                return;
            }
            // If there is a cookie, search in drop down of project for entry last project
            if ( null != cookie )
            {
                // A cookie from another repository is ignored, because its project names may not
                // exist in this one.
                string lastRepName = Server.UrlDecode( cookie.Values.Get( "lastRepository" ) );

                // ist auch das letzte Repository jenes, welches auch aktuell ausgewählt ist?
                if ( 0 == string.Compare(lastRepName, loginRepositoryGuid.SelectedItem.Text, StringComparison.OrdinalIgnoreCase) )
                {
                    // The search is case-insensitive and takes the first matching name. For
                    // example, cookie project "sales" selects the item "Sales".
                    string lastProjName = Server.UrlDecode( cookie.Values.Get( "lastProject" ) );

                    for ( int i = 0; i < itemCount; i++ )
                    {
                        if ( 0 == string.Compare(lastProjName, loginProjectGuid.Items[i].Text, StringComparison.OrdinalIgnoreCase) )
                        {
                            loginProjectGuid.SelectedIndex = i;
                            return;
                        }
                    }
                    // The remembered project is no longer listed, so the first project is used.
                    loginProjectGuid.SelectedIndex = 0;
                }
                else
                {
                    loginProjectGuid.SelectedIndex = 0;
                }
            }
            else
            {
                loginProjectGuid.SelectedIndex = 0;
            }
        }


        /// <summary>
        /// onchange method of Projects combo, gets called when the user switches to another project
        /// we have to query the available Report catalogs for that project and repopulate the Report catalog combo
        /// </summary>
        /// <param name="sender">controll object</param>
        /// <param name="e">event arguments</param>
        protected void loginProjectGuid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Repopulates the catalog list for the newly chosen project and enables it only if
            // something was found.
            try
            {
                Log.WriteInfo(LogIDs.EnteringOnProjectChanged);

                // quite as good as MISCOSWrapper.GetCurrentCos()
                COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
                // The selected value is the project GUID string set in FillProjects.
                string projectGuid = loginProjectGuid.SelectedValue;
                // The project is looked up again by GUID, so the catalog query uses that project's
                // current name and GUID.
                CosProject project = cosWrapper.getCosProjectByGuid(projectGuid);
                FillReportCatalogs(cosWrapper, project);

                // Enabling follows the outcome of the fill: no catalogs leaves the dropdown
                // disabled.
                if (loginReportCatalogGuid.Items.Count > 0)
                {
                    loginReportCatalogGuid.Enabled = true;
                }
                else
                {
                    loginReportCatalogGuid.Enabled = false;
                }

                Log.WriteInfo(LogIDs.LeavingOnProjectChanged);
            }
            catch (WSException wsx)
            {
                // Errors are only logged at debug level and not shown. The catalog list is left as
                // far as the fill got.
                Log.WriteDebug(wsx);
            }
            catch (Exception exc)
            {
                Log.WriteDebug(exc);
            }
        }

        /// <summary>
        /// Fills the Reportcatalogs dropdown using the report catalogs found for the specified project
        /// </summary>
        /// <param name="cosWrapper">cosWrapper object where <param name="project"></param> has been obtained</param>
        /// <param name="project">the project object wrt which we have to lookup the report catalogs</param>
        private void FillReportCatalogs(COSWrapper cosWrapper, CosProject project)
        {
            // The entry and exit log calls bracket the catalog refill.
            Log.WriteInfo(LogIDs.EnteringFillReportCatalogs);

            // The list is always cleared first, so a missing wrapper or an empty result leaves it
            // empty.
            loginReportCatalogGuid.Items.Clear();
            if (cosWrapper != null)
            {
                // All catalogs of the project are returned, of every type; only the profile
                // filters below are applied, not the ApplicationStudio check.
                System.Collections.Generic.List<CosReportCatalog> reportCatalogs
                    = cosWrapper.getCosReportCatalogsByProjectGuid(project.Name, project.Guid.ToString());
                foreach (CosReportCatalog reportCatalog in reportCatalogs)
                {
                    // fill the dropdown only if
                    //  1. RS project is either not configured in profile
                    //          OR
                    //  2. RS project configured in profile and it matches current RS project
                    //          AND
                    //  3. RC not configured in profile
                    //          OR
                    //  4. RC configured in profile and it matches current RC
                    if (InsertProject(project.Name) && InsertReportCatalog(reportCatalog.Name))
                        loginReportCatalogGuid.Items.Add(CreateListItem(reportCatalog.Name, reportCatalog.ID.ToString()));
                }
            }

            // The selection logic runs only when items exist, because it indexes into the list.
            if (loginReportCatalogGuid.Items.Count != 0)
            {
                SelectReportCatalog();
            }
            else
            {
                // An empty list has no valid selection.
                loginReportCatalogGuid.SelectedIndex = -1;
            }

            Log.WriteInfo(LogIDs.LeavingFillReportCatalogs);
        }

        /// <summary>
        /// Determines, whether the report catalog should be inserted into the drop-down.
        /// </summary>
        /// <param name="reportCatalogName">report catalog name to be verified</param>
        /// <returns>true/false</returns>
        private bool InsertReportCatalog(string reportCatalogName)
        {
            // Only ShowOnlyOneReportCatalog matters here. When it is set, the configured
            // ReportCatalogName is matched case-insensitively.
            if ( WebServicesEnvironment.Singleton.WSSettings.ShowOnlyOneReportCatalog )
            {
                string reportCatalogNameForProfile = WebServicesEnvironment.Singleton.WSSettings.ReportCatalogName;

                if ( 0 != string.Compare(reportCatalogNameForProfile, reportCatalogName, StringComparison.OrdinalIgnoreCase) )
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Restores the cookie's last catalog only when the cookie's repository and project both
        /// match the current selections. In every other case the first catalog is selected.
        /// </summary>
        private void SelectReportCatalog()
        {
            // Look for cookie with last project
            HttpCookie cookie = Request.Cookies.Get( "TORVODEX" );

            // exists a cookie?
            if ( null != cookie )
            {
                // Requires a selected repository; the list always has one after the first request.
                string lastRepName = Server.UrlDecode( cookie.Values.Get( "lastRepository" ) );

                // ist auch das letzte Repository jenes, welches auch aktuell ausgewählt ist?
                if ( 0 == string.Compare(lastRepName, loginRepositoryGuid.SelectedItem.Text, StringComparison.OrdinalIgnoreCase) )
                {
                    string lastProjName = Server.UrlDecode( cookie.Values.Get( "lastProject" ) );

                    // ist auch das letzte Project jenes, welches auch aktuell ausgewählt ist?
                    if ( 0 == string.Compare(lastProjName, loginProjectGuid.SelectedItem.Text, StringComparison.OrdinalIgnoreCase) )
                    {
                        // For example, with the cookie holding repository "Main", project "Sales"
                        // and catalog "Q1", and those selected, the item "q1" is chosen; otherwise
                        // index 0 is used.
                        string lastRepCatName = Server.UrlDecode( cookie.Values.Get( "lastReportCatalog" ) );
                        int itemCount = loginReportCatalogGuid.Items.Count;
                        for ( int i = 0; i < itemCount; i++ )
                        {
                            if ( 0 == string.Compare(lastRepCatName, loginReportCatalogGuid.Items[i].Text, StringComparison.OrdinalIgnoreCase) )
                            {
                                loginReportCatalogGuid.SelectedIndex = i;
                                return;
                            }
                        }
                        // The remembered catalog is not in the filtered list, so the first one is
                        // used.
                        loginReportCatalogGuid.SelectedIndex = 0;
                    }
                    else
                    {
                        loginReportCatalogGuid.SelectedIndex = 0;
                    }
                }
                else
                {
                    loginReportCatalogGuid.SelectedIndex = 0;
                }
            }
            else
            {
                loginReportCatalogGuid.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Connect handler: it resolves the provider, prepares the credentials, configures the
        /// shared COSWrapper, loads and fills the projects and catalogs, and then settles which
        /// dropdowns are enabled.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            // The repository is identified by its display name, not by the dropdown value.
            string repository = loginRepositoryGuid.SelectedItem.Text;
            string userName = loginName.Text;
            string userPassword = loginPassword.Text;

            // Errors from this handler are reported through alerts; the label is only cleared
            // here.
            lblError.Text = string.Empty;

            // Depends on the session provider list stored by the most recent
            // AddAuthenticationSystems.
            ZalneZa.Repository.Sso.ISsoProviderInformation currentProvider = GetCurrentProvider();

            // Default used when no provider object matches the selection.
            string providerGuid = DecisionwareProviderGUID;

            if (null != currentProvider)
            {
                providerGuid = currentProvider.ProviderType.ToString();

                // Credentials the provider does not need are sent as empty strings rather than
                // what was typed.
                if (!currentProvider.NeedsUserName)
                {
                    userName = string.Empty;
                }

                if (!currentProvider.NeedsUserPassword)
                {
                    userPassword = string.Empty;
                }
            }
            else
            {
                // Without a provider object, connecting is allowed only outside NT mode with the
                // Decisionware entry selected. Any other state alerts the user, clears both lists
                // and stops.
                if (
                    TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.useNTAuthentication 
                    || string.Compare(loginAuthSysGuid.SelectedValue, DecisionwareProviderGUID, StringComparison.OrdinalIgnoreCase) != 0
                    )
                {
                    // The message is built from the localized template and the repository name,
                    // with apostrophes removed for the single-quoted alert.
                    string msg = string.Format(Resources.Strings.Ex_NoValidAuthSystemException, repository);
                    msg = msg.Replace("'", "");
                    Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script type='text/javascript'>\n" +
                                                                   "alert ( '" + msg + "');\n" +
                                                                   "</script>");
                    loginProjectGuid.Items.Clear();
                    loginReportCatalogGuid.Items.Clear();

                    return;
                }
            }

            // A typed password that starts with an asterisk is replaced by the session's stored
            // password.
            if (userPassword.Length > 0 && userPassword.Substring(0, 1) == "*")
            {
                userPassword = TORVODEXSessionVariables.Instance.StoredPassword;
            }
            else if (TORVODEXSessionVariables.Instance.UseStoredPassword)
            {
                // The stored password is used for a single connect only: the flag is reset, so
                // later connects use the typed text.
                userPassword = TORVODEXSessionVariables.Instance.StoredPassword;
                TORVODEXSessionVariables.Instance.UseStoredPassword = false;
            }

            // These settings go into the shared wrapper before getCosProjects, which connects with
            // them. They stay there for later calls in this session.
            COSWrapper cosWrapper = TORVODEXSessionVariables.Instance.CurrentCOSWrapper;
            cosWrapper.COSName = repository;
            cosWrapper.UserName = userName;
            cosWrapper.Password = userPassword;
            cosWrapper.ProviderGuid = providerGuid;

            try
            {
                // getCosProjects holt die übergebenen Informationen und speichert sie in "CurrentCos"
                // anschließend kann mit "CurrentCos.CosRoot /" aus der CosRoot element geliefert werden
                CosRoot root = cosWrapper.getCosProjects();

                // The project list is enabled before filling, because FillProjects disables it
                // again when no usable project exists.
                loginProjectGuid.Enabled = true;
                FillProjects(cosWrapper, root.CosProjects);
            }
            catch (AlnoLix.Tools.DWCoreException dce)
            {
                // Connection errors from the core include the repository name and the core
                // message. Both lists are emptied so no stale entries remain.
                string msg = string.Format(Resources.Strings.Ex_CannotConnectToCOSException, repository) + ": " + dce.Message;
                msg = msg.Replace("'", "");
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script type='text/javascript'>\n" +
                                                               "alert ( '" + msg + "');\n" +
                                                               "</script>");
                loginProjectGuid.Items.Clear();
                loginReportCatalogGuid.Items.Clear();
            }
            catch (TORVODEXException mex)
            {
                // TORVODEXException and any other exception are shown with apostrophes replaced by
                // spaces and logged as errors. The dropdowns keep whatever they held.
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script type='text/javascript'>\n" +
                                                               "alert ( '" + mex.Message.Replace("'", " ") + "');\n" +
                                                               "</script>");
                Log.WriteError(LogIDs.LoginCantGetProjects, mex.ToString());
            }
            catch (Exception ex)
            {
                Page.ClientScript.RegisterStartupScript(GetType(), "error", "<script type='text/javascript'>\n" +
                                                               "alert ( '" + ex.Message.Replace("'", " ") + "');\n" +
                                                               "</script>");
                Log.WriteError(LogIDs.LoginCantGetProjects, ex.ToString());
            }

            // Final state: with projects and catalogs both present, both lists are enabled. With
            // projects but no catalogs, the project list is disabled and the catalog list keeps
            // its Enabled state. With no projects, both are disabled.
            if (loginProjectGuid.Items.Count > 0)
            {
                loginProjectGuid.Enabled = true;

                if (loginReportCatalogGuid.Items.Count > 0)
                {
                    loginReportCatalogGuid.Enabled = true;
                }
                else
                {
                    loginProjectGuid.Enabled = false;
                }
            }
            else
            {
                loginProjectGuid.Enabled = false;
                loginReportCatalogGuid.Enabled = false;
            }

            // Only the leaving step is logged by this handler.
            Log.WriteInfo(LogIDs.LeavingDoConnect);
        }

        protected void doRefresh_Click(object sender, EventArgs e)
        {
            // Reserves action for the refreshCtrl, so that it can properly handle infinite postbacks
        }

        /// <summary>
        /// Toggle *all predefined* controls
        /// </summary>
        /// <remarks>Panel = Login</remarks>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void showLogin_CheckedChanged(object sender, System.EventArgs e)
        {
            // Unchecked enables every login control. Checked disables them all, including the
            // connect button.
            if (false == showLogin.Checked)
            {
                loginAuthSysGuid.Enabled = true;
                loginRepositoryGuid.Enabled = true;
                loginProjectGuid.Enabled = true;
                loginReportCatalogGuid.Enabled = true;
                loginName.Enabled = true;
                loginPassword.Enabled = true;
                btnLoginConnect.Enabled = true;
                loginParamEx.Enabled = true;
                txtProjectGuid.Enabled = true;
                txtReportCatalogGuid.Enabled = true;

                // Outside NT mode the password is recovered from loginPW, because the password box
                // itself may have lost its value.
                if (!TORVODEXSessionVariables.Instance.CurrentTorvodexConnector.useNTAuthentication)
                {
                    string pw = string.Empty;
                    if (!string.IsNullOrEmpty(loginPW.Text))
                    {
                        // DecryptString throws when the stored text was not produced with the same
                        // key string.
                        pw = DecryptString(loginPW.Text, GenerateKey());
                    }
                    // An empty loginPW results in an empty password field.
                    loginPassword.Attributes.Add("value", pw);
                }
            }
            else
            {
                loginAuthSysGuid.Enabled = false;
                loginRepositoryGuid.Enabled = false;
                loginProjectGuid.Enabled = false;
                loginReportCatalogGuid.Enabled = false;
                loginName.Enabled = false;
                loginPassword.Enabled = false;
                btnLoginConnect.Enabled = false;
                loginParamEx.Enabled = false;
                txtProjectGuid.Enabled = false;
                txtReportCatalogGuid.Enabled = false;
            }
        }

        /// <summary>
        /// Toggle *all predefined* controls
        /// </summary>
        /// <remarks>Panel = Start Report</remarks>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void chkStartReport_CheckedChanged(object sender, System.EventArgs e)
        {
            // The report GUID can be entered only when the start report option is not used.
            reportGuid.Enabled = !useStartReport.Checked;
        }

        /// <summary>
        /// Toggle *all predefined* controls
        /// </summary>
        /// <remarks>Panel = Frameset</remarks>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void showTopFrame_CheckedChanged(object sender, System.EventArgs e)
        {
            // Each top-frame button option is usable only while the top frame itself is shown.
            tfBack.Enabled = showTopFrame.Checked;
            tfChangePW.Enabled = showTopFrame.Checked;
            tfEditAlias.Enabled = showTopFrame.Checked;
            tfExcel.Enabled = showTopFrame.Checked;
            tfLogoff.Enabled = showTopFrame.Checked;
            tfPDF.Enabled = showTopFrame.Checked;
            tfPrintFolder.Enabled = showTopFrame.Checked;
            tfWriteback.Enabled = showTopFrame.Checked;
            tfScheduleTasks.Enabled = showTopFrame.Checked;
            tfHelp.Enabled = showTopFrame.Checked;
        }

        /// <summary>
        /// when the user changes the selection in repositories dropdown, we need
        /// to add authentication systems available for the selected repository
        /// </summary>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void loginRepositoryGuid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Projects and catalogs belonged to the previous repository, so they are cleared and
            // the user has to connect again.
            loginProjectGuid.Items.Clear();
            loginReportCatalogGuid.Items.Clear();

            TORVODEXConnector connector = TORVODEXSessionVariables.Instance.CurrentTorvodexConnector;
            string repositoryName = loginRepositoryGuid.SelectedItem.Text;
            // This also replaces the session provider list and the text-box states for the new
            // repository.
            AddAuthenticationSystems(repositoryName, connector.useNTAuthentication);
        }

        /// <summary>
        /// when the user changes the selection in auth systems dropdown, reset the projects/ report catalog combos
        /// </summary>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void loginAuthSysGuid_SelectedIndexChanged(object sender, EventArgs e)
        {
            // A different provider means different credentials, so the loaded lists are discarded
            // until the next connect.
            loginProjectGuid.Items.Clear();
            loginReportCatalogGuid.Items.Clear();
        }

        /// <summary>
        /// when the user changes the name of the user in username textbox
        /// that means he wants to use another user. Reset the project/reportcatalog combos
        /// so that they are filled again when the user clicks connect button
        /// </summary>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void txtLoginName_TextChanged(object sender, EventArgs e)
        {
            // The comparison ignores case, so changing "admin" to "Admin" keeps the loaded lists.
            if (0 != string.Compare(loginName.Text, savedLoginName.Text, StringComparison.OrdinalIgnoreCase))
            {
                // The new name becomes the reference for the next change.
                savedLoginName.Text = loginName.Text;
                //LAT-16255 & LAT-16263: Continued...
                loginProjectGuid.Items.Clear();
                loginReportCatalogGuid.Items.Clear();
            }
        }

        /// <summary>
        /// when the user changes the password in textbox
        /// that means he wants to use another password. Reset the project/reportcatalog combos
        /// so that they are filled again when the user clicks connect button
        /// </summary>
        /// <param name="sender">controll object</param>
        /// <param name="e">event argument</param>
        protected void txtLoginPW_TextChanged(object sender, EventArgs e)
        {
            // No previous password yields null. Because CompareOrdinal ranks null below every
            // string, the first postback of this event always counts as a change, even for an
            // empty password.
            string previousPw = string.IsNullOrEmpty(loginPW.Text) ? null : DecryptString(loginPW.Text, GenerateKey());

            // The comparison is case-sensitive, unlike the user name check.
            if (0 != string.CompareOrdinal(previousPw, loginPassword.Text))
            {
                // The new password is kept only in its encrypted form, and the loaded lists are
                // cleared so the next connect uses it.
                loginPW.Text = EncryptString(loginPassword.Text, GenerateKey());
                //LAT-16255 & LAT-16263: Continued...
                loginProjectGuid.Items.Clear();
                loginReportCatalogGuid.Items.Clear();
            }
        }

        /// <summary>
        /// Generate Key
        /// </summary>
        /// <returns>String</returns>
        private static string GenerateKey()
        {
            DESCryptoServiceProvider desCrypto = (DESCryptoServiceProvider)DESCryptoServiceProvider.Create();
            // Returns a fixed string. EncryptString and DecryptString must receive the same value,
            // or every decrypt fails the prefix check.
            return "CHANGEME";
        }

        /// <summary>
        /// Encrypt String
        /// </summary>
        /// <param name="sInputStr">The inputs of str</param>
        /// <param name="sKey">The keys</param>
        /// <returns>String </returns>
        static string EncryptString(string sInputStr, string sKey)
        {
            // The key and a newline are prepended to the text before protecting it. For example,
            // key "K" and input "pw" give the UTF-8 bytes of "K\npw".
            byte[] inputBuffer = Encoding.UTF8.GetBytes(sKey + "\n" + sInputStr);
            // MachineKey.Encode with MachineKeyProtection.All encrypts and signs the bytes with
            // the application's machine key and returns them as a hexadecimal string.
            return MachineKey.Encode(inputBuffer, MachineKeyProtection.All);
        }

        /// <summary>
        /// Decrypt String
        /// </summary>
        /// <param name="sInputStr">The inputs of str</param>
        /// <param name="sKey">The keys</param>
        /// <returns>String </returns>
        static string DecryptString(string sInputStr, string sKey)
        {
            // Reverses EncryptString with the same machine key and protection level, so text from
            // another application or configuration cannot be read here.
            byte[] outputBuffer = MachineKey.Decode(sInputStr, MachineKeyProtection.All);
            string result = Encoding.UTF8.GetString(outputBuffer);
            string prefix = sKey + "\n";
            // The decoded text must start with the key and a newline; anything else is rejected
            // with a CryptographicException.
            if (!result.StartsWith(prefix, StringComparison.Ordinal))
            {
                throw new CryptographicException();
            }

            // Removing the prefix returns the original input. For example, "K\npw" with key "K"
            // yields "pw".
            return result.Substring(prefix.Length);
        }
        #endregion
    }
}
