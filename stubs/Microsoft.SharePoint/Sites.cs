// Stand-in for SharePoint's server object model (Microsoft.SharePoint.dll): site collections, webs,
// the request context and elevation, kept in memory. SharePoint is a host program and is not rebuilt;
// only the members the parts call are here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Navigation;
using Microsoft.SharePoint.WebPartPages;

namespace Microsoft.SharePoint
{
    public partial class SPSite : IDisposable
    {
        internal List<SPWeb> webs = new List<SPWeb>();
        private readonly SPSite stored;

        internal SPSite(SPWebApplication webApplication, string url, SPUser owner)
        {
            stored = this;
            ID = Guid.NewGuid();
            WebApplication = webApplication;
            Url = url.TrimEnd('/');
            Features = new SPFeatureCollection(this);
            RootWeb = new SPWeb(this, null, "", owner == null ? "" : owner.Name);
            RootWeb.CurrentUser = owner;
            if (owner != null)
            {
                RootWeb.AddUser(owner);
            }
        }

        /// <summary>Opens the stored site collection whose URL starts the given one.</summary>
        public SPSite(string requestUrl) : this(Find(s => requestUrl.StartsWith(s.Url, StringComparison.OrdinalIgnoreCase), requestUrl))
        {
            this.requestUrl = requestUrl;
        }

        private readonly string requestUrl;

        public SPSite(Guid id) : this(Find(s => s.ID == id, id.ToString()))
        {
        }

        private SPSite(SPSite site)
        {
            stored = site.stored;
            ID = site.ID;
            Url = site.Url;
            WebApplication = site.WebApplication;
            Features = site.Features;
            RootWeb = site.RootWeb;
            webs = site.webs;
        }

        private static SPSite Find(Func<SPSite, bool> match, string what)
        {
            SPSite site = SPFarm.Local.AllSites.Where(match).OrderByDescending(s => s.Url.Length).FirstOrDefault();
            if (site == null)
            {
                throw new System.IO.FileNotFoundException("The site " + what + " could not be found.");
            }
            return site;
        }

        public Guid ID { get; private set; }
        public string Url { get; private set; }
        public string ServerRelativeUrl => new Uri(Url).AbsolutePath;
        public SPWeb RootWeb { get; private set; }
        public SPWebApplication WebApplication { get; private set; }
        public SPContentDatabase ContentDatabase => contentDatabase ?? (contentDatabase = new SPContentDatabase("WSS_Content", Environment.MachineName));
        private SPContentDatabase contentDatabase;
        public SPFeatureCollection Features { get; private set; }
        public SPWebCollection AllWebs => new SPWebCollection(webs);
        public bool AllowUnsafeUpdates { get; set; }
        public bool CatchAccessDeniedException { get; set; }
        public SPRoleDefinitionCollection RoleDefinitions => RootWeb.RoleDefinitions;

        /// <summary>The web at the URL the site was opened with (the deepest web that URL lies in), else the root web.</summary>
        public SPWeb OpenWeb()
        {
            return requestUrl == null ? RootWeb
                : webs.Where(w => requestUrl.TrimEnd('/').Equals(w.Url, StringComparison.OrdinalIgnoreCase) || requestUrl.StartsWith(w.Url + "/", StringComparison.OrdinalIgnoreCase))
                      .OrderByDescending(w => w.Url.Length).FirstOrDefault() ?? RootWeb;
        }

        /// <summary>The web at the server-relative URL, or at the URL relative to the site collection (no leading "/").</summary>
        public SPWeb OpenWeb(string serverRelativeUrl)
        {
            // A relative URL is joined to the site collection's server-relative path here, so
            // "sub" opens the web at that path under the site collection; no web is opened by URL
            // alone as in SharePoint, and only webs already held in this site are found.
            string path = (serverRelativeUrl.StartsWith("/") ? serverRelativeUrl : ServerRelativeUrl.TrimEnd('/') + "/" + serverRelativeUrl).TrimEnd('/');
            return webs.FirstOrDefault(w => w.ServerRelativeUrl.TrimEnd('/').Equals(path, StringComparison.OrdinalIgnoreCase)) ?? throw new System.IO.FileNotFoundException(serverRelativeUrl);
        }

        public SPWeb OpenWeb(Guid id)
        {
            return AllWebs[id];
        }

        public SPFile GetFile(string url)
        {
            return RootWeb.GetFile(url);
        }

