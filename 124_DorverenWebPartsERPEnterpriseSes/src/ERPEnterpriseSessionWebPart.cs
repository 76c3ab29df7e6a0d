/*
 * Shows an ERP application view inside an iframe on a SharePoint page and lets permitted users
 * store a session code for it. CreateChildControls checks an infrastructure setting, resolves the
 * view URL from base-class properties and puts the stored code in place of a {SessionCode}
 * placeholder. It then passes the URL, a new iframe id and the height as JSON to a startup call of
 * dorveren.companyon.registerWebPart. The nested editor part copies SessionCode into a text box in
 * SyncChanges and back in ApplyChanges, which writes it only in some cases depending on the
 * selected ApplicationViewId. GetViewIdList lists the views that can be chosen, read from the root
 * web's application views list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.Script.Serialization;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using GenericWebPart = Dorveren.CompanyOn.WebParts.GenericWebPart;
using Dorveren.CompanyOn.WebParts;
using Core = Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ERPEnterpriseSession
{
    [ToolboxItem(false)]
    public class ERPEnterpriseSessionWebPart : GenericWebPart
    {
        #region Global Variables

        /// <summary>
        /// Set by GetViewIdList to the root web's application views list, or to null when that list
        /// is absent; each call overwrites it.
        /// </summary>
        private SPList lstApplicationViewList;
        // Visual properties
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_ERPEnterpriseSession_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_ERPEnterpriseSession_20x20.png";
        /// <summary>
        /// Backing store for SessionCode. It starts empty, and CreateChildControls treats empty as
        /// no code, leaving any {SessionCode} placeholder in the URL as it is.
        /// </summary>
        private string sessionCode = string.Empty;
        #endregion Global Variables
        #region Initialization

        /// <summary>
        /// Default constructor for the web part.
        /// </summary>
        public ERPEnterpriseSessionWebPart()
        {
            // Set in the constructor, so every instance carries this class before any personalized
            // property is applied.
            this.CssClass = "dorveren-webpart";
        }

        #endregion

        #region WebControl Overrides

        /// <summary>
        /// Height of the Web Part in pixels.
        /// </summary>
        [WebPartStorage(Storage.Personal)]
        [Personalizable]
        public override Unit Height
        {
            // Stored per user, so each user keeps their own height. CreateChildControls sends
            // Height.Value as the iframe height, which is 0 when no height was ever set, because
            // an empty Unit has value 0.
            get
            {
                return base.Height;
            }

            set
            {
                base.Height = value;
            }
        }

        #endregion // WebControl Overrides


        #region Part Overrides

        /// <summary>
        /// The getter appends the assembly object's hash code to the stored URL as a
        /// resourceVersion query value. The setter stores the value exactly as given, without that
        /// suffix.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                return this.catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// Same scheme as CatalogIconImageUrl: the stored title icon URL plus a resourceVersion
        /// query value taken from the assembly's hash code.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                return this.titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.titleIconImageUrl = value;
            }
        }

        #endregion // Part Overrides

        #region Personalizable properties added


        /// <summary>
        /// Session Code.
        /// </summary>
        [WebPartStorage(Storage.Shared)]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [LocalizedWebDisplayName("WebParts_ERPEnterpriseSession_SessionCode")]
        [LocalizedWebDescription("WebParts_ERPEnterpriseSession_SessionCode_Description")]
        [LocalizedWebCategoryName("WebParts_ERPEnterpriseSession_Category")]
        public string SessionCode
        {
            // Shared scope gives one code for all users of this web part instance.
            // WebBrowsable(false) keeps it out of the default property pane, so it is edited only
            // through the nested editor part.
            get
            {
                return sessionCode;
            }

            set
            {
                // Assigns only when the new value differs. Equals is case-sensitive, so a change
                // in letter case alone still updates the code.
                if (!value.Equals(sessionCode))
                {
                    this.sessionCode = value;
                }
            }
        }

        /// <summary>
        /// Creates the collection of editor parts for the Web Part.
        /// </summary>
        /// <returns>Collection of Web Part editor parts.</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the editor part throws, and that null is what the method
            // returns after the trace.
            EditorPartCollection editorCollection = null;
            try
            {
                ArrayList editorList = new ArrayList();

                // The collection holds only this one custom part. Its ID is derived from the web
                // part ID; for example, WebPart1 gives WebPart1_editorPart1.
                ERPEnterpriseSessionWebPartEditorPart samplePart = new ERPEnterpriseSessionWebPartEditorPart();
                samplePart.ID = this.ID + "_editorPart1";
                editorList.Add(samplePart);

                // creates the editor part collection based on the editor part list
                editorCollection = new EditorPartCollection(editorList);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating ERPEnterpriseSession editor part",
                                Constants.ERPEnterpriseSessionLoggingEventId, TraceSeverity.Medium,
                                Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return editorCollection;
        }

        #endregion // Personalizable properties added

        #region Event handlers

        /// <summary>
        /// Raises the Load event.
        /// </summary>
        /// <param name="e">Data associated with the event.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first. Then the help URL, title and description are read from
            // resources, each lookup being given a default text, and help opens in a modal dialog.
            base.OnLoad(e);
            try
            {
                this.HelpUrl = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ERPEnterpriseSession_Help_URL", Constants.ResourceName, "Dorveren Help Url");
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.ERPEnterpriseSession,WebParts_ERPEnterpriseSession_Title");
                this.Description = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ERPEnterpriseSession_Description", Constants.ResourceName, "ERPEnterpriseSession Description");
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // A failure here is only logged. The web part keeps loading with whatever title
                // and help values were set before the exception.
                Logger.LogToOperations(ex, "Error getting help url for Context Viewer WebPart", 
                    Constants.ERPEnterpriseSessionLoggingEventId, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            
        }

        /// <summary>
        /// Create the child controls for this part.
        /// </summary>
        protected override void CreateChildControls()
        {
            #region Local variables

            SPWeb web = SPContext.Current.Web;

            Guid siteId = web.ID;
            string siteGuid = siteId.ToString();

            string applicationUrl = null;
            
            HtmlGenericControl container = new HtmlGenericControl();

            #endregion // Local variables
            // Any exception in this block replaces all child controls with a single error control,
            // so a partly built web part is not rendered.
            try
            {
                // Check if this webpart is allowed based on Infrastructure settings in Central admin page.
                string prop = Core.Constants.Dorveren_Infrastructure_WebPart_ERP_Enterprise_Session_Enabled;
                // When the infrastructure setting is off, no scripts or styles are registered and
                // the only output is the disabled message.
                if (Core.Utilities.CheckInfrastructureProperty(prop))
                {
                    #region Add script for client side interactions.

                    // A Dictionary containing Some basic client side paramters like WebPartId.
                    Dictionary<string, string> parameters = new Dictionary<string, string>();

                    // Include common scripts.
                    this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-generic", "/_layouts/Dorveren.Generic/js/dorveren-webpart-generic.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());
                    // Both includes are registered by key, so several instances on one page
                    // register each script once. The assembly hash in the query string is the same
                    // for every instance.
                    this.Page.ClientScript.RegisterClientScriptInclude("dorveren-erpenterprisesession", "/_layouts/Dorveren.WebParts/ERPEnterpriseSession/js/dorveren-erpenterprisesession.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());

                    // Include CSS for the webpart.
                    CssRegistration.Register(Core.Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.Generic/css/dorveren-webpart-generic.css"));

                    // Get uniqe IDs for identifying the iFrame in the script an page.
                    // These IDs also helps in sending / receiving messages to / from the iFrame.
                    string lngenericiFrameId = "lngeneric_" + Guid.NewGuid().ToString();

                    // Get the URL for the view selected by the user.
                    if (ApplicationLogicalId.Equals(string.Empty) )
                    {
                        // With no logical ID configured, the URL is looked up by the logical ID
                        // prefix and view name; otherwise it is looked up by the exact logical ID
                        // and view name.
                        applicationUrl = CompanyOn.WebParts.Classes.Utilities.GetViewUrlForLogicalIdPrefix(ApplicationLogicalIdPrefix, ApplicationViewName);
                    }
                    else
                    {
                        applicationUrl = CompanyOn.WebParts.Classes.Utilities.GetViewUrl(ApplicationLogicalId, ApplicationViewName);
                    }
                    // Replace is case-sensitive and replaces every occurrence. With code ABC123, a
                    // template ending ?wpsession={SessionCode} becomes ?wpsession=ABC123, but a
                    // lower-case {sessioncode} is left unchanged. An empty code skips this step
                    // and keeps the placeholder.
                    if (SessionCode != string.Empty)
                    {
                        applicationUrl = applicationUrl.Replace("{SessionCode}", SessionCode);
                    }
                    // Append the required companion parameters to the URL - Language of user, Theme of User.
                    applicationUrl = Core.Utilities.AppendCompanionParametersToUrl(applicationUrl, "");

                    // Let derived classed add any application specific parameters.
                    applicationUrl = AppendCustomParameters(applicationUrl);

                    //Add This control so that the script can find the webpart object and initialize.
                    this.Controls.Add(container);

                    // Get the web object that has all the information for  client side interactions.
                    JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
                    // The dictionary becomes a JSON object with string values, and the serializer
                    // escapes quotes and backslashes in the URL. The iframe name comes from a new
                    // Guid, so it differs on every request, including postbacks.
                    parameters.Add("webPartId", this.ClientID);
                    parameters.Add("iFrameName", lngenericiFrameId);
                    parameters.Add("iFrameSrc", applicationUrl);
                    // A height of 300 pixels is sent as "300", and an unset height as "0".
                    parameters.Add("iFrameHeight", this.Height.Value.ToString());
                    string json = jsSerializer.Serialize(parameters);

                    // Register a script on the page to initialize the webpart.
                    StringBuilder webPartInitScript = new StringBuilder();
                    webPartInitScript.Append("dorveren.companyon.registerWebPart(");
                    webPartInitScript.Append(json);
                    webPartInitScript.Append(", dorveren.companyon.generic.Generic);");

                    // The iframe name doubles as the script key, so each instance on the page
                    // registers its own startup call. Passing true makes the framework wrap the
                    // text in script tags.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), lngenericiFrameId, webPartInitScript.ToString(), true);

                    #endregion // Add script for client side interactions.
                }
                else
                {
                    // Clearing first makes the disabled message the only child control. A new,
                    // empty Exception is passed as the helper's exception argument.
                    this.Controls.Clear();
                    this.Controls.Add(Core.Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled","Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                this.Controls.Clear();
                this.Controls.Add(Core.Utilities.GetErrorControl(ex, "WebParts_ERPEnterpriseSession_Error",
     Constants.ResourceName, "Error building ERPEnterpriseSession user control"));

                // Traced at medium severity under this part's event id, after the error control is
                // already in place.
                Logger.TraceToDeveloper(ex, "Exception while creating ERPEnterpriseSession editor part",
                                Constants.ERPEnterpriseSessionLoggingEventId, TraceSeverity.Medium,
                                Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        #endregion // Event Handlers

        #region Methods

        /// <summary>
        /// This method can be overriden by derived classed to add application specific parameters
        /// to the application URL.
        /// </summary>
        /// <param name="applicationUrl">The URL for the application as configured by the admininstrator and chosen by the user.</param>
        /// <returns>The Application URL to be used to open the iFrame.</returns>
        protected override string AppendCustomParameters(string applicationUrl)
        {
            // Returns the URL unchanged. A derived class overriding this gets the URL after the
            // session code and companion parameters have been added, and its result becomes the
            // iframe source.
            string finalUrl = applicationUrl;

            // Perform any application specific URL modification here. 
            // The application URL should end with a query string paramter.
            // Ex: .aspx?Htm=True
            return finalUrl;
        }


        /// <summary>
        /// Implementation of GetApplicationViewIdList method accepting selected logicalId prefix as a parameter to return filtered list;. 
        /// </summary>
        /// <param name="selectedLogicalIdPrefix"></param>
        /// <returns></returns>
        public override List<CompanyOn.WebParts.Classes.Utilities.ApplicationView> GetApplicationViewIdList(string selectedLogicalIdPrefix)
        {
            // Delegates to GetViewIdList and passes the prefix as given, with no trimming or
            // change of case.
            List<CompanyOn.WebParts.Classes.Utilities.ApplicationView> appLst = GetViewIdList(selectedLogicalIdPrefix);

            return appLst;
        }



        public List<CompanyOn.WebParts.Classes.Utilities.ApplicationView> GetViewIdList(string logicalIdPrefix)
        {
            // Stays empty and is returned as is when the application views list does not exist in
            // the root web.
            List<CompanyOn.WebParts.Classes.Utilities.ApplicationView> appLst = new List<CompanyOn.WebParts.Classes.Utilities.ApplicationView>(); ;

            SPListItemCollection items = null;
            
            // The list is read from the site collection's root web rather than the current web, so
            // every subsite sees the same views.
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            this.lstApplicationViewList = rootWeb.Lists.TryGetList(Core.Constants.ApplicationViewsListName);

            if (this.lstApplicationViewList != null)
            {
                SPQuery query = new SPQuery();
                // CAML filter on the logical ID prefix column. SecurityElement.Escape turns
                // characters such as & and < into XML entities so they stay text inside the Value
                // element; for example, A&B is sent as A&amp;B.
                query.Query = "<Where>" +
                                "<Eq>" +
                                    "<FieldRef Name='LogicalID_x0020_Prefix'/>" +
                                    "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                                "</Eq>" +
                                "</Where>";
                
                query.ViewFields = "<FieldRef Name='View_x0020_ID' />" +
                                    "<FieldRef Name='ERP_x0020_Version' />" +
                                    "<FieldRef Name='URL_x0020_Template' />";
                // Only the fields named in ViewFields are returned for each item.
                query.ViewFieldsOnly = true;

                items = this.lstApplicationViewList.GetItems(query);

                foreach (SPListItem item in items)
                {
                    string strViewUrlTemplate = item["URL_x0020_Template"].ToString();
                    string strViewId = item["View_x0020_ID"].ToString();
                    // The first kept item for each view ID wins, compared without regard to case.
                    // Later items with the same ID are skipped even if their template differs.
                    if (!CheckIfViewAlreadyExists(appLst, strViewId))
                    {
                        // Only templates containing wpsession in any letter case are offered; for
                        // example, ?WPSession={SessionCode} passes. Only kept items enter the
                        // list, so a dropped item never blocks a later one with the same ID.
                        if(strViewUrlTemplate.ToLower().Contains("wpsession") )
                        {
                            CompanyOn.WebParts.Classes.Utilities.ApplicationView appView = new CompanyOn.WebParts.Classes.Utilities.ApplicationView();
                            appView.ViewId = strViewId;
                            appView.ViewUrl = strViewUrlTemplate;
                            appLst.Add(appView);
                        }
                    }
                }
            }

            return appLst;
        }

        /// <summary>
        /// Linear search by view ID, ignoring case: comparing ABC with a stored abc returns true,
        /// and an empty list returns false. ToLower uses the current culture's casing rules on both
        /// sides.
        /// </summary>
        public bool CheckIfViewAlreadyExists(List<CompanyOn.WebParts.Classes.Utilities.ApplicationView> appLst, string viewId)
        {
            bool iExists = false;
            foreach (CompanyOn.WebParts.Classes.Utilities.ApplicationView appView in appLst)
            {
                if (appView.ViewId.ToLower().Equals(viewId.ToLower()))
                {
                    iExists = true;
                    break;
                }
            }

            return iExists;
        }
        #endregion // Methods

        #region Nested classes

        /// <summary>
        /// Tool pane editor for this web part. It adds a session code caption, text box and error
        /// label after the controls built by the base editor part.
        /// </summary>
        class ERPEnterpriseSessionWebPartEditorPart : GenericWebPart.GenericWebPartEditorPart
        {
            /// <summary>
            /// Created in CreateChildControls. The SessionCodeTextBox property calls
            /// EnsureChildControls first, so reading it in SyncChanges or ApplyChanges builds the
            /// controls if they do not exist yet.
            /// </summary>
            private TextBox sessionCodeTextBox;
            private Label errorEvent;

            private TextBox SessionCodeTextBox
            {
                get
                {
                    this.EnsureChildControls();
                    return sessionCodeTextBox;
                }
            }
            #region Methods
            public override bool ApplyChanges()
            {
                // Returns the base result. If the base rejects the changes, SessionCode is left
                // untouched. If an exception occurs after the base has succeeded, it is logged and
                // true is still returned.
                bool passed = false;
                try
                {
                    passed = base.ApplyChanges();

                    if (!passed)
                    {
                        return passed;
                    }

                    ERPEnterpriseSessionWebPart webpart = (ERPEnterpriseSessionWebPart)this.WebPartToEdit;
                    string strApplicationId = webpart.ApplicationViewId;
                    // When the selected view ID has a wpsession= parameter, the code is stored
                    // only if that parameter's value is the {SessionCode} placeholder. Otherwise,
                    // the typed code is always stored, even when empty.
                    if (strApplicationId.ToLower().Contains("wpsession="))
                    {
                        // For page.aspx?wpsession={SessionCode}&lang=en, splitting on & gives
                        // page.aspx?wpsession={SessionCode} and lang=en. The first part contains
                        // wpsession=, and its text after the first = is {SessionCode}, which
                        // matches and copies the box text. A fixed value such as wpsession=42
                        // keeps the old code.
                        string[] strParameters = strApplicationId.Split('&');
                        foreach (string strParam in strParameters)
                        {
                            if (strParam.Contains("wpsession="))
                            {
                                string[] strParam1 = strParam.Split('=');
                                string value = strParam1[1];
                                if (value.ToLower() == "{sessioncode}")
                                {
                                    webpart.SessionCode = SessionCodeTextBox.Text;
                                }
                                // Stops at the first wpsession= parameter, whether or not its
                                // value matched.
                                break;
                            }
                        }
                    }
                    else
                    {
                        webpart.SessionCode = SessionCodeTextBox.Text;
                    }
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception applychange ERP Enterprise Session editor part",
                                                        Constants.ERPEnterpriseSessionLoggingEventId, EventSeverity.Error,
                                                        Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                return passed;
            }

            public override void SyncChanges()
            {
                // set this flag to true so that the base class will behave correctly
                this.IsLNGenericWebPart = true;
                // The base syncs its own fields first. Then the box is loaded from the web part,
                // the reverse of what ApplyChanges does.
                base.SyncChanges();

                ERPEnterpriseSessionWebPart webpart = (ERPEnterpriseSessionWebPart)WebPartToEdit;

                SessionCodeTextBox.Text = webpart.SessionCode;
            }
            #endregion

            #region Control Events

            protected override void OnLoad(EventArgs e)
            {
                try
                {
                    // set this flag to true so that the base class will behave correctly
                    this.IsLNGenericWebPart = true;

                    // The flag is set before the base load so the base sees it. Errors from the
                    // base load are logged and not rethrown, so the editor part stays on the page.
                    base.OnLoad(e);

                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Exception onLoad ERP Enterprise Session Editor part",
                                                    Constants.ERPEnterpriseSessionLoggingEventId, EventSeverity.Error,
                                                    Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            protected override void CreateChildControls()
            {
                // set this flag to true so that the base class will behave correctly
                this.IsLNGenericWebPart = true;

                //Empty the controls collection. 
                this.Controls.Clear();

                // Clearing first lets the base rebuild its controls from scratch, and the session
                // code controls added below always come after them.
                base.CreateChildControls();

                string strSessionCode = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ERPEnterpriseSession_SessionCode",
                                                    Constants.ResourceName, "Session Code");

                //Initialize Session Code Text Box
                sessionCodeTextBox = new TextBox();
                // Limits typing to 13 characters through the rendered maxlength attribute.
                // ApplyChanges does not check the length again.
                sessionCodeTextBox.MaxLength = 13;
                sessionCodeTextBox.ID = "sessionCodeTextBox";

                // Render editor controls
                ToolPane toolPane = (ToolPane)this.Zone;
                // Casting the zone to ToolPane means this editor part must be hosted in one. If
                // ValidateEditorForm returns false, the Apply and OK postbacks are cancelled.
                toolPane.Apply.OnClientClick = "return ValidateEditorForm()";
                toolPane.OK.OnClientClick = "return ValidateEditorForm()";

                // If the person viewing it is SiteCollection admin then display the Session Code TextBox in the Edittor Part.
                if ((SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                    || (WebPartManager.GetCurrentWebPartManager(this.Page).Personalization.Scope == PersonalizationScope.User))
                {
                    // Site collection admins, and anyone editing in user personalization scope,
                    // see the caption and box. For everyone else the box is still added but
                    // invisible, so it is not rendered and its Text comes only from SyncChanges.
                    sessionCodeTextBox.Visible = true;
                    this.Controls.Add(new LiteralControl(strSessionCode));
                    this.Controls.Add(new LiteralControl("<br/>"));

                }
                else
                {
                    sessionCodeTextBox.Visible = false;
                }
                this.Controls.Add(SessionCodeTextBox);
                this.Controls.Add(new LiteralControl("<br/>"));

                // Set the error message if URL is empty
                errorEvent = new Label();
                errorEvent.ID = "errorEvent";
                errorEvent.CssClass = "ms-error";
                // The label is always added with its required-field text and styled by the
                // ms-error class. Nothing in this class hides it or changes its text.
                errorEvent.Text = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ERPEnterpriseSession_Requiredfield",
                                                    Constants.ResourceName, "Required field");
                this.Controls.Add(errorEvent);
            }
            #endregion

            #region Constructor

            /// <summary>
            /// Does no setup; all controls are built in CreateChildControls.
            /// </summary>
            public ERPEnterpriseSessionWebPartEditorPart()
            {
                
            }
            #endregion
        }
        #endregion
    }
}
