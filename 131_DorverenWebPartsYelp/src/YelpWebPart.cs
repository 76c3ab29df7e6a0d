/*
 * A Yelp web part that loads YelpUserControl and passes it two per-user settings: a preferred
 * location and a number of search results. Before rendering, it checks two infrastructure switches
 * and resolves a result count of 0 to the site's configured default. If that still leaves no
 * count, it shows a configuration error instead of the control. A nested editor part edits the two
 * settings. It fills its text boxes from the web part in SyncChanges and writes them back in
 * ApplyChanges. Client-side validation is attached to the tool pane's Apply and OK buttons.
 */
namespace Dorveren.WebParts.Yelp
{
    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.Core.Impl.Common;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Security;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using System.Collections;
    using Core = Dorveren.CompanyOn.Core;

    /// <summary>
    /// The Yelp web part
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class YelpWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        // Constants for loading up controls.
        private const string ASCXPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.Yelp/Yelp/YelpUserControl.ascx";

        // Feilds that store all the values of the custom web part settings
        private int searchResults;

        // Yelp user control
        private YelpUserControl control;

        /// <summary>
        /// Both icon fields hold bare paths. Their getters append a resourceVersion query value
        /// taken from the assembly's hash code.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_yelp_20x20.png";

        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_yelp_20x20.png";

