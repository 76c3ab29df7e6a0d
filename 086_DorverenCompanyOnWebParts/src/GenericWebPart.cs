using System;
using System.ComponentModel;
using System.Collections;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core.Impl.Common;
using Dorveren.CompanyOn.WebParts.Classes;

namespace Dorveren.CompanyOn.WebParts
{
    [ToolboxItem(false)]
    public class GenericWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png";

        private string applicationLogicalIdPrefix = string.Empty;
        private string applicationLogicalId = string.Empty;
        private string applicationViewId = string.Empty;
        private string showCustomSettings = string.Empty;
        private string webPartTitleResourceKey = string.Empty;
        private string webPartDescriptionResourceKey = string.Empty;
        private string applicationViewName = string.Empty;

        public GenericWebPart()
        {
            //Set the CSS class for the web part - important for this webpart to avoid cntrl of the web part
            this.CssClass = "dorveren-webpart";
        }

        #region Web Part definition

        /// <summary>
        /// Gets or sets the height of the web part.
        /// </summary>
        [Personalizable]
        [WebPartStorage(Storage = Storage.Personal)]
        public override Unit Height
        {
            get
            {
                return base.Height;
            }
            set
            {
                base.Height = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL of the icon displayed in the web part gallery.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            // The assembly hash code is appended so a different loaded assembly produces a
            // different query string, which makes browsers fetch the icon again instead of using a
            // cached copy.
            get { return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode(); }
            set { catalogIconImageUrl = value; }
        }

        /// <summary>
        /// Gets or sets the URL of the icon displayed in the web part's title bar.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get { return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode(); }
            set { titleIconImageUrl = value; }
        }

