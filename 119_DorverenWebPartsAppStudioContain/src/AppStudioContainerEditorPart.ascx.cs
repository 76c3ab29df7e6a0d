using System;
using System.Collections.Generic;
using System.Globalization;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;

using WebControls = System.Web.UI.WebControls;

namespace Dorveren.WebParts.AppStudioContainer
{
    /// <summary>
    /// This class is used to create custom editor part for the AppStudio Container Web Part
    /// </summary>
    public class AppStudioContainerEditorPart : WebControls.WebParts.EditorPart
    {
        #region Private Fields

        private string repositoryRequestURL = string.Empty;

        /// <summary>
        /// Set by CreateChildControls when no applications are found or an exception is thrown;
        /// while it is non-null, RenderContents writes only this control and none of the inputs.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlGenericControl errorControl;

        /// <summary>
        /// Logical id drop down control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect logicalId;

        /// <summary>
        /// Repository drop down control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect repository;

        /// <summary>
        /// Project drop down control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect project;

        /// <summary>
        /// Holds the time-out as free text; it is copied to the web part unchanged, with no numeric
        /// check, and SyncChanges puts "45" in it when the saved value is null or empty.
        /// </summary>
        private System.Web.UI.WebControls.TextBox txtclientTimeOut;

        /// <summary>
        /// ReportCatalog drop down control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect reportCatalog;

        /// <summary>
        /// Logical id hidden control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField hiddenLogicalId;

        /// <summary>
        /// Repository hidden control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField hiddenRepository;

        /// <summary>
        /// Project hidden control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField hiddenProject;

        /// <summary>
        /// ReportCatalog hidden control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField hiddenReportCatalog;

        /// <summary>
        /// Report hidden control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField hiddenReport;

        /// <summary>
        /// Created checked in CreateChildControls; SyncChanges then overwrites that with the web
        /// part's saved EnableLoggin value.
        /// </summary>
        System.Web.UI.HtmlControls.HtmlInputCheckBox enableloggincheckBox;
        #endregion

        #region Properties

        /// <summary>
        /// Gets the LogicalIdDropDown web control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect LogicalIdDropDown
        {
            // Each property getter calls EnsureChildControls first, so the first access triggers
            // CreateChildControls; if that found no applications, the field behind the getter is
            // still null.
            get { EnsureChildControls(); return this.logicalId; }
        }

        /// <summary>
        /// Gets the RepositoryDropDown web control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect RepositoryDropDown
        {
            get { EnsureChildControls(); return this.repository; }
        }

        /// <summary>
        /// Gets the ProjectDropDown web control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect ProjectDropDown
        {
            get { EnsureChildControls(); return this.project; }
        }

        /// <summary>
        /// Gets the ReportCatalogDropDown web control
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlSelect ReportCatalogDropDown
        {
            get { EnsureChildControls(); return this.reportCatalog; }
        }

        /// <summary>
        /// Gets the Hidden LogicalId web control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField HiddenLogicalId
        {
            get { EnsureChildControls(); return this.hiddenLogicalId; }
        }

        /// <summary>
        /// Gets the Hidden Repository web control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField HiddenRepository
        {
            get { EnsureChildControls(); return this.hiddenRepository; }
        }

        /// <summary>
        /// Gets the Hidden Project web control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField HiddenProject
        {
            get { EnsureChildControls(); return this.hiddenProject; }
        }

        /// <summary>
        /// Gets the Hidden ReportCatalog web control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField HiddenReportCatalog
        {
            get { EnsureChildControls(); return this.hiddenReportCatalog; }
        }

        /// <summary>
        /// Gets the Hidden Report web control
        /// </summary>
        private System.Web.UI.WebControls.HiddenField HiddenReport
        {
            get { EnsureChildControls(); return this.hiddenReport; }
        }

        /// <summary>
        /// Wraps the time-out text box the same way as the other getters, so it is built before
        /// use.
        /// </summary>
        private System.Web.UI.WebControls.TextBox TXTClientTimeOut
        {
            get { EnsureChildControls(); return this.txtclientTimeOut; }
        }

