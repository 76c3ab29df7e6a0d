/*
 * A SharePoint web part that embeds an application studio container tied to a BI repository,
 * project and report catalog. These settings are held as shared personalized properties, alongside
 * a per-user logging flag. CreateChildControls registers the client scripts and stylesheet and
 * resolves an IFS validation URL into the ifsvalidationurl field. It then emits a script block
 * that builds a client-side container object and passes it the JSON made by GetInitData.
 * GetInitData reads that field, so it must run after the field is set, which the order of calls in
 * CreateChildControls ensures. AppendCustomParameters fills BI placeholders in an application URL,
 * and CreateEditorParts supplies the custom editor part.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Security.Permissions;
using System.Threading;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using Dorveren.CompanyOn.WebParts;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.WebParts.AppStudioContainer
{
    /// <summary>
    /// ToolboxItem(false) keeps the class out of the Visual Studio toolbox.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class AppStudioContainerWebPart : Dorveren.CompanyOn.WebParts.ApplicationContainerWebPart
    {
        /// <summary>
        /// Holds the URL for the IFS authentication view. It stays empty unless CreateChildControls
        /// finds a non-null logicalId, and GetInitData copies whatever it holds at that moment into
        /// the init data.
        /// </summary>
        string ifsvalidationurl = string.Empty;

        #region Private Variables

        /// <summary>
        /// logical id of the application
        /// </summary>
        private string logicalId;

        /// <summary>
        /// repository of the BI report
        /// </summary>
        private string repository;

        /// <summary>
        /// project for the BI report
        /// </summary>
        private string project;

        /// <summary>
        /// Report Catalog for the BI report
        /// </summary>
        private string reportCatalog;

        /// <summary>
        /// Report for the BI report
        /// </summary>
        private string report;

        /// <summary>
        /// Client time out for the resquest made by web part
        /// </summary>
        private string clientTimeOut;

        /// <summary>
        /// Flag to enable logging
        /// </summary>
        private bool enableLoggin;

        /// <summary>
        /// flag to check if in edit mode
        /// </summary>
        private bool isEditMode;
                
        #endregion

        #region Property
        /// <summary>
        /// logical id of the application
        /// </summary>
        [LocalizedWebDescription("WebParts_AppStudioContainer_LogicalId_Description")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebPartStorage(Storage.Shared)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_LogicalId")]
        [WebBrowsable(false)]      
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        public string LogicalId
        {
            // Every property in this region except EnableLoggin is Personalizable with Shared
            // scope, so one value is saved for all users of the page. WebBrowsable(false) keeps
            // them out of the default tool pane.
            get
            {
                return logicalId;
            }
            set
            {
                // The equality check only skips redundant assignments, and no change notification
                // or dirty flag is raised either way; the other setters follow the same pattern.
                if (value != logicalId)
                {
                    logicalId = value;
                }
            }
        }

        /// <summary>
        /// Repository for the BI report
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebPartStorage(Storage.Shared)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_Repository")]
        [LocalizedWebDescription("WebParts_AppStudioContainer_Repositoy_Description")]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        [WebBrowsable(false)]  
        public string Repository
        {
            get
            {
                return repository;
            }
            set
            {
                if (value != repository)
                {
                    repository = value;
                }
            }
        }

        /// <summary>
        /// Project for the BI report
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_Project")]
        [LocalizedWebDescription("WebParts_AppStudioContainer_Project_Description")]
        [WebPartStorage(Storage.Shared)]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        [WebBrowsable(false)]  
        public string Project
        {
            get
            {
                return project;
            }
            set
            {
                if (value != project)
                {
                    project = value;
                }
            }
        }

        /// <summary>
        /// ReportCatalog for the BI report
        /// </summary>
        [WebPartStorage(Storage.Shared)]
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_ReportCatalog")]
        [LocalizedWebDescription("WebParts_AppStudioContainer_ReportCatalog_Description")]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        [Personalizable(PersonalizationScope.Shared)]
        public string ReportCatalog
        {
            get
            {
                return reportCatalog;
            }
            set
            {
                if (value != reportCatalog)
                {
                    reportCatalog = value;
                }
            }
        }

        /// <summary>
        /// Report for the BI report
        /// </summary>
        [WebPartStorage(Storage.Shared)]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_Report")]
        [LocalizedWebDescription("WebParts_AppStudioContainer_Report_Description")]
        public string Report
        {
            get
            {
                return report;
            }
            set
            {
                if (value != report)
                {
                    report = value;
                }
            }
        }

        /// <summary>
        /// Clien time out for the resquest made by web part
        /// </summary>
        [WebPartStorage(Storage.Shared)]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_TimeOut")]
        [LocalizedWebDescription("WebParts_AppStudioContainer_TimeOut_Description")]
        public string ClientTimeOut
        {
            // Kept as a string and never parsed here. GetInitData sends it unchanged under both
            // clientTimeOut and timeOut, and a null value serializes as JSON null.
            get
            {
                return clientTimeOut;
            }
            set
            {
                if (value != clientTimeOut)
                {
                    clientTimeOut = value;
                }
            }
        }

        /// <summary>
        /// Flag to enable logging
        /// </summary>
        [LocalizedWebDescription("WebParts_AppStudioContainer_EnableLoggin_Description")]
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_AppStudioContainer_EnableLoggin")]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebCategoryName("WebParts_AppStudioContainer_Attribute_Category")]
        public bool EnableLoggin
        {
            // Unlike the other properties this one is User-scoped, so each user keeps their own
            // value. GetInitData sends it to the client as isEnbleLog.
            get
            {
                return enableLoggin;
            }
            set
            {
                if (value != enableLoggin)
                {
                    enableLoggin = value;
                }
            }
        }
        #endregion

        #region Editor Overriden methods
        /// <summary>
        /// Create Editor Parts of the web part
        /// </summary>
        /// <returns>EditorPartCollection</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if anything below throws, so a failure is logged and the caller receives
            // null instead of an exception.
            EditorPartCollection editorCollection = null;
            try
            {
                ArrayList editorParts = new ArrayList();
                AppStudioContainerEditorPart appStudioContainerEditor = new AppStudioContainerEditorPart();
                // Deriving the editor ID from this part's ID keeps it distinct when several
                // containers sit on one page; for example, an ID of "WebPart3" gives
                // "WebPart3_editorPart1".
                appStudioContainerEditor.ID = this.ID + "_editorPart1";
                editorParts.Add(appStudioContainerEditor);
                editorCollection = new EditorPartCollection(editorParts);
            }
            catch (Exception e)
            {
                Logger.TraceToDeveloper(e, 2002, Microsoft.SharePoint.Administration.TraceSeverity.High, Constants.DorverenCompanyOnLoggingCategory);
            }
            return editorCollection;
        }
        #endregion
             
        #region Overriden methods

        /// <summary>
        /// This method is called when the page the web part resides on initializes. This is a good place to configure standard web
        /// part properties.
        /// </summary>
        /// <param name="e">EventArgs for the load</param>
        protected override void OnLoad(EventArgs e)
        {
            try
            {
                // With no chrome, the frame and title bar are not rendered around the part, though
                // Title and Description are still set below.
                ChromeType = PartChromeType.None;
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.InContextBI,WebParts_AppStudioContainer_Title");
                this.Description = CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Dorveren.InContextBI,WebParts_AppStudioContainer_Description", AppStudioContainerConstants.AppStudioContainerResourceFile);
                this.HelpUrl = CompanyOn.Core.Utilities.GetLocalizedString("$Resources:Dorveren.InContextBI,WebParts_AppStudioContainer_Help_URL", AppStudioContainerConstants.AppStudioContainerResourceFile);
                // Modal help mode opens the HelpUrl set above in a modal dialog rather than
                // navigating away from the page.
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception exp)
            {
                // Any failure in the steps above is logged at Medium severity and swallowed, so
                // the page still loads. Properties set before the failing line keep their new
                // values, and the rest keep their earlier ones.
                Logger.TraceToDeveloper(exp, "Error getting help url for AppStudioContainer", 2002, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// This method allows us to append custom parameters for a specific type of report that goes into the drill back url
        /// </summary>
        /// <param name="applicationUrl">Current application url</param>
        /// <returns>The custom parameters</returns>
        protected override string AppendCustomParameters(string applicationUrl)
        {
            // Never returned empty: on success it holds the filled URL, and on failure the method
            // throws instead.
            string appURL = string.Empty;
            // Passed as the fallback text for the localized lookup on the next line.
            string defaultMessage = "Application Studio Container Webpart has not been configured correctly. Please contact your Site Collection Administrator.";
            string configurationIncompleteMessage = CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.InContextBI,WebParts_AppStudioContainer_Configuration_Incomplete",
               AppStudioContainerConstants.AppStudioContainerResourceFile, defaultMessage);

            try
            {
                // Decoding first lets placeholders that arrive encoded match; for example,
                // "%7BBIProject%7D" decodes to "{BIProject}", which Replace can then find. The URL
                // that is returned stays decoded.
                string bookmarkApplicationUrl = HttpUtility.UrlDecode(applicationUrl);
                // A null property throws NullReferenceException on Equals, and an empty one throws
                // explicitly. Both land in the catch below, so null and empty settings produce the
                // same configuration message.
                if (Repository.Equals(string.Empty) || Project.Equals(string.Empty) || ReportCatalog.Equals(string.Empty))
                {
                    throw new Exception();
                }
                
                // Each placeholder is replaced wherever it occurs. With Repository "R1" and
                // Project "P1", "app?r={BIRepository}&p={BIProject}" becomes "app?r=R1&p=P1". A
                // placeholder absent from the URL is simply left out, with no error.
                bookmarkApplicationUrl = bookmarkApplicationUrl.Replace("{BIRepository}", Repository);
                bookmarkApplicationUrl = bookmarkApplicationUrl.Replace("{BIProject}", Project);
                bookmarkApplicationUrl = bookmarkApplicationUrl.Replace("{BIReportCatalog}", ReportCatalog);
                appURL = bookmarkApplicationUrl;
            }
            catch (Exception)
            {
                // Every failure, including a null applicationUrl, is rethrown as a plain Exception
                // carrying only the localized message; the original exception and its stack trace
                // are not kept.
                throw new Exception(configurationIncompleteMessage);
            }
            return appURL;
        }

        /// <summary>
        /// This method is used for overriding the controls.
        /// </summary>
        protected override void CreateChildControls()
        {

            // Base controls are created first, then the scripts and the init block are registered
            // on the page.
            base.CreateChildControls();

            // Registers the js with the web part built in page even model           
            Page.ClientScript.RegisterClientScriptInclude("companyon-AppStudioContainer-js", "/_layouts/Dorveren.WebParts/AppStudioContainer/js/dorveren-companion-AppStudioContainer.js?resource=" + GetResourceVersion());
            // Each include uses a fixed key, and ClientScriptManager registers a given key only
            // once per page. As a result, several containers on one page load each file once, and
            // the resource query value ties the file URLs to GetResourceVersion so browsers fetch
            // fresh copies when it changes.
            Page.ClientScript.RegisterClientScriptInclude("companyon-AppStudioContainer-js-settings", "/_layouts/Dorveren.WebParts/AppStudioContainer/js/dorveren-companion-AppStudioContainer-settings.js?resource=" + GetResourceVersion());
            Page.ClientScript.RegisterClientScriptInclude("Jquery-truncate-js", "/_layouts/Dorveren.WebParts/AppStudioContainer/js/jquery.truncate.js?resource=" + GetResourceVersion());
            // The stylesheet carries the same version query string, for the same cache-busting
            // reason.
            CssRegistration.Register("/_layouts/Dorveren.WebParts/AppStudioContainer/css/dorveren-companyon-AppStudioContainer.css?resource=" + GetResourceVersion().ToString());
            
            // Builds the text of one inline script: first the shared validation URL, then a ready
            // handler that creates and initializes this instance.
            StringBuilder dataForRender = new StringBuilder();
            var drillbackRequest = new DrillbackRequest();            

            // Without a logicalId no drillback request is made and the field keeps its empty
            // value, so the script sets the global to an empty string.
            if (logicalId != null)
            {
                drillbackRequest.LogicalId = logicalId;
                // This request asks for the IFS authentication view. GetInitData later builds a
                // second request for the main service view using the same logicalId.
                drillbackRequest.ViewId = AppStudioContainerConstants.APPSTUDIO_SERVICE_REQUEST_VIEW_ID_FOR_IFS_AUTHENTICATION;
                ifsvalidationurl = ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackRequest);
            }
            // The assignment targets a single global, dorveren.companyon.ifsvalidationurl, shared
            // by every container on the page. Each instance's block overwrites it, so the block
            // that runs last decides its value, which is written between single quotes as a
            // JavaScript string literal.
            dataForRender.Append("dorveren." + "companyon.ifsvalidationurl = ");
            dataForRender.Append("'");
            dataForRender.Append(ifsvalidationurl);
            dataForRender.Append("';");
            
                // The $(function ...) wrapper defers creation until the DOM is ready. The variable
                // is named from ClientID, so ClientID "ctl00_m_g_1" yields
                // ctl00_m_g_1_AppStudioContainer, and because it is declared with var inside the
                // handler it is local to that handler.
                dataForRender.Append("$(function() { " +
                    "var " + ClientID + "_" + "AppStudioContainer" + " = new dorveren." + "companyon." + "AppStudioContainer" + "();\r\n");
                dataForRender.Append(ClientID + "_" + "AppStudioContainer" + ".init(");

                // The JSON text from GetInitData is spliced in as the object literal argument to
                // init; the lines after it close the call and the ready handler.
                string datainit = GetInitData();
                JavaScriptSerializer objserializer = new JavaScriptSerializer();
                dataForRender.Append(datainit);
                dataForRender.Append(")});\r\n");
            

            // Keying the block by ClientID gives each instance its own registration, while a
            // repeated call for the same instance adds nothing new. The true argument wraps the
            // text in script tags.
            Page.ClientScript.RegisterClientScriptBlock(GetType(), this.ClientID, dataForRender.ToString(), true);
        }

            
        /// <summary>
        /// Creates data to be send to ApplicationStudioContainer.js
        /// </summary>
        /// <returns>string</returns>
        private string GetInitData()
        {
            // Gathers culture, timeout, edit state, either the report settings or an error entry,
            // the localized strings and the container identifiers into one dictionary, and returns
            // it serialized as JSON.
            string drillbackRequests = string.Empty;
            JavaScriptSerializer serializer = new JavaScriptSerializer();
            Dictionary<string, object> dataInit = new Dictionary<string, object>();
            // The CurrentUICulture name gives a tag such as "en-US"; the invariant culture gives
            // an empty name.
            dataInit.Add("currentCulture", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            dataInit.Add("clientTimeOut", ClientTimeOut);
            // isEditMode is read from the current display mode, so every request sends the state
            // the page is actually in.
            isEditMode = WebPartManager != null && WebPartManager.DisplayMode == WebPartManager.EditDisplayMode;
            dataInit.Add("isEditMode", isEditMode);                       
          
        try
        {
            // The main-view drillback URL is requested before validation, so an exception from it
            // reaches the catch blocks even when the settings are incomplete.
            var drillbackRequest = new DrillbackRequest();
            drillbackRequest.LogicalId = logicalId;
            drillbackRequest.ViewId = AppStudioContainerConstants.APPSTUDIO_SERVICE_REQUEST_VIEW_ID;           

            String appurl = ApplicationDrillbackUtil.GetApplicationDrillbackURL(drillbackRequest);
            // The report values are sent only when all four required settings are present.
            // Otherwise the client receives an Error object holding one localized message in place
            // of those keys.
            if (ValidateEBIData())
            {
                dataInit.Add("LogicalId", logicalId);
                dataInit.Add("appurl", appurl);
                // Reads the value that CreateChildControls stored earlier in the same request.
                dataInit.Add("ifsvalidationurl", ifsvalidationurl);
                dataInit.Add("repository", Repository);
                dataInit.Add("project", Project);
                dataInit.Add("ReportCatalog", ReportCatalog);
                // The theme name is fixed in code rather than taken from a property.
                dataInit.Add("theme", "DorverenBlue");
            }
            else
            {
                Dictionary<string, string> errorcontent = new Dictionary<string, string>();
                errorcontent.Add("error_message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Error_Message",
                    AppStudioContainerConstants.AppStudioContainerResourceFile, "Error_message"));
                dataInit.Add("Error", errorcontent);
            }

        }
        catch (CompanyOnException companonException)
        {
            // Both catch blocks log the same text and add the same Error entry, so the client sees
            // identical output whether the failure was a CompanyOnException or any other
            // exception.
            Logger.TraceToDeveloper(companonException, "exception during rendering Application Studio Container user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            Dictionary<string, string> errorcontent = new Dictionary<string, string>();
            errorcontent.Add("error_message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Error_Message",
                   AppStudioContainerConstants.AppStudioContainerResourceFile, "Error_message"));
            dataInit.Add("Error", errorcontent);
        }
        catch (Exception ex)
        {
            Logger.TraceToDeveloper(ex, "exception during rendering Application Studio Container user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            Dictionary<string, string> errorcontent = new Dictionary<string, string>();
            errorcontent.Add("error_message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Error_Message",
                   AppStudioContainerConstants.AppStudioContainerResourceFile, "Error_message"));
            dataInit.Add("Error", errorcontent);
        }

            // Localized UI strings for the client script, keyed by resource name and sent as the
            // nested resourceValues object. Each lookup passes the resource file and a literal
            // third argument.
            Dictionary<string,string> resourcevalues = new Dictionary<string,string>();
            resourcevalues.Add("WebParts_AppStudioContainer_Description",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Description",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Description"));
            resourcevalues.Add("WebParts_AppStudioContainer_Disconnect",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Disconnect",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Disconnect"));
            resourcevalues.Add("WebParts_AppStudioContainer_Connect",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Connect",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Connect"));
            resourcevalues.Add("WebParts_AppStudioContainer_NoDataAvailable",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_NoDataAvailable",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "No Data Available"));
            resourcevalues.Add("WebParts_AppStudioContainer_Error_Message",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Error_message",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Error_message"));
            resourcevalues.Add("WebParts_AppStudioContainer_Label_Next",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Label_Next",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Label_Next"));
            resourcevalues.Add("WebParts_AppStudioContainer_Label_Previous", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Label_Previous",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Label_Previous"));
            resourcevalues.Add("WebParts_AppStudioContainer_Update_NA", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Update_NA",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "No new messages"));
            resourcevalues.Add("WebParts_AppStudioContainer_Notification_message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Notification_message",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "No new messages"));
            resourcevalues.Add("WebParts_AppStudioContainer_Update_Available", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Update_Available",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Update available"));
            resourcevalues.Add("WebParts_AppStudioContainer_Default_Option", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Default_Option",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Please select one"));
            resourcevalues.Add("WebParts_AppStudioContainer_No_Dorveren_Applications_Available", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_No_Dorveren_Applications_Available",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "No Dorveren Applications found on the current page." +
                "Please contact your site administrator to resolve this issue"));
            resourcevalues.Add("WebParts_AppStudioContainer_TimeoutError_Message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_TimeoutError_Message",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Response timed out"));
            resourcevalues.Add("WebParts_AppStudioContainer_Invalid_Context_Message", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Invalid_Context_Message",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Report request was not sent because of invalid context message"));
            resourcevalues.Add("WebParts_AppStudioContainer_Enlarge", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Enlarge",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Enlarge"));
            resourcevalues.Add("WebParts_AppStudioContainer_KPI_Description", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_KPI_Description",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "KPI_description"));
            //Create NoReport
            resourcevalues.Add("WebParts_AppStudioContainer_NoReport", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_NoReport",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "No Report"));
            resourcevalues.Add("WebParts_AppStudioContainer_ExpandReport", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_ExpandReport",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "ExpandReport"));

            resourcevalues.Add("WebParts_AppStudioContainer_Loading", Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Loading",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Loading"));
            resourcevalues.Add("WebParts_AppStudioContainer_DefaultTimeout",Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_DefaultTimeout",
                AppStudioContainerConstants.AppStudioContainerResourceFile, "Default time out is 45 seconds"));
            
            // The lines from here on are outside the try, so a failure such as a null Parent
            // propagates to CreateChildControls instead of becoming an Error entry.
            dataInit.Add("resourceValues", resourcevalues);
            dataInit.Add("resourceVersion", GetResourceVersion().ToString());
            // client_id and webPartID come from the parent control rather than from this part, so
            // they identify the enclosing container.
            dataInit.Add("client_id", Parent.ClientID);
            dataInit.Add("timeOut", ClientTimeOut);
            dataInit.Add("webPartID", Parent.ID);
            dataInit.Add("isEnbleLog", enableLoggin);
           
            // JavaScriptSerializer turns the dictionary into a JSON object, the nested
            // dictionaries into nested objects and the bools into true or false; for example, the
            // output begins like {"currentCulture":"en-US","clientTimeOut":"45",...}.
            drillbackRequests = serializer.Serialize(dataInit);
     
            return drillbackRequests;

        }

        /// <summary>
        /// Get's current assembly hashcode, so can be used for cache busting of embedded resources passed to the client (js & css)
        /// </summary>
        private int GetResourceVersion()
        {
            // The hash code of the loaded assembly object is constant while that object stays
            // loaded, so every URL built in one process gets the same resource value.
            return this.GetType().Assembly.GetHashCode();
        }

        /// <summary>
        /// Method to validate search params
        /// </summary>
        private bool ValidateEBIData()
        {
            bool isReportValid = true;
            // All four of Repository, ReportCatalog, Project and logicalId must be non-null and
            // non-empty; a value made only of spaces still passes.
            if (string.IsNullOrEmpty(Repository) || string.IsNullOrEmpty(ReportCatalog) || string.IsNullOrEmpty(Project)
                || string.IsNullOrEmpty(logicalId))
            {
                isReportValid = false;
            }
            return isReportValid;
        }

        /// <summary>
        /// Method to handle the edit mode change
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnEditModeChanged(EventArgs e)
        {           
                // The flag follows the display mode of the page, so it is cleared when edit mode ends.
                isEditMode = WebPartManager != null && WebPartManager.DisplayMode == WebPartManager.EditDisplayMode;                     
        }
        #endregion
    }
}