        private string myPreferredLocation = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="YelpWebPart" /> class.
        /// </summary>
        public YelpWebPart()
        {
            CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// This property provides the catalog icon image.
        /// </summary>
        /// <value>
        /// The catalog icon image url.
        /// </value>
        public override string CatalogIconImageUrl
        {
            get
            {
                // For example, the getter returns
                // ".../icn_rtPane_yelp_20x20.png?resourceVersion=<hash>", while the setter stores
                // only the path it is given.
                return this.catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();
            }

            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// This property provides the title icon image.
        /// </summary>
        /// <value>
        /// The title icon image.
        /// </value>
        public override string TitleIconImageUrl
        {
            get
            {
                return this.titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();    
            }

            set
            {
                this.titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the preferred location.
        /// </summary>
        /// <value>The preferred location.</value>
        [LocalizedWebCategoryName("WebParts_Yelp_Category")]
        [WebBrowsable(false)]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_Yelp_MyPreferredLocation")]
        [LocalizedWebDescription("WebParts_Yelp_MyPreferredLocation")]
        public string MyPreferredLocation
        {
            get
            {
                return this.myPreferredLocation;
            }

            set
            {
                // Equals is called on the incoming value, so assigning null throws a
                // NullReferenceException.
                if (!value.Equals(this.myPreferredLocation))
                {
                    this.myPreferredLocation = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets the search results.
        /// </summary>
        /// <value>The search results.</value>
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_Yelp_SearchResults")]
        [LocalizedWebDescription("WebParts_Yelp_SearchResults")]
        [LocalizedWebCategoryName("WebParts_Yelp_Category")]
        [WebPartStorage(Storage.Personal)]
        public int SearchResults
        {
            get
            {
                return this.searchResults;
            }

            set
            {
                // Assigns only when the value differs. A stored 0 means the user has no count of
                // their own, and OnPreRender then uses the configured default.
                if (!value.Equals(this.searchResults))
                {
                    this.searchResults = value;
                }
            }
        }

        /// <summary>
        /// Create all Yelp Internal editor parts, used to specify custom tool parts in the SPD designer
        /// </summary>
        /// <returns>An Collection of Editor Parts</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the editor fails. The exception is traced and null is
            // returned instead of a collection.
            EditorPartCollection editorParts = null;
            try
            {
                ArrayList editors = new ArrayList();
                YelpWebPartEditorPart yelpEditor = new YelpWebPartEditorPart();
                // The editor id is derived from the web part id, for example "g_1_editorPart1", so
                // each instance's editor gets a distinct id.
                yelpEditor.ID = this.ID + "_editorPart1";
                editors.Add(yelpEditor);
                editorParts = new EditorPartCollection(editors);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating yelp editor part", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return editorParts;
        }

        #region Overridden Methods

        /// <summary>
        /// OnLoad
        /// </summary>
        /// <param name="e">Event Arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Title and Description are passed in their current values along with a resource
                // key. Help is shown in modal mode.
                HelpUrl = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Help_Url", "Dorveren.Yelp", "Dorveren Help Url");
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(Title, "$Resources:Dorveren.Yelp,WebParts_Yelp_Title");
                Description = WebPartUtilities.GetLocalizedOrPersonalizedString(Description, "$Resources:Dorveren.Yelp,WebParts_Yelp_Description");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, @"Error getting help url for Yelp WebPart", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// OnPreRender event
        /// </summary>
        /// <param name="e">Event args</param>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            try
            {
                string webpartKey = Constants.Dorveren_Infrastructure_WebPart_Yelp_Enabled;
                string internetKey = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                // Registered under the key "dorveren-webparts-yelp". ClientScriptManager emits an
                // include only once for a given type and key, so the later registrations with the
                // same key do not add it again.
                this.Page.ClientScript.RegisterClientScriptInclude("dorveren-webparts-yelp", "/_layouts/Dorveren.WebParts/Yelp/js/Dorveren-WebParts-Yelp.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
                // Both infrastructure switches must be on; otherwise the disabled-settings error
                // replaces the content.
                if (Utilities.CheckInfrastructureProperty(webpartKey) && Utilities.CheckInfrastructureProperty(internetKey))
                {
                    // The user control is loaded and given both settings before the count is
                    // resolved, so the next steps may still overwrite its SearchResults.
                    this.control = (YelpUserControl)this.Page.LoadControl(ASCXPath);
                    this.control.MyPreferredLocation = this.MyPreferredLocation;
                    this.control.SearchResults = this.SearchResults;

                    int defaultSearchResults = 0;
                    // A missing or non-numeric default leaves defaultSearchResults at 0, because
                    // TryParse sets its out value to 0 on failure.
                    int.TryParse(Utilities.GetPropertyRecursive(Constants.Dorveren_WebParts_Yelp_DefaultConfiguredResults), out defaultSearchResults);
                    // Example: a saved count of 0 with a default of "20" gives the control 20,
                    // while a saved count of 5 keeps 5.
                    if (this.SearchResults == 0)
                    {
                        this.control.SearchResults = defaultSearchResults;
                    }

                    // The error appears only when the saved count and the parsed default are both
                    // 0. The loaded control is then discarded without being added.
                    if (this.SearchResults == 0 && defaultSearchResults == 0)
                    {
                        this.Controls.Clear();
                        this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_User_Setting_Not_Configured", Constants.ResourceName, "This WebPart is not configured properly. Please configure the number of search results by editing the settings of this Web part."));
                        this.Page.ClientScript.RegisterClientScriptInclude("dorveren-webparts-yelp", "/_layouts/Dorveren.WebParts/Yelp/js/Dorveren-WebParts-Yelp.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
                    }
                    else
                    {
                        this.Controls.Add(this.control);

                        StringBuilder sb = new StringBuilder();
                        sb.Append("<script type=\"text/javascript\">");
                        // Emits a script that sets dorveren.companyon.yelp.webPartId to this
                        // instance's ClientID. The startup script is keyed on this type and
                        // "YelpVariable", so only the first registration on a page is emitted.
                        sb.Append("dorveren.companyon.yelp.webPartId = '" + this.ClientID + "';");
                        sb.Append("</script>\r\n");
                        this.Page.ClientScript.RegisterStartupScript(this.GetType(), "YelpVariable", sb.ToString());
                    }
                }
                else
                {
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                // Any exception during the build clears whatever was added and shows a generic
                // Yelp error control.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(ex, "WebParts_Yelp_Error", Constants.ResourceName, "Error building yelp user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating context viewer editor part", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
        #endregion

        /// <summary>
        /// The editor part for configuring a Yelp web part instance
        /// </summary>
        private class YelpWebPartEditorPart : EditorPart
        {
            // The controls that are created
            private TextBox myPreferredLocation;
            /// <summary>
            /// These controls are created in CreateChildControls and are null until it runs.
            /// </summary>
            private TextBox searchResults;
            private Label errorEventRecords;
            private Label errorEventMaxRecords;
            private HiddenField hiddenMaxRecords;

            /// <summary>
            /// Gets the MyPreferredLocation.
            /// </summary>
            /// <value>My preferred location.</value>
            public TextBox MyPreferredLocation
            {
                get
                {
                    // EnsureChildControls runs CreateChildControls first if needed, so SyncChanges
                    // and ApplyChanges never see a null text box.
                    this.EnsureChildControls();
                    return this.myPreferredLocation;
                }
            }

            /// <summary>
            /// Gets the SearchResults.
            /// </summary>
            /// <value>The search results.</value>
            public TextBox SearchResults
            {
                get
                {
                    this.EnsureChildControls();
                    return this.searchResults;
                }
            }

            /// <summary>
            /// Called when a editor part change needs to get pushed to the webpart
            /// </summary>
            /// <returns>A value indicating whether or not the changes succeed</returns>
            public override bool ApplyChanges()
            {
                // Returns true only when both values were written without an exception.
                bool changesApplied = false;

                try
                {
                    YelpWebPart webPart = (YelpWebPart)this.WebPartToEdit;

                    // The location is assigned before the number is converted, so non-numeric text
                    // still saves the location while the method returns false.
                    webPart.MyPreferredLocation = this.MyPreferredLocation.Text;
                    // Empty or non-numeric text throws a FormatException, and a value outside the
                    // int range throws an OverflowException. Both are caught below.
                    webPart.SearchResults = Convert.ToInt32(this.SearchResults.Text);

                    int defaultSearchResults = 0;
                    int.TryParse(Utilities.GetPropertyRecursive(Constants.Dorveren_WebParts_Yelp_DefaultConfiguredResults), out defaultSearchResults);

                    changesApplied = true;
                }
                catch (Exception ex)
                {
                    Logger.TraceToDeveloper(ex, "Exception while applying changes yelp editor part", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }

                return changesApplied;
            }

            /// <summary>
            /// Called when the webparts current values should be pushed to the editor part.
            /// </summary>
            public override void SyncChanges()
            {
                YelpWebPart webPart = (YelpWebPart)this.WebPartToEdit;

                this.MyPreferredLocation.Text = webPart.MyPreferredLocation;
                this.SearchResults.Text = webPart.SearchResults.ToString();
                // Example: a saved count of 0 displays the configured default, such as "20",
                // rather than "0".
                if (this.SearchResults.Text == "0" || this.SearchResults.Text == "")
                {
                    this.SearchResults.Text = Utilities.GetPropertyRecursive(Constants.Dorveren_WebParts_Yelp_DefaultConfiguredResults);
                }
            }

            #region Overridden Methods

            /// <summary>
            /// OnLoad
            /// </summary>
            /// <param name="e">Event Arguments</param>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                try
                {
                    // Registers the same script include under the same key as the web part, so the
                    // editor's validation script is available even when the web part skipped its
                    // own registration.
                    this.Page.ClientScript.RegisterClientScriptInclude("dorveren-webparts-yelp", "/_layouts/Dorveren.WebParts/Yelp/js/Dorveren-WebParts-Yelp.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
                    this.Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Category", "Dorveren.Yelp", "Custom Settings");
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, @"Error getting help url for Yelp WebPart", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            /// <summary>
            /// Called by the ASP.NET page framework to notify server controls
            /// that use composition-based implementation to create any child
            /// controls they contain in preparation for
            /// posting back or rendering.
            /// </summary>
            protected override void CreateChildControls()
            {
                // Clearing first keeps repeated calls from adding a second set of controls.
                this.Controls.Clear();

                //// Create the controls
                this.myPreferredLocation = new TextBox();
                this.searchResults = new TextBox();

                this.myPreferredLocation.ID = "txtMyPreferredLocation";
                // These fixed ids, together with the error labels and hidden field below, make up
                // the markup that the editor renders to the page.
                this.searchResults.ID = "txtSeachResults";

                // The zone is cast directly to ToolPane without a check, and nothing in this
                // method catches the exception a different zone type would throw.
                Microsoft.SharePoint.WebPartPages.ToolPane toolpane = (Microsoft.SharePoint.WebPartPages.ToolPane)Zone;
                // Because the handler returns the result of ValidateEditorFormForYelp, a false
                // result cancels the Apply or OK postback.
                toolpane.Apply.OnClientClick = "return ValidateEditorFormForYelp()";
                toolpane.OK.OnClientClick = "return ValidateEditorFormForYelp()";
                this.Controls.Add(this.myPreferredLocation);
                this.Controls.Add(this.searchResults);

                errorEventRecords = new Label();
                errorEventRecords.ID = "errorEventRecords";
                errorEventRecords.CssClass = "ms-error";
                // Both error labels get their text when they are created, and RenderContents
                // always renders them.
                errorEventRecords.Text = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Requiredfield", "Dorveren.Yelp", "Required field");
                errorEventRecords.EnableViewState = true;
                this.Controls.Add(errorEventRecords);

                errorEventMaxRecords = new Label();
                errorEventMaxRecords.ID = "errorEventMaxRecords";
                errorEventMaxRecords.CssClass = "ms-error";
                errorEventMaxRecords.EnableViewState = true;
                errorEventMaxRecords.Text = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Max_Search_Exceeded", "Dorveren.Yelp", "Number of search results to be displayed should be a numeric value between 1 to 20");
                this.Controls.Add(errorEventMaxRecords);

                hiddenMaxRecords = new HiddenField();
                hiddenMaxRecords.ID = "hiddenMaxRecords";
                hiddenMaxRecords.EnableViewState = true;
                // The hidden field is filled from the site's default-results key, and its value is
                // rendered to the client with the editor.
                hiddenMaxRecords.Value = Utilities.GetPropertyRecursive(Constants.Dorveren_WebParts_Yelp_DefaultConfiguredResults);
                this.Controls.Add(hiddenMaxRecords);
            }

            /// <summary>
            /// When overridden is used to render the contents of editor part.
            /// </summary>
            /// <param name="writer">An HtmlTextWriter, which emits markup to be rendered on the
            /// client</param>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                // The output order is label, break, location box, label, break, results box, then
                // both error labels and the hidden field.
                try
                {
                    string locationLabel = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_MyPreferredLocation", "Dorveren.Yelp", "My Preferred Location");
                    string resultsDisplayLabel = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_SearchResults", "Dorveren.Yelp", "Number of search results to be displayed");
                    writer.Write(locationLabel);
                    writer.WriteBreak();
                    this.myPreferredLocation.RenderControl(writer);
                    writer.WriteBreak();
                    writer.Write(resultsDisplayLabel);
                    writer.WriteBreak();
                    this.searchResults.RenderControl(writer);
                    writer.WriteBreak();
                    errorEventRecords.RenderControl(writer);
                    writer.WriteBreak();
                    errorEventMaxRecords.RenderControl(writer);
                    hiddenMaxRecords.RenderControl(writer);
                }
                catch (Exception ex)
                {
                    // If rendering fails partway, markup already written stays on the page, and
                    // the error control is rendered after it.
                    Control error = Utilities.GetErrorControl(ex, "WebParts_Yelp_Error", Constants.ResourceName, "Error buildingYelp user control");
                    error.RenderControl(writer);
                    Logger.TraceToDeveloper(ex, "Exception while rendering Yelp editor part", Constants.YelpLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            #endregion
        }
    }
}