        /// <summary>
        /// Gets or sets the application logical id prefix.
        /// </summary>
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        [LocalizedWebDisplayName("WebParts_Generic_ApplicationLogicalIdPrefix")]
        [LocalizedWebDescription("WebParts_Generic_ApplicationLogicalIdPrefix_Description")]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        public string ApplicationLogicalIdPrefix
        {
            get
            {
                return applicationLogicalIdPrefix;
            }
            set
            {
                // Assigning null throws a NullReferenceException here because Equals is called on
                // the incoming value; the same holds for the other setters that compare before
                // assigning.
                if (!value.Equals(applicationLogicalIdPrefix))
                {
                    applicationLogicalIdPrefix = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the application logical id.
        /// </summary>
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Generic_ApplicationLogicalId")]
        [LocalizedWebDescription("WebParts_Generic_ApplicationLogicalId_Description")]
        public string ApplicationLogicalId
        {
            get
            {
                return applicationLogicalId;
            }
            set
            {
                if (!value.Equals(applicationLogicalId))
                {
                    applicationLogicalId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the ShowCustomSettings property. 
        /// </summary>
        [LocalizedWebDisplayName("WebParts_Generic_ShowCustomSettings")]
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        [LocalizedWebDescription("WebParts_Generic_ShowCustomSettings_Description")]
        public string ShowCustomSettings
        {
            get
            {
                return showCustomSettings;
            }
            set
            {
                showCustomSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the web part title resource key.
        /// </summary>
        [LocalizedWebDisplayName("WebParts_Generic_WebPartTitleResourceKey")]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        [LocalizedWebDescription("WebParts_Generic_WebPartTitleResourceKey_Description")]
        public string WebPartTitleResourceKey
        {
          get { return webPartTitleResourceKey; }
          set { webPartTitleResourceKey = value; }
        }

        /// <summary>
        /// Gets or sets the web part description resource key.
        /// </summary>
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Generic_WebPartDescriptionResourceKey")]
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        [WebBrowsable(false)]
        [LocalizedWebDescription("WebParts_Generic_WebPartDescriptionResourceKey_Description")]
        public string WebPartDescriptionResourceKey
        {
          get { return webPartDescriptionResourceKey; }
          set { webPartDescriptionResourceKey = value; }
        }

        #endregion

        /// <summary>
        /// Get or sets the application view id.
        /// </summary>
        public string ApplicationViewId
        {
            get
            {
                return applicationViewId;
            }
            set
            {
                if (!value.Equals(applicationViewId))
                {
                    applicationViewId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the application's view name. Derived from the ApplicationViewId.
        /// </summary>
        [LocalizedWebDisplayName("WebParts_Generic_ApplicationViewName")]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDescription("WebParts_Generic_ApplicationViewName_Description")]
        [LocalizedWebCategoryName("WebParts_Generic_Category")]
        public string ApplicationViewName
        {
            get
            {
                return applicationViewName;
            }
            set
            {
                if (!value.Equals(applicationViewName))
                {
                    applicationViewName = value;
                }
            }
        }

        /// <summary>
        /// Create custom editor parts for the web part
        /// </summary>
        /// <returns>Editor part collection</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection editorPartCollection = null;

            try
            {
                //If the user has selected to show custom settings
                if (string.IsNullOrEmpty(ShowCustomSettings) || ShowCustomSettings.ToLower().Equals("true"))
                {
                    //Create editor part collection
                    ArrayList editorPartArrayList = new ArrayList();

                    //Create new GenericWebPartEditorPart editor part collection
                    GenericWebPartEditorPart appEditorPart = new GenericWebPartEditorPart();
                    // The suffix keeps the editor part ID unique per web part when several
                    // instances are edited on one page.
                    appEditorPart.ID = this.ID + "_editorPart1";
                    editorPartArrayList.Add(appEditorPart);

                    //Create a collection from the arraylist
                    editorPartCollection = new EditorPartCollection(editorPartArrayList);
                    
                }
            }
            catch (Exception ex)
            {
                //Log
                Core.Logger.TraceToDeveloper(ex, "Exception while creating generic editor part",
                                        Classes.Constants.GenericLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                                        Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorPartCollection;
        }

        /// <summary>
        /// Override the OnLoad method for the web part
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                //Build the Help URL , this is framework provided. So we don't really need to override this for now
                base.HelpUrl = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Help", "Dorveren.CompanyOn", "Dorveren Help Url");

                //Get the webpart title from resource string
                if (string.IsNullOrEmpty(this.WebPartTitleResourceKey))
                {
                    this.Title = Core.WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.CompanyOn,WebParts_Generic_Title");
                }
                else
                {
                    this.Title = Core.WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:" + this.WebPartTitleResourceKey);
                }

                //Get the webpart description from resource string
                if (string.IsNullOrEmpty(this.WebPartDescriptionResourceKey))
                {
                    this.Description = Core.WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:Dorveren.CompanyOn,WebParts_Generic_Description");
                }
                else
                {
                    this.Description = Core.WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:" + this.WebPartDescriptionResourceKey);
                }

                //Set the help mode to modal
                base.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                //Log and fail silently
                Core.Logger.LogToOperations(ex, "Error loading Generic WebPart",
                                   Classes.Constants.GenericLoggingEventId,
                                   Microsoft.SharePoint.Administration.EventSeverity.Error,
                                   Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Override method to create the child controls for the web part
        /// </summary>
        protected override void CreateChildControls()
        {
          string moduleName = null;
	        try
	        {
		        // The cast assumes the page hosts an SPWebPartManager; on any other manager it
		        // throws and the catch shows the error control.
		        SPWebPartManager wpm = (SPWebPartManager)System.Web.UI.WebControls.WebParts.WebPartManager.GetCurrentWebPartManager(Page);
		        WebPartDisplayMode mode = wpm.DisplayMode;
		
		        //This is to inform the users that the page is in edit mode and to avoid exceptions.
		        if (mode == System.Web.UI.WebControls.WebParts.WebPartManager.DesignDisplayMode ||
		            mode == System.Web.UI.WebControls.WebParts.WebPartManager.EditDisplayMode)
		        {
			        //WebPart is in interactive modes   
			        Controls.Clear();
			
			        HtmlGenericControl genericControl = new HtmlGenericControl("div");
			        genericControl.InnerHtml = Core.Utilities.GetLocalizedStringWithDefault("$Resources:Shell_WebParts_Page_In_EditMode",
			        												"Dorveren.CompanyOn",
			        												"This page is in edit mode, and this content is unavailable while the page is in this state.");
			        Controls.Add(genericControl);
		        }
		        else
		        {
			        HtmlGenericControl genericWebPartControl = new HtmlGenericControl();

			        string enableWebPartKey = Core.Constants.Dorveren_Infrastructure_WebPart_Generic_Enabled;

			        // The fixed key means the script include is registered once per page even when
			        // several instances of this web part are present.
			        Page.ClientScript.RegisterClientScriptInclude(
			            "dorveren-companyon-generic", "/_layouts/Dorveren.Generic/js/dorveren-webpart-generic.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());

			        CssRegistration.Register(Core.Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.Generic/css/dorveren-webpart-generic.css"));

					
			        //Get application URL
			        if (Core.Utilities.CheckInfrastructureProperty(enableWebPartKey))
			        {
				        IDictionary<string, string> genericIFrameParams = new Dictionary<string, string>();
				        // A fresh GUID gives each instance and each request a distinct frame name,
				        // and it also serves as the startup script key so the registrations of
				        // several instances don't collide.
				        string IFrameName = "generic_" + Guid.NewGuid().ToString();
				
				        // An empty logical id means no specific instance was chosen, so the URL is
				        // resolved from the prefix alone; otherwise the instance URL is built and
				        // the logical id is appended to it. A null ApplicationLogicalId would
				        // throw here and land in the catch below, which replaces the frame with
				        // the error control.
				        if (this.ApplicationLogicalId.Equals(string.Empty))
				        {
					        moduleName = Classes.Utilities.GetViewUrlForLogicalIdPrefix(this.ApplicationLogicalIdPrefix, this.ApplicationViewName);
				        }
				        else
				        {
					        moduleName = Classes.Utilities.GetViewUrl(this.ApplicationLogicalId, this.ApplicationViewName);
					        moduleName = Core.Utilities.AppendLogicalIdToUrl(moduleName, this.ApplicationLogicalId);
				        }
				        // Companion parameters are added before AppendCustomParameters, so
				        // subclass overrides see the URL with every standard parameter already
				        // present.
				        moduleName = Core.Utilities.AppendCompanionParametersToUrl(moduleName,"");
				        moduleName = AppendCustomParameters(moduleName);
				
				        this.Controls.Add(genericWebPartControl);
				
				        //Add logic for the frame here
				        System.Web.Script.Serialization.JavaScriptSerializer serializer = new System.Web.Script.Serialization.JavaScriptSerializer();
				        genericIFrameParams.Add("webPartId", this.ClientID);
				        genericIFrameParams.Add("iFrameName", IFrameName);
				        genericIFrameParams.Add("iFrameSrc", moduleName);
				        // Height.Value is the number only; the unit is dropped, so a Height of
				        // 300px is sent as "300". An unset Height yields "0".
				        genericIFrameParams.Add("iFrameHeight", this.Height.Value.ToString());
				
				        // JavaScriptSerializer escapes the values, so the URL and ID are emitted
				        // as a valid JavaScript object literal.
				        string genericWebPartParameters = serializer.Serialize(genericIFrameParams);
				        StringBuilder genericIFrameScript = new StringBuilder();
				
				        //script for registering and creating the Generic web part iframe
				        genericIFrameScript.Append("dorveren.companyon.registerWebPart(");
				        genericIFrameScript.Append(genericWebPartParameters);
				        genericIFrameScript.Append(", dorveren.companyon.generic.Generic);");
				
				        // The final true makes ASP.NET wrap the text in script tags, which is why
				        // the script text carries none of its own.
				        this.Page.ClientScript.RegisterStartupScript(this.GetType(), IFrameName, genericIFrameScript.ToString(), true);
			        }
			        else
			        {
				        //Clearing the controls
				        this.Controls.Clear();
				        this.Controls.Add(Core.Utilities.GetErrorControl(new Exception(),
				                             "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn",
				                             "This WebPart has been disabled based on the current settings in Dorveren " +
				                             "Workspace Infrastructure Settings page in Central Administration Site." +
				                             " Please contact your System Administrator."));
			        }
		        }
	        }
	        catch (Exception ex)
	        {
		        //Log
		        this.Controls.Clear();
		        this.Controls.Add(Core.Utilities.GetErrorControl(ex, "WebParts_Generic_Error", Classes.Constants.ResourceName, "Error building generic user control"));
		        Core.Logger.TraceToDeveloper(ex, "Exception while creating generic editor part",
		                                Classes.Constants.GenericLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                Core.Constants.DorverenCompanyOnLoggingAreaCategory);
	        }
        }

        /// <summary>
        /// This virtual method is present so as to give flexibility to customers. The purpose of this method is to append custom parameters
        /// to the url. The customer can define this method in his inherited class and this method will be triggered from the parent class.
        /// </summary>
        /// <param name="applicationUrl">The application url.</param>
        /// <returns></returns>
        protected virtual string AppendCustomParameters(string applicationUrl)
        {
            return applicationUrl;
        }

        /// <summary>
        /// Gets the list of available views for the given logicalIdPrefix. It takes into account the portal settings too
        /// to check whether the user has access to the given views or not.
        /// </summary>
        /// <param name="selectedLogicalIdPrefix">Selected logical id prefix.</param>
        /// <returns>list of application views with the selected logicalIdPrefix</returns>
        public virtual List<Classes.Utilities.ApplicationView> GetApplicationViewIdList(string selectedLogicalIdPrefix)
        {
            // Virtual so a subclass can filter or replace the views offered in the editor's view
            // drop-down.
            List<Classes.Utilities.ApplicationView> listApplicationView = Classes.Utilities.GetApplicationViewIdList(selectedLogicalIdPrefix);
            return listApplicationView;
        }

        /// <summary>
        /// Generic web part editor part
        /// </summary>
        public class GenericWebPartEditorPart : EditorPart
        {
            private UpdatePanel updPanel;
            private DropDownList ddApplicationLogicalIdPrefix;
            private DropDownList ddApplicationLogicalId;
            private DropDownList ddApplicationViewId;
            private Label errorLogicalIdPrefix;
            private Label errorLogicalId;
            private Label errorViewId;
            private HiddenField errorHiddenMessage;

            /// <summary>
            /// Gets or sets the custom part title used for Genric or not.
            /// </summary>
            public bool IsLNGenericWebPart
            {
                get;
                set;
            }

            private UpdatePanel UpdPanel
            {
                get
                {
                    //Ensure that the control tree has been created
                    EnsureChildControls();
                    return this.updPanel;
                }
            }

            /// <summary>
            /// Gets the DDLApplicationLogicalIdPrefix value.
            /// </summary>
            private DropDownList DDApplicationLogicalIdPrefix
            {
                get
                {
                    //Ensure that the control tree has been created
                    this.EnsureChildControls();
                    return this.ddApplicationLogicalIdPrefix;
                }
            }

            /// <summary>
            /// Gets the DDApplicationLogicalId value.
            /// </summary>
            private DropDownList DDApplicationLogicalId
            {
                get
                {
                    //Ensure that the control tree has been created
                    EnsureChildControls();
                    return this.ddApplicationLogicalId;
                }
            }

            /// <summary>
            /// Gets the DDApplicationViewId value.
            /// </summary>
            private DropDownList DDApplicationViewId
            {
                get
                {
                    //Ensure that the control tree has been created
                    EnsureChildControls();
                    return this.ddApplicationViewId;
                }
            }

            /// <summary>
            /// Override to detect the event when user saves the changes made int he custom web part editor
            /// </summary>
            /// <returns>Returns true, if consumer reports that custom editor part changes are made.</returns>
            public override bool ApplyChanges()
            {
                bool changesApplied = false;

                try
                {
                    // The cast fails for any web part that is not a GenericWebPart or a subclass;
                    // the catch then returns false, so nothing is applied.
                    GenericWebPart webPart = (GenericWebPart)this.WebPartToEdit;
                    //Check if logical id has changed or not
                    webPart.ApplicationLogicalIdPrefix = this.DDApplicationLogicalIdPrefix.SelectedValue;
                    webPart.ApplicationLogicalId = this.DDApplicationLogicalId.SelectedValue;
                    webPart.ApplicationViewId = this.DDApplicationViewId.SelectedValue;
                    // The view name is stored from the item text, and CreateChildControls builds
                    // the URL from this name rather than from ApplicationViewId. If nothing was
                    // selected the text is the "Please Select" label, and that label would be
                    // saved as the view name.
                    webPart.ApplicationViewName = this.DDApplicationViewId.SelectedItem.Text;
                    changesApplied = true;
                }
                catch (Exception ex)
                {
                    //Log
                    Core.Logger.TraceToDeveloper(ex, "Exception while applying changes generic editor part",
                                            Classes.Constants.GenericLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium,
                                            Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                return changesApplied;
            }

            /// <summary>
            /// Overridden to sync the values for controls whenever user invokes the edit mode of a web part
            /// </summary>
            public override void SyncChanges()
            {
                GenericWebPart webPart = (GenericWebPart)WebPartToEdit;
                this.DDApplicationLogicalIdPrefix.Text = webPart.ApplicationLogicalIdPrefix;
                if (!string.IsNullOrEmpty(this.DDApplicationLogicalIdPrefix.Text))
                {
                    //Obtain the logicalId for the logicalIdPrefix to bind it to the Drop down
                    string selectedLogicalIdPrefix = this.ddApplicationLogicalIdPrefix.SelectedItem.Text;
                    this.ddApplicationLogicalId.DataSource = Classes.Utilities.GetLogicalIdList(selectedLogicalIdPrefix);
                    this.ddApplicationLogicalId.DataBind();
                    ListItem defaultValue = new ListItem(Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                    												"Dorveren.CompanyOn", "Please Select"), "");
                    this.ddApplicationLogicalId.Items.Insert(0, defaultValue);
                    this.ddApplicationLogicalId.SelectedIndex = 0;
                    if (!string.IsNullOrEmpty(webPart.ApplicationLogicalId))
                    {
                        // Setting Text selects the item whose value matches; if the saved logical
                        // id is no longer in the list, the drop-down control throws, so a stale
                        // stored id breaks the edit pane.
                        this.DDApplicationLogicalId.Text = webPart.ApplicationLogicalId;
                    }
                    else if (this.ddApplicationLogicalId.Items.Count > 1)
                    {
                        //if we have previously selected one and has come back after editing the category.
                        this.ddApplicationLogicalId.SelectedIndex = 1;
                    }
                    //Bind the application dropdown options
                    this.ddApplicationViewId.DataSource = webPart.GetApplicationViewIdList(selectedLogicalIdPrefix);
                    this.ddApplicationViewId.DataTextField = "ViewId";
                    this.ddApplicationViewId.DataValueField = "ViewUrl";
                    this.ddApplicationViewId.DataBind();
                    ListItem applicationView = new ListItem(Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                    												"Dorveren.CompanyOn", "Please Select"), "");
                    this.ddApplicationViewId.Items.Insert(0, applicationView);
                    this.ddApplicationViewId.SelectedIndex = 0;
                }
                if(!string.IsNullOrEmpty(webPart.ApplicationViewName))
                {
                    // FindByText returns null when the stored view name is no longer among the
                    // items, IndexOf then gives -1, and assigning -1 clears the selection. This
                    // runs even when no prefix is stored, so it matches against whatever items the
                    // view drop-down already holds.
                    this.DDApplicationViewId.SelectedIndex = this.DDApplicationViewId.Items.IndexOf(this.DDApplicationViewId.Items.FindByText(webPart.ApplicationViewName));
                }
            }

            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);

                try
                {
                    this.Title = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Category",
                    												"Dorveren.CompanyOn",
                    												"Custom Settings");
                }
                catch (Exception ex)
                {
                    //Log and fail silently
                    Core.Logger.LogToOperations(ex, "Error getting help url for Context Viewer WebPart",
                                        Classes.Constants.GenericLoggingEventId,
                                        Microsoft.SharePoint.Administration.EventSeverity.Error,
                                        Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            /// <summary>
            /// Override the CreateChildControl to create the UI controls for the editor pane.
            /// </summary>
            protected override void CreateChildControls()
            {
                //Make sure that there are no residual child controls. To be on the safe side
                this.Controls.Clear();

                //Instantiate the update panel
                this.updPanel = new UpdatePanel();
                this.updPanel.ID = this.ID + "updPanel";

                //Create the controls to be added to the Update Panel.
                this.ddApplicationLogicalIdPrefix = new DropDownList();
                this.ddApplicationLogicalId = new DropDownList();
                this.ddApplicationViewId = new DropDownList();

                //Error labels
                this.errorLogicalIdPrefix = new Label();
                this.errorLogicalIdPrefix.ID = "errorLogicalIdPrefix";
                this.errorLogicalIdPrefix.CssClass = "ms-error";
                this.errorLogicalIdPrefix.EnableViewState = true;

                this.errorLogicalId = new Label();
                this.errorLogicalId.ID = "errorLogicalId";
                this.errorLogicalId.CssClass = "ms-error";
                this.errorLogicalId.EnableViewState = true;

                this.errorViewId = new Label();
                this.errorViewId.ID = "errorViewId";
                this.errorViewId.CssClass = "ms-error";
                this.errorViewId.EnableViewState = true;

                this.errorHiddenMessage = new HiddenField();
                this.errorHiddenMessage.ID = "errorHiddenMessage";
                this.errorHiddenMessage.Value = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_errorMessage",
                                                                "Dorveren.CompanyOn", "Required field");
                // The cast assumes the editor runs inside the SharePoint tool pane. The client
                // validation function wired to Apply and OK is expected to come from the script
                // registered below under the same key the web part uses, and a false result from
                // it cancels the postback.
                Page.ClientScript.RegisterClientScriptInclude(
                    "dorveren-companyon-generic", "/_layouts/Dorveren.Generic/js/dorveren-webpart-generic.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());
                ToolPane toolPane = (ToolPane)Zone;
                toolPane.Apply.OnClientClick = "return ValidateEditorDropDown()";
                toolPane.OK.OnClientClick = "return ValidateEditorDropDown()";
                
                if (this.IsLNGenericWebPart)
                {
                    this.ddApplicationLogicalIdPrefix.DataSource = Classes.Utilities.GetLogicalIdPrefixList(true);
                }
                else
                {
                    this.ddApplicationLogicalIdPrefix.DataSource = Classes.Utilities.GetLogicalIdPrefixList(false);
                }
                this.ddApplicationLogicalIdPrefix.DataBind();
                    // This placeholder is inserted as a plain string, so its value equals its
                    // text; unlike the other drop-downs, an unselected prefix is saved as the
                    // label text rather than an empty string.
                    this.ddApplicationLogicalIdPrefix.Items.Insert(0, Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                    												"Dorveren.CompanyOn", "Please Select"));
                this.ddApplicationLogicalIdPrefix.ID = "ddApplicationLogicalIdPrefix";
                // AutoPostBack inside the update panel lets each selection refill the dependent
                // lists through a partial postback.
                this.ddApplicationLogicalIdPrefix.AutoPostBack = true;
                this.ddApplicationLogicalIdPrefix.SelectedIndexChanged += new System.EventHandler(this.ddApplicationLogicalIdPrefix_SelectedIndexChanged);
                this.ddApplicationLogicalId.ID = "ddApplicationLogicalId";
                this.ddApplicationLogicalId.AutoPostBack = true;
                this.ddApplicationLogicalId.SelectedIndexChanged += new System.EventHandler(this.ddApplicationLogicalId_SelectedIndexChanged);
                this.ddApplicationViewId.ID = "ddApplicationViewId";
                this.ddApplicationViewId.AutoPostBack = true;
                this.ddApplicationViewId.SelectedIndexChanged += new EventHandler(ddApplicationViewId_SelectedIndexChanged);
                this.AddControlsToUpdatePanel();

                //Config edit ui as per user permissions and the personalization scope.
                if (SPContext.Current.Web.CurrentUser.IsSiteAdmin
                    || (System.Web.UI.WebControls.WebParts.WebPartManager.GetCurrentWebPartManager(this.Page).Personalization.Scope == PersonalizationScope.User))
                {
                    this.updPanel.Visible = true;
                }
                else
                {
                    this.updPanel.Visible = false;
                }
                this.Controls.Add(this.updPanel);
                //Call the base implementation to honor any other controls that have been added in the Editor part
                base.CreateChildControls();
            }

            private void ddApplicationViewId_SelectedIndexChanged(object sender, EventArgs e)
            {
            }

            /// <summary>
            /// Called whenever the dropdown changes its selected value. In order for this to work, the dropdown must have 
            /// AutoPostBack = true. This in turn updates the update panel causing the internal divs to be updated.
            /// </summary>
            /// <param name="sender">DropDownList</param>
            /// <param name="e">no event data</param>
            private void ddApplicationLogicalIdPrefix_SelectedIndexChanged(object sender, EventArgs e)
            {
                //Obtain the logicalId for the logicalIdPrefix to bind it to the Drop down
                string selectedLogicalIdPrefix = this.ddApplicationLogicalIdPrefix.SelectedItem.Text;
                this.ddApplicationLogicalId.DataSource = Classes.Utilities.GetLogicalIdList(selectedLogicalIdPrefix);
                this.ddApplicationLogicalId.DataBind();
                ListItem defaultValue = new ListItem(Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                												"Dorveren.CompanyOn", "Please Select"), "");
                this.ddApplicationLogicalId.Items.Insert(0, defaultValue);
                // A prefix change resets both dependent lists to the placeholder, so a stale
                // instance or view from the previous prefix can't be saved.
                this.ddApplicationLogicalId.SelectedIndex = 0;
                //Bind the application dropdown options
                GenericWebPart webPart = (GenericWebPart)this.WebPartToEdit;
                this.ddApplicationViewId.DataSource = webPart.GetApplicationViewIdList(selectedLogicalIdPrefix);
                this.ddApplicationViewId.DataTextField = "ViewId";
                this.ddApplicationViewId.DataValueField = "ViewUrl";
                this.ddApplicationViewId.DataBind();
                ListItem applicationView = new ListItem(Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                												"Dorveren.CompanyOn", "Please Select"), "");
                this.ddApplicationViewId.Items.Insert(0, applicationView);
                this.ddApplicationViewId.SelectedIndex = 0;

            }

            /// <summary>
            /// Called whenever the dropdown changes its selected value. In order for this to work, the dropdown must have 
            /// AutoPostBack = true. This in turn updates the update panel causing the internal divs to be updated.
            /// </summary>
            /// <param name="sender">DropDownList</param>
            /// <param name="e">no event data</param>
            private void ddApplicationLogicalId_SelectedIndexChanged(object sender, EventArgs e)
            {
                //Obtain the logical name on the selected option
                string selectedLogicalIdPrefix = this.ddApplicationLogicalIdPrefix.SelectedItem.Text;
                //Obtain the app views and fill in the app drop down.
                GenericWebPart webPart = (GenericWebPart)this.WebPartToEdit;
                // Views depend only on the prefix, so a change of logical id rebinds the same list
                // and resets the selection to the placeholder.
                this.ddApplicationViewId.DataSource = webPart.GetApplicationViewIdList(selectedLogicalIdPrefix);
                this.ddApplicationViewId.DataTextField = "ViewId";
                this.ddApplicationViewId.DataValueField = "ViewUrl";
                this.ddApplicationViewId.DataBind();
                ListItem applicationView = new ListItem(Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_Select_Label",
                												"Dorveren.CompanyOn", "Please Select"), "");
                this.ddApplicationViewId.Items.Insert(0, applicationView);
                this.ddApplicationViewId.SelectedIndex = 0;
            }

            /// <summary>
            /// Adds controls to the update panel
            /// </summary>
            private void AddControlsToUpdatePanel()
            {
                string appLogicalIdPrefixLabel = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_LogicalIdPrefixLabel",
                                                                "Dorveren.CompanyOn", "Application Logical Id Prefix");
                string appLogicalIdLabel = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_LogicalIdLabel",
                                                                "Dorveren.CompanyOn", "Application Logical Id");
                string appViewIdLabel = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_ViewIdLabel",
                                                                "Dorveren.CompanyOn", "Application View Id");
                string errorMessage = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Generic_errorMessage",
                                                                "Dorveren.CompanyOn", "Required field");
                // The labels are concatenated into markup without encoding, so the resource
                // strings are emitted as raw HTML.
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<table> <tr><td>" + appLogicalIdPrefixLabel + "<span style='color:red;font-weight:bold;'>*</span></td></tr> " +
                    "<tr><td>"));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.DDApplicationLogicalIdPrefix);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>"));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.errorLogicalIdPrefix);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + appLogicalIdLabel + "<span style='color:red;font-weight:bold;'>*</span></td></tr>" +
                    "<tr><td> "));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.DDApplicationLogicalId);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>"));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.errorLogicalId);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>" + appViewIdLabel + "<span style='color:red;font-weight:bold;'>*</span></td></tr>" +
                    "<tr><td> "));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.DDApplicationViewId);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</td></tr> <tr><td>"));
                this.updPanel.ContentTemplateContainer.Controls.Add(this.errorViewId);
                this.updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("</table>"));
                // The hidden field carries the localized "required" text for the client-side
                // validation.
                this.updPanel.ContentTemplateContainer.Controls.Add(this.errorHiddenMessage);
            }
        }
    }
}
