/*
 * Renders the site's top navigation shell as raw HTML: a logo link, an application name slot, a
 * list with one item per top navigation node, dividers and a collapse icon, followed by a script
 * block that hands the same data to client-side code. The node order comes from a comma-separated
 * list of node Ids stored in the current user's TopNavOrder field, with unlisted nodes appended in
 * their native order. BuildSiteInfo walks those Ids through AddNavItem, which opens each node's
 * target web in ProcessNavNodeList to collect title, icon and application details into a
 * TopNavInfo. The isHomeMenuItemIncluded field is reset and set during that walk and decides
 * whether a home entry is forced into first place.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using System.Collections;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core.Impl;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Text;
using System.Web.Script.Serialization;
using System.Linq;
using System.Threading;
using constants = Dorveren.CompanyOn.Core.Constants;
using Utilities = Dorveren.CompanyOn.Core.Utilities;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    ///  This is the web control that renders the start menu for the site it
    ///  is placed on.
    /// </summary>
    [ToolboxData("<{0}:WorkspaceNavigationUserControl runat=server></{0}:WorkspaceNavigationUserControl>")]
    [DefaultProperty("Text")]
    public class WorkspaceNavigationUserControl : WebControl
    {
        private string logoUrl = Constants.DefaultCompanyOnIconURL;
        private string powerLogoUrl = Constants.DefaultPoweredByIconURL;
        /// <summary>
        /// Length limit used by GetTruncatedTitle.
        /// </summary>
        private const int MAX_CHARACTERS_IN_TITLE = 20;
        private const string TOPNAV_ERROR_KEY = "$Resources:Shell_TopNav_Generic_Error";

        /// <summary>
        /// Set by AddNavItem when a node targets "/" and reset at the start of each BuildSiteInfo
        /// call; because it is instance state, it is meaningful only within one such call.
        /// </summary>
        private bool isHomeMenuItemIncluded;

        /// <summary>
        /// Overridden this method so that we don't render tags that we are not
        /// interested in
        /// </summary>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// Left empty together with RenderBeginTag so the control emits no wrapping element of its
        /// own (a WebControl otherwise wraps its contents in a span) and RenderContents writes
        /// straight into the surrounding markup.
        /// </summary>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// Render this Web Part to the output parameter specified.
        /// </summary>
        /// <param name="output"> The HTML writer to write out to </param>
        protected override void RenderContents(HtmlTextWriter output)
        {
            // Stays null when the user has no stored order or reading it fails, which makes
            // BuildSiteInfo use the native bar order.
            string[] topNavOrderArray = null;

            // Appended to CSS classes and some ids so that right-to-left cultures get their own
            // styling.
            string directionSuffix = this.IsCurrentLanguageRtl() ? "-rtl" : string.Empty;

            // Get the top nav order from user profile
            try
            {
                // The order lives in the current user's item of the site's user information list,
                // looked up by the user's Id.
                SPList sitesList = SPContext.Current.Site.RootWeb.SiteUserInfoList;

                SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;

                // Get the item
                SPListItem item = sitesList.GetItemById(SPContext.Current.Web.CurrentUser.ID);

                String topNavOrderStr = item["TopNavOrder"] as String;
                if (topNavOrderStr != null)
                {
                    // Ids are kept as strings, and empty entries are kept too: "5,,3" gives "5",
                    // "", "3", and the empty entry matches no node Id, so AddNavItem adds nothing
                    // for it.
                    topNavOrderArray = topNavOrderStr.Split((new string[] { "," }), StringSplitOptions.None);
                }
            }
            catch (Exception)
            {
                // silently suppress when this exception happen.
            }

            try
            {
                // Built before any markup is written, so if it throws, the catch writes only the
                // message and none of the shell.
                TopNavInfo navBarInfo = this.BuildSiteInfo(topNavOrderArray);

                // AddAttribute queues attributes for the next RenderBeginTag, so each group of
                // attributes must come immediately before its tag.
                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-ws-logo" + directionSuffix);
                output.AddAttribute(HtmlTextWriterAttribute.Href, this.GetLogoLink());
                output.RenderBeginTag(HtmlTextWriterTag.Span);

                string logoImageLink = Utilities.AppendResourceUniqueKey(GetLogoImageLink());

                output.AddAttribute(HtmlTextWriterAttribute.Src, logoImageLink);
                output.AddAttribute(HtmlTextWriterAttribute.Width, "32");
                output.AddAttribute(HtmlTextWriterAttribute.Height, "32");
                output.RenderBeginTag(HtmlTextWriterTag.Img);
                output.RenderEndTag();
                output.RenderEndTag();

                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-topnav-appname" + directionSuffix);
                output.AddAttribute(HtmlTextWriterAttribute.Id, "dorverenTopNavAppName" + directionSuffix);
                output.RenderBeginTag(HtmlTextWriterTag.Span);
                output.RenderEndTag();

                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-shell-topnav-divider" + directionSuffix);
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.RenderEndTag();

                // Display Menu
                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-ws-app-list" + directionSuffix);
                output.AddAttribute(HtmlTextWriterAttribute.Id, "dorverenWsAppList");
                output.RenderBeginTag(HtmlTextWriterTag.Ul);
                // Counts rendered items to decide which ones are hidden.
                int ctr = 0;

                foreach (var navNode in navBarInfo.NavInfos)
                {
                    string iconUrl = navNode.IconUrl;

                    iconUrl = Utilities.AppendResourceUniqueKey(iconUrl);

                    output.AddAttribute(HtmlTextWriterAttribute.Title, navNode.Title);
                    output.AddAttribute(HtmlTextWriterAttribute.Rel, navNode.TargetUrl);
                    output.AddAttribute("dorveren-logicalid", navNode.LogicalId);
                    output.AddAttribute("nav-id", Convert.ToString(navNode.Id));

                    var className = "normal";
                    // CurrentSiteName is the title of the node whose web is the current web, so
                    // that item is marked active; titles are compared exactly, so two nodes with
                    // the same title would both be active.
                    if (navNode.Title.Equals(navBarInfo.CurrentSiteName))
                    {
                        className = "active";
                    }

                    output.AddAttribute(HtmlTextWriterAttribute.Class, className);

                    // Items at positions 0 to 6 are shown and the rest are hidden; with ten nodes,
                    // the first seven are visible and the last three get display:none.
                    if (ctr > 6)
                    {
                        output.AddAttribute(HtmlTextWriterAttribute.Style, "display:none;");
                    }

                    output.RenderBeginTag(HtmlTextWriterTag.Li);
                    // The A tag was previously contained within the li tag to provide a background image.
                    // We have to work around this hack by adding the tooltip to the li, and the image to a stylesheet.
                    output.AddAttribute("Title", navNode.Title);
                    // The icon is drawn as the anchor's background image, and the anchor repeats
                    // the li's title, rel, logical id and nav-id attributes.
                    output.AddAttribute(HtmlTextWriterAttribute.Style, "background-image:url('" + iconUrl + "');");
                    output.AddAttribute(HtmlTextWriterAttribute.Class, className);
                    output.AddAttribute(HtmlTextWriterAttribute.Rel, navNode.TargetUrl);
                    output.AddAttribute("dorveren-logicalid", navNode.LogicalId);
                    output.AddAttribute("nav-id", Convert.ToString(navNode.Id));

                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    output.RenderEndTag();
                    output.RenderEndTag();

                    ctr++;
                }
                output.RenderEndTag();

                // Expander 
                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-shell-topnav-divider" + directionSuffix);
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.RenderEndTag();

                output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-wp-collapse-overlay-icon" + directionSuffix);
                output.AddAttribute(HtmlTextWriterAttribute.Id, "wpCollapseOverlayIcon");
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.RenderEndTag();

                // Publish a javascript
                StringBuilder initJs = new StringBuilder();
                initJs.Append("<script type='text/javascript'>");

                // Creates the client namespace objects if the page has not defined them, so the
                // assignments below do not fail; publishAppInfo and publishNavInfo themselves must
                // already exist on the page, or the calls throw.
                initJs.Append("if (typeof dorveren == \"undefined\") {dorveren = {};}if (typeof dorveren.companyon == \"undefined\") {dorveren.companyon = {};}");

                initJs.Append("dorveren.companyon.publishAppInfo(");
                JavaScriptSerializer serializer = new JavaScriptSerializer();
                // Application infos are published keyed by logical id through PublishAppInfo; nav
                // infos are serialized as a list, in display order.
                string jsonText = serializer.Serialize(this.PublishAppInfo(navBarInfo.AppInfos));
                initJs.Append(jsonText);
                initJs.Append(");");

                initJs.Append("dorveren.companyon.publishNavInfo(");
                jsonText = serializer.Serialize(navBarInfo.NavInfos);
                initJs.Append(jsonText);
                initJs.Append(");");

                Dictionary<string, Object> variables = new Dictionary<string, Object>();
                // Values are inserted as raw script text: currentNavNode is serialized so it
                // becomes a quoted string such as "Sales", while the other two are bare true/false
                // literals, with isSharepointApp lowercased because Boolean.ToString gives "True".
                variables.Add("currentNavNode", serializer.Serialize(navBarInfo.CurrentSiteName ?? string.Empty));
                variables.Add("companyOnShellNavExpanded", "true");
                variables.Add("isSharepointApp", Utilities.StringToLower(navBarInfo.IsCurrentSharepointApp.ToString()));

                foreach (string variableName in variables.Keys)
                {
                    initJs.Append("dorveren.companyon.");
                    initJs.Append(variableName);
                    initJs.Append("=");
                    initJs.Append(variables[variableName]);
                    initJs.Append(";");
                }

                initJs.Append("</script>");

                output.Write(initJs.ToString());
            }
            catch (Exception e)
            {
                // Any failure while building or writing replaces the rest of the shell with the
                // exception message in the page.
                output.Write(e.Message);
            }
        }

        /// <summary>
        /// Check if the current language is rtl-compatible
        /// </summary>
        /// <returns>True if the current language is rtl formatted; otherwise, returns false.</returns>
        protected bool IsCurrentLanguageRtl()
        {
            // Taken from the current thread's UI culture.
            return Thread.CurrentThread.CurrentUICulture.TextInfo.IsRightToLeft;
        }

        /// <summary>
        /// Collects the nav entries for the root web's top navigation bar in display order, plus
        /// application details and whether the current web is a SharePoint application.
        /// </summary>
        protected TopNavInfo BuildSiteInfo(string[] topNavOrderArray)
        {
            SPNavigationNodeCollection navBar = SPContext.Current.Site.RootWeb.Navigation.TopNavigationBar;

            // Get all the Application deployed
            IDictionary<string, ApplicationInfo> appInfoMap = new Dictionary<string, ApplicationInfo>();
            appInfoMap = ApplicationDrillbackUtil.GetApplicationInfos();

            // Check if the current web is a SharePoint application
            bool isSharepointApp = true;
            string currentWebId = SPContext.Current.Web.ID.ToString();
            ApplicationInfo appInfo = null;
            // Map keys are braced GUID strings; Guid.ToString yields lowercase, so the lowercase
            // form is tried first and the uppercase one second.
            if (!appInfoMap.TryGetValue("{" + currentWebId + "}", out appInfo))
            {
                appInfoMap.TryGetValue("{" + currentWebId.ToUpper() + "}", out appInfo);
            }
            if (appInfo != null)
            {
                isSharepointApp = appInfo.IsSharepointApp;
            }

            TopNavInfo navInfo = new TopNavInfo();
            navInfo.IsCurrentSharepointApp = isSharepointApp;

            string targetUrl = string.Empty;
            // With this off, an access-denied error while opening a node's target site raises an
            // exception instead of redirecting the user, so that node is logged and skipped.
            SPContext.Current.Site.CatchAccessDeniedException = false;

            this.isHomeMenuItemIncluded = false;

            // Get Home site and other unique sites.
            IDictionary<string, NavNodeInfo> navNodeMap = new Dictionary<string, NavNodeInfo>();

            // navNodeMap, keyed by web Id, keeps one entry per web across all the calls below.
            // User order comes first and nodes not named in it follow in native order; for bar Ids
            // 1, 2, 3, 4 and a stored order "3,1", the result is 3, 1, 2, 4. Stored Ids of deleted
            // nodes match nothing and drop out.
            if (topNavOrderArray != null)
            {
                // Add nav node with the order retrieved from user profile
                foreach (string navItemOrder in topNavOrderArray)
                {
                    this.AddNavItem(navBar, navItemOrder, navInfo, appInfoMap, navNodeMap);
                }

                // Add the remaining nav items that has no custom ordering
                foreach (SPNavigationNode navNode in navBar)
                {
                    if (!topNavOrderArray.Contains(Convert.ToString(navNode.Id)))
                    {
                        this.AddNavItem(navBar, Convert.ToString(navNode.Id), navInfo, appInfoMap, navNodeMap);
                    }
                }
            }
            else
            {
                foreach (SPNavigationNode navNode in navBar)
                {
                    this.AddNavItem(navBar, Convert.ToString(navNode.Id), navInfo, appInfoMap, navNodeMap);
                }
            }

            // Runs after all nodes, since only then is it known whether any node targeted "/"; the
            // home entry is inserted at index 0 with node Id 0, unless the root web was already
            // added through another node.
            if (!this.isHomeMenuItemIncluded)
            {
                // If the home is for some reason not declared in the navigation, render it in the
                // first position anyway so that users aren't stuck.
                targetUrl = "/";

                try
                {
                    this.ProcessNavNodeList(targetUrl, SPContext.Current.Web.ID, navInfo, "Home", 0, appInfoMap, navNodeMap, true);
                }
                catch (Exception exception)
                {
                    Logger.TraceToDeveloper(exception, "Exception while instantiating the SPSite obect while building the navigation.", 0, TraceSeverity.High, constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            return navInfo;
        }

        /// <summary>
        /// Finds the node whose Id, as a string, equals navId and adds an entry for it; an Id with
        /// no matching node adds nothing.
        /// </summary>
        private void AddNavItem(SPNavigationNodeCollection nodes, string navId, TopNavInfo navInfo, IDictionary<string, ApplicationInfo> appInfoMap, IDictionary<string, NavNodeInfo> navNodeMap)
        {
            string targetUrl;

            foreach (SPNavigationNode node in nodes)
            {
                if (Convert.ToString(node.Id) == navId)
                {
                    targetUrl = node.Url.ToString();

                    // handle the home menu item
                    if (targetUrl != null &&
                        targetUrl.Trim().Length > 0 &&
                        Utilities.StringCompare(targetUrl.Trim(), "/"))
                    {
                        // Recorded before the web is opened, so home counts as included even if
                        // processing that node then fails.
                        this.isHomeMenuItemIncluded = true;
                    }

                    // Populate the site nodes
                    try
                    {
                        this.ProcessNavNodeList(targetUrl, SPContext.Current.Web.ID, navInfo, node.Title, node.Id, appInfoMap, navNodeMap, false);
                    }
                    catch (Exception exception)
                    {
                        Logger.TraceToDeveloper(exception, "Exception while instantiating the SPSite obect while building the navigation.", 0, TraceSeverity.High, constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                    // Only the first matching node is processed.
                    break;
                }
            }
        }

        /// <summary>
        /// Cuts titles longer than 20 characters and traces the cut; "Human Resources Portal Site"
        /// (27 characters) becomes "Human Resources Port", and null or empty input gives an empty
        /// string.
        /// </summary>
        private string GetTruncatedTitle(string p)
        {
            string truncated = string.Empty;

            if (!(String.IsNullOrEmpty(p)))
            {
                if (p.Length > MAX_CHARACTERS_IN_TITLE)
                {
                    truncated = p.Substring(0, MAX_CHARACTERS_IN_TITLE);
                    Logger.TraceToDeveloper("nav title - " + p + " has more than 20 characters. Truncated to " + truncated, 0, TraceSeverity.Medium, constants.DorverenCompanyOnLoggingAreaCategory);
                }
                else
                {
                    truncated = p;
                }
            }
            return truncated;
        }

        /// <summary>
        /// Reads the logo image URL property, the value SaveLogoInformations writes to the web
        /// application, falling back to the default when it is unset or empty.
        /// </summary>
        private string GetLogoImageLink()
        {
            string logoUrl = Utilities.GetPropertyRecursive(constants.CompanyOnIconURL);
            if (String.IsNullOrEmpty(logoUrl))
            {
                logoUrl = constants.DefaultCompanyOnIconURL;
                //Property was not found, need to set to default
            }
            return logoUrl;
        }

        /// <summary>
        /// Same lookup for the logo link; RenderContents uses the result as the logo's href.
        /// </summary>
        private string GetLogoLink()
        {
            //Property value
            string powerLogoUrl = Utilities.GetPropertyRecursive(constants.CompanyOnIconLink);

            if (String.IsNullOrEmpty(powerLogoUrl))
            {
                powerLogoUrl = constants.DefaultCompanyOnIconLink;
            }

            return powerLogoUrl;
        }

        /// <summary>
        /// Maps an enabled icon name to its white variant, for example "mail_enabled.png" to
        /// "mail_white.png"; null becomes empty and other names pass through. Replace changes every
        /// occurrence, not only a trailing one.
        /// </summary>
        private string GetSelectedIconUrl(string iconUrl)
        {
            if (iconUrl == null)
            {
                iconUrl = string.Empty;
            }

            int index = iconUrl.IndexOf("_enabled.png");

            if (index != -1)
            {
                iconUrl = iconUrl.Replace("_enabled.png", "_white.png");
            }

            return iconUrl;
        }

        /// <summary>
        /// Builds the GuiNavNodes information.
        /// This method builds the site name, target URL and Title from Sharepoint SPNavigationNode collection which has all the sites
        /// that has been modified to be displayed as site under Start Menu.
        /// </summary>
        /// <param name="targetUrl">It has the targetUrl of the site. This is built off the the SPNavigationNode's targedUrl.</param>
        /// <param name="currentWebId">The ID of the current Sharepoint site.</param>
        /// <param name="navInfo">The top navigation information being built.</param>
        /// <param name="nodeTitle">The Title.</param>
        /// <param name="nodeId">The node ID in the native SPNavigationNodeCollection</param>
        /// <param name="appInfoMap">The IDictionary containing the webId and the corresponding application information.</param>
        /// <param name="navNodeMap">The IDictionary containing the navigation information.</param>
        /// <param name="isFirstIdx">If true, the item is to be displayed as the first item</param>
        private void ProcessNavNodeList(string targetUrl, Guid currentWebId, TopNavInfo navInfo, string nodeTitle, int nodeId, IDictionary<string, ApplicationInfo> appInfoMap, IDictionary<string, NavNodeInfo> navNodeMap, bool isFirstIdx)
        {
            // MakeFullUrl turns the relative target into an absolute URL, and OpenWeb on a site
            // opened by URL returns the web at that URL; if the SPSite constructor throws, the
            // exception goes to the caller, which logs it.
            using (SPSite siteCollection = new SPSite(SPContext.Current.Site.MakeFullUrl(targetUrl)))
            {
                try
                {
                    using (SPWeb currWeb = siteCollection.OpenWeb())
                    {
                        NavNodeInfo navNodeInfo = new NavNodeInfo();

                        string iconUrl = currWeb.SiteLogoUrl;
                        string siteName = currWeb.Name;
                        // A web reached through several nodes is added only once, for the first
                        // node processed; later nodes pointing to it get no entry.
                        if (!navNodeMap.ContainsKey(currWeb.ID.ToString()))
                        {
                            if (currWeb.ID.Equals(currentWebId))
                            {
                                // This title is what marks the active item and is published as
                                // currentNavNode.
                                navInfo.CurrentSiteName = nodeTitle;
                            }

                            string title = nodeTitle;

                            // put the drillback logical id to the structure
                            Guid webId = currWeb.ID;
                            string currWebId = webId.ToString();
                            currWebId = "{" + currWebId + "}";
                            ApplicationInfo currWebInfo = null;
                            // The key is tried lowercase, then uppercase; when only the uppercase
                            // key exists, the first indexer throws KeyNotFoundException and the
                            // catch reads the uppercase key instead.
                            if (appInfoMap.ContainsKey(currWebId) || appInfoMap.ContainsKey(currWebId.ToUpper()))
                            {
                                try
                                {
                                    currWebInfo = appInfoMap[currWebId];
                                }
                                catch (Exception)
                                {
                                    if (currWebInfo == null)
                                    {
                                        currWebInfo = appInfoMap[currWebId.ToUpper()];
                                    }
                                }

                                // This writes into the ApplicationInfo held in the map, so the
                                // shared object now carries this node's target URL.
                                currWebInfo.TargetUrl = targetUrl;
                                navInfo.AppInfos.Add(currWebInfo);
                                navNodeInfo.LogicalId = currWebInfo.LogicalId;
                            }

                            if (String.IsNullOrEmpty(iconUrl))
                            {
                                // Fallback icon when the web has no logo.
                                iconUrl = "/_layouts/images/siteIcon.png";
                            }
                            navNodeInfo.SiteName = siteName;
                            navNodeInfo.TargetUrl = targetUrl;
                            navNodeInfo.Title = title;
                            navNodeInfo.IconUrl = iconUrl;
                            navNodeInfo.Id = nodeId;

                            if (isFirstIdx)
                            {
                                // Used for the forced home entry so it appears first, whatever the
                                // order of the other nodes.
                                navInfo.NavInfos.Insert(0, navNodeInfo);
                            }
                            else
                            {
                                navInfo.NavInfos.Add(navNodeInfo);
                            }

                            // Added only after the entry is built, so a web that fails partway is
                            // not marked as seen and may be tried again by a later node.
                            navNodeMap.Add(currWeb.ID.ToString(), navNodeInfo);
                        }
                    }
                }
                catch (Exception exception)
                {
                    Logger.TraceToDeveloper(exception, "Exception while opening the Web and creating the navigation node.", 0, TraceSeverity.High, constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
        }

        /// <summary>
        /// Converts the collected application infos into a dictionary keyed by LogicalId, with the
        /// method values turned into strings for JSON; a LogicalId that appears twice makes Add
        /// throw, which RenderContents turns into the written error message.
        /// </summary>
        private Dictionary<string, Dictionary<string, object>> PublishAppInfo(List<ApplicationInfo> deployments)
        {
            Dictionary<string, Dictionary<string, object>> appInfo = new Dictionary<string, Dictionary<string, object>>();

            for (int i = 0; i < deployments.Count; i++)
            {
                Dictionary<string, object> driilbackAppInfo = new Dictionary<string, object>();
                ApplicationInfo deployment = deployments[i];
                driilbackAppInfo.Add("logicalId", deployment.LogicalId);
                driilbackAppInfo.Add("favoriteMethod", deployment.FavoritesMethod.ToString());
                driilbackAppInfo.Add("drillbackMethod", deployment.DrillbackMethod.ToString());
                driilbackAppInfo.Add("appInitMessage", deployment.AppInitMessage.ToString());
                driilbackAppInfo.Add("navigationMethod", deployment.NavigationMethod.ToString());
                driilbackAppInfo.Add("targetUrl", deployment.TargetUrl);
                driilbackAppInfo.Add("isSharepointApp", deployment.IsSharepointApp);
                appInfo.Add(deployment.LogicalId, driilbackAppInfo);
            }

            return appInfo;
        }

        /// <summary>
        /// Reads the user's TopNavExpandOnLoad preference: a missing field or empty value means
        /// expand, and otherwise only a value matching "true" does; an anonymous user or any
        /// exception leaves the result false.
        /// </summary>
        private bool IsShellNavExpand()
        {
            bool expand = false;

            try
            {
                if (SPContext.Current.Web.CurrentUser != null)
                {
                    SPList sitesList = SPContext.Current.Site.RootWeb.SiteUserInfoList;
                    SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;
                    // Get the item
                    SPListItem item = sitesList.GetItemById(SPContext.Current.Web.CurrentUser.ID);

                    string prefValue = null;

                    if (item.Fields.ContainsField("TopNavExpandOnLoad"))
                    {
                        prefValue = (string)item["TopNavExpandOnLoad"];
                    }

                    expand = (String.IsNullOrEmpty(prefValue) || Utilities.StringCompare(prefValue, "true"));
                }
            }
            catch (CompanyOnException companyOnException)
            {
                Logger.LogToOperations(companyOnException, 0, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception exception)
            {
                Logger.LogToOperations(exception, 0, EventSeverity.Error, constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return expand;
        }
    }
}
