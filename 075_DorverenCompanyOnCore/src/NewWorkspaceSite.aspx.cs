/*
 * Serves a SharePoint page that creates a new workspace sub-site under the current site
 * collection, either as a generic site or for a plugin feature whose settings are kept as
 * pipe-delimited farm properties. Page_Load finds the installed plugin features and fills the
 * plugin drop-down. It also emits a startup script for the client side, carrying the activated
 * feature ids, per-feature details (logical id prefix, versions, default image) and icon data.
 * CreateNewWorkSpaceSite_Click checks the form, then works under elevated privileges: it confirms
 * that the three system lists exist in the root web, creates the web, activates features, and
 * writes records into the applications, application views and deployment lists.
 * GetInstalledWorkspaceFeatureIds fills siteFeatureList as a side effect, so it must run before
 * that list is serialized. Failures are turned into error controls in messagePanel rather than
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Page_PreInit and Page_Load in WorkspaceLayoutBase run first, since the overrides below call
    /// them before their own steps. The protected control fields are matched by ID to the controls
    /// in the page markup.
    /// </summary>
    public class NewWorkspaceSite : WorkspaceLayoutBase
    {
        #region Constants
        /// <summary>
        /// This id selects the generic path. It is compared as a string with the drop-down value,
        /// so it must stay in the lowercase hyphenated "D" form that Page_Load uses for item
        /// values.
        /// </summary>
        private const string GENERIC_PLUGIN_ID = "62d5ba9e-3cbb-4026-82fd-0ba29994065d";
        #endregion Constants

        #region UI Controls

        #region Generic Site UI

        /// <summary>
        /// The site name and URL are required for the generic path and for an already activated
        /// plugin. The URL text is also matched by suffix against existing webs to reject
        /// duplicates.
        /// </summary>
        protected TextBox siteName;
        protected TextBox siteUrl;
        /// <summary>
        /// Used only on the generic path. When it is blank, no list records are written and a
        /// message naming the three lists is shown instead.
        /// </summary>
        protected TextBox applicationHomeUrl;

        #endregion Generic Site UI

        #region Plugin Specific UI

        /// <summary>
        /// Item values are feature ids in "D" form. Items are added only on the first load and are
        /// kept across postbacks by view state.
        /// </summary>
        protected DropDownList pluginNames;

        #endregion Plugin Specific UI

        #region Other UI homes

        protected Panel messagePanel;
        protected HtmlTable newWorkspaceSiteTable;
        protected HtmlGenericControl siteUrlLabelContainer;
        protected HtmlGenericControl siteUrlLabelContainerTitle;
        protected Button createNewWorkSpacePage;
        protected Button CancelButton;
        protected HtmlGenericControl logicalIdPrefixContainer;
        protected TextBox logicalId;
        /// <summary>
        /// Receives the raw posted applicationVersions value at the start of each click, before any
        /// validation runs.
        /// </summary>
        protected HiddenField hdnApplicationVersions;
        /// <summary>
        /// Its value is always read through Request.Form["applicationVersions"], not through the
        /// control's selection.
        /// </summary>
        protected DropDownList applicationVersions;
        /// <summary>
        /// Filled with "http" and "https" on the first load. Any value other than "http" is stored
        /// as a secured deployment.
        /// </summary>
        protected DropDownList protocol;
        protected TextBox hostName;
        protected TextBox port;
        protected TextBox context;
        protected TextBox defaultTenant;
        /// <summary>
        /// The confirm and cancel labels are reset with localized text on every Page_Load,
        /// including postbacks.
        /// </summary>
        protected string confirmLabel;
        protected string cancelLabel;

        #endregion Other UI homes

        #endregion UI Controls


        /// <summary>
        /// All work runs inside one try block. A CompanyOnException, whether a validation error or
        /// a missing feature, or any other exception thrown inside the elevated delegate, skips the
        /// success message and shows only an error. A failed deployment insert is the one failure
        /// handled inline.
        /// </summary>
        public void CreateNewWorkSpaceSite_Click(object sender, EventArgs e)
        {
            try
            {
                // An empty logo value leaves the site logo of the new web unchanged further on.
                string siteLogo = Request.Form["hdnImageUrl"].ToString();
                if (messagePanel != null)
                {
                    // Clears messages left from an earlier attempt, so the panel shows only this
                    // postback's results.
                    messagePanel.Controls.Clear();
                }

                if (Request.Form["applicationVersions"] != null)
                {
                    hdnApplicationVersions.Value = Request.Form["applicationVersions"].ToString();
                }
                // Messages gathered inside the elevated delegate are shown after the success text.
                // isError becomes true only when the deployment insert fails, and that keeps the
                // form visible.
                List<string> extraMessages = new List<string>();
                bool isError = false;

                // Checks the request's form digest before any elevated write. An invalid digest
                // throws, and the general catch handles it.
                Microsoft.SharePoint.Utilities.SPUtility.ValidateFormDigest();

                // Code in the delegate runs as the application pool account. Exceptions thrown
                // here pass out of the call to the catch blocks below.
                SPSecurity.RunWithElevatedPrivileges(delegate()
                {

                    #region Retrieve Selected Plugin Id
                    // An empty selection stops the request before any SharePoint object is opened.
                    string id = pluginNames.SelectedItem.Value;
                    if (string.IsNullOrEmpty(id))
                    {
                        throw new CompanyOnException("Plugin name is required.", "$Resources:Shell_NewWorkspaceSite_NoPluginSelected");
                    }
                    // new Guid throws a FormatException for a non-GUID value, which ends in the
                    // general catch. The farm lookup returns null for an id that is not installed,
                    // which gives the localized "cannot find feature" error.
                    SPFeatureDefinition featureDefinition = SPContext.Current.Site.WebApplication.Farm.FeatureDefinitions[new Guid(id)];
                    if (featureDefinition == null)
                    {
                        throw new CompanyOnException("Cannot find feature definition in farm.", "$Resources:Shell_NewWorkspaceSite_CannotFindFeature", new object[] { id });
                    }
                    #endregion Retrieve Selected Plugin Id

                    #region Retrieve Primary Site Collection
                    // The site collection is reopened by ID inside the elevated delegate, so it
                    // carries the elevated identity. The using block disposes it at the end.
                    using (SPSite DorverenWorkSpacePortalSite = new SPSite(SPContext.Current.Site.ID))
                    {
                        // Unsafe updates are allowed on both the site and its root web, because
                        // this POST creates webs and writes list items in the root web.
                        DorverenWorkSpacePortalSite.AllowUnsafeUpdates = true;
                        DorverenWorkSpacePortalSite.RootWeb.AllowUnsafeUpdates = true;
                        #region Validate the user input
                        // The generic plugin needs only a name and a URL. Logical id, version,
                        // host and port are never checked on this path.
                        if (id.Equals(GENERIC_PLUGIN_ID))
                        {
                            if (string.IsNullOrEmpty(siteName.Text.Trim()))
                            {
                                throw new CompanyOnException("Site name is not specified", "$Resources:Shell_NewWorkspaceSite_InvalidSiteName");
                            }

                            if (string.IsNullOrEmpty(siteUrl.Text.Trim()))
                            {
                                throw new CompanyOnException("Site url is not specified", "$Resources:Shell_NewWorkspaceSite_InvalidSiteUrl");
                            }
                        }
                        // The duplicate-URL check for the generic id runs only when the generic
                        // feature is activated on the site collection. A non-generic plugin that
                        // is not yet activated skips all validation, because that path only
                        // activates the feature.
                        if (DorverenWorkSpacePortalSite.Features[new Guid(id)] != null && id.Equals(GENERIC_PLUGIN_ID))
                        {
                            // The match is a plain suffix test. For example, the text "hr" also
                            // matches an existing web whose URL ends in "finance-hr".
                            SPWeb existedWorkspaceSite = DorverenWorkSpacePortalSite.AllWebs.FirstOrDefault(web => web.Url.EndsWith(siteUrl.Text));
                            if (existedWorkspaceSite != null)
                                throw new CompanyOnException("A site with url already exists", "$Resources:Shell_NewWorkspaceSite_DuplicateSiteUrl", new object[] { siteUrl.Text });
                        }
                        else if (DorverenWorkSpacePortalSite.Features[new Guid(id)] != null)
                        {
                            // Branch for a non-generic plugin that is already activated on the
                            // site collection: every deployment field is required.
                            if (string.IsNullOrEmpty(siteName.Text.Trim()))
                            {
                                throw new CompanyOnException("Site name is not specified", "$Resources:Shell_NewWorkspaceSite_InvalidSiteName");
                            }
                            if (string.IsNullOrEmpty(siteUrl.Text.Trim()))
                            {
                                throw new CompanyOnException("Site url is not specified", "$Resources:Shell_NewWorkspaceSite_InvalidSiteUrl");
                            }
                            SPWeb existedWorkspaceSite = DorverenWorkSpacePortalSite.AllWebs.FirstOrDefault(web => web.Url.EndsWith(siteUrl.Text));
                            if (existedWorkspaceSite != null)
                                throw new CompanyOnException("A site with url already exists", "$Resources:Shell_NewWorkspaceSite_DuplicateSiteUrl", new object[] { siteUrl.Text });
                            // Only presence is checked for the logical id, host and port. Port is
                            // not parsed as a number here.
                            if (string.IsNullOrEmpty(logicalId.Text))
                            {
                                throw new CompanyOnException("Logical Id is required", "$Resources:Shell_NewWorkspaceSite_NoLogicalIdEntered");
                            }
                            if (string.IsNullOrEmpty(Request.Form["applicationVersions"].ToString()))
                            {
                                throw new CompanyOnException("Application Version is required", "$Resources:Shell_NewWorkspaceSite_NoApplicationVersionSelected");
                            }
                            if (string.IsNullOrEmpty(hostName.Text))
                            {
                                throw new CompanyOnException("Host Name is required", "$Resources:Shell_NewWorkspaceSite_NoHostNameEntered");
                            }
                            if (string.IsNullOrEmpty(port.Text))
                            {
                                throw new CompanyOnException("Port Number is required", "$Resources:Shell_NewWorkspaceSite_NoPortNumberEntered");
                            }
                        }

                        #endregion Validate the user input

                        #region Check that system lists exist
                        // All three lists must be in the root web. They are checked before any web
                        // is created, so a missing list stops the request with nothing built.
                        SPList applicationsList = DorverenWorkSpacePortalSite.RootWeb.Lists[(Constants.ApplicationsListName)];
                        SPList applicationViewsList = DorverenWorkSpacePortalSite.RootWeb.Lists[(Constants.ApplicationViewsListName)];
                        SPList applicationDeploymentsList = DorverenWorkSpacePortalSite.RootWeb.Lists[(Constants.ApplicationDeploymentListName)];

                        if (applicationsList == null)
                        {
                            throw new Exception(Constants.ApplicationsListName + " list does not exist");
                        }
                        if (applicationViewsList == null)
                        {
                            throw new Exception(Constants.ApplicationViewsListName + " list does not exist");
                        }
                        if (applicationDeploymentsList == null)
                        {
                            throw new Exception(Constants.ApplicationDeploymentListName + " list does not exist");
                        }
                        #endregion Check that system lists exist

                        // Generic path: create the web, activate the generic feature on it, mark
                        // it, and optionally write the three list records.
                        if (id.Equals(GENERIC_PLUGIN_ID))
                        {
                            SPWeb existedWorkspaceSite = DorverenWorkSpacePortalSite.AllWebs.FirstOrDefault(web => web.Url.EndsWith(siteUrl.Text));
                            // Creates the web under the site collection with the "STS" web
                            // template, using the typed name and URL and an empty string for the
                            // fourth argument.
                            SPWeb newWorkspaceSite = Utilities.CreateNewWorkspaceSite(DorverenWorkSpacePortalSite, siteName.Text, siteUrl.Text, string.Empty, "STS", true);
                            #region Activate the generic web scoped feature
                            // Activates the generic feature on the new web itself.
                            newWorkspaceSite.Features.Add(new Guid(id));
                            // Marks the web as created from this page. The key is added only when
                            // absent, so a value that is already there is not overwritten.
                            if (!newWorkspaceSite.AllProperties.ContainsKey(Constants.Dorveren_New_Wrokspace_Site_User_Created))
                            {
                                newWorkspaceSite.AllProperties.Add("Dorveren_New_Wrokspace_Site_User_Created", "True");
                            }
                            if (!string.IsNullOrEmpty(siteLogo))
                               newWorkspaceSite.SiteLogoUrl = siteLogo;
                            // A single Update persists the new property and the logo together.
                            newWorkspaceSite.Update();
                            #endregion Activate the generic web scoped feature

                            if (!(string.IsNullOrEmpty(applicationHomeUrl.Text.Trim())))
                            {
                                string logicalIdPrefix = GenerateLogicalIdPrefix(applicationsList);
                                string logicalIdStr = logicalIdPrefix + ".1";
                                #region Insert workspace records into system lists
                                InsertWorkspaceListRecords(DorverenWorkSpacePortalSite, newWorkspaceSite, applicationHomeUrl.Text, logicalIdPrefix, logicalIdStr, false);
                                #endregion Insert workspace records into system lists
                            }
                            else
                            {
                                // The localized message gets the three list names joined by ", "
                                // as its format argument.
                                string listNamesStr = Constants.ApplicationsListName + ", " + Constants.ApplicationViewsListName + ", " + Constants.ApplicationDeploymentListName;

                                string msg = Utilities.GetLocalizedString("$Resources:Shell_NewWorkspaceSite_InsertToListMessage", Constants.CompanyOnResourceFile, listNamesStr);
                                extraMessages.Add(msg);
                            }
                        }
                        else
                        {
                            // When the plugin is not yet activated on the site collection, this
                            // submission only activates it (the site id is passed in braced "B"
                            // form) and adds a message naming the deployment list. No web is
                            // created until a later submission takes the else branch.
                            if (DorverenWorkSpacePortalSite.Features[new Guid(id)] == null)
                            {
                                Utilities.ActivateFeature(DorverenWorkSpacePortalSite.ID.ToString("B"), id);
                                string msg = Utilities.GetLocalizedString("$Resources:Shell_NewWorkspaceSite_InsertToListMessage", Constants.CompanyOnResourceFile, Constants.ApplicationDeploymentListName);
                                extraMessages.Add(msg);
                            }
                            else
                            {
                                // Plugin settings are read from the farm property
                                // "Dorveren_Workspace_Feature_" plus the id. A missing or empty
                                // value stops the request before any web is created.
                                object prop = SPFarm.Local.Properties["Dorveren_Workspace_Feature_" + id] as string;
                                if (string.IsNullOrEmpty(prop as string))
                                {
                                    throw new Exception("feature " + id + " not configured properly");
                                }

                                string cfgStr = prop as string;
                                // Pipe-separated fields are used by position. Index 8 is the
                                // web-scoped feature id activated on the new web, and indices 10
                                // to 12 hold the group names. A string with fewer than nine fields
                                // throws here, before any web exists.
                                string[] features = cfgStr.Split('|');
                                string portalWebTemplateFeatureId = features[8];
                                SPWeb existedWorkspaceSite = DorverenWorkSpacePortalSite.AllWebs.FirstOrDefault(
                                    web => web.Url.EndsWith(siteUrl.Text));

                                SPWeb newWorkspaceSite = Utilities.CreateNewWorkspaceSite(DorverenWorkSpacePortalSite, siteName.Text, siteUrl.Text, 
                                    string.Empty, "STS", true);
                                // The roles passed to group creation are Reader and Contributor,
                                // plus the custom role only when the new web defines it.
                                List<SPRoleDefinition> siteRoles = new List<SPRoleDefinition>();
                                siteRoles.Add(newWorkspaceSite.RoleDefinitions.GetByType(SPRoleType.Reader));
                                siteRoles.Add(newWorkspaceSite.RoleDefinitions.GetByType(SPRoleType.Contributor));
                                SPRoleDefinition dorverenCustomUsersRoleDef =
                                    Utilities.GetRoleDefinitionByNameInWeb(newWorkspaceSite,
                                                                           Constants.DorverenCustomUserRoleName);
                                if (dorverenCustomUsersRoleDef != null)
                                {
                                    siteRoles.Add(dorverenCustomUsersRoleDef);
                                }
                                // The feature id taken from field 8 is activated on the new web.
                                newWorkspaceSite.Features.Add(new Guid(portalWebTemplateFeatureId));

                                if (features.Length > 10 && features[10] != null && features[11] != null && features[12] != null)
                                {
                                    // Fields 10, 11 and 12 are the member, owner and visitor group
                                    // names, in that order.
                                    string memberGroupUserName = features[10];
                                    string ownerGroupUserName = features[11];
                                    string visitorUsersGroupName = features[12];
                                    // The sub-site URL text is passed for both URL arguments of
                                    // the group helper.
                                    string webAppUrl = siteUrl.Text;
                                    Utilities.CreateSharePointGroupAndAssociateClaim(newWorkspaceSite, webAppUrl,
                                                                                     webAppUrl, siteRoles,
                                                                                     visitorUsersGroupName,
                                                                                     memberGroupUserName, ownerGroupUserName);

                                }

                                #region Update the site custom properties
                                if (!newWorkspaceSite.AllProperties.ContainsKey(Constants.Dorveren_New_Wrokspace_Site_User_Created))
                                {
                                    newWorkspaceSite.AllProperties.Add("Dorveren_New_Wrokspace_Site_User_Created", "True");
                                }

                                // Stores the plugin feature id on the web, added only when the key
                                // is absent.
                                if (!newWorkspaceSite.AllProperties.ContainsKey(Constants.Dorveren_Workspace_SubSite_FeatureId))
                                {
                                    newWorkspaceSite.AllProperties.Add(Constants.Dorveren_Workspace_SubSite_FeatureId, id);
                                }

                                string logicalIdStr = Request.Form["hdnLogicalIdPrefix"].ToString() + "." + logicalId.Text;

                                // Anything but an exact "http" selection counts as HTTPS.
                                bool IsSecured = protocol.SelectedValue.Equals("http") ? false : true;
                                string version = Request.Form["applicationVersions"].ToString();
                                // If the deployment insert or the web update fails, the new web is
                                // deleted, so no web is left without its deployment record. The
                                // error goes to the panel, and isError keeps the form on screen.
                                try
                                {
                                    #region Insert the information into the host and port number
                                    InsertDeploymentListEntry(DorverenWorkSpacePortalSite, newWorkspaceSite,
                                                              applicationDeploymentsList, string.Empty, logicalIdStr,
                                                              version, hostName.Text, port.Text,
                                                              IsSecured, context.Text, defaultTenant.Text);

                                    if (!string.IsNullOrEmpty(siteLogo))
                                        newWorkspaceSite.SiteLogoUrl = siteLogo;

                                    newWorkspaceSite.Update();
                                    #endregion Insert the information into the host and port number
                                }
                                catch (Exception deploymentListException)
                                {
                                    newWorkspaceSite.Delete();
                                    HtmlGenericControl pError = Utilities.GetErrorControl(deploymentListException,
                                                                                          "Shell_NewWorkspacePage_Unavailable",
                                                                                          "Error while creating new workspace site");
                                    if (messagePanel != null)
                                    {
                                        messagePanel.Controls.Add(pError);
                                    }
                                    isError = true;
                                }
                                #endregion Update the site custom properties

                            }
                        }
                    }
                    #endregion Retrieve Primary Site Collection
                });

                // Reached only when the elevated delegate returns without throwing. The success
                // text is added even when the inline deployment error was recorded above.
                HtmlGenericControl pMessage = new HtmlGenericControl("div");
                string msgStr = Utilities.GetLocalizedString("$Resources:Shell_NewWorkspaceSite_SiteCreated", Constants.CompanyOnResourceFile);
                pMessage.InnerHtml = msgStr;
                messagePanel.Controls.Add(pMessage);

                #region Print addtional messages
                foreach (string msgValue in extraMessages)
                {
                    HtmlGenericControl pAdditionalMessage = new HtmlGenericControl("div");
                    pAdditionalMessage.InnerHtml = msgValue;
                    messagePanel.Controls.Add(pAdditionalMessage);
                }
                #endregion Print addtional messages

                // The input table is hidden only on full success, so after a deployment error the
                // user can correct the fields and submit again.
                if (!isError)
                {
                    newWorkspaceSiteTable.Visible = false;
                }
            }
            catch (CompanyOnException ex)
            {
                // A CompanyOnException carries its own resource key, so only a fallback text is
                // passed.
                HtmlGenericControl pError = Utilities.GetErrorControl(ex, "Error while creating new workspace page");

                if (messagePanel != null)
                {
                    messagePanel.Controls.Add(pError);
                }
            }
            catch (Exception exception)
            {
                // Any other exception is shown with a fixed resource key and fallback text.
                HtmlGenericControl pError = Utilities.GetErrorControl(exception, "Shell_NewWorkspacePage_Unavailable",
                                                                      "Error while creating new workspace site");
                if (messagePanel != null)
                {
                    messagePanel.Controls.Add(pError);
                }
            }
        }

        /// <summary>
        /// Discards the form by redirecting to the current web's server-relative URL. Nothing has
        /// been created at this point.
        /// </summary>
        public virtual void CancelNewWorkSpaceSite_Click(object sender, EventArgs e)
        {
            SPWeb spweb = SPContext.Current.Web;
            string relativeUrl = spweb.ServerRelativeUrl;
            Response.Redirect(relativeUrl);
        }

        /// <summary>
        /// ASP.NET allows MasterPageFile to be set only during PreInit. The root web's master URL
        /// is used with every doubled slash collapsed to one.
        /// </summary>
        protected override void Page_PreInit(object sender, EventArgs e)
        {
            base.Page_PreInit(sender, e);
            this.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl.Replace("//", "/");
        }

        /// <summary>
        /// Called only on the first load, because view state keeps the items on postbacks.
        /// </summary>
        protected void AddProtocolItems()
        {
            protocol.Items.Add("http");
            protocol.Items.Add("https");
        }

        #region Properties Declaration

        /// <summary>
        /// Filled by GetInstalledWorkspaceFeatureIds and serialized into the startup script as
        /// installedSiteFeatures.
        /// </summary>
        private List<SiteFeatureInformation> siteFeatureList = new List<SiteFeatureInformation>();

        #endregion Properties Declaration
        /// <summary>
        /// Order matters here: labels, then the site URL hint, then the farm configuration scan,
        /// then the drop-down and activated-feature script, then serialization of the scan's
        /// side-effect list.
        /// </summary>
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);
            SiteFeatureInformation localSiteFeatureInformation = new SiteFeatureInformation();
        
            if (!IsPostBack)
            {
                AddProtocolItems();
            }
            #region Settting pages UI components
            string siteUrlLabelPrefix = Utilities.GetLocalizedStringWithDefault(
                "$Resources:Shell_NewWorkspaceSite_SiteUrlLabelPrefix", Constants.CompanyOnResourceFile, "Sub-site Name (e.g. : ");
            string siteUrlLabelPostfix = Utilities.GetLocalizedStringWithDefault(
                "$Resources:Shell_NewWorkspaceSite_SiteUrlLabelPostfix", Constants.CompanyOnResourceFile, ")");
            confirmLabel = Utilities.GetLocalizedStringWithDefault("$Resources:Shell_Customize_Workspace_UI_Label_Save",
                                                                      Constants.CompanyOnResourceFile, "Save");
            cancelLabel = Utilities.GetLocalizedStringWithDefault("$Resources: Shell_Customize_Workspace_UI_Label_Cancel",
                                                                  Constants.CompanyOnResourceFile, "Cancel");


            #region Setting site URL prefix and postfix

            // Example: a 40-character site URL keeps its first 30 characters and gets "..". It
            // then ends in ".", not "/", so "/" is appended as well, giving 33 characters.
            string uSiteUrlValue = SPContext.Current.Site.Url;
            //truncate URL value to maximum of 30 characters.
            if (uSiteUrlValue.Length > 30) 
            {
                uSiteUrlValue = uSiteUrlValue.Substring(0, 30);
                uSiteUrlValue += "..";
            }
            if (!Utilities.StringEndsWith(uSiteUrlValue, "/"))
            {
                uSiteUrlValue += "/";
            }

            siteUrlLabelContainerTitle.InnerText = siteUrlLabelPrefix;
            siteUrlLabelContainer.InnerText = uSiteUrlValue;
            #endregion Setting site URL prefix and postfix
            #endregion Settting pages UI components
            #region Installed Workspace Feature Ids

            // Reset before the scan, because GetInstalledWorkspaceFeatureIds only appends to this
            // list.
            siteFeatureList = new List<SiteFeatureInformation>();
            List<string> workspaceFeaturesInstalled = GetInstalledWorkspaceFeatureIds();

            #region Search the feature configuration list to detect any installed plugins.
            // The script sets client globals. It starts with an empty installedSiteFeatureIds
            // array and records the generic id for the client code.
            StringBuilder script = new StringBuilder("dorveren.companyon.installedSiteFeatureIds=[];");
            script.Append("dorveren.companyon.genericPluginId ='");
            script.Append(GENERIC_PLUGIN_ID);
            script.Append("';");

            SPSite site = SPContext.Current.Site;

            // Only solutions whose lowercased name contains "dorveren." are considered. Each must
            // be deployed globally or to this web application.
            foreach (SPSolution solution in SPContext.Current.Site.WebApplication.Farm.Solutions)
            {
                if (Utilities.StringToLower(solution.Name).Contains("dorveren."))
                {
                    if (solution.DeploymentState == SPSolutionDeploymentState.GloballyDeployed ||
                        (solution.DeploymentState == SPSolutionDeploymentState.WebApplicationDeployed && solution.
                           DeployedWebApplications.Contains(SPContext.Current.Site.WebApplication)) ||
                        (solution.DeploymentState == SPSolutionDeploymentState.GloballyAndWebApplicationDeployed &&
                            solution.DeployedWebApplications.Contains(SPContext.Current.Site.WebApplication)))
                    {

                        foreach (SPFeatureDefinition featureDefinition in SPContext.Current.Site.WebApplication.Farm.FeatureDefinitions)
                        {
                            // By De Morgan, a feature is kept only if it belongs to this solution
                            // and is either site-scoped or the generic feature.
                            if ((!featureDefinition.SolutionId.Equals(solution.SolutionId) ||
                               !(featureDefinition.Scope == SPFeatureScope.Site)) && (!featureDefinition.SolutionId.Equals(solution.SolutionId) ||
                               !featureDefinition.Id.Equals(new Guid(GENERIC_PLUGIN_ID))))
                            {
                                continue;
                            }
                            string featureIdStr = featureDefinition.Id.ToString("D");
                            // A feature must also have a farm configuration entry whose category
                            // is "PluginCategory" to be offered or reported.
                            if (workspaceFeaturesInstalled.Contains(featureIdStr))
                            {
                                #region Adding items to drop down list

                                // Items are added only on the first load, so a postback does not
                                // duplicate them.
                                if (!Page.IsPostBack)
                                {
                                    // Offered when the feature is not yet activated on the site
                                    // collection, or when it is the generic feature, which is
                                    // always offered. The one fixed id in this test is never
                                    // listed.
                                    if ((site.Features[featureDefinition.Id] == null || featureDefinition.Id.
                                         Equals(new Guid(GENERIC_PLUGIN_ID))) && (!featureDefinition.Id.Equals(new Guid("{0378f312-dbd9-4e03-a959-b3733833199f}"))))
                                    {
                                        // The title comes in the root web's UI culture. The value
                                        // is the "D"-form id, and the item is enabled.
                                        var li = new ListItem(featureDefinition.GetTitle(site.RootWeb.UICulture),
                                                              featureIdStr, true);
                                        pluginNames.Items.Add(li);
                                    }
                                }
                                #endregion Adding items to drop down list

                                #region Adding activated features

                                // Activated features are reported to the client on every load,
                                // postbacks included.
                                if (site.Features[featureDefinition.Id] != null)
                                {
                                    script.Append(
                                        "dorveren.companyon.installedSiteFeatureIds.push('");
                                    script.Append(featureIdStr);
                                    script.Append("');");
                                }

                                #endregion Adding activated features
                            }
                        }
                    }
                }
            }

            var Serializer = new System.Web.Script.Serialization.JavaScriptSerializer();

            #region Updating the new workspace feature configuration list item for the plugin added.
            // siteFeatureList holds one entry per configured plugin, with its logical id prefix,
            // versions, maximum id and default image.
            string json = Serializer.Serialize(siteFeatureList);
  
            script.Append("dorveren.companyon.installedSiteFeatures = " + json + ";");
            script.Append("dorveren.companyon.imageInformation = " + Serializer.Serialize(GetApplicationIcons()) + ";");

            createNewWorkSpacePage.Text = Utilities.GetLocalizedString("$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Save", Constants.CompanyOnResourceFile);
            CancelButton.Text = Utilities.GetLocalizedString("$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Cancel", Constants.CompanyOnResourceFile);

            // Registered under the fixed key "newSitePageScript" on every load. The final true
            // makes ASP.NET wrap the text in script tags.
            ScriptManager.RegisterStartupScript(this.pluginNames, pluginNames.GetType(), "newSitePageScript",
                                                script.ToString(), true);

            #endregion Updating the new workspace feature configuration list item for the plugin added.
            #endregion Search the feature configuration list to detect any installed plugins.
            #endregion Installed Workspace Feature Ids


        }

        /// <summary>
        /// Returns a dictionary with a single "custom" entry holding the icon data from
        /// CompanyOnImageUtilities.
        /// </summary>
        private IDictionary<string, Object> GetApplicationIcons()
        {
            IDictionary<string, Object> icons = new Dictionary<string, Object>();
            CompanyOnImageUtilities imgUtil = new CompanyOnImageUtilities();
            icons.Add("custom", imgUtil.GetIconImageInformation());

            return icons;
        }

        /// <summary>
        /// Scans every farm property whose key starts with the workspace feature prefix. Empty
        /// values are skipped. Field 4 must equal "PluginCategory" exactly. For each match, the id
        /// in field 0 is returned, and a SiteFeatureInformation is also appended to
        /// siteFeatureList.
        /// </summary>
        private List<string> GetInstalledWorkspaceFeatureIds()
        {
            List<string> installedWorkspaceFeatureIds = new List<string>();

            foreach (string key in SPFarm.Local.Properties.Keys)
            {
                if (!Utilities.StringStartsWith(key, "dorveren_workspace_feature"))
                {
                    continue;
                }

                object prop = SPFarm.Local.Properties[key] as string;
                if (string.IsNullOrEmpty(prop as string))
                {
                    continue;
                }

                string cfgStr = prop as string;
                // A value with fewer than five fields throws here, and the exception passes out of
                // Page_Load.
                string[] cfgArr = cfgStr.Split('|');
                string id = cfgArr[0];
                string pluginCategory = cfgArr[4];
                if ("PluginCategory".Equals(pluginCategory))
                {
                    #region Workspace Site Related feature

                    SiteFeatureInformation siteFeature = new SiteFeatureInformation();
                    siteFeature.FeatureId = cfgArr[0];
                    siteFeature.FeatureDetails = siteFeatureInformation(cfgStr);
                    siteFeatureList.Add(siteFeature);
                    installedWorkspaceFeatureIds.Add(cfgArr[0]);

                    #endregion
                }
            }

            return installedWorkspaceFeatureIds;
        }

        /// <summary>
        /// Builds the client details from one configuration string. The prefix is field 6 and
        /// MaxLogicalId is always 1. The image path is field 9 when there are at least ten fields,
        /// otherwise the default placeholder.
        /// </summary>
        private FeatureDtls siteFeatureInformation(string value)
        {
            FeatureDtls featuredetail = new FeatureDtls();
           
            string[] siteFeatureArray = value.Split("|".ToCharArray());
            string logicalIdPrefix = siteFeatureArray[6];
            featuredetail.LogicalIdPrefix = logicalIdPrefix;
            int maxLogicalId = 1;
            featuredetail.MaxLogicalId = maxLogicalId;
            List<string> versions = GetApplicationVersions(logicalIdPrefix);
            featuredetail.Versions = versions;
            string imagePath = string.Empty;
            if (siteFeatureArray.Length > 9)
            {
                imagePath = siteFeatureArray[9].ToString();
            }
            else
            {
                imagePath = "/_layouts/Images/Dorveren.CompanyOn/sprite_icn_masthead_placeholder_red.png";
            }
            featuredetail.DefaultImagePath = imagePath;

            return featuredetail;
        }

        /// <summary>
        /// Collects distinct ERP versions for a prefix. Versions from the applications list come
        /// first, then new ones from the version compatibility list, in query order.
        /// </summary>
        private List<string> GetApplicationVersions(string logicalIdPrefix)
        {
            List<string> versions = new List<string>();
            SPSite site = SPContext.Current.Site;
            SPList appList = site.RootWeb.Lists[(Constants.ApplicationsListName)];
            SPQuery query = new SPQuery();
            // The prefix is XML-escaped before it goes into the CAML, so a value with "&" or "<"
            // still forms a valid query.
            query.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" +
                       System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value></Eq></Where>";
            SPListItemCollection collection = appList.GetItems(query);
            if (collection.Count > 0)
            {
                foreach (SPListItem collectionInfo in collection)
                {
                    String version = collectionInfo["ERP_x0020_Version"].ToString();
                    if (!versions.Contains(version))
                    {
                        versions.Add(version);
                    }
                }
            }
            SPList appVersionCompatiblityList = site.RootWeb.Lists[(Constants.ApplicationVersionCompatibiltyViewName)];
            SPQuery versionQuery = new SPQuery();
            versionQuery.Query = "<Where><Eq><FieldRef Name='LogicalID_x0020_Prefix'/><Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) +
                                 "</Value></Eq></Where>";
            SPListItemCollection versionCollection = appVersionCompatiblityList.GetItems(versionQuery);
            if (versionCollection.Count > 0)
            {
                foreach (SPListItem versionCollectionInfo in versionCollection)
                {
                    String version = versionCollectionInfo["ERP_x0020_Version"].ToString();
                    if (!versions.Contains(version))
                    {
                        versions.Add(version);
                    }
                }
            }
            return versions;
        }

        /// <summary>
        /// Collects every prefix already in the applications list. It then tries the base id with
        /// 1, 2, 3 and so on, and returns the first one not taken. Example: if only "...generic2"
        /// exists, it returns "...generic1".
        /// </summary>
        private string GenerateLogicalIdPrefix(SPList appList)
        {
            string baseId = "lid://dorveren.generic";
            string logicalIdPrefix = string.Empty;
            int i = 1;

            List<string> existingPrefixes = new List<string>();
            foreach (SPListItem item in appList.Items)
            {
                existingPrefixes.Add((string)item["LogicalID_x0020_Prefix"]);
            }

            while (true)
            {
                logicalIdPrefix = baseId + i;
                if (existingPrefixes.IndexOf(logicalIdPrefix) == -1)
                {
                    break;
                }

                i++;
            }

            return logicalIdPrefix;
        }

        /// <summary>
        /// Adds one deployment item for a plugin site. The lookup field stores the web id in
        /// braces, and the title is built from the web title.
        /// </summary>
        private void InsertDeploymentListEntry(SPSite site, SPWeb currentWeb, SPList deploymentsList, string appHomeUrl,
                                               string logicalId, string version, string hostName, string portNumber, bool IsSecured, string context, string defaultTenant)
        {
           
            SPListItem newDeploy = deploymentsList.Items.Add();
            newDeploy["Title"] = "Dorveren Workspace - " + currentWeb.Title;
            newDeploy["Logical_x0020_ID"] = logicalId;
            newDeploy["ERP_x0020_Version"] = version;
            newDeploy["Hostname"] = hostName;
            newDeploy["Port"] = portNumber;
            newDeploy["Use_x0020_HTTPS"] = IsSecured;
            newDeploy["DorverenSiteLookup"] = "{" + currentWeb.ID + "}";
            newDeploy["TenantId"] = defaultTenant;
            newDeploy["Context"] = context;

            newDeploy.Update();
        }

        /// <summary>
        /// Splits the home URL path: the first segment becomes the context, and the rest plus the
        /// builder's Query text become the parameters. Example: path "/app/a/b" gives context "app"
        /// and parameters "/a/b".
        /// </summary>
        private void InsertWorkspaceListRecords(SPSite site, SPWeb currentWeb, string appHomeUrl, string logicalIdPrefix, string logicalId, bool onlyDeployment)
        {
            UrlBuilder urlBuilder = new UrlBuilder(appHomeUrl);
            string context = string.Empty;
            string parameters = string.Empty;

            string path = urlBuilder.Path;
            // A path without a leading slash leaves both context and parameters empty, apart from
            // any query text.
            if (!string.IsNullOrEmpty(path) && Utilities.StringStartsWith(path, "/"))
            {
                path = path.Substring(1);
                int pos = path.IndexOf("/");
                if (pos == -1)
                {
                    context = path;
                }
                else
                {
                    context = path.Substring(0, pos);
                    parameters = path.Substring(pos);
                }
            }

            if (!string.IsNullOrEmpty(urlBuilder.Query))
            {
                parameters += urlBuilder.Query;
            }

            #region Update the DorverenApplication
            SPList appList = site.RootWeb.Lists[Constants.ApplicationsListName];
            SPList appViewList = site.RootWeb.Lists[Constants.ApplicationViewsListName];
            SPList deploymentsList = site.RootWeb.Lists[Constants.ApplicationDeploymentListName];

            // The application and view records are written only when onlyDeployment is false, as
            // it is at the only call site. The deployment record is always written.
            if (!onlyDeployment)
            {
                SPListItem appItem = appList.Items.Add();
                appItem["Title"] = "Dorveren Generic Solution";
                appItem["LogicalID_x0020_Prefix"] = logicalIdPrefix;
                appItem["ERP_x0020_Version"] = Constants.DorverenWorkspaceVersion;
                appItem["Context"] = context;
                appItem["DrillbackMethod"] = "JavascriptMessage";
                appItem["FavoritesMethod"] = "JavascriptMessage";
                appItem["NavigationMethod"] = "UniqueIFrame";

                appItem.Update();
                #endregion Update the DorverenApplication

                #region Update the ApplicationViews

                // The placeholders stay literal in the template. For example, context "app" and
                // parameters "/a/b" give "{Hostname}:{Port}/{Context}/a/b".
                StringBuilder str = new StringBuilder();
                str.Append("{Hostname}:{Port}");

                if (!string.IsNullOrEmpty(context))
                {
                    str.Append("/{Context}");
                }

                if (!string.IsNullOrEmpty(parameters))
                {
                    str.Append(parameters);
                }

                SPListItem viewItem = appViewList.Items.Add();
                viewItem["Title"] = "Dorveren Generic Solution Home";
                viewItem["LogicalID_x0020_Prefix"] = logicalIdPrefix;
                viewItem["ERP_x0020_Version"] = Constants.DorverenWorkspaceVersion;
                viewItem["View_x0020_ID"] = "Home";
                viewItem["URL_x0020_Template"] = str.ToString();

                viewItem.Update();
                #endregion Update the ApplicationViews
            }
            #region Update the ApplicationDeployment
            // Add the new deployment record related to this app
            SPListItem deployItem = deploymentsList.Items.Add();
            deployItem["Title"] = "Dorveren Workspace 10.3 Generic - " + currentWeb.Title;
            deployItem["Logical_x0020_ID"] = logicalId;
            deployItem["ERP_x0020_Version"] = Constants.DorverenWorkspaceVersion;
            deployItem["Hostname"] = urlBuilder.Host;
            deployItem["Port"] = urlBuilder.Port;
            // The flag is false when there is no scheme. Otherwise the lowercased scheme is
            // compared with "https".
            deployItem["Use_x0020_HTTPS"] = urlBuilder.Scheme == null ? false : Utilities.StringCompare(Utilities.StringToLower(urlBuilder.Scheme), "https");
            deployItem["DorverenSiteLookup"] = "{" + currentWeb.ID + "}";

            deployItem.Update();

            #endregion Update the ApplicationDeployment
        }

        //Given a resource key and a default name, return the localized value in the Language Culture
        protected string GetResourceValue(string ResourceKey, string DefaultName)
        {
            // The key is prefixed with "$Resources:" and looked up in the shared resource file,
            // with DefaultName passed as the fallback.
            return Utilities.GetLocalizedStringWithDefault("$Resources:" + ResourceKey, Constants.CompanyOnResourceFile, DefaultName);
        }
    }
}