        /// <summary>The site's gallery of that type (the web part gallery), made on first use.</summary>
        public SPList GetCatalog(SPListTemplateType typeCatalog)
        {
            SPList catalog = RootWeb.Lists.Cast<SPList>().FirstOrDefault(l => l.BaseTemplate == typeCatalog);
            // Whatever catalog type is asked for, a missing one is made here as a list titled "Web
            // Part Gallery"; SharePoint instead returns the gallery of that type that the site
            // already has.
            return catalog ?? RootWeb.Lists[RootWeb.Lists.Add("Web Part Gallery", "", typeCatalog)];
        }

        public string MakeFullUrl(string serverRelativeUrl)
        {
            return new Uri(new Uri(Url), serverRelativeUrl).ToString().TrimEnd('/');
        }

        public void Delete()
        {
            SPFarm.Local.AllSites.Remove(stored);
        }

        /// <summary>
        /// Empty here, unlike SharePoint, where Dispose releases the site collection's unmanaged
        /// resources; a site stays usable after it.
        /// </summary>
        public void Dispose()
        {
        }
    }

    public partial class SPWeb : IDisposable
    {
        internal SPWeb(SPSite site, SPWeb parent, string name, string title)
        {
            Site = site;
            ParentWeb = parent;
            Name = name;
            Title = title;
            ID = Guid.NewGuid();
            Lists = new SPListCollection(this);
            Fields = new SPFieldCollection();
            ContentTypes = new SPContentTypeCollection(this);
            Webs = new SPWebCollection(new List<SPWeb>()) { Owner = this };
            Features = new SPFeatureCollection(this);
            RoleDefinitions = parent == null ? new SPRoleDefinitionCollection(this) : parent.RoleDefinitions;
            Navigation = new SPNavigation(this);
            SupportedUICultures = new List<CultureInfo> { CultureInfo.GetCultureInfo((int)Language) };
            site.webs.Add(this);
            if (parent == null)
            {
                SiteUserInfoList = Lists[Lists.Add("User Information List", "", SPListTemplateType.UserInformation)];
                SiteUserInfoList.Hidden = true;
                Fields.AddBuiltIn("Title", SPFieldType.Text);
                // The built-in "Keywords" site column of the root web (a document's keywords).
                SPField keywords = Fields.CreateNewField("Note", "Keywords");
                keywords.Id = new Guid("b66e9b50-a28e-469b-b1a0-af0e45486874");
                Fields.Add(keywords);
            }
        }

