/*
 * A SharePoint web part that hosts a user control loaded from a fixed .ascx path, and a nested
 * editor part that edits its settings. CreateChildControls checks an infrastructure property
 * first. If the check passes, it copies the six stored settings and the edit-mode flag into the
 * loaded control; if not, it shows only a localized error control. The editor part builds a
 * disabled select of deployed application logical ids plus placeholder selects, a timeout text
 * box, a logging checkbox and four hidden fields. Its property getters call EnsureChildControls,
 * so those inputs exist before SyncChanges copies web part values in and ApplyChanges copies
 * hidden-field and input values back. RenderContents shows the form only to site administrators
 * and shows errorControl instead whenever creation failed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Xml.Serialization;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// This EmbeddedBIWebPart class is a web part instantiated on a web page. It hosts the EmbeddedBI user control
    /// and offers an editor part for its settings.
    /// </summary>
    [ToolboxItem(false)]
    public class EmbeddedBIWebPart : WebPart
    {
        /// <summary>
        /// Virtual path loaded by both branches of CreateChildControls and cast to
        /// EmbeddedBIUserControl; the cast throws InvalidCastException if the control at this path
        /// is of another type.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/EmbeddedBI/Dorveren/EmbeddedBIUserControl.ascx";

        /// <summary>
        /// Gets or sets controls for the EmbeddedBIWebPart web part.
        /// </summary>
        private EmbeddedBIUserControl control;

        /// <summary>
        /// private variables for holding the propoerties of the webpart.
        /// </summary>
        private string logicalId;
        private string repository;
        private string project;
        private string reportCatalog;
        /// <summary>
        /// Held as raw text; neither the web part nor the editor parses it, so whatever is typed in
        /// the editor's text box is stored and handed to the user control unchanged.
        /// </summary>
        private string clientTimeOut;
        /// <summary>
        /// Unlike the other settings, EnableLoggin below is personalized per user
        /// (PersonalizationScope.User) and carries no WebPartStorage attribute.
        /// </summary>
        private bool enableLoggin;

        /// <summary>
        /// This bool variable which tells if the edit mode is True or False.
        /// </summary>
        private bool isEditMode;

        /// <summary>
        /// Gets or sets LogicalId
        /// </summary>
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_LogicalId")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_LogicalId_Description")]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.Shared)]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        public string LogicalId
        {
            // WebBrowsable(false) keeps this and the other settings out of the default property
            // pane, so they are edited only through the nested editor part.
            get => this.logicalId;

            set
            {
                // A write happens only when the new value differs; an equal value leaves the field
                // as it was, so the result is the same as a plain assignment.
                if (value != this.logicalId)
                {
                    this.logicalId = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets Repository
        /// </summary>
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [Personalizable(PersonalizationScope.Shared)]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_Repository")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_Repositoy_Description")]
        public string Repository
        {
            get => this.repository;
            set
            {
                if (value != this.repository)
                {
                    this.repository = value;
                }
            }
        }

        /// <summary>
        /// Shared personalization: one stored value serves all users of the page, set by
        /// ApplyChanges in the editor part.
        /// </summary>
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [Personalizable(PersonalizationScope.Shared)]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_Project")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_Project_Description")]
        public string Project
        {
            get => this.project;
            set
            {
                if (value != this.project)
                {
                    this.project = value;
                }
            }
        }

        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        [Personalizable(PersonalizationScope.Shared)]
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_ReportCatalog")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_ReportCatalog_Description")]
        public string ReportCatalog
        {
            get => this.reportCatalog;
            set
            {
                if (value != this.reportCatalog)
                {
                    this.reportCatalog = value;
                }
            }
        }

        /// <summary>
        /// Stored as text such as "60"; SyncChanges puts "60" into the editor when this is null or
        /// empty.
        /// </summary>
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        [Personalizable(PersonalizationScope.Shared)]
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_TimeOut")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_TimeOut_Description")]
        public string ClientTimeOut
        {
            get => this.clientTimeOut;
            set
            {
                if (value != this.clientTimeOut)
                {
                    this.clientTimeOut = value;
                }
            }
        }

        /// <summary>
        /// Gets or sets EnableLoggin
        /// </summary>
        [WebBrowsable(false)]
        [LocalizedWebCategoryName("WebParts_EmbeddedBI_Attribute_Category")]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_EmbeddedBI_EnableLoggin")]
        [LocalizedWebDescription("WebParts_EmbeddedBI_EnableLoggin_Description")]
        public bool EnableLoggin
        {
            // Read by SyncChanges through the field and written by ApplyChanges from the checkbox
            // state.
            get => this.enableLoggin;
            set
            {
                if (value != this.enableLoggin)
                {
                    this.enableLoggin = value;
                }
            }
        }
        /// <summary>
        /// Public method to create editor parts
        /// </summary>
        /// <returns>editor parts collection</returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the editor throws; the exception is logged and the method
            // then returns null instead of a collection.
            EditorPartCollection collection = null;
            try
            {
                //// Instantiate object

                System.Collections.ArrayList editorParts = new System.Collections.ArrayList();
                EmbeddedBIEditorPart embeddedbiEditore = new EmbeddedBIEditorPart();
                // The editor ID is derived from this web part's ID, so two instances on one page
                // get distinct editor IDs, e.g. ID "g_1" gives "g_1_editorPart1".
                embeddedbiEditore.ID = this.ID + "_editorPart1";
                editorParts.Add(embeddedbiEditore);
                // The collection wraps the ArrayList, which holds exactly one editor part.
                collection = new EditorPartCollection(editorParts);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, 2002, TraceSeverity.High, Constants.DorverenCompanyOnLoggingCategory);
            }

            return collection;
        }

        /// <summary>
        /// This method fires the event Onload of the host page
        /// </summary>
        /// <param name="e">Represents a EventArgs object</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base OnLoad runs before the help, title and description are set, so failures below
            // cannot stop it.
            base.OnLoad(e);
            try
            {
                // Help URL comes from a resource key in the resource file; HelpMode.Modal sets how
                // the help link is opened.
                this.HelpUrl = Utilities.GetLocalizedString("$Resources:Dorveren.InContextBI,WebParts_EmbeddedBI_Help_URL", EmbeddedBIConstants.EmbeddedBIResourceFile);
                this.HelpMode = WebPartHelpMode.Modal;

                // Setting the title for EmbeddedBI web part
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.InContextBI,WebParts_EmbeddedBI_Title");
                // The current Title and a resource key go to the helper and its result becomes the
                // title; the description is always taken from the resource file.
                this.Description = Utilities.GetLocalizedString("$Resources:Dorveren.InContextBI,WebParts_EmbeddedBI_Description", EmbeddedBIConstants.EmbeddedBIResourceFile);
            }
            catch (Exception ex)
            {
                // Any failure is logged at Medium severity and swallowed; properties not yet set
                // when it happened keep their previous values.
                Logger.TraceToDeveloper(ex, "Error getting help url for EmbeddedBI", 2002, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// This method is invoked once after the page load.
        /// </summary>
        protected override void CreateChildControls()
        {
            // Checking infrastructre setting
            string in_ContextBISetting = EmbeddedBIConstants.Dorveren_Infrastructure_WebPart_In_ContextBI_Enabled;
            string intranetConnectivitySetting = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;

            // The user control is built with the stored settings only when this infrastructure
            // property check returns true; otherwise the else branch shows an error.
            if (Utilities.CheckInfrastructureProperty(in_ContextBISetting))
            {
                try
                {
                    // Base creation runs first, so the user control is added after any controls
                    // the base class creates.
                    base.CreateChildControls();
                    // LoadControl needs this.Page, so this only works once the part sits on a
                    // page; a load or cast failure lands in the catch blocks below.
                    this.control = (EmbeddedBIUserControl)this.Page.LoadControl(AscxPath);
                    // Settings are copied at this moment, so the control sees the property values
                    // as they stand when child controls are created.
                    this.control.EmbeddedBILogicalId = this.logicalId;
                    this.control.Repository = this.repository;
                    this.control.Project = this.project;
                    this.control.ReportCatalog = this.reportCatalog;
                    this.control.ClientTimeOut = this.clientTimeOut;
                    this.control.EnableLoggin = this.enableLoggin;
                    // Passes the flag maintained by OnEditModeChanged, which flips on each raise
                    // of that event.
                    this.control.IsEditMode = this.isEditMode;
                    this.Controls.Add(this.control);
                }
                catch (Core.CompanyOnException coe)
                {
                    // Clearing removes the user control if it was already added, so only the error
                    // control is shown.
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(coe, "WebParts_EmbeddedBI_Unavailable", "Error building EmbeddeBI user control"));
                }
                catch (Exception exception)
                {
                    // Same handling as above for any other exception type: the partial output is
                    // dropped and a generic unavailable message is shown.
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(exception, "WebParts_EmbeddedBI_Unavailable", "Error building EmbeddeBI user control"));
                }
            }
            else
            {
                this.control = (EmbeddedBIUserControl)this.Page.LoadControl(AscxPath);
                this.control.EmbeddedBILogicalId = string.Empty;
                this.control.Repository = string.Empty;
                this.control.Project = string.Empty;
                this.control.ReportCatalog = string.Empty;
                this.control.ClientTimeOut = string.Empty;
                this.control.IsEditMode = this.isEditMode;
                // A plain new Exception is passed as the exception argument; the visible text
                // comes from a localized resource, with "Infrastructure_Setting_Disabled" as the
                // fallback.
                this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Infrastructure_Setting_Disabled", EmbeddedBIConstants.EmbeddedBIResourceFile, "Infrastructure_Setting_Disabled")));
            }
        }

        /// <summary>
        /// Marks the web part as being in edit mode.
        /// </summary>
        protected override void OnEditModeChanged(EventArgs e)
        {
            // Raised on entering and on leaving edit mode, so each call flips the flag.
            this.isEditMode = !this.isEditMode;
        }

        /// <summary>
        /// This represents a Nested web part editor pat class.
        /// </summary>
        private class EmbeddedBIEditorPart : EditorPart
        {
            #region private fields

            /// <summary>Indicates the logical id</summary>
            private HtmlSelect logicalId;

            /// <summary>Indicates the repository</summary>
            private HtmlSelect repository;

            /// <summary>Indicates the project</summary>
            private HtmlSelect project;

            /// <summary>Indicates the client time out</summary>
            private TextBox txtclientTimeOut;

            /// <summary>Indicates the report catalog</summary>
            private HtmlSelect reportCatalog;

            /// <summary>This is a hidden field to store logicalId selection
            /// and display across postbacks when applying changes to web part
            /// </summary>
            private HiddenField hiddenLogicalId;

            /// <summary>This is a hidden field to store repository selection
            /// and display across postbacks when applying changes to web part
            /// </summary>
            private HiddenField hiddenRepository;

            /// <summary>This is a hidden field to store project selection
            /// and display across postbacks when applying changes to web part
            /// </summary>
            private HiddenField hiddenProject;

            /// <summary>This is a hidden field to store report catalog selection
            /// and display across postbacks when applying changes to web part
            /// </summary>
            private HiddenField hiddenReportCatalog;

            /// <summary>Error control </summary>
            private HtmlGenericControl errorControl;

            /// <summary>
            /// Checkbox for the logging setting; created checked, then overwritten by SyncChanges
            /// with the stored value.
            /// </summary>
            private HtmlInputCheckBox enableloggincheckBox;

            private string repositoryRequestURL = string.Empty;
            #endregion

            #region Constructor
            /// <summary>
            /// Initializes a new instance of the <see cref="EmbeddedBIEditorPart"/> class.
            /// </summary>
            public EmbeddedBIEditorPart() : base()
            {
            }

            #endregion

            #region Properties
            /// <summary>Gets the drop down list for the logical id</summary>
            private HtmlSelect LogicalIdDropDown
            {
                get
                {
                    // EnsureChildControls runs CreateChildControls on first access, so each getter
                    // returns an assigned field unless creation took the empty-list or exception
                    // path, in which case it returns null.
                    this.EnsureChildControls();
                    return this.logicalId;
                }
            }

            /// <summary>Gets the drop down list for the repository</summary>
            private HtmlSelect RepositoryDropDown
            {
                get
                {
                    this.EnsureChildControls();
                    return this.repository;
                }
            }

            /// <summary>Gets the drop down list for the project</summary>
            private HtmlSelect ProjectDropDown
            {
                get
                {
                    this.EnsureChildControls();
                    return this.project;
                }
            }

            /// <summary>Gets the drop down list for the report catalog</summary>
            private HtmlSelect ReportCatalogDropDown
            {
                get
                {
                    this.EnsureChildControls();
                    return this.reportCatalog;
                }
            }

            /// <summary>Gets the hidden control for logicalId </summary>
            private HiddenField HiddenLogicalId
            {
                get
                {
                    this.EnsureChildControls();
                    return this.hiddenLogicalId;
                }
            }

            /// <summary>Gets the hidden control for repository </summary>
            private HiddenField HiddenRepository
            {
                get
                {
                    this.EnsureChildControls();
                    return this.hiddenRepository;
                }
            }

            /// <summary>Gets the hidden control for project </summary>
            private HiddenField HiddenProject
            {
                get
                {
                    this.EnsureChildControls();
                    return this.hiddenProject;
                }
            }

            /// <summary>Gets the hidden control for report catalog </summary>
            private HiddenField HiddenReportCatalog
            {
                get
                {
                    this.EnsureChildControls();
                    return this.hiddenReportCatalog;
                }
            }

            /// <summary>Gets the text box for client time out </summary>
            private TextBox TXTClientTimeOut
            {
                get
                {
                    this.EnsureChildControls();
                    return this.txtclientTimeOut;
                }
            }

            /// <summary>
            /// Same pattern as the other getters: it ensures child controls exist before handing
            /// out the logging checkbox.
            /// </summary>
            private HtmlInputCheckBox CKBoxEnableLoggin
            {
                get
                {
                    this.EnsureChildControls();
                    return this.enableloggincheckBox;
                }
            }

            #endregion

            /// <summary>
            /// Method to apply the changes in the web part
            /// </summary>
            /// <returns>Flag that is true if successful in applying changes</returns>
            public override bool ApplyChanges()
            {
                try
                {
                    // The as-cast yields null if the edited part is another type; the next line
                    // then throws, and the catch returns false.
                    EmbeddedBIWebPart ebiwp = this.WebPartToEdit as EmbeddedBIWebPart;
                    // Values come from the hidden fields rather than the selects. The selects are
                    // created disabled, and a disabled HTML select submits no value on postback.
                    ebiwp.LogicalId = this.HiddenLogicalId.Value;
                    ebiwp.Repository = this.HiddenRepository.Value;
                    ebiwp.Project = this.HiddenProject.Value;
                    ebiwp.ReportCatalog = this.HiddenReportCatalog.Value;
                    // The timeout text is stored as typed, with no range or number check.
                    ebiwp.ClientTimeOut = this.TXTClientTimeOut.Text;
                    // Reads the field directly; the property getters above have already forced
                    // child control creation, so the field is assigned whenever the lists were
                    // loaded.
                    ebiwp.EnableLoggin = this.enableloggincheckBox.Checked;
                }
                catch (Exception exception)
                {
                    Logger.TraceToDeveloper(exception, "Error occurred while applying the changes in In-Context BI Editor webpart", 2002, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
                    // Returning false tells the web part framework that applying the changes
                    // failed.
                    return false;
                }

                return true;
            }

            /// <summary>
            /// Method to sync the custom settings between web part and this editor part
            /// </summary>
            public override void SyncChanges()
            {
                try
                {
                    // As in ApplyChanges, a part of another type makes ebiwp null, and the
                    // exception is logged by the catch at the end.
                    EmbeddedBIWebPart ebiwp = this.WebPartToEdit as EmbeddedBIWebPart;
                    // This first getter call triggers EnsureChildControls, which is what makes
                    // txtclientTimeOut and enableloggincheckBox non-null for the direct field
                    // accesses below.
                    this.HiddenLogicalId.Value = ebiwp.LogicalId;
                    this.HiddenRepository.Value = ebiwp.Repository;
                    this.HiddenProject.Value = ebiwp.Project;
                    this.HiddenReportCatalog.Value = ebiwp.ReportCatalog;
                    // The timeout is copied before the default check, so an empty stored value is
                    // replaced by the default below.
                    this.txtclientTimeOut.Text = ebiwp.ClientTimeOut;
                    this.enableloggincheckBox.Checked = ebiwp.enableLoggin;
                    // A null or empty stored timeout shows as "60", matching the "Default time out
                    // is 60 seconds" text in RenderContents. If the user leaves it unchanged,
                    // ApplyChanges then stores "60".
                    if (string.IsNullOrEmpty(this.txtclientTimeOut.Text))
                    {
                        this.txtclientTimeOut.Text = "60";
                    }

                    //// Set logicalID dropdown
                    foreach (ListItem logicalIdItem in this.LogicalIdDropDown.Items)
                    {
                        // Selects the first option whose value equals the stored logical id and
                        // stops; if none matches, no option's selection is changed.
                        if (logicalIdItem.Value == ebiwp.logicalId)
                        {
                            logicalIdItem.Selected = true;
                            break;
                        }
                    }

                    //// Set Repository dropdown
                    foreach (ListItem repositoryItem in this.RepositoryDropDown.Items)
                    {
                        // Server-side this select holds only the placeholder with value "", so it
                        // matches only when the stored repository is exactly "", not null.
                        if (repositoryItem.Value == ebiwp.Repository)
                        {
                            repositoryItem.Selected = true;
                            break;
                        }
                    }

                    //// Set project drop down                    
                    foreach (ListItem projectItem in this.ProjectDropDown.Items)
                    {
                        // Like the repository select, only the empty placeholder can match here,
                        // and only a stored value of "" selects it.
                        if (projectItem.Value == ebiwp.project)
                        {
                            projectItem.Selected = true;
                            break;
                        }
                    }

                    //// Set report catalog drop down
                    foreach (ListItem reportCatalogItem in this.ReportCatalogDropDown.Items)
                    {
                        // Same rule for the report catalog: an empty string selects the
                        // placeholder, and any other stored value leaves nothing newly selected.
                        if (reportCatalogItem.Value == ebiwp.reportCatalog)
                        {
                            reportCatalogItem.Selected = true;
                            break;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // Failures are logged and swallowed, so the editor still renders with whatever
                    // values were set before the error.
                    Logger.TraceToDeveloper(exception, 2002, TraceSeverity.High, EmbeddedBIConstants.EmbeddedBIDiagnosticAreaCategoryName);
                }
            }

            /// <summary>
            /// Creates the child controls for the EmbeddedBIEditorPart web part.
            /// </summary>
            protected override void CreateChildControls()
            {
                try
                {
                    // Removes any existing child controls before the inputs are rebuilt.
                    this.Controls.Clear();

                    // Fetches application entries whose logical id starts with this prefix; each
                    // one becomes an option of the logical id select below.
                    IList<ApplicationInfo> appDeployedList = ApplicationDrillbackUtil.GetApplicationsByLogicalIdPrefix("lid://dorveren.workspacebi");

                    // With no entries, no inputs are created and errorControl is set, so
                    // RenderContents shows the error instead of the form.
                    if (appDeployedList == null || appDeployedList.Count == 0)
                    {
                        // If we do not have anything in the Application deployment list, we will skip further processing and show the error messages.
                        this.Controls.Clear();
                        this.errorControl = Dorveren.CompanyOn.Core.Utilities.GetErrorControl(new Exception("Error occurred while retrieving PM App Studio Information from the Sharepoint List"), "WebParts_EmbeddedBI_Configuration_Error", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error occurred while retrieving PM App Studio Information from the Sharepoint List");
                        Logger.TraceToDeveloper("No records found in the application deployment list for In-Context BI (\"lid://dorveren.workspacebi\").", 2002, TraceSeverity.High, EmbeddedBIConstants.EmbeddedBIDiagnosticAreaCategoryName);
                    }
                    else
                    {
                        // Each input is created only if its field is still null.
                        if (this.logicalId == null)
                        {
                            this.logicalId = new HtmlSelect();
                            // Placeholder option with an empty value; its label is localized,
                            // falling back to "Please Select".
                            this.logicalId.Items.Add(new ListItem(Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_EmbeddedBI_Default_Option", EmbeddedBIConstants.EmbeddedBIResourceFile, "Please Select"), string.Empty));
                            this.logicalId.ID = "LogicalIdDropDown";
                            // Created disabled on the server, so the select posts no value itself;
                            // ApplyChanges reads the hidden fields instead.
                            this.logicalId.Disabled = true;
                            this.Controls.Add(this.logicalId);
                        }

                        if (this.repository == null)
                        {
                            this.repository = new HtmlSelect();
                            this.repository.Items.Add(new ListItem(Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_EmbeddedBI_Default_Option", EmbeddedBIConstants.EmbeddedBIResourceFile, "Please Select"), string.Empty));
                            this.repository.ID = "RepositoryDropDown";
                            // Disabled like the logical id select; at this point it holds only the
                            // placeholder option.
                            this.repository.Disabled = true;
                            this.Controls.Add(this.repository);
                        }

                        if (this.project == null)
                        {
                            this.project = new HtmlSelect();
                            this.project.Items.Add(new ListItem(Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_EmbeddedBI_Default_Option", EmbeddedBIConstants.EmbeddedBIResourceFile, "Please Select"), string.Empty));
                            this.project.ID = "ProjectDropDown";
                            // Disabled, with only the placeholder option on the server side.
                            this.project.Disabled = true;
                            this.Controls.Add(this.project);
                        }

                        if (this.reportCatalog == null)
                        {
                            this.reportCatalog = new HtmlSelect();
                            this.reportCatalog.Items.Add(new ListItem(Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_EmbeddedBI_Default_Option", EmbeddedBIConstants.EmbeddedBIResourceFile, "Please Select"), string.Empty));
                            this.reportCatalog.ID = "ReportCatalogDropDown";
                            // Disabled, with only the placeholder option on the server side.
                            this.reportCatalog.Disabled = true;
                            this.Controls.Add(this.reportCatalog);
                        }

                        if (this.txtclientTimeOut == null)
                        {
                            this.txtclientTimeOut = new TextBox();
                            // Fixed ID, so the text box gets the same client ID on each postback
                            // and its posted value reloads.
                            this.txtclientTimeOut.ID = "txtClientTimeOut1";
                            this.Controls.Add(this.txtclientTimeOut);
                        }

                        if (this.enableloggincheckBox == null)
                        {
                            this.enableloggincheckBox = new HtmlInputCheckBox();
                            this.enableloggincheckBox.ID = "ckboxEnableLog";
                            // Starts checked; SyncChanges replaces this with the stored
                            // EnableLoggin value.
                            this.enableloggincheckBox.Checked = true;
                            this.Controls.Add(this.enableloggincheckBox);
                        }

                        if (this.hiddenLogicalId == null)
                        {
                            // The four hidden fields carry the selections across postbacks and are
                            // what ApplyChanges writes back to the web part.
                            this.hiddenLogicalId = new HiddenField();
                            this.hiddenLogicalId.ID = "HiddenLogicalId";
                            this.Controls.Add(this.HiddenLogicalId);
                        }

                        if (this.hiddenRepository == null)
                        {
                            this.hiddenRepository = new HiddenField();
                            this.hiddenRepository.ID = "HiddenRepository";
                            this.Controls.Add(this.hiddenRepository);
                        }

                        if (this.hiddenProject == null)
                        {
                            this.hiddenProject = new HiddenField();
                            this.hiddenProject.ID = "HiddenProject";
                            this.Controls.Add(this.hiddenProject);
                        }

                        if (this.hiddenReportCatalog == null)
                        {
                            this.hiddenReportCatalog = new HiddenField();
                            this.hiddenReportCatalog.ID = "HiddenReportCatalog";
                            this.Controls.Add(this.hiddenReportCatalog);
                        }

                        // The hosting zone is cast to the SharePoint tool pane; if it is another
                        // type the cast throws, and the catch below sets errorControl.
                        Microsoft.SharePoint.WebPartPages.ToolPane toolPane = (Microsoft.SharePoint.WebPartPages.ToolPane)this.Zone;
                        // Fixed client_id attributes are put on the tool pane's Apply and OK
                        // buttons.
                        toolPane.Apply.Attributes.Add("client_id", "ApplyBtn");
                        toolPane.OK.Attributes.Add("client_id", "OkBtn");

                        // For each deployed application, the logical id is both the option text
                        // and its value.
                        foreach (ApplicationInfo appInfo in appDeployedList)
                        {
                            // The parsed logical id supplies the InstanceId used for the option's
                            // Title attribute below.
                            ApplicationDrillbackUtil.LogicalIdStruct logicalIdParse = new ApplicationDrillbackUtil.LogicalIdStruct(appInfo.LogicalId);
                            DrillbackRequest request = new DrillbackRequest();
                            request.LogicalId = appInfo.LogicalId;
                            request.ViewId = EmbeddedBIConstants.EBI_SERVICE_REQUEST_VIEW_ID;
                            // Each option carries a service_url attribute holding the drillback
                            // URL for that logical id and a fixed view id.
                            string serviceURL = ApplicationDrillbackUtil.GetApplicationDrillbackURL(request);
                            ListItem logicalIdItem = new ListItem(appInfo.LogicalId, appInfo.LogicalId);
                            logicalIdItem.Attributes.Add("service_url", serviceURL);
                            // The instance id is title-cased with the current culture, e.g. "sales
                            // reports" becomes "Sales Reports"; words that are already all
                            // uppercase stay unchanged.
                            logicalIdItem.Attributes.Add("Title", System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(logicalIdParse.InstanceId));
                            this.logicalId.Items.Add(logicalIdItem);
                        }
                    }

                    // Setting the title for EmbeddedBI editor part
                    this.Title = Utilities.GetLocalizedStringWithDefault("WebParts_EmbeddedBI_Title", EmbeddedBIConstants.EmbeddedBIResourceFile, "Embedded BI");
                }
                catch (Core.CompanyOnException coe)
                {
                    // Controls created before the exception stay in Controls, but RenderContents
                    // checks errorControl first, so only the error is rendered.
                    this.errorControl = Dorveren.CompanyOn.Core.Utilities.GetErrorControl(coe, "WebParts_EmbeddedBI_Configuration_Error", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error occurred while creating the child controls in embedded bi editor webpart");
                    Logger.TraceToDeveloper(coe, 2002, TraceSeverity.High, EmbeddedBIConstants.EmbeddedBIDiagnosticAreaCategoryName);
                }
                catch (Exception exception)
                {
                    this.errorControl = Dorveren.CompanyOn.Core.Utilities.GetErrorControl(exception, "WebParts_EmbeddedBI_Configuration_Error", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error occurred while creating the child controls in embedded bi editor webpart");
                    // Other exception types get the same error control and the same High severity
                    // trace.
                    Logger.TraceToDeveloper(exception, 2002, TraceSeverity.High, EmbeddedBIConstants.EmbeddedBIDiagnosticAreaCategoryName);
                }
            }

            /// <summary>
            /// This method renders the webparts properties.
            /// </summary>
            /// <param name="writer">Represents a HtmlTextWriter</param>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                try
                {
                    // A stored error from CreateChildControls takes precedence over the whole
                    // form.
                    if (this.errorControl != null)
                    {
                        this.errorControl.RenderControl(writer);
                    }
                    else if (Microsoft.SharePoint.SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                    {
                        // An empty paragraph with a fixed ID, hidden by display:none, is written
                        // before the inputs.
                        HtmlGenericControl ebiEditorError = new HtmlGenericControl("p");
                        ebiEditorError.Style.Add("display", "none");
                        ebiEditorError.ID = "ebiEditorError";
                        ebiEditorError.Attributes.Add("class", "companyon-error");
                        ebiEditorError.RenderControl(writer);
                        this.Controls.Add(ebiEditorError);
                        writer.WriteBreak();

                        // A zero-size iframe with an empty src and a fixed name and id is written
                        // before the inputs.
                        HtmlGenericControl hiddenIFrame = new HtmlGenericControl("iframe");
                        hiddenIFrame.Attributes.Add("src", string.Empty);
                        hiddenIFrame.Attributes.Add("name", "hiddenWebPartIFrameControl");
                        hiddenIFrame.Attributes.Add("id", "hiddenWebPartIFrameControl");
                        hiddenIFrame.Style.Add("height", "0px");
                        hiddenIFrame.Style.Add("width", "0px");
                        hiddenIFrame.Style.Add("display", "none");
                        hiddenIFrame.RenderControl(writer);
                        this.Controls.Add(hiddenIFrame);
                        writer.WriteBreak();

                        // Each input is rendered only if it was created, with its localized label,
                        // and a literal fallback when the resource is missing.
                        if (this.logicalId != null)
                        { // Setting LID EmbeddedBI
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_LogicalId", EmbeddedBIConstants.EmbeddedBIResourceFile, "LogicalId"));
                            writer.WriteBreak();
                            this.logicalId.RenderControl(writer);
                            this.Controls.Add(this.logicalId);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        //repository setting
                        if (this.repository != null)
                        {
                            // Label falls back to "Repository" when the resource is missing.
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Repository", EmbeddedBIConstants.EmbeddedBIResourceFile, "Repository"));
                            writer.WriteBreak();
                            this.repository.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        //project setting
                        if (this.project != null)
                        {
                            // Label falls back to "Project" when the resource is missing.
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_Project", EmbeddedBIConstants.EmbeddedBIResourceFile, "Project"));
                            writer.WriteBreak();
                            this.project.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        // Report Catalog                      
                        if (this.reportCatalog != null)
                        {
                            // Label falls back to "ReportCatalog" when the resource is missing.
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_ReportCatalog", EmbeddedBIConstants.EmbeddedBIResourceFile, "ReportCatalog"));
                            writer.WriteBreak();
                            this.reportCatalog.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        // Client timeout
                        if (this.txtclientTimeOut != null)
                        {
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_TimeOut", EmbeddedBIConstants.EmbeddedBIResourceFile, "Time Out"));
                            writer.WriteBreak();
                            this.txtclientTimeOut.RenderControl(writer);
                            writer.WriteBreak();
                            // This note states the same 60-second default that SyncChanges fills
                            // in.
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_DefaultTimeOut", EmbeddedBIConstants.EmbeddedBIResourceFile, "Default time out is 60 seconds"));
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        //EnableLoggin checkBox
                        if (this.enableloggincheckBox != null)
                        {
                            // Label and checkbox are separated by a single space on one line.
                            writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_EmbeddedBI_EnableLogging", EmbeddedBIConstants.EmbeddedBIResourceFile, "Enable Logging"));
                            writer.Write(" ");
                            this.enableloggincheckBox.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        // The hidden fields render last; they produce no visible output but hold
                        // the values ApplyChanges reads.
                        if (this.hiddenLogicalId != null)
                        {
                            this.hiddenLogicalId.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        if (this.hiddenRepository != null)
                        {
                            this.hiddenRepository.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        if (this.hiddenProject != null)
                        {
                            this.hiddenProject.RenderControl(writer);
                            writer.WriteBreak();
                        }

                        writer.WriteBreak();

                        if (this.hiddenReportCatalog != null)
                        {
                            this.hiddenReportCatalog.RenderControl(writer);
                            writer.WriteBreak();
                        }
                    }

                    // This break is written in every branch, including for non-admins and when
                    // errorControl is shown.
                    writer.WriteBreak();
                }
                catch (Core.CompanyOnException coe)
                {
                    // Output written before the failure stays in the writer, and this error
                    // control is appended after it.
                    HtmlGenericControl errorControl = Utilities.GetErrorControl(coe, "WebParts_EmbeddedBI_Unavailable", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error Rendering EmbeddedBI WebPart");
                    errorControl.RenderControl(writer);
                }
                catch (Exception exception)
                {
                    // Same fallback for any other exception type while rendering.
                    HtmlGenericControl errorControl = Utilities.GetErrorControl(exception, "WebParts_EmbeddedBI_Unavailable", EmbeddedBIConstants.EmbeddedBIResourceFile, "Error Rendering EmbeddedBI WebPart");
                    errorControl.RenderControl(writer);
                }
            }
        }
    }
}
