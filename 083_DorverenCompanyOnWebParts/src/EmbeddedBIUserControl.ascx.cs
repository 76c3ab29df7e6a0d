/*
 * Builds the client-side start-up script for an embedded BI user control and registers it on the
 * page together with its script and stylesheet includes. Page_Load calls GetInitData, which
 * gathers culture, timeout, edit mode, report settings, a drillback URL, localized strings and the
 * connection status into one dictionary and serializes it to JSON. That JSON becomes the argument
 * of an init call on a per-control JavaScript object. GetContextStatus runs first inside
 * GetInitData and sets the disconnected field, which the JSON then carries. Validation or lookup
 * failures produce an "Error" entry instead of the report settings.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint;
using System.Threading;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Represents EmbeddedBIUserControl class.
    /// </summary>
    public partial class EmbeddedBIUserControl : UserControl
    {
        /// <summary>
        /// These values are set by the host before Page_Load and are copied into the JSON passed to
        /// the client script; none of them is checked here except by ValidateEBIData.
        /// </summary>
        private string embeddedBIlogicalId;
        private string repository;
        private string project;
        private string reportCatalog;
        private string clientTimeOut;
        /// <summary>
        /// Set either through the ContextConnected setter or by GetContextStatus, which can only
        /// turn it to true.
        /// </summary>
        private bool isContextdisconnected;
        private bool isEditMode;

        /// <summary>
        /// Gets or sets Client Time out
        /// </summary>
        public string ClientTimeOut
        {
            get { return clientTimeOut; }
            set { clientTimeOut = value; }
        }

        /// <summary>
        /// Gets or sets Is Edit mode;
        /// </summary>
        public bool IsEditMode
        {
            get { return isEditMode; }
            set { isEditMode = value; }
        }

        public string EmbeddedBILogicalId
        {
            get { return embeddedBIlogicalId; }
            set { embeddedBIlogicalId = value; }
        }

        public string Repository
        {
            get { return repository; }
            set { repository = value; }
        }

        public string Project
        {
            get { return project; }
            set { project = value; }
        }

        public string ReportCatalog
        {
            get { return reportCatalog; }
            set { reportCatalog = value; }
        }

        /// <summary>
        /// Gets or sets whether Context is disconnected
        /// </summary>
        public bool ContextConnected
        {
            // Returns the disconnected flag, so true here means the context is disconnected.
            get { return isContextdisconnected; }
            set { isContextdisconnected = value; }
        }

        /// <summary>
        /// Whether to enable logging or not
        /// </summary>
        private bool enableLoggin = true;

        /// <summary>
        /// Gets or Sets enableLoggin flag value
        /// </summary>
        public bool EnableLoggin
        {
            get { return enableLoggin; }
            set { enableLoggin = value; }
        }

        /// <summary>
        /// Event handler for page_load method
        /// </summary>
        /// <param name="sender">The Object which initiated the event</param>
        /// <param name="e">EventArguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            // Each include is registered under a fixed key, so several instances of this control
            // on one page share one copy of each script, and the resource query value changes the
            // URL whenever GetResourceVersion returns a different number.
            this.Page.ClientScript.RegisterClientScriptInclude("companyon-embeddedbi-js", "/_layouts/Dorveren.CompanyOn.EmbeddedBI/js/" + "dorveren-companion-embeddedbi.js" + "?resource=" + GetResourceVersion());
            this.Page.ClientScript.RegisterClientScriptInclude("companyon-embeddedbi-js-settings", "/_layouts/Dorveren.CompanyOn.EmbeddedBI/js/" + "dorveren-companion-embeddedbi-settings.js" + "?resource=" + GetResourceVersion());
            this.Page.ClientScript.RegisterClientScriptInclude("Jquery-truncate-js", "/_layouts/Dorveren.CompanyOn.EmbeddedBI/js/" + "jquery.truncate.js" + "?resource=" + GetResourceVersion());
            Microsoft.SharePoint.WebControls.CssRegistration.Register("/_layouts/Dorveren.CompanyOn.EmbeddedBI/css/" + "dorveren-companyon-embeddedbi.css" + "?resource=" + GetResourceVersion());
            StringBuilder sb = new StringBuilder();
            // The script variable name is built from ClientID, so a control with ClientID
            // "ctl00_wp1" creates "ctl00_wp1_embeddedBI", keeping instances apart; the call runs
            // inside a jQuery ready handler.
            sb.Append("$(function() { var " + ClientID + "_embeddedBI = new dorveren.companyon.EmbeddedBI();\r\n");
            //Load EmbeddedBI
            sb.Append(ClientID + "_embeddedBI.init(");
            string initData = GetInitData();
            JavaScriptSerializer objJavaScriptSerializer = new JavaScriptSerializer();
            // The JSON text is inserted directly as the init argument, so the client receives it
            // as an object literal.
            sb.Append(initData);
            sb.Append(")});\r\n");
            // Keyed by this type and ClientID, so each control instance registers its own block
            // and a repeat registration with the same key is not added again.
            this.Page.ClientScript.RegisterClientScriptBlock(this.GetType(), ClientID, sb.ToString(), true);
        }

        private string GetInitData()
        {
            string jsonString = string.Empty;
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            Dictionary<string, object> initData = new Dictionary<string, object>();
            // The UI culture name of the current thread, such as "en-US", is passed so the client
            // can format for the same language as the server strings.
            initData.Add("currentCulture", Thread.CurrentThread.CurrentUICulture.Name);
            initData.Add("clientTimeOut", ClientTimeOut);
            initData.Add("isEditMode", isEditMode);

            try
            {
                // The return value is not used; the call matters only for setting
                // isContextdisconnected, read later for "disconnected". Any failure is logged and
                // the flag keeps its earlier value.
                GetContextStatus();
            }
            catch (Exception except)
            {
                Core.Logger.TraceToDeveloper(except, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Unexpected, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            Dictionary<string, string> error;
            try
            {
                DrillbackRequest appDrillRequest = new DrillbackRequest();
                appDrillRequest.LogicalId = EmbeddedBILogicalId;
                appDrillRequest.ViewId = EmbeddedBIConstants.EBI_SERVICE_REQUEST_VIEW_ID;
                // The drillback URL is computed before validation, so a failure here is caught
                // below and yields the error entry even when settings would otherwise be valid.
                string appDrillUrl = ApplicationDrillbackUtil.GetApplicationDrillbackURL(appDrillRequest);
                // When any of the four settings is missing, the client gets only a localized error
                // message under "Error" and none of the report keys.
                if (ValidateEBIData())
                {
                    initData.Add("LogicalId", EmbeddedBILogicalId);
                    initData.Add("appurl", appDrillUrl);
                    initData.Add("repository", Repository);
                    initData.Add("project", Project);
                    initData.Add("ReportCatalog", ReportCatalog);
                    initData.Add("theme", "DorverenBlue");
                }
                else
                {
                    error = new Dictionary<string, string>();
                    error.Add("error_message", Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Error_Message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error_message"));
                    initData.Add("Error",error);
                }
            }
            catch (CompanyOnException ex)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Unexpected, Constants.DorverenCompanyOnLoggingAreaCategory);
                error = new Dictionary<string, string>();
                error.Add("error_message", Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Error_Message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error_message"));
                initData.Add("Error", error);
            }
            catch (Exception e)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(e, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Unexpected, Constants.DorverenCompanyOnLoggingAreaCategory);
                error = new Dictionary<string, string>();
                error.Add("error_message", Dorveren.CompanyOn.Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Error_Message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error_message"));
                initData.Add("Error", error);
            }

            // Localized labels for the client script, keyed by resource name so the script can
            // look them up by the same names.
            Dictionary<string, string> resourceValues = new Dictionary<string, string>();
            resourceValues.Add("WebParts_EmbeddedBI_Description", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Description", EmbeddedBIConstants.EmbeddedBIResourceFile, "Description"));
            resourceValues.Add("WebParts_EmbeddedBI_Disconnect", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Disconnect", EmbeddedBIConstants.EmbeddedBIResourceFile, "Disconnect"));
            resourceValues.Add("WebParts_EmbeddedBI_Connect", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Connect", EmbeddedBIConstants.EmbeddedBIResourceFile, "Connect"));
            resourceValues.Add("WebParts_EmbeddedBI_NoDataAvailable", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_NoDataAvailable", EmbeddedBIConstants.EmbeddedBIResourceFile, "No Data Available"));
            resourceValues.Add("WebParts_EmbeddedBI_Error_Message", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Error_message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error_message"));
            resourceValues.Add("WebParts_EmbeddedBI_Label_Next", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Label_Next", EmbeddedBIConstants.EmbeddedBIResourceFile, "Label_Next"));
            resourceValues.Add("WebParts_EmbeddedBI_Label_Previous", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Label_Previous", EmbeddedBIConstants.EmbeddedBIResourceFile, "Label_Previous"));
            resourceValues.Add("WebParts_EmbeddedBI_Update_NA", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Update_NA", EmbeddedBIConstants.EmbeddedBIResourceFile, "No new messages"));
            resourceValues.Add("WebParts_EmbeddedBI_Notification_message", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Notification_message", EmbeddedBIConstants.EmbeddedBIResourceFile, "No new messages"));
            resourceValues.Add("WebParts_EmbeddedBI_Update_Available", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Update_Available", EmbeddedBIConstants.EmbeddedBIResourceFile, "Update available"));
            resourceValues.Add("WebParts_EmbeddedBI_Default_Option", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Default_Option", EmbeddedBIConstants.EmbeddedBIResourceFile, "Please select one"));
            resourceValues.Add("WebParts_EmbeddedBI_No_Dorveren_Applications_Available", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_No_Dorveren_Applications_Available", EmbeddedBIConstants.EmbeddedBIResourceFile, "No Dorveren Applications found on the current page.Please contact your site administrator to resolve this issue"));
            resourceValues.Add("WebParts_EmbeddedBI_TimeoutError_Message", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_TimeoutError_Message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Response timed out"));
            resourceValues.Add("WebParts_EmbeddedBI_Invalid_Context_Message", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Invalid_Context_Message", EmbeddedBIConstants.EmbeddedBIResourceFile, "Report request was not sent because of invalid context message"));
            resourceValues.Add("WebParts_EmbeddedBI_Enlarge", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Enlarge", EmbeddedBIConstants.EmbeddedBIResourceFile, "Enlarge"));
            resourceValues.Add("WebParts_EmbeddedBI_KPI_Description", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_KPI_Description", EmbeddedBIConstants.EmbeddedBIResourceFile, "KPI_description"));
            resourceValues.Add("WebParts_EmbeddedBI_NoReport", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_NoReport", EmbeddedBIConstants.EmbeddedBIResourceFile, "No Report"));
            resourceValues.Add("WebParts_EmbeddedBI_ExpandReport", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_ExpandReport", EmbeddedBIConstants.EmbeddedBIResourceFile, "ExpandReport"));
            resourceValues.Add("WebParts_EmbeddedBI_Loading", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Loading", EmbeddedBIConstants.EmbeddedBIResourceFile, "Loading"));

            resourceValues.Add("WebParts_EmbeddedBI_ViewReport", Core.Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_ViewReport", EmbeddedBIConstants.EmbeddedBIResourceFile, "View Report"));
            // These two come from the shared CompanyOn resource file rather than the embedded BI
            // one, and no third argument is given.
            resourceValues.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Core.Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile));
            resourceValues.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Core.Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile));

            initData.Add("resourceValues", resourceValues);
            initData.Add("resourceVersion", GetResourceVersion().ToString());
            // Parent must be non-null here; its client ID and ID identify the hosting container to
            // the client, and the ID also keys the status lookup in GetContextStatus.
            initData.Add("client_id", this.Parent.ClientID);
            // The same timeout value is sent under both "clientTimeOut" and "timeOut".
            initData.Add("timeOut", ClientTimeOut);
            initData.Add("disconnected", isContextdisconnected);
            initData.Add("webPartID", this.Parent.ID);
            initData.Add("isEnbleLog", enableLoggin);
            // Nested dictionaries become nested JSON objects and booleans become true or false, so
            // the client reads for example "Error": { "error_message": "..." }.
            jsonString = serializer.Serialize(initData);
            return jsonString;
        }

        /// <summary>
        /// Gets the Resource version for interface build in <see cref="EmbeddedBIUserControl"/>
        /// </summary>
        /// <returns>The Resource version</returns>
        private int GetResourceVersion()
        {
            // Uses the hash code of the assembly that holds this control as a version number for
            // the resource query string; it is the same for every include in one request.
            return this.GetType().Assembly.GetHashCode();
        }

        /// <summary>
        /// Validates the Embedded BI Data
        /// </summary>
        /// <returns></returns>
        private bool ValidateEBIData()
        {
            bool isValidEBIData = true;
            // All four settings must be non-null and non-empty; a value of only spaces passes. For
            // example, a missing Project alone makes the result false.
            if (string.IsNullOrEmpty(Repository) || string.IsNullOrEmpty(ReportCatalog) || string.IsNullOrEmpty(Project) || string.IsNullOrEmpty(EmbeddedBILogicalId))
            {
                isValidEBIData = false;
            }
            return isValidEBIData;
        }

        private bool GetContextStatus()
        {
            // The current user's display name is the key into the web application property bag,
            // and the site URL is used only to find which web application to read.
            SPWeb web = Microsoft.SharePoint.WebControls.SPControl.GetContextWeb(Context);
            String userName = web.CurrentUser.Name;
            string webappUrl = Microsoft.SharePoint.SPContext.Current.Web.Url;
            Microsoft.SharePoint.Administration.SPWebApplication webapp = Microsoft.SharePoint.Administration.SPWebApplication.Lookup(new Uri(webappUrl));
            // The stored value must be a Dictionary<string, string> mapping web part IDs to a
            // status; any other type makes the cast throw, which GetInitData catches and logs.
            if (webapp.Properties.Contains(userName))
            {
                Dictionary<string, string> userWebpartCollabration = (Dictionary<string, string>)webapp.Properties[userName];
                if (userWebpartCollabration.ContainsKey(this.Parent.ID))
                {
                    string status=userWebpartCollabration[this.Parent.ID];
                    // The comparison ignores case and surrounding spaces, so " Disconnected " sets
                    // the flag; any other status, or no entry for this web part, leaves the flag
                    // unchanged rather than clearing it.
                    if (status.ToLower().Trim() == "disconnected")
                    {
                        isContextdisconnected = true;
                    }
                }

            }

            return isContextdisconnected;
        }
    }
}