        public Guid ID { get; private set; }
        public SPSite Site { get; private set; }
        public SPWeb ParentWeb { get; private set; }
        public string Name { get; private set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public bool IsRootWeb => ParentWeb == null;
        public string ServerRelativeUrl => ParentWeb == null ? Site.ServerRelativeUrl : (ParentWeb.ServerRelativeUrl.TrimEnd('/') + "/" + Name);
        public string Url => Site.MakeFullUrl(ServerRelativeUrl);
        public string WebTemplate { get; internal set; }
        public SPListCollection Lists { get; private set; }
        public SPFieldCollection Fields { get; private set; }
        public SPContentTypeCollection ContentTypes { get; private set; }
        public SPWebCollection Webs { get; private set; }
        public SPFeatureCollection Features { get; private set; }
        public SPNavigation Navigation { get; private set; }
        public SPList SiteUserInfoList { get; private set; }
        public SPUser CurrentUser { get; set; }
        public SPRegionalSettings RegionalSettings { get; set; } = new SPRegionalSettings();
        public SPUserCollection SiteUsers => Site.RootWeb == this ? (siteUsers = siteUsers ?? new SPUserCollection()) : Site.RootWeb.SiteUsers;
        private SPUserCollection siteUsers;
        public SPGroupCollection SiteGroups => Site.RootWeb == this ? (siteGroups = siteGroups ?? new SPGroupCollection()) : Site.RootWeb.SiteGroups;
        private SPGroupCollection siteGroups;
        public SPRoleDefinitionCollection RoleDefinitions { get; private set; }
        public SPRoleAssignmentCollection RoleAssignments { get; } = new SPRoleAssignmentCollection();
        public bool HasUniqueRoleAssignments { get; private set; }
        public bool AllowUnsafeUpdates { get; set; }
        public string MasterUrl { get; set; }
        public string CustomMasterUrl { get; set; }
        public string SiteLogoUrl { get; set; }
        public uint Language { get; internal set; } = 1033;
        public CultureInfo Locale => CultureInfo.GetCultureInfo((int)Language);
        public CultureInfo UICulture => CultureInfo.GetCultureInfo((int)Language);
        public bool IsMultilingual { get; set; }
        public SPUserResource TitleResource { get; } = new SPUserResource();
        public SPUserResource DescriptionResource { get; } = new SPUserResource();
        public SPFileCollection Files => RootFolder.Files;

        /// <summary>The permission levels the current user holds on the web, directly or through groups.</summary>
        public SPRoleDefinitionBindingCollection AllRolesForCurrentUser => RoleAssignments.RolesOf(CurrentUser, Site.RootWeb.RoleAssignments);
        public IEnumerable<CultureInfo> SupportedUICultures { get; private set; }
        /// <summary>The web's own property bag (string values).</summary>
        public SPPropertyBag Properties { get; } = new SPPropertyBag();
        /// <summary>All properties of the web, including those set through SetProperty.</summary>
        public Hashtable AllProperties { get; } = new Hashtable();
        public SPFolder RootFolder => rootFolder = rootFolder ?? new SPFolder(this, null, null, "");
        private SPFolder rootFolder;

        /// <summary>Item receivers that features bound to all lists of a template in this web.</summary>
        internal readonly Dictionary<SPListTemplateType, SPEventReceiverDefinitionCollection> TemplateReceivers = new Dictionary<SPListTemplateType, SPEventReceiverDefinitionCollection>();

        public void AddSupportedUICulture(CultureInfo culture)
        {
            if (!SupportedUICultures.Contains(culture))
            {
                ((List<CultureInfo>)SupportedUICultures).Add(culture);
            }
        }

        public void SetProperty(object key, object value)
        {
            AllProperties[key] = value;
        }

        public object GetProperty(object key)
        {
            return AllProperties[key];
        }

        public void DeleteProperty(object key)
        {
            AllProperties.Remove(key);
        }

        /// <summary>
        /// The argument is ignored here: only the flag is set and no role assignments are copied,
        /// whereas SharePoint copies the parent's assignments when it is true.
        /// </summary>
        public void BreakRoleInheritance(bool copyRoleAssignments)
        {
            HasUniqueRoleAssignments = true;
        }

        public bool DoesUserHavePermissions(SPBasePermissions permissions)
        {
            return CurrentUser != null && (CurrentUser.IsSiteAdmin || RoleAssignments.Grants(CurrentUser, permissions) || Site.RootWeb.RoleAssignments.Grants(CurrentUser, permissions));
        }

        public SPUser EnsureUser(string logonName)
        {
            SPUser user = SiteUsers.Cast<SPUser>().FirstOrDefault(u => u.LoginName.Equals(logonName, StringComparison.OrdinalIgnoreCase));
            if (user == null)
            {
                user = new SPUser(logonName, logonName, false);
                AddUser(user);
            }
            return user;
        }

        /// <summary>Adds a user to the site collection, with its item in the user information list.</summary>
        internal void AddUser(SPUser user)
        {
            SiteUsers.Add(user);
            SPList userInfoList = Site.RootWeb.SiteUserInfoList;
            var item = new SPListItem(userInfoList) { ID = user.ID };
            item["Title"] = user.Name;
            item.Update();
        }

        public SPList GetList(string strUrl)
        {
            string path = strUrl.TrimEnd('/');
            return Lists.Cast<SPList>().FirstOrDefault(l => l.RootFolder.ServerRelativeUrl.Equals(path, StringComparison.OrdinalIgnoreCase)
                                                            || l.RootFolder.Url.Equals(path.Trim('/'), StringComparison.OrdinalIgnoreCase))
                   ?? throw new System.IO.FileNotFoundException(strUrl);
        }

        public SPListCollection GetListsOfType(SPBaseType baseType)
        {
            return new SPListCollection(this, Lists.Cast<SPList>().Where(l => l.BaseType == baseType));
        }

        public SPFolder GetFolder(string strUrl)
        {
            // A full URL ("http://server/sites/...") stands for its server-relative path.
            string path = (strUrl.StartsWith("http", StringComparison.OrdinalIgnoreCase) ? Uri.UnescapeDataString(new Uri(strUrl).AbsolutePath) : strUrl).Trim('/');
            string relative = ServerRelativeUrl.Trim('/');
            if (relative.Length > 0 && path.StartsWith(relative + "/", StringComparison.OrdinalIgnoreCase))
            {
                path = path.Substring(relative.Length + 1);
            }
            foreach (SPList list in Lists)
            {
                SPFolder folder = list.RootFolder.Find(path);
                if (folder != null)
                {
                    return folder;
                }
            }
            return path.Length == 0 ? RootFolder : new SPFolder(this, null, null, path);
        }

        public SPFile GetFile(string strUrl)
        {
            string path = strUrl.Replace('\\', '/');
            int slash = path.LastIndexOf('/');
            SPFolder folder = GetFolder(slash < 0 ? "" : path.Substring(0, slash));
            return folder.Files[path.Substring(slash + 1)] ?? new SPFile(folder, path.Substring(slash + 1), null);
        }

        public SPLimitedWebPartManager GetLimitedWebPartManager(string fullOrRelativeUrl, System.Web.UI.WebControls.WebParts.PersonalizationScope scope)
        {
            return GetFile(fullOrRelativeUrl).GetLimitedWebPartManager(scope);
        }

        /// <summary>
        /// Empty: changes to a web take effect in memory at once, while SharePoint writes them to
        /// the content database only here.
        /// </summary>
        public void Update()
        {
        }

        /// <summary>
        /// Only this web is removed; its sub-webs stay in the site's list. SharePoint refuses to
        /// delete a web that still has sub-webs.
        /// </summary>
        public void Delete()
        {
            Site.webs.Remove(this);
            if (ParentWeb != null)
            {
                ParentWeb.Webs.webs.Remove(this);
            }
        }

        public void Dispose()
        {
        }

        public override string ToString()
        {
            return Title;
        }
    }

