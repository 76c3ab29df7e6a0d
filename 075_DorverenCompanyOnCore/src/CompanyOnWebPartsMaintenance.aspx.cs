/*
 * Backs a layouts page where a user picks a zone on a target web part page, sees the web parts
 * already in that zone and the site collection's web part gallery, and saves additions, removals
 * and a new order. The target page URL, the personalization scope and the zone JSON arrive in the
 * query string as Url, scope and zones. Every SharePoint access opens the root web of the current
 * site collection and a new SPLimitedWebPartManager, whose scope comes from
 * GetPersonalizationScope. Saving runs through SaveWebParts, either on a postback with the
 * savewebparts argument or from btnSave_OnClick. Both paths then emit a script that calls
 * commitPopup on the hosting frame and end the response.
 */
using Microsoft.SharePoint;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using System;
using System.Collections.Generic;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.Administration;
using System.IO;
using System.Xml;
using System.Diagnostics;
using System.Web;
using WebPart = System.Web.UI.WebControls.WebParts.WebPart;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Supplies empty virtual page lifecycle handlers that derived pages override. Nothing in this
    /// class attaches them to events, so they run only if the page's event wiring binds these
    /// names.
    /// </summary>
    public class WorkspaceLayoutBase : Microsoft.SharePoint.WebControls.LayoutsPageBase
    {
        protected virtual void Page_PreInit(object sender, EventArgs e) { }
        protected virtual void Page_Init(object sender, EventArgs e) { }
        protected virtual void Page_InitComplete(object sender, EventArgs e) { }
        protected virtual void Page_PreLoad(object sender, EventArgs e) { }
        protected virtual void Page_Load(object sender, EventArgs e) { }
        protected virtual void Page_LoadComplete(object sender, EventArgs e) { }
        protected virtual void Page_PreRender(object sender, EventArgs e) { }
        protected virtual void Page_SaveStateComplete(object sender, EventArgs e) { }
        protected virtual void Page_Render(object sender, EventArgs e) { }
        protected virtual void Page_Unload(object sender, EventArgs e) { }
    }

    public class CompanyOnWebPartsMaintenance : WorkspaceLayoutBase
    {
        protected System.Web.UI.UpdatePanel UpdatePanel1;
        protected System.Web.UI.WebControls.DropDownList ddlZones;
        protected System.Web.UI.WebControls.Label lblPageName;
        protected System.Web.UI.WebControls.Label lblPageTitle;
        protected System.Web.UI.WebControls.Label lblPageMode;
        protected System.Web.UI.WebControls.Label lblPageModeValue;
        protected System.Web.UI.WebControls.Label lblZone;
        protected System.Web.UI.WebControls.Label lblHeader;

        /// <summary>
        /// Public so the markup can read them. They are replaced by localized text only on the
        /// first load, so a postback that renders keeps these English defaults.
        /// </summary>
        public string btnSaveText = "Save";
        public string btnCancelText = "Cancel";
        /// <summary>
        /// Built from the zones query JSON by LoadZones, after which LoadWebPartsForZone fills each
        /// zone's Webparts.
        /// </summary>
        public List<WebZone> webZones;
        /// <summary>
        /// Gallery web parts grouped by the text of their Group column, with the groups kept sorted
        /// by that text.
        /// </summary>
        public SortedDictionary<string, WebpartGroup> webpartGroups = new SortedDictionary<string, WebpartGroup>();

        protected override void Page_PreInit(object sender, EventArgs e)
        {

            base.Page_PreInit(sender, e);
            // Uses the root web's master page; Replace turns any doubled slash in the stored
            // master URL into a single slash.
            this.MasterPageFile = SPContext.Current.Web.Site.RootWeb.MasterUrl.Replace("//", "/");
        }

        protected override void Render(HtmlTextWriter writer)
        {
            // Registers the saveButton control with the argument save, so a postback that carries
            // that pair passes event validation.
            this.ClientScript.RegisterForEventValidation("saveButton", "save");
            base.Render(writer);
        }


        protected override void Page_Load(object sender, EventArgs e)
        {

            // A postback whose event argument is savewebparts saves and then ends the response
            // here, so the rest of Page_Load and the normal render never run.
            if (Request["__EVENTARGUMENT"] == "savewebparts")
            {
                SaveWebParts();
                Context.Response.Write("<script type=\"text/javascript\">window.frameElement.commitPopup();</script>");
                Context.Response.End();
            }

            // On first load the labels and button texts are filled first. LoadZones must run
            // before LoadWebPartsForZone, because the latter adds the page's parts into the
            // webZones list that LoadZones creates.
            if (!IsPostBack)
            {
                lblPageName.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Page_Name", Constants.CompanyOnResourceFile);
                lblPageTitle.Text = GetCurrentSolutionPageName();
                lblPageMode.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Page_Mode", Constants.CompanyOnResourceFile);
                string persScope = Request.QueryString["scope"];
                // Any scope value other than user, in any letter case, shows the shared-mode
                // label.
                if (persScope.ToLower().Equals("user"))
                {
                    lblPageModeValue.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_User_Mode", Constants.CompanyOnResourceFile);
                }
                else
                {
                    lblPageModeValue.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Shared_Mode", Constants.CompanyOnResourceFile);
                }
                lblZone.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Zone_Desc", Constants.CompanyOnResourceFile);
                btnSaveText = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Save_Button", Constants.CompanyOnResourceFile);
                btnCancelText = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Cance_Button", Constants.CompanyOnResourceFile);
                String jsonWebZones = Request.QueryString["zones"];
                LoadZones(jsonWebZones);
                GetMasterWebPartLists();
                LoadWebPartsForZone();
            }

        }

        /// <summary>
        /// The shared-edit test: true when any root-web role is Administrator or includes
        /// EditListItems, stopping at the first match. It drives scope selection, the header
        /// message and how IsShared is shown for each part. An exception is rethrown to the caller.
        /// </summary>
        private bool CheckUserHaveSharedPermission()
        {
            bool allowLayoutChange = false;
            try
            {
                using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                {
                    using (SPWeb webSite = oSiteCollection.RootWeb)
                    {
                        SPRoleDefinitionBindingCollection roleDefinitions = webSite.AllRolesForCurrentUser;
                        foreach (SPRoleDefinition roleDefinition in roleDefinitions)
                        {
                            if (roleDefinition.Type == SPRoleType.Administrator)
                            {
                                allowLayoutChange = true;
                                break;
                            }
                            if (roleDefinition.BasePermissions.ToString().Contains(SPBasePermissions.EditListItems.ToString()))
                            {
                                allowLayoutChange = true;
                                break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return allowLayoutChange;
        }

        /// <summary>
        /// Chooses the scope for every limited manager this page opens. A user who passes the
        /// shared-edit test gets the scope asked for. Anyone else is forced to User when
        /// CheckToSwitchSharedPermission is true, and otherwise also gets the scope asked for.
        /// Example: with scope=shared, a user who has only AddDelPrivateWebParts gets User, while a
        /// user with neither permission gets Shared. Enum.Parse ignores letter case.
        /// </summary>
        private PersonalizationScope GetPersonalizationScope()
        {
            string perScope = Request.QueryString["scope"];
            PersonalizationScope returnScope;
            if (CheckUserHaveSharedPermission() == false)
            {
                if (CheckToSwitchSharedPermission())
                {
                    returnScope = PersonalizationScope.User;
                }
                else
                {
                    returnScope = (PersonalizationScope)Enum.Parse(typeof(PersonalizationScope), perScope, true);
                }
            }
            else
            {
                returnScope = (PersonalizationScope)Enum.Parse(typeof(PersonalizationScope), perScope, true);
            }

            return returnScope;
        }

        /// <summary>
        /// True only when the scope asked for parses to Shared and some root-web role is
        /// Administrator or holds AddDelPrivateWebParts. For a User request it returns false
        /// without reading any roles.
        /// </summary>
        private bool CheckToSwitchSharedPermission()
        {
            bool allowLayoutChange = false;
            try
            {
                string persScope = Request.QueryString["scope"];
                if ((PersonalizationScope)Enum.Parse(typeof(PersonalizationScope), persScope, true) == PersonalizationScope.Shared)
                {
                    using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                    {
                        using (SPWeb webSite = oSiteCollection.RootWeb)
                        {
                            SPRoleDefinitionBindingCollection roleDefinitions = webSite.AllRolesForCurrentUser;
                            foreach (SPRoleDefinition roleDefinition in roleDefinitions)
                            {
                                if (roleDefinition.Type == SPRoleType.Administrator)
                                {
                                    allowLayoutChange = true;
                                    break;
                                }
                                if (roleDefinition.BasePermissions.ToString().Contains(SPBasePermissions.AddDelPrivateWebParts.ToString()))
                                {
                                    allowLayoutChange = true;
                                    break;
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return allowLayoutChange;
        }

        /// <summary>
        /// Deserializes the zone JSON into webZones, binds the drop-down with ID as the value and
        /// Title as the text, and then preselects the item whose text is Right Panel Zone. If no
        /// item has that text, the exception is traced, and webZones and the binding stay as they
        /// are without a preselected zone.
        /// </summary>
        private void LoadZones(string jsonWebZones)
        {
            try
            {
                System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
                oSerializer.DeserializeObject(jsonWebZones);
                webZones = oSerializer.Deserialize<List<WebZone>>(jsonWebZones);

                ddlZones.DataSource = webZones;
                ddlZones.DataValueField = "ID";
                ddlZones.DataTextField = "Title";
                ddlZones.DataBind();
                ddlZones.Items.FindByText("Right Panel Zone").Selected = true;
            }
            catch (Exception ex)
            {

                Logger.TraceToDeveloper("Error while LoadZones on the page." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Returns the title of the web that the limited manager reports for the target file. If
        /// anything fails, the error is traced and an empty string is returned.
        /// </summary>
        private String GetCurrentSolutionPageName()
        {
            string currentSolutionPageName = string.Empty;
            try
            {
                using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                {
                    using (SPWeb webSite = oSiteCollection.RootWeb)
                    {
                        string currentURL = string.Empty;
                        currentURL = Request.QueryString["Url"];

                        SPFile file = webSite.GetFile(currentURL);

                        // Clone a limited webpart manager (this can be used to get the webparts, zone ids, worth instantiating rather than reusing)
                        using (SPLimitedWebPartManager limitedManager = file.GetLimitedWebPartManager(GetPersonalizationScope()))
                        using (SPWeb managerWeb = limitedManager.Web)
                        {
                            currentSolutionPageName = limitedManager.Web.Title;
                            return currentSolutionPageName;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper("Error while getting the current solution page name." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                return currentSolutionPageName;
            }
        }

        /// <summary>
        /// Applies the client's edits to the target page in three stages: removals, then additions,
        /// then reordering. Each stage has its own catch, so a failure is traced and the next stage
        /// still runs. Nothing happens if the form digest does not validate.
        /// </summary>
        private void SaveWebParts()
        {
            if (!SPUtility.ValidateFormDigest())
            {
                return;
            }
            try
            {
                using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                {
                    using (SPWeb webSite = oSiteCollection.RootWeb)
                    {
                        webSite.AllowUnsafeUpdates = true; // this needs to be set to update the web part as this is not through the ui
                        string currentURL = string.Empty;
                        currentURL = Request.QueryString["Url"];
                        // selectedZone is the posted drop-down value, and every added or moved
                        // part goes into this one zone.
                        string selectedZone = ddlZones.SelectedValue;

                        SPFile file = webSite.GetFile(currentURL);

                        // Clone a limited webpart manager (this can be used to get the webparts, zone ids, worth instantiating rather than reusing)
                        using (SPLimitedWebPartManager limitedManager = file.GetLimitedWebPartManager(GetPersonalizationScope()))
                        using (SPWeb managerWeb = limitedManager.Web)
                        {
                            //Remove all web parts first for selected zone
                            try
                            {
                                // wepartIdsRemoved lists page web part IDs separated by commas.
                                // Trim removes leading and trailing commas, so Split yields no
                                // empty first or last entry. IDs that match no part are skipped.
                                string removedWebParts = Request.Form["wepartIdsRemoved"].Trim(',');
                                if (!string.IsNullOrEmpty(removedWebParts))
                                {
                                    var removedWebPartList = removedWebParts.Split(',');
                                    foreach (string webpartId in removedWebPartList)
                                    {
                                        WebPart webpart = limitedManager.WebParts[webpartId];
                                        if (webpart != null)
                                        {
                                            limitedManager.DeleteWebPart(webpart);
                                            webSite.Update();
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper("Error while Removing  webparts on the page." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            //Add all webparts to zone
                            Dictionary<string, string> addedWebpartId = new Dictionary<string, string>();
                            // Added parts get zone indexes 0, 2, 4 and so on in posted order.
                            // These positions are provisional, because the reorder stage can move
                            // the parts again.
                            int webpartZoneIndex = 0;
                            try
                            {
                                // wepartIdsAdded lists gallery item IDs, each parsed as an integer
                                // and imported fresh, so posting the same ID twice adds two parts.
                                // A non-numeric ID ends the stage, and additions made before it
                                // stay on the page.
                                string addedWebParts = Request.Form["wepartIdsAdded"].Trim(',');
                                if (!string.IsNullOrEmpty(addedWebParts))
                                {
                                    var addedWebPartList = addedWebParts.Split(',');
                                    foreach (string webpartId in addedWebPartList)
                                    {
                                        WebPart webpart = null;
                                        int catalogId = int.Parse(webpartId);
                                        webpart = GetWebPart(catalogId, oSiteCollection, limitedManager);

                                        limitedManager.AddWebPart(webpart, selectedZone, webpartZoneIndex);
                                        limitedManager.SaveChanges(webpart);
                                        // Records each new part under the key galleryId_partId, so
                                        // that in the reorder stage a gallery ID can be resolved
                                        // to the part just created. Example: gallery item 7 added
                                        // as part X is stored as 7_X mapped to X.
                                        addedWebpartId.Add(webpartId + "_" + webpart.ID.ToString(), webpart.ID.ToString());
                                        webpartZoneIndex = webpartZoneIndex + 2;
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper("Error while Adding  webparts on the page." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }

                            try
                            {
                                //Re order all webparts
                                webpartZoneIndex = 100;
                                // wepartIds is the full order sent by the client. Unlike the other
                                // two fields, an empty value is not checked, and it splits into a
                                // single empty ID.
                                string reOrderWebParts = Request.Form["wepartIds"].Trim(',');
                                var reOrderWebPartList = reOrderWebParts.Split(',');
                                foreach (string webpartId in reOrderWebPartList)
                                {
                                    // Each posted ID is compared with every part on the page. It
                                    // is mapped through addedWebpartId when it names a part added
                                    // in this save, and otherwise taken as a page part ID. The
                                    // first match is moved and saved, and the search stops there.
                                    foreach (WebPart webpart in limitedManager.WebParts)
                                    {
                                        string wpId = webpartId;
                                        if (addedWebpartId.ContainsKey(webpartId + "_" + webpart.ID.ToString()))
                                        {
                                            wpId = addedWebpartId[webpartId + "_" + webpart.ID.ToString()];
                                        }

                                        if (wpId == webpart.ID)
                                        {
                                            limitedManager.MoveWebPart(webpart, selectedZone, webpartZoneIndex);
                                            limitedManager.SaveChanges(webpart);
                                            webpartZoneIndex = webpartZoneIndex + 2;
                                            break;
                                        }
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                Logger.TraceToDeveloper("Error while Ordering or Sorting webparts on the page." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper("Error while Saving webparts on the page." + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Reads the gallery item's file as XML text and imports it through the limited manager. It
        /// returns a part that is not yet on the page, or null when any step fails; the failure is
        /// traced.
        /// </summary>
        private WebPart GetWebPart(int Id, SPSite oSiteCollection, SPLimitedWebPartManager webpartManager)
        {
            WebPart webpart = null;
            try
            {
                SPList oWebPartLibrary = oSiteCollection.GetCatalog(SPListTemplateType.WebPartCatalog);
                SPListItem wpToAdd = oWebPartLibrary.GetItemById(Id);
                Stream prt = wpToAdd.File.OpenBinaryStream();
                StreamReader tReader = new StreamReader(prt);
                StringReader sReader = new StringReader(tReader.ReadToEnd());
                XmlReader rdr = XmlReader.Create(sReader);

                string s;
                webpart = webpartManager.ImportWebPart(rdr, out s);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper("Error while GetWebPart with id: " + Id + " , " + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return webpart;
        }

        /// <summary>
        /// Sets the header message and then fills webpartGroups from every item in the site
        /// collection's web part gallery. The personalize message shows when the user fails the
        /// shared-edit test or the scope is user; otherwise the header is hidden. Each gallery file
        /// is imported only to read its title, description and catalog icon.
        /// </summary>
        private void GetMasterWebPartLists()
        {
            try
            {
                string persScope = Request.QueryString["scope"];
                if (CheckUserHaveSharedPermission() == false || persScope.ToLower().Equals("user"))
                {
                    lblHeader.Text = Utilities.GetLocalizedString("$Resources:Shell_WebPartManager_Personalize_Message", Constants.CompanyOnResourceFile);
                    lblHeader.Visible = true;
                    lblHeader.CssClass = "s4-status-s3";
                    lblHeader.Height = 25;
                }
                else
                {
                    lblHeader.Visible = false;
                }
                    WebpartGroup webpartGroup = new WebpartGroup();
                using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                {
                    SPList oWebPartLibrary = oSiteCollection.GetCatalog(SPListTemplateType.WebPartCatalog);
                    if (oWebPartLibrary != null && oWebPartLibrary.BaseType == SPBaseType.DocumentLibrary) //check the catalog exists and is a document library
                    {
                        using (SPWeb webSite = oSiteCollection.RootWeb)
                        {
                            //Get the list of all web parts
                            String currentURL = string.Empty;
                            currentURL = Request.QueryString["Url"];


                            SPFile file = webSite.GetFile(currentURL);

                            // If the target page file does not exist, no gallery parts are listed.
                            if (file.Exists)
                            {
                                // Clone a limited webpart manager (this can be used to get the webparts, zone ids, worth instantiating rather than reusing)
                                using (SPLimitedWebPartManager limitedManager = file.GetLimitedWebPartManager(GetPersonalizationScope()))
                                using (SPWeb managerWeb = limitedManager.Web)
                                {
                                    foreach (SPListItem listItem in oWebPartLibrary.GetItems())
                                    {
                                        if (listItem != null)
                                        {
                                            string wepartImportErrMessage = string.Empty;
                                            XmlReader rdr = null;
                                            try
                                            {
                                                // Items with the same formatted Group text share one
                                                // WebpartGroup. The group is created before the
                                                // import, so an item that then fails to import can
                                                // leave its group empty.
                                                string groupName = listItem.GetFormattedValue("Group");
                                                if (webpartGroups.ContainsKey(groupName))
                                                {
                                                    webpartGroup = webpartGroups[groupName];
                                                }
                                                else
                                                {
                                                    webpartGroup = new WebpartGroup();
                                                    webpartGroup.Webparts = new List<WebPartProperties>();
                                                    webpartGroup.Title = groupName;
                                                    webpartGroups.Add(groupName, webpartGroup);
                                                }
                                                Stream prt = listItem.File.OpenBinaryStream();
                                                StreamReader tReader = new StreamReader(prt);
                                                StringReader sReader = new StringReader(tReader.ReadToEnd());
                                                rdr = XmlReader.Create(sReader);

                                                WebPart webpart = limitedManager.ImportWebPart(rdr, out wepartImportErrMessage);
                                                var webpartToAdd = new WebPartProperties();
                                                // Id is the gallery item ID, the same kind of
                                                // integer ID that GetWebPart looks up when these
                                                // parts are saved.
                                                webpartToAdd.Id = listItem.GetFormattedValue("ID");
                                                webpartToAdd.Title = webpart.Title;
                                                webpartToAdd.Descriptoin = webpart.Description;
                                                if (String.IsNullOrEmpty(webpart.CatalogIconImageUrl))
                                                {
                                                    // Parts without a catalog icon fall back to the
                                                    // generic web part image.
                                                    webpartToAdd.ImageIcon = "/_layouts/images/webpart.gif";
                                                }
                                                else
                                                {
                                                    webpartToAdd.ImageIcon = webpart.CatalogIconImageUrl;
                                                }
                                                webpartGroup.Webparts.Add(webpartToAdd);
                                            }
                                            catch (Exception ex)
                                            {
                                                Logger.TraceToDeveloper("Error while Get all Webpart list " + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper("Error while Get all Webpart list " + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Adds each open web part on the target page to the zone in webZones whose ID matches the
        /// part's zone, then caches webZones. Any failure, including webZones being null, is traced
        /// and leaves the cache unchanged.
        /// </summary>
        private void LoadWebPartsForZone()
        {
            try
            {
                using (SPSite oSiteCollection = new SPSite(SPContext.Current.Site.Url))
                {
                    using (SPWeb webSite = oSiteCollection.RootWeb)
                    {
                        //Get the list of all web parts
                        String currentURL = string.Empty;
                        currentURL = Request.QueryString["Url"];

                        SPFile file = webSite.GetFile(currentURL);

                        // Clone a limited webpart manager (this can be used to get the webparts, zone ids, worth instantiating rather than reusing)
                        using (SPLimitedWebPartManager limitedManager = file.GetLimitedWebPartManager(GetPersonalizationScope()))
                        using (SPWeb managerWeb = limitedManager.Web)
                        {
                            string imageUrl = string.Empty;

                            bool allowLayoutChange = CheckUserHaveSharedPermission();
                            foreach (WebPart webpart in limitedManager.WebParts)
                            {
                                if (!webpart.IsClosed)
                                {
                                    if (String.IsNullOrEmpty(webpart.CatalogIconImageUrl))
                                    {
                                        imageUrl = "/_layouts/images/webpart.gif";
                                    }
                                    else
                                    {
                                        imageUrl = webpart.CatalogIconImageUrl;
                                    }
                                    var webpartToAdd = new WebPartProperties { Id = webpart.ID, Descriptoin = webpart.Description, Title = webpart.Title, WebPart = webpart, ImageIcon = imageUrl, IsShared = webpart.IsShared };
                                    string currPersScope = Request.QueryString["scope"];
                                    // In any scope other than user, a user who passes the
                                    // shared-edit test sees every part with IsShared false. The
                                    // part's own IsShared still picks the sort key below.
                                    if (!currPersScope.ToLower().Equals("user"))
                                    {
                                        if (allowLayoutChange)
                                        {
                                            webpartToAdd.IsShared = false;
                                        }
                                    }
                                    // A part without a title is shown with a localized Untitled
                                    // fallback.
                                    if (string.IsNullOrEmpty(webpartToAdd.Title))
                                    {
                                        webpartToAdd.Title = Utilities.GetLocalizedStringWithDefault("$Resources:Shell_WebPartManager_Selected_WebPart_Untitled_Text", Constants.CompanyOnResourceFile, "Untitled");
                                        if (string.IsNullOrEmpty(webpartToAdd.ImageIcon))
                                        {
                                            webpartToAdd.ImageIcon = "/_layouts/images/Dorveren.CompanyOn/rightpane/icn_placeholder_20x20.png";
                                        }
                                    }
                                    if (string.IsNullOrEmpty(webpartToAdd.ImageIcon))
                                    {
                                        webpartToAdd.ImageIcon = webpartToAdd.WebPart.CatalogIconImageUrl;
                                        if (string.IsNullOrEmpty(webpartToAdd.ImageIcon))
                                        {
                                            webpartToAdd.ImageIcon = "/_layouts/images/webpart.gif";
                                        }
                                    }
                                    foreach (WebZone webZone in webZones)
                                    {
                                        // Zones are matched on their trimmed IDs, and parts in
                                        // zones that are not in webZones are not listed.
                                        if (limitedManager.GetZoneID(webpart).Trim() == webZone.ID.Trim())
                                        {
                                            if (webZone.Webparts == null)
                                            {
                                                webZone.Webparts = new SortedDictionary<int, WebPartProperties>();
                                            }
                                            // The sort key is ZoneIndex times 100, plus 1 for a
                                            // shared part or 2 for a personal part, so at the same
                                            // index the shared part comes first. Example:
                                            // ZoneIndex 3 gives 301 for shared and 302 for
                                            // personal. A later part with a key that is already
                                            // taken is skipped, not overwritten.
                                            if (webpart.IsShared)
                                            {
                                                if (!webZone.Webparts.ContainsKey(webpart.ZoneIndex * 100 + 1))
                                                {
                                                    webZone.Webparts.Add(webpart.ZoneIndex * 100 + 1, webpartToAdd);
                                                }
                                            }
                                            else
                                            {
                                                if (!webZone.Webparts.ContainsKey(webpart.ZoneIndex * 100 + 2))
                                                {
                                                    webZone.Webparts.Add(webpart.ZoneIndex * 100 + 2, webpartToAdd);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Overwrites the application-wide Cache entry named webZones on every first load
                // of this page.
                Cache["webZones"] = webZones;
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper("Error while Get all Webpart by zone " + ex.Message + ex.StackTrace, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Follows the same save path as the savewebparts postback handled in Page_Load.
        /// </summary>
        protected void btnSave_OnClick(Object sender, EventArgs e)
        {
            SaveWebParts();
            Context.Response.Write("<script type=\"text/javascript\">window.frameElement.commitPopup();</script>");
            Context.Response.End();
        }
    }
    /// <summary>
    /// ID and Title travel in the zone JSON to and from the client. Webparts is filled only on the
    /// server, keyed by the ZoneIndex-based sort key.
    /// </summary>
    public class WebZone
    {
        public String ID { get; set; }
        public String Title { get; set; }

        public SortedDictionary<int, WebPartProperties> Webparts { get; set; }
    }

    /// <summary>
    /// Title holds the gallery Group text, and Webparts holds that group's gallery items.
    /// </summary>
    public class WebpartGroup
    {
        public String Id { get; set; }
        public String Title { get; set; }

        public List<WebPartProperties> Webparts { get; set; }
    }

    /// <summary>
    /// CompareTo orders by Title using string.CompareTo, which compares by the current culture.
    /// </summary>
    [Serializable]
    public class WebPartProperties : IComparable<WebPartProperties>
    {
        public String Id { get; set; }
        public String Title { get; set; }
        public String Descriptoin { get; set; }
        public String ImageIcon { get; set; }
        public WebPart WebPart { get; set; }
        public Boolean IsShared { get; set; }

        public int CompareTo(WebPartProperties t)
        {
            return this.Title.CompareTo(t.Title);
        }
    }
}
