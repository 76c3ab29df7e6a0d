/*
 * Renders a SharePoint shell navigation bar: a logo link, an empty toggle div, and one item per
 * navigation target, followed by an inline script that hands the same data to client code as JSON.
 * RenderContents gets a TopNavInfo from BuildSiteInfo, which walks the root web's top navigation
 * bar and, through ProcessNavNodeList, opens each target web to collect a NavNodeInfo and any
 * matching ApplicationInfo. One dictionary keyed by web ID is shared across those calls, so each
 * web appears once. The root site is inserted first as "Home" when the navigation settings lack
 * "/". IsShellNavExpand reads a per-user field to pick the expanded or collapsed styling.
 * Rendering failures are logged and replaced by a localized error div, while a failure on one node
 * is logged and that node is left out.
 */
namespace Dorveren.CompanyOn.Core
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Text;
    using System.Web;
    using System.Web.Script.Serialization;
    using System.Web.UI;
    using System.Web.UI.WebControls;

    using Impl;
    using Impl.Common;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.Navigation;
    using Microsoft.SharePoint.Security;

    /// <summary>
    /// Renders the top nav control.
    /// </summary>
    [ToolboxData("<{0}:TopNavigationUserControl runat=server></{0}:TopNavigationUserControl>")]
    [DefaultProperty("Text")]
    public class TopNavigationUserControl : WebControl
    {
        /// <summary>
        /// Max characters in title.
        /// </summary>
        private const int MAX_CHARACTERS_IN_TITLE = 20;

        // Resource keys
        /// <summary>
        /// Top nav error key.
        /// </summary>
        private const string TOPNAV_ERROR_KEY = "$Resources:Shell_TopNav_Generic_Error";

        // Member variables
        /// <summary>
        /// Logo URL.
        /// </summary>
        private string logoUrl = Constants.DefaultCompanyOnIconURL;

        /// <summary>
        /// Powered by logo URL.
        /// </summary>
        private string powerLogoUrl = Constants.DefaultPoweredByIconURL;

        /// <summary>
        /// Initializes a new instance of the <see cref="TopNavigationUserControl"/> class.
        /// </summary>
        public TopNavigationUserControl()
        {
        }

        /// <summary>
        /// Renders the beginning tag.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void RenderBeginTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// Renders the end tag.
        /// </summary>
        /// <param name="writer">The writer.</param>
        public override void RenderEndTag(HtmlTextWriter writer)
        {
        }

        /// <summary>
        /// This method writes the HTML that displays the shell navigation.
        /// The HTML generated includes DIV, DIV Id="dorveren-shellnav-logo", DIV Id="dorveren-shellnav-toggle", and DIV Class="dorveren-shellnav-item navitem-selected"
        /// The method also prepares the application data as JSON and appends it to the HTML STRING as javascript variables.
        /// </summary>
        /// <param name="output">The output.</param>
        protected override void RenderContents(HtmlTextWriter output)
        {
            // Everything is inside one try, so an exception from BuildSiteInfo, the serializer or
            // the writer ends normal rendering and writes the error div instead.
            try
            {
                // BuildSiteInfo opens one SPSite and one SPWeb per navigation entry, so its cost
                // grows with the number of entries.
                TopNavInfo topNavObj = BuildSiteInfo();
                // The same flag sets the container class here and is later emitted as
                // companyOnShellNavExpanded, so the markup and the script variable always agree.
                bool shellNavExpand = this.IsShellNavExpand();
                string divClass = "dorveren-shellnav-container";
                if (shellNavExpand)
                {
                    divClass += " shellnav-expanded";
                }
                else
                {
                    divClass += " shellnav-collapsed";
                }
                output.AddAttribute(HtmlTextWriterAttribute.Class, divClass);
                // This outer container div stays open until the end of the item loop and wraps the
                // logo, the toggle and every item.
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.AddAttribute(HtmlTextWriterAttribute.Id, "dorveren-shellnav-logo");
                output.RenderBeginTag(HtmlTextWriterTag.Div);

                string logoLink = GetLogoLink();
                string logoImageLink = GetLogoImageLink();
                // The resource key is appended only to the image URL; the logo link is used as
                // returned.
                logoImageLink = Utilities.AppendResourceUniqueKey(logoImageLink);

                output.AddAttribute(HtmlTextWriterAttribute.Id, "dorveren-shellnav-logo-link");
                output.AddAttribute(HtmlTextWriterAttribute.Href, logoLink);
                output.AddAttribute(HtmlTextWriterAttribute.Target, "_blank");
                output.RenderBeginTag(HtmlTextWriterTag.A);
                output.AddAttribute(HtmlTextWriterAttribute.Id, "dorveren-shellnav-logo-img");
                output.AddAttribute(HtmlTextWriterAttribute.Src, logoImageLink);
                output.RenderBeginTag(HtmlTextWriterTag.Img);
                // Three closes in order: the img, the anchor, then the logo div, which leaves only
                // the container open.
                output.RenderEndTag();
                output.RenderEndTag();
                output.RenderEndTag();
                
                output.AddAttribute(
                    HtmlTextWriterAttribute.Id,
                    "dorveren-shellnav-toggle"
                );
                // The toggle div has no content; it carries only its id.
                output.RenderBeginTag(HtmlTextWriterTag.Div);
                output.RenderEndTag();

                // Items render in NavInfos order, which is navigation bar order with "Home" at
                // index 0 when it was added by BuildSiteInfo.
                foreach (NavNodeInfo node in topNavObj.NavInfos)
                {
                    string icon = node.IconUrl;
                    string divCssClass = "dorveren-shellnav-item";

                    // Selection compares titles, not web IDs; CurrentSiteName holds the node title
                    // of the current web, and when no node matched it stays unset, Equals returns
                    // false and no item is selected.
                    if (node.Title.Equals(topNavObj.CurrentSiteName))
                    {
                        divCssClass += " navitem-selected";
                        // The selected item swaps its icon, e.g. "/img/app_enabled.png" becomes
                        // "/img/app_white.png"; other file names are kept.
                        icon = this.GetSelectedIconUrl(icon);
                    }

                    // Applied after the swap so the key is attached to the icon URL that is
                    // actually rendered.
                    icon = Utilities.AppendResourceUniqueKey(icon);

                    output.AddAttribute(
                        HtmlTextWriterAttribute.Class,
                        divCssClass
                    );
                    // Carries the application's LogicalId, which ProcessNavNodeList sets only when
                    // the web was found in the application map.
                    output.AddAttribute(
                        "dorveren-logicalid",
                        node.LogicalId
                    );
                    // Each item holds two anchors to the same TargetUrl: an icon link and a text
                    // link.
                    output.RenderBeginTag(HtmlTextWriterTag.Div);

                    output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-shellnav-imglink");
                    output.AddAttribute(HtmlTextWriterAttribute.Href, node.TargetUrl);
                    output.AddAttribute(HtmlTextWriterAttribute.Title, node.Title);
                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    output.AddAttribute(HtmlTextWriterAttribute.Src, icon);
                    output.AddAttribute(HtmlTextWriterAttribute.Alt, node.Title);
                    // The icon is always drawn at 44 by 42 pixels whatever the source image size.
                    output.AddAttribute(HtmlTextWriterAttribute.Width, "44");
                    output.AddAttribute(HtmlTextWriterAttribute.Height, "42");
                    output.RenderBeginTag(HtmlTextWriterTag.Img);
                    output.RenderEndTag();
                    output.RenderEndTag();

                    output.AddAttribute(HtmlTextWriterAttribute.Class, "dorveren-shellnav-link");
                    output.AddAttribute(HtmlTextWriterAttribute.Href, node.TargetUrl);
                    output.AddAttribute(HtmlTextWriterAttribute.Title, node.Title);
                    output.RenderBeginTag(HtmlTextWriterTag.A);
                    string linkText = node.Title;
                    // WriteEncodedText HTML-encodes the title, so markup characters in a
                    // navigation title show as text.
                    output.WriteEncodedText(linkText);
                    output.RenderEndTag();

                    output.RenderEndTag();
                }

                output.RenderEndTag();

                // The script is built as one string and written raw with output.Write;
                // JavaScriptSerializer supplies the quoting of the data inside it.
                StringBuilder strBuilder = new StringBuilder();

                strBuilder.Append("<script type='text/javascript'>");

                // These guards create the dorveren and dorveren.companyon objects only when
                // absent, so objects defined earlier are kept; publishAppInfo and publishNavInfo
                // must already exist on dorveren.companyon or the calls below throw in the
                // browser.
                strBuilder.Append("if (typeof dorveren == \"undefined\") {dorveren = {};}");
                strBuilder.Append("if (typeof dorveren.companyon == \"undefined\") {dorveren.companyon = {};}");

                strBuilder.Append("dorveren.companyon.publishAppInfo(");
                var jsSerializer = new JavaScriptSerializer();
                // PublishAppInfo reshapes the list into a dictionary keyed by LogicalId, so the
                // client receives an object rather than an array.
                string json = jsSerializer.Serialize(PublishAppInfo(topNavObj.AppInfos));
                strBuilder.Append(json);
                strBuilder.Append(");");

                strBuilder.Append("dorveren.companyon.publishNavInfo(");
                // NavInfos is serialized as is, so the client sees each NavNodeInfo's public
                // properties.
                json = jsSerializer.Serialize(topNavObj.NavInfos);
                strBuilder.Append(json);
                strBuilder.Append(");");

                Dictionary<string, object> navVars = new Dictionary<string, object>();
                // Serializing the name makes it a quoted JavaScript string literal, with null
                // becoming an empty string; the other two entries are stored as bare true or false
                // text.
                navVars.Add("currentNavNode", jsSerializer.Serialize(topNavObj.CurrentSiteName ?? string.Empty));
                navVars.Add("companyOnShellNavExpanded", shellNavExpand ? "true" : "false");
                // bool.ToString gives "True" or "False", which is lowercased here so it reads as a
                // JavaScript boolean literal.
                navVars.Add(
                    "isSharepointApp",
                    Utilities.StringToLower(topNavObj.IsCurrentSharepointApp.ToString())
                );

                // Each entry is written as an assignment, e.g.
                // dorveren.companyon.companyOnShellNavExpanded=true;.
                foreach (string variable in navVars.Keys)
                {
                    strBuilder.Append("dorveren.companyon.");
                    strBuilder.Append(variable);
                    strBuilder.Append("=");
                    // Values are written unquoted, so every entry in navVars must already be valid
                    // JavaScript expression text.
                    strBuilder.Append(navVars[variable]);
                    strBuilder.Append(";");
                }
                
                strBuilder.Append("</script>");
                output.Write(strBuilder.ToString());
            }
            catch (System.Exception ex)
            {
                Logger.TraceToDeveloper(
                    ex, 
                    "Exception while rendering the top navigation.", 
                    0, 
                    TraceSeverity.High, 
                    Constants.DorverenCompanyOnLoggingAreaCategory
                );

                // The exception message is passed to the localized resource string as an extra
                // argument.
                string exceptionMessage = Utilities.GetLocalizedString(
                    TOPNAV_ERROR_KEY,
                    Constants.CompanyOnResourceFile,
                    ex.Message
                );

                StringBuilder output_sb = new StringBuilder();
                output_sb.Append("<div class=\"companyon-error\">");
                output_sb.Append(exceptionMessage);
                output_sb.Append("</div>");
                output.Write(output_sb.ToString());
            }
        }

        /// <summary>
        /// Build Site Infromation
        /// </summary>
        /// <returns>TopNavInfo Object</returns>
        protected TopNavInfo BuildSiteInfo()
        {
            // The root web of the current site collection is used, so every subsite gets the same
            // navigation bar.
            SPNavigationNodeCollection topNavigationBar = SPContext.Current.Site.RootWeb.Navigation.TopNavigationBar;
            IDictionary<string, ApplicationInfo> appInfoMap = new Dictionary<string, ApplicationInfo>();            
            // The returned map is keyed by web IDs in braces.
            appInfoMap = ApplicationDrillbackUtil.GetApplicationInfos();
            // A web missing from the application map counts as a SharePoint app.
            bool currentAppIsSharepointApp = true;
            string curWebId = SPContext.Current.Web.ID.ToString();
            ApplicationInfo appInfo = null;
            // Web IDs are stored with braces, e.g. "{" + id + "}", in either case; when the current
            // web is missing from the map, it is treated as a SharePoint app.
            if (!appInfoMap.TryGetValue("{" + curWebId + "}", out appInfo))
            {
                // Guid.ToString yields lower-case hex, so this second lookup covers maps whose
                // keys were stored upper-case.
                appInfoMap.TryGetValue("{" + curWebId.ToUpper() + "}", out appInfo);
            }
            if (appInfo != null)
            {
                currentAppIsSharepointApp = appInfo.IsSharepointApp;
            }

            IEnumerator navEnum = topNavigationBar.GetEnumerator();
            TopNavInfo topNavInfo = new TopNavInfo();
            topNavInfo.IsCurrentSharepointApp = currentAppIsSharepointApp;
            
            SPNavigationNode node = null;
            String navURL = string.Empty;
            // With this false, access denied raises an exception instead of redirecting, so a site
            // the user cannot open is caught and logged per node and simply left out of the bar.
            SPContext.Current.Site.CatchAccessDeniedException = false;
            
            Guid currentWebId = SPContext.Current.Web.ID;
            bool processRootSite = false;
            // This dictionary is shared by every ProcessNavNodeList call below and is what removes
            // duplicate webs.
            IDictionary<string, NavNodeInfo> navNodes = new Dictionary<string, NavNodeInfo>();

            //The below block is used to process all the sites which were added in the 'Navigation Setting'
            while (navEnum.MoveNext())
            {
                node = (SPNavigationNode)navEnum.Current;
                navURL = node.Url.ToString();

                // For example, a node URL of " / " trims to "/" and marks the root site as
                // present, so "Home" is not added a second time.
                if ((navURL != null) && (navURL.Trim().Length > 0) && Utilities.StringCompare(navURL.Trim(), "/"))
                {
                    processRootSite = true;
                    //If we enter here then it means that the root site is present in the navigation settings
                }

                try
                {
                    // isFirstIdx is false, so these nodes are appended in navigation bar order.
                    ProcessNavNodeList(navURL, currentWebId, topNavInfo, node.Title, appInfoMap, navNodes, false);
                }
                catch (System.Exception ex)
                {
                    // Catching per node means an SPSite that cannot be built for one URL does not
                    // stop the remaining nodes.
                    Logger.TraceToDeveloper(
                        ex,
                        "Exception while instantiating the SPSite obect while building the navigation.",
                        0,
                        TraceSeverity.High,
                        Constants.DorverenCompanyOnLoggingAreaCategory
                    );
                }
            }

            // Runs only when no navigation entry equals "/", adding the root web under the fixed
            // title "Home".
            if (!processRootSite)
            {
                //Process / subsite.
                navURL = "/";
                try
                {
                    // isFirstIdx is true, so the root entry is inserted at index 0 ahead of all
                    // navigation bar entries.
                    ProcessNavNodeList(navURL, currentWebId, topNavInfo, "Home", appInfoMap, navNodes, true);
                }
                catch (System.Exception ex)
                {
                    Logger.TraceToDeveloper(
                        ex,
                        "Exception while instantiating the SPSite obect while building the navigation.",
                        0,
                        TraceSeverity.High,
                        Constants.DorverenCompanyOnLoggingAreaCategory
                    );
                }
            }

            return topNavInfo;
        }

        /// <summary>
        /// Gets the truncated title.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <returns>Truncates the title</returns>
        private string GetTruncatedTitle(string title)
        {
            // Null or empty input returns an empty string.
            string truncatedTitle = string.Empty;
            
            // Null condition has to be handled outide this method.
            if (!string.IsNullOrEmpty(title))
            {
                // Establish a restriction of 20 characters per shell bar title;
                // Truncate at 20 characters.
                if (title.Length > MAX_CHARACTERS_IN_TITLE)
                {
                    // For example, a 25-character title keeps its first 20 characters, and the
                    // original is traced at medium severity.
                    truncatedTitle = title.Substring(0, MAX_CHARACTERS_IN_TITLE);
                    Logger.TraceToDeveloper(
                        "nav title - " + title + " has more than 20 characters. Truncated to " + truncatedTitle,
                        0,
                        TraceSeverity.Medium,
                        Constants.DorverenCompanyOnLoggingAreaCategory
                    );                    
                }
                else
                {
                    truncatedTitle = title;
                }
            }
            
            return truncatedTitle;
        }

        /// <summary>
        /// Gets the company on site collection icon.
        /// </summary>
        /// <returns>URL of the CompanyOn Site Icon</returns>
        private string GetLogoImageLink()
        {
            // If nothing is returned the default icon url is used.
            string iconImageLink = Utilities.GetPropertyRecursive(Constants.CompanyOnIconURL);

            // An empty or missing property falls back to the default icon URL.
            if (string.IsNullOrEmpty(iconImageLink))
            {
                iconImageLink = Constants.DefaultCompanyOnIconURL;
            }

            return iconImageLink;
        }

        /// <summary>
        /// Gets the logo link.
        /// </summary>
        /// <returns>URL of the CompanyOn Site IconLink</returns>
        private string GetLogoLink()
        {
            string iconLinkUrl = Utilities.GetPropertyRecursive(Constants.CompanyOnIconLink);

            if (string.IsNullOrEmpty(iconLinkUrl))
            {
                // An empty or missing property falls back to the default logo link.
                iconLinkUrl = Constants.DefaultCompanyOnIconLink;
            }

            return iconLinkUrl;
        }

        /// <summary>
        /// Gets the selected icon URL.
        /// </summary>
        /// <param name="iconUrl">icon url.</param>
        /// <returns>Returns the selected icon URL</returns>
        private string GetSelectedIconUrl(string iconUrl)
        {
            if (iconUrl == null)
            {
                // Null becomes an empty string so IndexOf does not throw; the method then returns
                // "".
                iconUrl = string.Empty;
            }
            int pos = iconUrl.IndexOf("_enabled.png");

            if (pos != -1)
            {
                // Replace swaps every occurrence of "_enabled.png", not only the first.
                iconUrl = iconUrl.Replace("_enabled.png", "_white.png");
            }

            return iconUrl;
        }

        /// <summary>
        /// Processes the nav node list.
        /// </summary>
        /// <param name="targetUrl">The target URL.</param>
        /// <param name="currentWebId">ID of the current web.</param>
        /// <param name="navInfo">The nav info.</param>
        /// <param name="nodeTitle">The node title.</param>
        /// <param name="appInfoMap">App Info Hashmap</param>
        /// <param name="navNodeMap">Nav Node list HashMap</param>
        /// <param name="isFirstIdx">if true add the NavInfo as the first element in the list</param>
        private void ProcessNavNodeList(string targetUrl, Guid currentWebId, TopNavInfo navInfo, string nodeTitle, IDictionary<string, ApplicationInfo> appInfoMap, IDictionary<string, NavNodeInfo> navNodeMap, bool isFirstIdx)
        {
            // MakeFullUrl turns a server-relative URL such as "/" into an absolute one; each call
            // opens its own SPSite and disposes of it through using.
            using (SPSite site = new SPSite(SPContext.Current.Site.MakeFullUrl(targetUrl)))
            {
                try
                {
                    // OpenWeb with no argument opens the web that the constructed URL points to.
                    using (SPWeb web = site.OpenWeb())
                    {
                        NavNodeInfo navNodeInfo = new NavNodeInfo();

                        string webIconUrl = web.SiteLogoUrl;
                        // Name is the web's URL segment rather than its display title, and it is
                        // empty for a root web.
                        string siteTitle = web.Name;

                        // Entries are keyed by the web's ID, so a second navigation node that
                        // resolves to the same web is skipped; this is also why the root site is
                        // not added twice when "/" is already in the navigation settings.
                        if (!navNodeMap.ContainsKey(web.ID.ToString()))
                        {
                            // The current site is matched by web ID, but CurrentSiteName is set
                            // to the node title, because RenderContents selects a node by
                            // comparing its Title against this value.
                            if (web.ID.Equals(currentWebId))
                            {
                                navInfo.CurrentSiteName = nodeTitle;
                            }

                            string nodeTitleInFull = nodeTitle;


                            string webId = web.ID.ToString();

                            // Braced form, matching the key format used by BuildSiteInfo.
                            webId = "{" + webId + "}";
                            ApplicationInfo appInfo = null;

                            // Either the lower-case or the upper-case braced key counts as a
                            // match.
                            if (appInfoMap.ContainsKey(webId) || appInfoMap.ContainsKey(webId.ToUpper()))
                            {
                                try
                                {
                                    // The indexer throws when only the upper-case key exists, and
                                    // the catch then reads that key instead.
                                    appInfo = appInfoMap[webId];
                                }
                                catch (Exception)
                                {
                                    if (appInfo == null)
                                    {
                                        appInfo = appInfoMap[webId.ToUpper()];
                                    }
                                }
                                // TargetUrl is written onto the ApplicationInfo object from the
                                // map, and PublishAppInfo later emits it as targetUrl.
                                appInfo.TargetUrl = targetUrl;
                                navInfo.AppInfos.Add(appInfo);
                                // LogicalId is set only for webs found in the application map;
                                // other items carry no application data.
                                navNodeInfo.LogicalId = appInfo.LogicalId;
                            }

                            if (string.IsNullOrEmpty(webIconUrl))
                            {
                                // Webs without their own logo get the generic site icon.
                                webIconUrl = "/_layouts/images/siteIcon.png";
                            }

                            navNodeInfo.SiteName = siteTitle;
                            navNodeInfo.TargetUrl = targetUrl;
                            navNodeInfo.Title = nodeTitleInFull;
                            navNodeInfo.IconUrl = webIconUrl;
                            if (isFirstIdx)
                            {
                                // Index 0 keeps the root "Home" entry first even though it is
                                // processed after every other node.
                                navInfo.NavInfos.Insert(0, navNodeInfo);
                            }
                            else
                            {
                                navInfo.NavInfos.Add(navNodeInfo);
                            }

                            // Recorded after the node is added, so a later entry resolving to the
                            // same web is skipped.
                            navNodeMap.Add(web.ID.ToString(), navNodeInfo);
                        }
                    }
                }
                catch (System.Exception ex)
                {
                    // Failures opening the web or building the node are logged and that node is
                    // left out; SPSite construction errors reach the caller's catch instead.
                    Logger.TraceToDeveloper(
                        ex,
                        "Exception while opening the Web and creating the navigation node.",
                        0,
                        TraceSeverity.High,
                        Constants.DorverenCompanyOnLoggingAreaCategory
                    );
                }
            }
        }

        /// <summary>
        /// Creates the json.
        /// </summary>
        /// <param name="deployments">list of deployments.</param>
        /// <returns>Dictionary with the keys and values to publish</returns>
        private Dictionary<string, Dictionary<string, object>> PublishAppInfo(List<ApplicationInfo> deployments)
        {
            Dictionary<string, Dictionary<string, object>> payload = null;
            payload = new Dictionary<string, Dictionary<string, object>>();

            for (int i = 0; i < deployments.Count; i++)
            {
                Dictionary<string, object> appInfo = new Dictionary<string, object>();
                ApplicationInfo deployment = deployments[i];
                appInfo.Add("logicalId", deployment.LogicalId);
                // These four settings are emitted as their ToString text.
                appInfo.Add("favoriteMethod", deployment.FavoritesMethod.ToString());
                appInfo.Add("drillbackMethod", deployment.DrillbackMethod.ToString());
                appInfo.Add("appInitMessage", deployment.AppInitMessage.ToString());
                appInfo.Add("navigationMethod", deployment.NavigationMethod.ToString());
                appInfo.Add("targetUrl", deployment.TargetUrl);
                appInfo.Add("isSharepointApp", deployment.IsSharepointApp);
                // Dictionary.Add throws on a repeated LogicalId, which would reach
                // RenderContents's catch and replace the bar with the error div.
                payload.Add(deployment.LogicalId, appInfo);
            }

            return payload;
        }

        /// <summary>
        /// Whether or not to expand the shell navigation. Default is true.
        /// </summary>
        /// <returns>Shell Nav Expand</returns>
        private bool IsShellNavExpand()
        {
            // Anonymous users and any caught failure give false; for a signed-in user, a missing
            // or empty field gives true.
            bool expand = false;

            try
            {
                // The session is gone because the user is anonymous, save time
                if (null != SPContext.Current.Web.CurrentUser)
                {
                    // The per-user setting is read from the site collection's user information
                    // list on the root web.
                    SPList userInformationList = SPContext.Current.Site.RootWeb.SiteUserInfoList;
                    bool allowUnsafeUpdates = SPContext.Current.Site.RootWeb.AllowUnsafeUpdates;
                    // AllowUnsafeUpdates is set true only around the item lookup, and the finally
                    // restores the saved value even if GetItemById throws.
                    SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;
                    SPListItem item;
                    try
                    {
                        // An exception here, for example when the list has no item with this
                        // user's ID, lands in the catch below and the result stays false.
                        item = userInformationList.GetItemById(SPContext.Current.Web.CurrentUser.ID);
                    }
                    finally
                    {
                        SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = allowUnsafeUpdates;
                    }
                    string userIsInformed = null;
                    // Sites whose user list lacks this field leave the value null, which counts as
                    // expanded.
                    if (item.Fields.ContainsField("TopNavExpandOnLoad"))
                    {
                        userIsInformed = (string)item["TopNavExpandOnLoad"];
                    }

                    // For example, an empty value gives true, "true" gives true, and "false" gives
                    // false.
                    expand = string.IsNullOrEmpty(userIsInformed) || Utilities.StringCompare(userIsInformed, "true");
                }
            }
            catch (CompanyOnException cx)
            {
                // CompanyOnException and every other exception get the same handling: logged to
                // operations at error severity, with the method returning false.
                Logger.LogToOperations(cx, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (System.Exception ex)
            {
                Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return expand;
        }
    }
}