    public class SPWebCollection : IEnumerable<SPWeb>
    {
        internal readonly List<SPWeb> webs;

        internal SPWebCollection(List<SPWeb> webs)
        {
            this.webs = webs;
        }

        public int Count => webs.Count;
        public SPWeb this[int index] => webs[index];
        public SPWeb this[Guid id] => webs.FirstOrDefault(w => w.ID == id) ?? throw new System.IO.FileNotFoundException(id.ToString());

        /// <summary>Creates a sub-site of the web that owns this collection.</summary>
        public SPWeb Add(string strWebUrl, string strTitle, string strDescription, uint nLCID, string strWebTemplate, bool useUniquePermissions, bool bConvertIfThere)
        {
            if (Owner == null)
            {
                // A site collection's AllWebs: the URL is relative to the site collection, so the root web is the parent.
                return webs[0].Site.RootWeb.Webs.Add(strWebUrl, strTitle, strDescription, nLCID, strWebTemplate, useUniquePermissions, bConvertIfThere);
            }
            SPWeb parent = Owner;
            var web = new SPWeb(parent.Site, parent, strWebUrl.Trim('/'), strTitle) { Description = strDescription, Language = nLCID, WebTemplate = strWebTemplate };
            if (useUniquePermissions)
            {
                web.BreakRoleInheritance(false);
            }
            if (strWebTemplate != null && strWebTemplate.StartsWith("STS", StringComparison.OrdinalIgnoreCase))
            {
                // A team site comes with its home page, the welcome page that holds its web parts.
                web.RootFolder.Files.Add("default.aspx", new byte[0], false);
                web.RootFolder.WelcomePage = "default.aspx";
            }
            webs.Add(web);
            return web;
        }

        internal SPWeb Owner;

        public IEnumerator<SPWeb> GetEnumerator()
        {
            return webs.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>String property bag of a web.</summary>
    public class SPPropertyBag : StringDictionary
    {
        /// <summary>
        /// Empty: the bag's values are live at once, whereas SharePoint saves them only on Update.
        /// </summary>
        public void Update()
        {
        }
    }

    /// <summary>The request's context. The host that plays SharePoint's part sets Current for each request.</summary>
    public partial class SPContext
    {
        [ThreadStatic]
        private static SPContext current;

        /// <summary>
        /// SharePoint's Current has no setter and comes from the HTTP request; here it is per
        /// thread, so a thread sees only the context set on that thread, and null otherwise.
        /// </summary>
        public static SPContext Current
        {
            get { return current; }
            set { current = value; }
        }

        public static SPContext GetContext(SPWeb web)
        {
            return new SPContext { Web = web };
        }

        public SPWeb Web { get; set; }
        public SPSite Site => Web.Site;
        public SPListItem ListItem { get; set; }
    }

    public enum SPControlMode
    {
        Invalid,
        Display,
        Edit,
        New
    }

    public static class SPSecurity
    {
        public delegate void CodeToRunElevated();

        /// <summary>Runs the code at once: this in-memory host has no other account to switch to.</summary>
        public static void RunWithElevatedPrivileges(CodeToRunElevated secureCode)
        {
            // The delegate runs as the current user with no change of identity, so permission
            // checks inside it give the same results as outside; SharePoint would run it as the
            // application pool account.
            secureCode();
        }
    }

    public class SPException : Exception
    {
        public SPException()
        {
        }

        public SPException(string message) : base(message)
        {
        }

        public SPException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
