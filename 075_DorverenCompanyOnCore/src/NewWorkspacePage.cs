/*
 * Creates a new web part page in a document library of the current SharePoint site from a form
 * that collects a page name, target library, column layout, column widths and options. On the
 * first load the form lists are filled; on submit the click handler validates input, then under
 * elevated privileges resolves the folder and file name and checks for an existing file. It then
 * reads a template file from the SharePoint setup folder and fills its five placeholders with
 * generated markup from the GetXxxMarkup methods. Finally it writes the file, replacing any
 * earlier one and its web parts, and redirects to the new page in edit mode. Most steps are
 * protected virtual, so derived pages can change the template, inherited class, directives, custom
 * properties or post-save behaviour.
 */
namespace Dorveren.CompanyOn.Core
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using System.Web.UI.WebControls.WebParts;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Utilities;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using Dorveren.CompanyOn.Core.Util;
    using WebPart = System.Web.UI.WebControls.WebParts.WebPart;

    public class NewWorkspacePage : WorkspaceLayoutBase
    {
        /// <summary>
        /// Web part zone declaration written verbatim into the generated page; {0} takes the zone
        /// id and {1} its title, so the zone exists once the page is parsed.
        /// </summary>
        private const string WEBZONE_MARKUP = "<WebPartPages:WebPartZone WebPartVerbRenderMode=\"TitleBar\" PartChromeType=\"TitleOnly\" id=\"{0}\" runat=\"server\" title=\"{1}\"><ZoneTemplate></ZoneTemplate></WebPartPages:WebPartZone>";

        /// <summary>
        /// Assembly-qualified type name returned by GetPageInheritsClass and passed into the
        /// template as placeholder {3}.
        /// </summary>
        private const string DEFAULT_INHERITS = "Dorveren.CompanyOn.Core.WorkspaceWebPartPage, Dorveren.CompanyOn.Core, Version=1.0.0.0, Culture=neutral, PublicKeyToken=ed4a41c133f634f1";
        
        /// <summary>
        /// Form controls bound by matching IDs in the page markup; any of them is null when the
        /// markup lacks it, which is why every use below checks for null first.
        /// </summary>
        protected TextBox pageName;
        protected ListBox pageLayoutType;
        protected DropDownList pageTargetFolder;
        protected CheckBox addRightPanel;
        protected Button createNewWorkSpacePage;
        protected Panel messagePanel;
        protected CheckBox overwriteIfExists;
        protected DropDownList col1Width;
        protected DropDownList col2Width;
        protected DropDownList col3Width;
        protected Button CancelButton;

        /// <summary>
        /// Runs the whole creation under elevated privileges and reports failures into messagePanel
        /// instead of throwing. A CompanyOnException shows its own localized message, and any other
        /// exception shows the generic unavailable resource. Exceptions thrown inside the delegate
        /// pass out of RunWithElevatedPrivileges to these handlers.
        /// </summary>
        public void CreateNewWorkSpacePage_Click(object sender, EventArgs e)
        {
            HtmlGenericControl errorControl;
            SPSecurity.CodeToRunElevated codeToRunElevated = null;

            try
            {
                if (this.messagePanel != null)
                {
                    // Clears messages from an earlier postback so only this attempt's error, if
                    // any, is shown.
                    this.messagePanel.Controls.Clear();
                }

                // Runs before elevation, so an empty page name is rejected without opening any
                // site objects.
                ValidateFormValues();
                
                if (null == codeToRunElevated)
                {
                    codeToRunElevated = delegate
                    {
                        // A new SPSite opened inside the elevated delegate carries the elevated
                        // identity; SPContext objects keep the current user's rights.
                        using (SPSite site = new SPSite(SPContext.Current.Web.Url))
                        {
                            using (SPWeb web = site.OpenWeb(SPContext.Current.Web.ServerRelativeUrl))
                            {
                                web.AllowUnsafeUpdates = true;
                                string targetFolderName = this.GetTargetFolderName();
                                // GetTargetFolder looks the folder up through
                                // SPContext.Current.Web, the user's web.
                                SPFolder targetFolder = this.GetTargetFolder(targetFolderName);
                                if (null == targetFolder)
                                {
                                    throw new CompanyOnException("Target folder be null.", "$Resources:Shell_NewWorkspacePage_CannotFindTargetFolder", targetFolderName);
                                }

                                // Re-resolves the folder through the elevated web, so the file
                                // write and folder update go through objects opened with elevated
                                // rights.
                                targetFolder = web.GetFolder(targetFolder.ServerRelativeUrl);

                                string fileNameInput = this.GetFileName();
                                if (string.IsNullOrEmpty(fileNameInput))
                                {
                                    throw new CompanyOnException("Pagename cannot be null.", "$Resources:Shell_NewWorkspacePage_EmptyPageName");
                                }

                                // Check whether the target file already exists
                                this.CheckIfFileExists(targetFolder, fileNameInput);

                                Logger.TraceToDeveloper(
                                    "Trying to add page " + fileNameInput + "to folder " + targetFolder,
                                    0, 
                                    TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                                string templateFilePath = this.GetTemplateFilePath();
                                // The template is a string.Format pattern, so any literal braces
                                // in it must be doubled or the Format call below throws
                                // FormatException.
                                string template = File.ReadAllText(templateFilePath);
                                Logger.TraceToDeveloper(
                                    "template = " + template,
                                    0, 
                                    TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);

                                // Values by index: {0} background script, {1} content zones plus
                                // hidden properties field, {2} right panel zone, {3} inherits
                                // class, {4} page directives.
                                List<object> parameters = this.GetPlaceHolderValues();
                                Logger.TraceToDeveloper(
                                    "parameters = " + parameters.ToArray(), 
                                    0, 
                                    TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                                string pageMarkup = string.Format(template, parameters.ToArray());
                                Logger.TraceToDeveloper(
                                    "pageMarkup = " + pageMarkup, 
                                    0, 
                                    TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);

                                this.SavePage(pageMarkup, targetFolder, fileNameInput);
                                
                                Logger.TraceToDeveloper(
                                    "Successfully updated. performing after save actions...",
                                    0,
                                    TraceSeverity.Medium,
                                    Constants.DorverenCompanyOnLoggingAreaCategory);
                                // Redirects to the new page in design mode; the response is not
                                // ended here, so control returns and AllowUnsafeUpdates is reset.
                                PostSaveActions(web, targetFolder, fileNameInput);
                                web.AllowUnsafeUpdates = false;
                            }
                        }
                    };
                }

                SPSecurity.RunWithElevatedPrivileges(codeToRunElevated);
            }
            catch (CompanyOnException cnetException)
            {
                errorControl = Utilities.GetErrorControl(cnetException, "Error while creating new workspace page");
                if (this.messagePanel != null)
                {
                    messagePanel.Controls.Add(errorControl);
                }
            }
            catch (Exception exception)
            {
                errorControl = Utilities.GetErrorControl(exception, "Shell_NewWorkspacePage_Unavailable", "Error while creating new workspace page");
                if (this.messagePanel != null)
                {
                    messagePanel.Controls.Add(errorControl);
                }
            }
        }

        /// <summary>
        /// Returns the user to the current web's home URL without creating anything;
        /// Response.Redirect ends the response here.
        /// </summary>
        public virtual void CancelNewWorkSpacePage_Click(object sender, EventArgs e)
        {
            SPWeb web = SPContext.Current.Web;
            string redirectLocation = web.ServerRelativeUrl;

            Response.Redirect(redirectLocation);
        }

        protected override void Page_PreInit(object sender, EventArgs e)
        {
            base.Page_PreInit(sender, e);
            // Renders this form with the root web's master page; any doubled slash in its URL is
            // collapsed to one.
            Page.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl.Replace("//", "/");
        }

        #region events 
        protected override void Page_Load(object sender, EventArgs e)
        {
            base.Page_Load(sender, e);

            // The lists are filled only on the first request; on postback they keep their items
            // and selections from view state, and filling them again would add duplicates.
            if (!Page.IsPostBack)
            {
                this.PopulateTargetFolderList(SPContext.Current.Web);
                // Column 1 starts at 100 and stays enabled; columns 2 and 3 get the disabled HTML
                // attribute.
                this.InitializeWidthDropdown(col1Width, false, "100");
                this.InitializeWidthDropdown(col2Width, true);
                this.InitializeWidthDropdown(col3Width, true);
            }

            if (pageLayoutType != null)
            {
                // Hooks the layout list to a client-side handler on every request.
                this.pageLayoutType.Attributes.Add("onclick", "dorveren.companyon.layoutTypeClickHandler(this);");
            }

            if (null != createNewWorkSpacePage)
            {
                createNewWorkSpacePage.Text = Utilities.GetLocalizedString("$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Save", Constants.CompanyOnResourceFile);
            }

            if (null != CancelButton)
            {
                CancelButton.Text = Utilities.GetLocalizedString("$Resources:Shell_ManageWorkspaceSiteCollectionAdminSettings_Cancel", Constants.CompanyOnResourceFile);
            }
            
        }
        #endregion

        /// <summary>
        /// Builds the template arguments in the fixed order the template's {0}–{4} placeholders
        /// expect; adding, removing or reordering entries shifts every later placeholder.
        /// </summary>
        protected virtual List<object> GetPlaceHolderValues()
        {
            List<object> parameters = new List<object>();

            string workspaceMarkup = this.GetWorkspaceBackgroundMarkup();
            parameters.Add(workspaceMarkup);

            string contentMarkup = this.GetContentAreaMarkup();

            Logger.TraceToDeveloper(
                "contentAreaMarkup = " + contentMarkup, 
                0, 
                TraceSeverity.Medium,
                Constants.DorverenCompanyOnLoggingAreaCategory);

            string workspaceProperties = this.GetWorkspacePagePropertiesMarkup();
            Logger.TraceToDeveloper(
                "Custom workspace page properties " + workspaceProperties, 
                0, 
                TraceSeverity.Medium,
                Constants.DorverenCompanyOnLoggingAreaCategory);
            // The hidden custom-properties field is appended after the zones, so both fill
            // placeholder {1}.
            contentMarkup = contentMarkup + workspaceProperties;

            parameters.Add(contentMarkup);

            string rightPanelMarkup = this.GetRightPanelMarkup();
            parameters.Add(rightPanelMarkup);

            Logger.TraceToDeveloper(
                "rightPanelMarkup = " + rightPanelMarkup, 
                0, 
                TraceSeverity.Medium,
                Constants.DorverenCompanyOnLoggingAreaCategory);

            string pageInheritsClass = this.GetPageInheritsClass();
            parameters.Add(pageInheritsClass);


            string pageDirectives = this.GetPageDirectives();
            parameters.Add(pageDirectives);

            return parameters;
        }

        /// <summary>
        /// Extension point for key/value pairs saved in the page's hidden properties field; empty
        /// by default, and a null return is treated as empty.
        /// </summary>
        protected virtual Dictionary<string, string> GetCustomPageProperties()
        {
            Dictionary<string, string> customPageProperties = new Dictionary<string, string>();
            return customPageProperties;
        }

        /// <summary>
        /// Extra markup for placeholder {4}; empty by default.
        /// </summary>
        protected virtual string GetPageDirectives()
        {
            return string.Empty;
        }

        protected virtual string GetPageInheritsClass()
        {
            return NewWorkspacePage.DEFAULT_INHERITS;
        }

        /// <summary>
        /// Resolves the template under the SharePoint setup folder on the web server's disk;
        /// File.ReadAllText throws if it is missing, and the generic handler reports that.
        /// </summary>
        protected virtual string GetTemplateFilePath()
        {
            string templateFilePath = SPUtility.GetGenericSetupPath(@"TEMPLATE\Layouts\Dorveren.CompanyOn\ASP\TemplatePages\WorkspacePage.template");
            return templateFilePath;
        }

        protected string GetWorkspaceBackgroundMarkup()
        {
            // Lowercase "true"/"false" so the value is a valid JavaScript literal in the emitted
            // script.
            string isBackgroundSelected = this.WorkspaceBackgroundSelected() ? "true" : "false";

            string stringTempl = "<script>dorveren.companyon.applyWorkspaceStyle={0};</script>";
            string outputMarkup = string.Format(stringTempl, isBackgroundSelected);

            return outputMarkup;
        }

        protected virtual bool WorkspaceBackgroundSelected()
        {
            return true;
        }

        /// <summary>
        /// Builds a server-relative URL to the saved page with ribbon and design-mode query
        /// options. Example: web "/sites/team", folder "SitePages", file "Home.aspx" gives
        /// "/sites/team/SitePages/Home.aspx?ControlMode=Edit&amp;…". For the root web "/" the
        /// prefix becomes empty, giving "/SitePages/Home.aspx?…" rather than "//SitePages/…".
        /// </summary>
        protected virtual void PostSaveActions(SPWeb web, SPFolder targetFolder, string fileNameInput)
        {
            string uiString = "ControlMode=Edit&DisplayMode=Design&PageView=Shared&InitialTabId=Ribbon.WebPartPage&VisibilityContext=WSSWebPartPage";
            string rootWebUrl = web.ServerRelativeUrl;
            
            if (rootWebUrl == null || rootWebUrl.StringCompare("/"))
            {
                rootWebUrl = string.Empty;
            }
            
            string outputPage = string.Format("{0}/{1}/{2}?{3}", rootWebUrl, targetFolder.Name, fileNameInput, uiString);

            // endResponse false avoids the ThreadAbortException a full redirect raises, which the
            // catch-all in the click handler would otherwise report as an error.
            Response.Redirect(outputPage, false);
        }

        protected virtual void SavePage(string pageMarkup, SPFolder targetFolder, string fileNameInput)
        {
            string webUrl = SPContext.Current.Web.ServerRelativeUrl;
            // Same root-web handling as PostSaveActions, so the URL never starts with "//".
            if (webUrl == null || webUrl.StringCompare("/"))
            {
                webUrl = string.Empty;
            }

            string siteUrl = string.Format("{0}/{1}/{2}", webUrl, targetFolder.Name, fileNameInput);

            // Delete existing webparts
            DeleteWebPartsFromPage(siteUrl, PersonalizationScope.Shared);
            DeleteWebPartsFromPage(siteUrl, PersonalizationScope.User);
            
            SPFileCollection targetFiles = targetFolder.Files;
            Encoding encoder = new UTF8Encoding();

            // UTF-8 bytes of the markup; the overwrite flag true replaces an existing file of the
            // same name.
            targetFiles.Add(fileNameInput, encoder.GetBytes(pageMarkup), true);
            targetFolder.Update();
        }

        /// <summary>
        /// Name match ignores case, so "home.aspx" blocks "Home.aspx" unless overwriting is
        /// allowed.
        /// </summary>
        protected virtual void CheckIfFileExists(SPFolder targetFolder, string fileNameInput)
        {
            foreach (SPFile file in targetFolder.Files)
            {
                if (file.Name.Equals(fileNameInput, StringComparison.OrdinalIgnoreCase) && !this.OverwriteFile())
                {
                    throw new CompanyOnException("File exists in the target folder " + targetFolder.Name, "$Resources:Shell_NewWorkspacePage_PageExists", fileNameInput, targetFolder.Name);
                }
            }
        }

        /// <summary>
        /// Without the checkbox, overwriting defaults to off.
        /// </summary>
        protected virtual bool OverwriteFile()
        {
            if (null == overwriteIfExists)
            {
                return false;
            }

            return overwriteIfExists.Checked;
        }

        protected virtual void ValidateFormValues()
        {
            // Checks only when the control exists; without it GetFileName returns empty and the
            // click handler's own empty-name check raises the error.
            if (null != this.pageName && string.IsNullOrEmpty(this.pageName.Text))
            {
                throw new CompanyOnException("Pagename cannot be null.", "$Resources:Shell_NewWorkspacePage_EmptyPageName");
            }
        }

        /// <summary>
        /// Appends the page extension when it is missing: "Home" becomes "Home.aspx", and
        /// "Home.aspx" is kept as is.
        /// </summary>
        protected virtual string GetFileName()
        {
            string fileName = string.Empty;

            if (null != pageName)
            {
                fileName = pageName.Text;
                if (!fileName.StringEndsWith(".aspx"))
                {
                    fileName = fileName + ".aspx";
                }
            }

            return fileName;
        }

        /// <summary>
        /// The name is a library root folder name from PopulateTargetFolderList, resolved relative
        /// to the current web.
        /// </summary>
        protected virtual SPFolder GetTargetFolder(string targetFolderName)
        {
            SPWeb rootWeb = SPContext.Current.Web;
            SPFolder targetFolder = null;
            if (string.IsNullOrEmpty(targetFolderName))
            {
                throw new CompanyOnException("target folder type is required.", "$Resources:Shell_NewWorkspacePage_EmptyTargetFolder");
            }

            targetFolder = rootWeb.GetFolder(targetFolderName);
            return targetFolder;
        }

        /// <summary>
        /// Returns empty when the dropdown is absent, which GetTargetFolder then rejects; with no
        /// selection it throws here instead.
        /// </summary>
        protected virtual string GetTargetFolderName()
        {
            string targetFolderName = string.Empty;
            if (null != pageTargetFolder)
            {
                int index = pageTargetFolder.SelectedIndex;
                if (index == -1)
                {
                    throw new CompanyOnException("target folder type is required.", "$Resources:Shell_NewWorkspacePage_EmptyTargetFolder");
                }

                targetFolderName = pageTargetFolder.Items[index].Value;
            }

            return targetFolderName;
        }

        /// <summary>
        /// Emits a script with the chosen column widths, then a top zone, one zone per column
        /// (Zone1, Zone2, …) and a bottom zone, each with a fresh id. Example: layout "2" with
        /// widths 60 and 40 gives columnWidthConfig=[60,40] and zones ZoneTop, Zone1, Zone2,
        /// ZoneBottom. Widths 70 and 40 sum to 110 and throw. Without the layout control nothing is
        /// emitted and the page gets no content zones.
        /// </summary>
        protected virtual string GetContentAreaMarkup()
        {
            StringBuilder outputMarkupBuilder = new StringBuilder();

            // default: 1 columns;
            int columnCount = 1; 

            if (null != this.pageLayoutType)
            {
                int index = pageLayoutType.SelectedIndex;
                
                if (index == -1)
                {
                    throw new CompanyOnException("page layout type is required", "$Resources:Shell_NewWorkspacePage_EmptyLayoutType");
                }

                string value = pageLayoutType.Items[index].Value;
                Logger.TraceToDeveloper(
                    "selectedText = " + value, 
                    0, 
                    TraceSeverity.Medium,
                    Constants.DorverenCompanyOnLoggingAreaCategory);
                // A non-numeric layout value throws FormatException, reported through the click
                // handler's generic error.
                columnCount = Int16.Parse(value);
                int totalWidth = 0;

                outputMarkupBuilder.Append("<script>dorveren.companyon.columnWidthConfig=[");
                // Only widths of the columns actually used are read and summed, so hidden columns'
                // values never affect the 100 limit.
                if (columnCount == 1)
                {
                    totalWidth += Int16.Parse(col1Width.SelectedItem.Value);
                    outputMarkupBuilder.Append(col1Width.SelectedItem.Value);
                }
                else if (columnCount == 2)
                {
                    totalWidth += Int16.Parse(col1Width.SelectedItem.Value);
                    totalWidth += Int16.Parse(col2Width.SelectedItem.Value);
                    
                    outputMarkupBuilder.Append(col1Width.SelectedItem.Value);
                    outputMarkupBuilder.Append(",");
                    outputMarkupBuilder.Append(col2Width.SelectedItem.Value);
                }
                else if (columnCount == 3)
                {
                    totalWidth += Int16.Parse(col1Width.SelectedItem.Value);
                    totalWidth += Int16.Parse(col2Width.SelectedItem.Value);
                    totalWidth += Int16.Parse(col3Width.SelectedItem.Value);

                    outputMarkupBuilder.Append(col1Width.SelectedItem.Value);
                    outputMarkupBuilder.Append(",");
                    outputMarkupBuilder.Append(col2Width.SelectedItem.Value);
                    outputMarkupBuilder.Append(",");
                    outputMarkupBuilder.Append(col3Width.SelectedItem.Value);
                }

                // Widths are each 1–100 from InitializeWidthDropdown, so only the sum needs
                // checking; a total under 100 is accepted.
                if (totalWidth > 100)
                {
                    throw new CompanyOnException("Invalid width specified", "$Resources:Shell_NewWorkspacePage_InvalidWidth");
                }

                outputMarkupBuilder.Append("]</script>");
                outputMarkupBuilder.Append("<div id=\"dorveren-content-ct\">");

                outputMarkupBuilder.Append("<div class=\"dorveren-content-wide\">");
                outputMarkupBuilder.Append(string.Format(NewWorkspacePage.WEBZONE_MARKUP, this.GetWebZoneGuid(), "ZoneTop"));
                outputMarkupBuilder.Append("</div>");

                outputMarkupBuilder.Append("    <div id=\"dorveren-content-columns-ct\">");

                for (int columnIndex = 0 ; columnIndex < columnCount ; columnIndex++)
                {
                    outputMarkupBuilder.Append("        <div class=\"dorveren-content-column\">");
                    outputMarkupBuilder.Append(string.Format(NewWorkspacePage.WEBZONE_MARKUP, this.GetWebZoneGuid(), "Zone" + (columnIndex + 1)));
                    outputMarkupBuilder.Append("</div>");    
                }

                outputMarkupBuilder.Append("    </div>");
                
                outputMarkupBuilder.Append("    <div id=\"dorveren-content-clear\">");

                outputMarkupBuilder.Append("<div class=\"dorveren-content-wide\">");
                outputMarkupBuilder.Append(string.Format(NewWorkspacePage.WEBZONE_MARKUP, this.GetWebZoneGuid(), "ZoneBottom"));
                outputMarkupBuilder.Append("</div>");

                outputMarkupBuilder.Append("</div>");
            }

            return outputMarkupBuilder.ToString();
        }

        /// <summary>
        /// Adds a single zone for placeholder {2} when the right panel is wanted, else an empty
        /// string.
        /// </summary>
        protected virtual string GetRightPanelMarkup()
        {
            string markup = string.Empty;
            if (this.RightPanelSelected())
            {
                markup = string.Format(NewWorkspacePage.WEBZONE_MARKUP, this.GetWebZoneGuid(), "Right Panel Zone");
            }

            return markup;
        }

        /// <summary>
        /// Without the checkbox the right panel is included by default.
        /// </summary>
        protected virtual bool RightPanelSelected()
        {
            if (null == this.addRightPanel)
            {
                return true;
            }

            return this.addRightPanel.Checked;
        }

        /// <summary>
        /// Lists only visible document libraries, using the title as display text and the root
        /// folder name as the value GetTargetFolder resolves. A library titled "Site Pages" in any
        /// letter case is preselected.
        /// </summary>
        protected virtual void PopulateTargetFolderList(SPWeb web)
        {
            if (null == this.pageTargetFolder)
            {
                return;
            }

            SPListCollection lists = web.GetListsOfType(SPBaseType.DocumentLibrary);
            foreach (SPList list in lists)
            {
                if (!list.Hidden)
                {
                    ListItem item = new ListItem(list.Title, list.RootFolder.Name, true);
                    if (String.Compare(list.Title, "Site Pages", true) == 0)
                    {
                        item.Selected = true;
                    }
                    else
                    {
                        item.Selected = false;
                    }

                    pageTargetFolder.Items.Add(item);
                }
            }

            return;
        }

        /// <summary>
        /// Logs and swallows every failure, such as a page that does not exist yet, so clearing web
        /// parts never stops the page from being saved.
        /// </summary>
        private void DeleteWebPartsFromPage(string pageUrl, PersonalizationScope scope)
        {
            try
            {
                Logger.TraceToDeveloper(
                    "Trying to delete any existing webparts from pageUrl - " + pageUrl + "; Scope - " + scope, 
                    0, 
                    TraceSeverity.Medium,
                    Constants.DorverenCompanyOnLoggingAreaCategory);
                using (SPLimitedWebPartManager mgr = SPContext.Current.Web.GetLimitedWebPartManager(pageUrl, scope))
                {
                    try
                    {
                        SPLimitedWebPartCollection spLimitedWebPartCollection = mgr.WebParts;
                        if (null != spLimitedWebPartCollection)
                        {
                            // Parts are copied to a separate list first, because deleting while
                            // enumerating the manager's collection would change it mid-loop.
                            List<WebPart> partList = new List<WebPart>();
                            foreach (WebPart webPart in spLimitedWebPartCollection)
                            {
                                partList.Add(webPart);
                            }

                            foreach (WebPart webPart in partList)
                            {
                                mgr.DeleteWebPart(webPart);
                            }
                        }
                    }
                    finally
                    {
                        if (null != mgr.Web)
                        {
                            mgr.Web.Dispose();
                        }
                    }
                }
            }
            catch (Exception)
            {
                // ignore, do not block page creation.
                Logger.TraceToDeveloper(
                    "Error while deleting existing webparts on the page. PageUrl - " + pageUrl + "; Scope - " + scope, 
                    0, 
                    TraceSeverity.Medium,
                    Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Returns "g_" plus 32 hex digits with no hyphens, so the id starts with a letter and is a
        /// valid control id; a new value per call keeps every zone on a page distinct.
        /// </summary>
        private string GetWebZoneGuid()
        {
            string webzoneGuid = Guid.NewGuid().ToString("N");
            return "g_" + webzoneGuid;
        }

        /// <summary>
        /// Adds items "1" to "100" with equal text and value and preselects the one equal to
        /// defaultValue; with the empty default none is preselected. Disabling uses the HTML
        /// attribute, not the server-side Enabled property.
        /// </summary>
        private void InitializeWidthDropdown(DropDownList dropdown, bool disable, string defaultValue = "")
        {
            if (null != dropdown)
            {
                for (int value = 0 ; value < 100 ; value++)
                {
                    string name = (value + 1).ToString();
                    ListItem item = new ListItem(name, name, true);

                    if (name.Equals(defaultValue))
                    {
                        item.Selected = true;
                    }

                    dropdown.Items.Add(item);
                }

                if (disable)
                {
                    dropdown.Attributes.Add("disabled", "disabled");
                }
            }

            return;
            
        }

        /// <summary>
        /// Stores the serialized custom properties in a server-side hidden field on the generated
        /// page; HTML encoding keeps quotes or angle brackets in the data from breaking the value
        /// attribute.
        /// </summary>
        private string GetWorkspacePagePropertiesMarkup()
        {
            WorkspacePageProperties prop = GetWorkSpacePageProperties();
            string stringTempl = "<asp:HiddenField id=\"_customProperties\" value=\"{0}\" runat=\"server\" />";
            string prop1 = prop.ToString();
            string encodedCustomProp =  Server.HtmlEncode(prop1);
            
            string outputMarkup = string.Format(stringTempl, encodedCustomProp);
            return outputMarkup;
        }

        /// <summary>
        /// Copies each pair from GetCustomPageProperties into a WorkspacePageProperties object,
        /// tolerating a null dictionary from an override.
        /// </summary>
        private WorkspacePageProperties GetWorkSpacePageProperties()
        {
            var customProps = new WorkspacePageProperties();

            Dictionary<string, string> prop = GetCustomPageProperties();
            if (null == prop)
            {
                prop = new Dictionary<string, string>();
            }

            foreach (var item in prop.Keys)
            {
                customProps.AddProperty(item, prop[item]);
            }
            
            return customProps;
        }
    }
}