        /// <summary>
        /// Wraps the logging checkbox so it is built before use; ApplyChanges reads the field
        /// directly instead of this property.
        /// </summary>
        private System.Web.UI.HtmlControls.HtmlInputCheckBox CKBoxEnableLoggin
        {
            get { EnsureChildControls(); return this.enableloggincheckBox; }
        }

        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="AppStudioContainerEditorPart"/> class
        /// </summary>
        public AppStudioContainerEditorPart()
            : base()
        {
        }

        /// <summary>
        /// Called when [apply changes].
        /// </summary>
        /// <returns>Returns true or false</returns>
        public override bool ApplyChanges()
        {
            // Any failure here, such as the edited part not being an AppStudioContainerWebPart or
            // a control not having been created, is logged at Medium severity and reported by
            // returning false.
            try
            {
                var webpart = (AppStudioContainerWebPart)this.WebPartToEdit;
                // The saved selections come from the hidden fields rather than from the dropdowns'
                // selected items, so whatever value the hidden fields post back is what gets
                // stored.
                webpart.LogicalId = this.HiddenLogicalId.Value;
                webpart.Repository = this.HiddenRepository.Value;
                webpart.Project = this.HiddenProject.Value;
                webpart.ReportCatalog = this.HiddenReportCatalog.Value;
                webpart.Report = this.HiddenReport.Value;
                // The time-out is stored as the raw text box string, so an empty or non-numeric
                // entry is saved as typed.
                webpart.ClientTimeOut = this.TXTClientTimeOut.Text;
                webpart.EnableLoggin = this.enableloggincheckBox.Checked;
                // Marks the first option whose value equals the value just saved and stops there;
                // if no option matches, the selection is left as it was.
                foreach (WebControls.ListItem Item in this.LogicalIdDropDown.Items)
                {
                    if (Item.Value == webpart.LogicalId)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                // The repository, project and report catalog dropdowns hold only the "Please
                // Select" option, whose value is empty, so these loops select an option only when
                // the saved value is an empty string.
                foreach (WebControls.ListItem Item in this.RepositoryDropDown.Items)
                {
                    if (Item.Value == webpart.Repository)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                foreach (WebControls.ListItem Item in this.ProjectDropDown.Items)
                {
                    if (Item.Value == webpart.Project)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                foreach (WebControls.ListItem Item in this.ReportCatalogDropDown.Items)
                {
                    if (Item.Value == webpart.ReportCatalog)
                    {
                        Item.Selected = true;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.TraceToDeveloper(exception, "Error occurred while applying the changes in App Studio Container Editor webpart", (int)AppStudioContainerLoggingEvents.AppStudioContainerWebPartSettingsEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
                return false;
            }

            // Reached only when every assignment and loop above finished without an exception.
            return true;
        }

        /// <summary>
        /// Called to synchronize state of the tool with the copy of the Web Parts Controls.
        /// </summary>
        public override void SyncChanges()
        {
            // Errors are traced at High severity and swallowed, so the panel still renders with
            // whatever values were set before the failure.
            try
            {
                var webpart = (AppStudioContainerWebPart)this.WebPartToEdit;
                // The hidden fields are loaded from the web part's current properties so that
                // ApplyChanges writes the same values back if the user changes nothing.
                this.HiddenLogicalId.Value = webpart.LogicalId;
                this.HiddenRepository.Value = webpart.Repository;
                this.HiddenProject.Value = webpart.Project;
                this.HiddenReportCatalog.Value = webpart.ReportCatalog;
                this.HiddenReport.Value = webpart.Report;
                this.txtclientTimeOut.Text = webpart.ClientTimeOut;
                this.enableloggincheckBox.Checked = webpart.EnableLoggin;
                // An unset time-out is shown as "45", which matches the "Default time out is 45
                // seconds" hint that RenderContents writes under the text box.
                if (string.IsNullOrEmpty(this.txtclientTimeOut.Text))
                {
                    this.txtclientTimeOut.Text = "45";
                }

                // Example: a part never configured has LogicalId "", which matches the first
                // "Please Select" option (value string.Empty), so that option is shown as
                // selected.
                foreach (WebControls.ListItem Item in this.LogicalIdDropDown.Items)
                {
                    if (Item.Value == webpart.LogicalId)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                // Same matching rule as for the logical id; a non-empty saved value finds no
                // option here because only the empty default option exists.
                foreach (WebControls.ListItem Item in this.RepositoryDropDown.Items)
                {
                    if (Item.Value == webpart.Repository)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                foreach (WebControls.ListItem Item in this.ProjectDropDown.Items)
                {
                    if (Item.Value == webpart.Project)
                    {
                        Item.Selected = true;
                        break;
                    }
                }

                foreach (WebControls.ListItem Item in this.ReportCatalogDropDown.Items)
                {
                    if (Item.Value == webpart.ReportCatalog)
                    {
                        Item.Selected = true;
                        break;
                    }
                }
            }
            catch (Exception exception)
            {
                Logger.TraceToDeveloper(exception, (int)AppStudioContainerLoggingEvents.AppStudioContainerWebPartSettingsEventId, Microsoft.SharePoint.Administration.TraceSeverity.High, AppStudioContainerConstants.AppStudioContainerDiagnosticAreaCategoryName);
            }
        }

        #region Protected Methods

        /// <summary>
        /// Editor part webkit dynamic rendering
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                // Starts from an empty collection so the controls added below are the only
                // children.
                this.Controls.Clear();

                // Only applications whose logical id begins with this prefix are offered; the
                // result drives both the error branch and the dropdown options.
                IList<ApplicationInfo> applications = ApplicationDrillbackUtil.GetApplicationsByLogicalIdPrefix("lid://zalneza");
                // A null or empty result builds the error control and creates none of the inputs,
                // so every control field stays null and RenderContents shows only the error.
                if ((applications == null) || (applications.Count.Equals(0)))
                {
                    this.Controls.Clear();
                    //Retrieve the error control
                    errorControl = Utilities.GetErrorControl(new Exception("Error occurred while retrieving App Studio Information from the Sharepoint List"), "WebParts_AppStudioContainer_Configuration_Error", AppStudioContainerConstants.AppStudioContainerResourceFile, "Error occurred while retrieving PM App Studio Information from the Sharepoint List");
                    Logger.TraceToDeveloper("No records found in the application deployment list for App Studio (\"lid://zalneza\").", (int)AppStudioContainerLoggingEvents.AppStudioContainerWebPartSettingsEventId, Microsoft.SharePoint.Administration.TraceSeverity.High, AppStudioContainerConstants.AppStudioContainerDiagnosticAreaCategoryName);
                }
                else
                {
                    #region LogicalIdDropDown Creation
                    // Each control is built only while its field is null, so repeated calls on the
                    // same instance do not create it again.
                    if (this.logicalId == null)
                    {
                        this.logicalId = new System.Web.UI.HtmlControls.HtmlSelect();
                        this.logicalId.Items.Clear();
                        // The first option is the localized "Please Select" text with an empty
                        // value, so an unset property maps to this option.
                        this.logicalId.Items.Add(new WebControls.ListItem(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_AppStudioContainer_Default_Option", AppStudioContainerConstants.AppStudioContainerResourceFile, "Please Select", new object[0]), string.Empty));
                        this.logicalId.ID = "LogicalIdDropDown";
                        // View state is enabled so the list of options and the selection persist
                        // across postbacks.
                        this.logicalId.EnableViewState = true;
                        this.Controls.Add(this.logicalId);
                    }
                    #endregion

                    #region RepositoryDropDown Creation
                    if (this.repository == null)
                    {
                        this.repository = new System.Web.UI.HtmlControls.HtmlSelect();
                        this.repository.Items.Clear();
                        this.repository.Items.Add(new WebControls.ListItem(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_AppStudioContainer_Default_Option", AppStudioContainerConstants.AppStudioContainerResourceFile, "Please Select", new object[0]), string.Empty));
                        this.repository.ID = "RepositoryDropDown";
                        this.repository.EnableViewState = true;
                        this.Controls.Add(this.repository);
                    }
                    #endregion

                    #region ProjectDropDown Creation
                    if (this.project == null)
                    {
                        this.project = new System.Web.UI.HtmlControls.HtmlSelect();
                        this.project.Items.Clear();
                        this.project.Items.Add(new WebControls.ListItem(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_AppStudioContainer_Default_Option", AppStudioContainerConstants.AppStudioContainerResourceFile, "Please Select", new object[0]), string.Empty));
                        this.project.ID = "ProjectDropDown";
                        this.project.EnableViewState = true;
                        this.Controls.Add(this.project);
                    }
                    #endregion

                    #region ReportCatalogDropDown Creation
                    if (this.reportCatalog == null)
                    {
                        this.reportCatalog = new System.Web.UI.HtmlControls.HtmlSelect();
                        // Unlike the other dropdowns, this one does not clear Items first; it is
                        // new, so the collection starts empty anyway.
                        this.reportCatalog.Items.Add(new WebControls.ListItem(Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_AppStudioContainer_Default_Option", AppStudioContainerConstants.AppStudioContainerResourceFile, "Please Select", new object[0]), string.Empty));
                        this.reportCatalog.ID = "ReportCatalogDropDown";
                        this.reportCatalog.EnableViewState = true;
                        this.Controls.Add(this.reportCatalog);
                    }
                    #endregion

                    #region TextBox For ClientTimeOutParameter
                    if (this.txtclientTimeOut == null)
                    {
                        this.txtclientTimeOut = new WebControls.TextBox();
                        // The ID gives the text box a stable client-side name among this part's
                        // children.
                        this.txtclientTimeOut.ID = "txtClientTimeOut1";
                        this.Controls.Add(this.txtclientTimeOut);
                    }
                    if (this.enableloggincheckBox == null)
                    {
                        this.enableloggincheckBox = new System.Web.UI.HtmlControls.HtmlInputCheckBox();
                        this.enableloggincheckBox.ID = "ckboxEnableLog";
                        // New checkboxes start checked; SyncChanges replaces this with the saved
                        // setting.
                        this.enableloggincheckBox.Checked = true;
                        this.Controls.Add(this.enableloggincheckBox);
                    }
                    #endregion


                    #region Hidden fields
                    // The hidden fields carry the selected values; ApplyChanges reads these
                    // fields, not the dropdowns, when saving.
                    if (this.hiddenLogicalId == null)
                    {
                        this.hiddenLogicalId = new WebControls.HiddenField();
                        this.hiddenLogicalId.ID = "HiddenLogicalId";
                        // Adds the control through the HiddenLogicalId property, whose
                        // EnsureChildControls call does nothing here because child controls are
                        // already being created.
                        this.Controls.Add(this.HiddenLogicalId);
                    }

                    if (this.hiddenRepository == null)
                    {
                        this.hiddenRepository = new WebControls.HiddenField();
                        this.hiddenRepository.ID = "HiddenRepository";
                        this.Controls.Add(this.hiddenRepository);
                    }

                    if (this.hiddenProject == null)
                    {
                        this.hiddenProject = new WebControls.HiddenField();
                        this.hiddenProject.ID = "HiddenProject";
                        this.Controls.Add(this.hiddenProject);
                    }

                    if (this.hiddenReportCatalog == null)
                    {
                        this.hiddenReportCatalog = new WebControls.HiddenField();
                        this.hiddenReportCatalog.ID = "HiddenReportCatalog";
                        this.Controls.Add(this.hiddenReportCatalog);
                    }

                    if (this.hiddenReport == null)
                    {
                        this.hiddenReport = new WebControls.HiddenField();
                        this.hiddenReport.ID = "HiddenReport";
                        this.Controls.Add(this.hiddenReport);
                    }
                    #endregion

                    // The cast result is discarded, but it still throws if the edited part is not
                    // an AppStudioContainerWebPart, sending control to the general catch below.
                    _ = (AppStudioContainerWebPart)this.WebPartToEdit;
                    // The zone is expected to be a ToolPane; its Apply button is hidden, and a
                    // different zone type makes the cast throw and the catch build an error
                    // control.
                    ToolPane tool = (ToolPane)this.Zone;
                    tool.Apply.Visible = false;
                    // Adds one option per application after the default option, using the logical
                    // id as both text and value, so the saved LogicalId matches on value.
                    foreach (ApplicationInfo application in applications)
                    {
                        // Parses the logical id so that its InstanceId can be used as the option's
                        // title below.
                        var logicalIdStruct = new ApplicationDrillbackUtil.LogicalIdStruct(application.LogicalId);

                        // The first request asks for the application's service view; its drillback
                        // URL is attached to the option as "service_url".
                        var weburlRequest = new DrillbackRequest();
                        weburlRequest.LogicalId = application.LogicalId;
                        weburlRequest.ViewId = AppStudioContainerConstants.APPSTUDIO_SERVICE_REQUEST_VIEW_ID;

                        string weburl = ApplicationDrillbackUtil.GetApplicationDrillbackURL(weburlRequest);
                        var item = new WebControls.ListItem(application.LogicalId, application.LogicalId);
                        item.Attributes.Add("service_url", weburl);

                        // A second request for the same logical id uses the IFS authentication
                        // view id; its URL is attached as "ifsValidationUrl", so each option
                        // carries two URLs.
                        var DrillbackRequestForIFS = new DrillbackRequest();
                        DrillbackRequestForIFS.LogicalId = application.LogicalId;
                        DrillbackRequestForIFS.ViewId = AppStudioContainerConstants.APPSTUDIO_SERVICE_REQUEST_VIEW_ID_FOR_IFS_AUTHENTICATION;

                        string url = ApplicationDrillbackUtil.GetApplicationDrillbackURL(DrillbackRequestForIFS);
                        item.Attributes.Add("ifsValidationUrl", url);

                        // The tooltip is the instance id in title case for the current culture,
                        // e.g. "north plant" becomes "North Plant".
                        item.Attributes.Add("Title", CultureInfo.CurrentCulture.TextInfo.ToTitleCase(logicalIdStruct.InstanceId));
                        this.logicalId.Items.Add(item);
                    }
                }
                // Runs after both branches, so the title is set even when no applications were
                // found, but not when an exception was thrown earlier.
                this.Title = Utilities.GetLocalizedStringWithDefault("WebParts_AppStudioContainer_Title", AppStudioContainerConstants.AppStudioContainerResourceFile, "Application Studio Container", new object[0]);
            }
            catch (CompanyOnException coe)
            {
                //Retrieve the error control
                errorControl = Utilities.GetErrorControl(coe, "WebParts_AppStudioContainer_Configuration_Error", AppStudioContainerConstants.AppStudioContainerResourceFile, "Error occurred while creating the child controls in Application Studio Container editor webpart");
                // CompanyOnException and other exceptions are handled the same way: the error
                // control is kept for RenderContents and the exception is traced at High severity.
                Logger.TraceToDeveloper(coe, (int)AppStudioContainerLoggingEvents.AppStudioContainerWebPartSettingsEventId, Microsoft.SharePoint.Administration.TraceSeverity.High, AppStudioContainerConstants.AppStudioContainerDiagnosticAreaCategoryName);
            }
            catch (Exception exception)
            {
                //Retrieve the error control
                errorControl = Utilities.GetErrorControl(exception, "WebParts_AppStudioContainer_Configuration_Error", AppStudioContainerConstants.AppStudioContainerResourceFile, "Error occurred while creating the child controls in Application Studio Container editor webpart");
                Logger.TraceToDeveloper(exception, (int)AppStudioContainerLoggingEvents.AppStudioContainerWebPartSettingsEventId, Microsoft.SharePoint.Administration.TraceSeverity.High, AppStudioContainerConstants.AppStudioContainerDiagnosticAreaCategoryName);
            }
        }

        /// <summary>
        /// Renders the editor part controls
        /// </summary>
        /// <param name="writer">HtmlTextWriter instance which is used to render html</param>
        protected override void RenderContents(System.Web.UI.HtmlTextWriter writer)
        {
            try
            {
                // A stored error control replaces the whole form; when there is no error, only
                // site administrators get any output, and other users see nothing.
                if (this.errorControl != null)
                {
                    this.errorControl.RenderControl(writer);
                }
                else if (SPContext.Current.Web.CurrentUser.IsSiteAdmin)
                {
                    //Create a hidden error control instance
                    System.Web.UI.HtmlControls.HtmlGenericControl pneError = new System.Web.UI.HtmlControls.HtmlGenericControl("p");
                    // The paragraph is rendered hidden with a fixed id and class so it exists in
                    // the page as a place for error text.
                    pneError.Style.Add("display", "none");
                    pneError.ID = "ebiEditorError";
                    pneError.Attributes.Add("class", "companyon-error");

                    pneError.RenderControl(writer);
                    // The paragraph is added to Controls only after it has been written, so the
                    // markup comes from the RenderControl call above.
                    this.Controls.Add(pneError);
                    //Create a hidden iframe
                    System.Web.UI.HtmlControls.HtmlGenericControl iframeError = new System.Web.UI.HtmlControls.HtmlGenericControl("iframe");
                    // A zero-size iframe with an empty src and a fixed name and id is written next
                    // to the error paragraph.
                    iframeError.Attributes.Add("src", "");
                    iframeError.Attributes.Add("name", "hiddenIFrameControl");
                    iframeError.Attributes.Add("id", "hiddenIFrameControl");
                    iframeError.Style.Add("height", "0px");
                    iframeError.Style.Add("width", "0px");
                    iframeError.RenderControl(writer);
                    this.Controls.Add(iframeError);
                    writer.WriteBreak();

                    // Every block checks its field for null, because CreateChildControls may have
                    // stopped before creating some controls.
                    if (this.logicalId != null)
                    {
                        // Each label comes from the resource file, with the English word passed as
                        // the argument array.
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_LogicalId", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "LogicalId" }));
                        writer.WriteBreak();
                        this.logicalId.RenderControl(writer);
                        Controls.Add(this.logicalId);
                        writer.WriteBreak();


                    }

                    writer.WriteBreak();

                    // The repository dropdown is written the same way as the logical id one, but
                    // it is not added to Controls again here.
                    if (this.repository != null)
                    {
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Repository", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "Repository" }));
                        writer.WriteBreak();
                        this.repository.RenderControl(writer);
                        writer.WriteBreak();

                    }

                    writer.WriteBreak();

                    if (this.project != null)
                    {
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_Project", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "Project" }));
                        writer.WriteBreak();
                        this.project.RenderControl(writer);
                        writer.WriteBreak();
                    }

                    writer.WriteBreak();

                    if (this.reportCatalog != null)
                    {
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_ReportCatalog", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "ReportCatalog" }));
                        writer.WriteBreak();
                        this.reportCatalog.RenderControl(writer);
                        writer.WriteBreak();
                    }

                    writer.WriteBreak();

                    if (this.txtclientTimeOut != null)
                    {
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_TimeOut", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "Time Out" }));
                        writer.WriteBreak();
                        this.txtclientTimeOut.RenderControl(writer);
                        writer.WriteBreak();
                        // The hint shown under the time-out box matches the "45" default that
                        // SyncChanges puts in an empty box.
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_DefaultTimeout", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "Default time out is 45 seconds" }));
                        writer.WriteBreak();
                    }

                    writer.WriteBreak();
                    if (this.enableloggincheckBox != null)
                    {
                        writer.WriteLine(Utilities.GetLocalizedString("$Resources:WebParts_AppStudioContainer_EnableLogging", AppStudioContainerConstants.AppStudioContainerResourceFile, new object[] { "Enable Logging" }));
                        // A single space separates the label from the checkbox.
                        writer.Write(" ");
                        this.enableloggincheckBox.RenderControl(writer);
                        writer.WriteBreak();
                    }

                    #region Render Hidden fields
                    // The hidden fields are written last, after all visible inputs, so their
                    // values post back with the form.
                    if (this.hiddenLogicalId != null)
                    {
                        this.hiddenLogicalId.RenderControl(writer);
                    }

                    if (this.hiddenRepository != null)
                    {
                        this.hiddenRepository.RenderControl(writer);
                    }

                    if (this.hiddenProject != null)
                    {
                        this.hiddenProject.RenderControl(writer);
                    }

                    if (this.hiddenReportCatalog != null)
                    {
                        this.hiddenReportCatalog.RenderControl(writer);
                    }

                    if (this.hiddenReport != null)
                    {
                        this.hiddenReport.RenderControl(writer);
                    }
                    #endregion
                }
            }
            catch (CompanyOnException coe)
            {
                //Retrieve the error control and render it
                System.Web.UI.HtmlControls.HtmlGenericControl errorControl = Utilities.GetErrorControl(coe, "WebParts_AppStudioContainer_Unavailable", AppStudioContainerConstants.AppStudioContainerResourceFile, "Error Rendering AppStudioContainer WebPart");
                // Rendering errors build a fresh error control in a local that shadows the field,
                // using the "Unavailable" resource key, and write it in place of the rest of the
                // output.
                errorControl.RenderControl(writer);
            }
            catch (Exception exception)
            {
                System.Web.UI.HtmlControls.HtmlGenericControl errorControl = Utilities.GetErrorControl(exception, "WebParts_AppStudioContainer_Unavailable", AppStudioContainerConstants.AppStudioContainerResourceFile, "Error Rendering AppStudioContainer WebPart");
                errorControl.RenderControl(writer);
            }
        }
        #endregion Protected Methods
    }
}
