using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Security.Claims;
using System.Text;
using System.Web;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Administration.Claims;
using Microsoft.SharePoint.Utilities;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Helpers shared by the workspace parts: localized strings, the property bags of the farm, web
    /// application and site collection, the workspace user settings, roles and groups, and the URLs
    /// and resources that pages write.
    /// </summary>
    public static class Utilities
    {
        private const string ResourcePrefix = "$Resources:";
        private const string ResourceVersionParameter = "resourceVersion";
        private const string DefaultCssPath = "/_layouts/Dorveren.CompanyOn/CSS/";
        private const string GraphicTypeField = "Graphic Type";
        private const string GraphicNameField = "Graphic Name";
        private const string ThemeField = "Theme";
        private const string DefaultClientLogUploadInterval = "15";

        #region Localized strings

        /// <summary>
        /// The text of a "$Resources:key" in the resource file for the current UI culture, filled
        /// with args; the key itself when no file holds it.
        /// </summary>
        public static string GetLocalizedString(string key, string resourceFile, params object[] args)
        {
            string value = SPUtility.GetLocalizedString(key, resourceFile, (uint)CultureInfo.CurrentUICulture.LCID);
            return Format(value, args);
        }

        /// <summary>
        /// As GetLocalizedString, but defaultValue when the resource file has no text for the key.
        /// </summary>
        public static string GetLocalizedStringWithDefault(string key, string resourceFile, string defaultValue, params object[] args)
        {
            string value = SPUtility.GetLocalizedString(key, resourceFile, (uint)CultureInfo.CurrentUICulture.LCID);
            if (string.IsNullOrEmpty(value) || value == key)
            {
                value = defaultValue;
            }
            return Format(value, args);
        }

        private static string Format(string value, object[] args)
        {
            return value == null || args == null || args.Length == 0 ? value : string.Format(CultureInfo.CurrentCulture, value, args);
        }

        /// <summary>
        /// A block that shows the localized message of a workspace error; message is traced with it.
        /// </summary>
        public static HtmlGenericControl GetErrorControl(CompanyOnException exception, string message)
        {
            return ErrorControl(exception, message, exception.LocalizedMessage);
        }

        /// <summary>A block that shows the CompanyOn resource text of the key, or defaultMessage.</summary>
        public static HtmlGenericControl GetErrorControl(Exception exception, string resourceKey, string defaultMessage)
        {
            return GetErrorControl(exception, resourceKey, Constants.CompanyOnResourceFile, defaultMessage);
        }

        /// <summary>A block that shows the text of the key in the resource file, or defaultMessage.</summary>
        public static HtmlGenericControl GetErrorControl(Exception exception, string resourceKey, string resourceFile, string defaultMessage)
        {
            return ErrorControl(exception, defaultMessage, GetLocalizedStringWithDefault(ResourcePrefix + resourceKey, resourceFile, defaultMessage));
        }

        private static HtmlGenericControl ErrorControl(Exception exception, string message, string text)
        {
            Logger.TraceToDeveloper(exception, message, 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            var control = new HtmlGenericControl("div");
            control.Attributes.Add("class", "ms-error");
            control.InnerText = text;
            return control;
        }

        #endregion

        #region Strings and URLs

        public static string StringToLower(string value)
        {
            return value == null ? null : value.ToLowerInvariant();
        }

        public static bool StringCompare(this string first, string second)
        {
            return string.Equals(first, second, StringComparison.Ordinal);
        }

        public static bool StringStartsWith(this string value, string start)
        {
            return value != null && start != null && value.StartsWith(start, StringComparison.Ordinal);
        }

        public static bool StringEndsWith(this string value, string end)
        {
            return value != null && end != null && value.EndsWith(end, StringComparison.Ordinal);
        }

        /// <summary>The value escaped for a URL; empty for null.</summary>
        public static string EscapeDataString(string value)
        {
            return value == null ? string.Empty : Uri.EscapeDataString(value);
        }

        /// <summary>The value escaped for a JavaScript string literal, without the quotes.</summary>
        public static string EncodeJsString(string value)
        {
            return HttpUtility.JavaScriptStringEncode(value);
        }

        /// <summary>A key that changes with each build of this assembly, so browsers fetch new resources.</summary>
        public static string GetResourceUniqueKey()
        {
            return typeof(Utilities).Assembly.ManifestModule.ModuleVersionId.ToString("N");
        }

        public static string AppendResourceUniqueKey(string url)
        {
            return AppendParameter(url, ResourceVersionParameter + "=" + GetResourceUniqueKey());
        }

        /// <summary>Link tags for the comma-separated style sheets in the CompanyOn CSS folder.</summary>
        public static string GetCSSFiles(string cssFileNames, string uniqueKey)
        {
            return GetCSSFiles(cssFileNames, DefaultCssPath, uniqueKey);
        }

        /// <summary>Link tags for the comma-separated style sheets in the folder of path.</summary>
        public static string GetCSSFiles(string cssFileNames, string path, string uniqueKey)
        {
            string folder = string.IsNullOrEmpty(path) ? DefaultCssPath : path.TrimEnd('/') + "/";
            var links = new StringBuilder();
            foreach (string name in cssFileNames.Split(',').Select(n => n.Trim()).Where(n => n.Length > 0))
            {
                links.Append("<link rel='stylesheet' type='text/css' href='")
                     .Append(AppendParameter(folder + name, ResourceVersionParameter + "=" + uniqueKey))
                     .Append("' />");
            }
            return links.ToString();
        }

        /// <summary>The URL with the logical id of the application as its LogicalId parameter.</summary>
        public static string AppendLogicalIdToUrl(string url, string logicalId)
        {
            return string.IsNullOrEmpty(logicalId) ? url : AppendParameter(url, "LogicalId=" + EscapeDataString(logicalId));
        }

        /// <summary>
        /// The URL with the current user's language and theme, then the given parameters
        /// ("name=value&amp;...", already escaped).
        /// </summary>
        public static string AppendCompanionParametersToUrl(string url, string companionParameters)
        {
            url = AppendParameter(url, "dorverenLanguage=" + EscapeDataString(CultureInfo.CurrentUICulture.Name));
            url = AppendParameter(url, "dorverenTheme=" + EscapeDataString(GetCurrentUserTheme()));
            return string.IsNullOrEmpty(companionParameters) ? url : AppendParameter(url, companionParameters.TrimStart('?', '&'));
        }

        private static string AppendParameter(string url, string parameter)
        {
            if (url == null)
            {
                return null;
            }
            if (!url.Contains("?"))
            {
                return url + "?" + parameter;
            }
            return url.EndsWith("?", StringComparison.Ordinal) || url.EndsWith("&", StringComparison.Ordinal) ? url + parameter : url + "&" + parameter;
        }

        private static string GetCurrentUserTheme()
        {
            string theme = null;
            SPContext context = SPContext.Current;
            if (context != null && context.Web.CurrentUser != null)
            {
                theme = GetUserProfileProperty(context.Site.RootWeb, context.Web.CurrentUser.ID, ThemeField);
            }
            theme = StringToLower(string.IsNullOrEmpty(theme) ? ThemeManagement.ColorBlue : theme);
            return theme.Length > 5 ? theme.Substring(5) : theme;
        }

        /// <summary>The site collection's logo: its CompanyOn icon property, or the default icon.</summary>
        public static string GetLogoImageLink()
        {
            string iconImageLink = GetPropertyRecursive(Constants.CompanyOnIconURL);
            return string.IsNullOrEmpty(iconImageLink) ? Constants.DefaultCompanyOnIconURL : iconImageLink;
        }

        /// <summary>The pictures of one graphic type ("logo", "icon", "webpart") in the site's graphics library.</summary>
        public static List<ImageInformation> GetGraphicLibrary(string graphicType)
        {
            var images = new List<ImageInformation>();
            SPList library = SPContext.Current.Site.RootWeb.Lists.TryGetList(Constants.DorverenGraphicsLibraryName);
            if (library == null)
            {
                return images;
            }
            string typeField = library.Fields[GraphicTypeField].InternalName;
            var query = new SPQuery
            {
                Query = "<Where><Eq><FieldRef Name='" + typeField + "' /><Value Type='Choice'>" + System.Security.SecurityElement.Escape(graphicType) + "</Value></Eq></Where>"
            };
            foreach (SPListItem item in library.GetItems(query))
            {
                images.Add(new ImageInformation(Convert.ToString(item[GraphicNameField]), item.File.ServerRelativeUrl));
            }
            return images;
        }

        /// <summary>Routes the request through the workspace's web proxy setting.</summary>
        public static void SetWebProxy(WebRequest request)
        {
            string setting = GetPropertyRecursive(Constants.Dorveren_Workspace_WebProxy_Setting);
            string address = GetPropertyRecursive(Constants.Dorveren_Workspace_WebProxy_Address);
            if (StringCompare(setting, "NoProxy"))
            {
                request.Proxy = null;
            }
            else if (!string.IsNullOrEmpty(address))
            {
                var proxy = new WebProxy(address, true);
                string userName = GetPropertyRecursive(Constants.Dorveren_Workspace_WebProxy_Credentials_Username);
                if (!string.IsNullOrEmpty(userName))
                {
                    proxy.Credentials = new NetworkCredential(userName, GetPropertyRecursive(Constants.Dorveren_Workspace_WebProxy_Password));
                }
                request.Proxy = proxy;
            }
        }

        #endregion

        #region Property bags

        /// <summary>
        /// Sets a property at the level given (farm, the site's web application, or the site
        /// collection's root web), adding it when absent.
        /// </summary>
        public static SharepointPropertyBagAPIReturnCode AddProperty(SharepointPropertyLevel level, SPSite currentSiteCollection, string propertyName, string defaultPropertyValue)
        {
            if (string.IsNullOrEmpty(propertyName))
            {
                return SharepointPropertyBagAPIReturnCode.InvalidPropertyName;
            }
            if (level != SharepointPropertyLevel.SPFarm && currentSiteCollection == null)
            {
                return SharepointPropertyBagAPIReturnCode.InvalidSiteCollection;
            }
            try
            {
                switch (level)
                {
                    case SharepointPropertyLevel.SPFarm:
                        SPFarm.Local.Properties[propertyName] = defaultPropertyValue;
                        SPFarm.Local.Update();
                        break;
                    case SharepointPropertyLevel.SPWebApplication:
                        UpdateProperty(currentSiteCollection.WebApplication, propertyName, defaultPropertyValue);
                        break;
                    default:
                        UpdateProperty(currentSiteCollection, propertyName, defaultPropertyValue);
                        break;
                }
            }
            catch (Exception)
            {
                return SharepointPropertyBagAPIReturnCode.Error;
            }
            return SharepointPropertyBagAPIReturnCode.NoError;
        }

        /// <summary>Sets a property of the site collection (kept by its root web).</summary>
        public static void UpdateProperty(SPSite site, string propertyName, string propertyValue)
        {
            SPWeb rootWeb = site.RootWeb;
            bool allowUnsafeUpdates = rootWeb.AllowUnsafeUpdates;
            rootWeb.AllowUnsafeUpdates = true;
            rootWeb.AllProperties[propertyName] = propertyValue;
            rootWeb.Update();
            rootWeb.AllowUnsafeUpdates = allowUnsafeUpdates;
        }

        /// <summary>Sets a property of the web application.</summary>
        public static void UpdateProperty(SPWebApplication webApplication, string propertyName, string propertyValue)
        {
            webApplication.Properties[propertyName] = propertyValue;
            webApplication.Update();
        }

        /// <summary>A property of the site collection, or empty.</summary>
        public static string GetProperty(SPSite site, string propertyName)
        {
            return ToText(site.RootWeb.AllProperties[propertyName]);
        }

        /// <summary>A property of the web application, or empty.</summary>
        public static string GetProperty(SPWebApplication webApplication, string propertyName)
        {
            return ToText(webApplication.Properties[propertyName]);
        }

        /// <summary>
        /// The property as the current web sees it: from the web and its parents up to the root web,
        /// then the web application, then the farm. Empty when none holds it.
        /// </summary>
        public static string GetPropertyRecursive(string propertyName)
        {
            SPContext context = SPContext.Current;
            if (context != null)
            {
                for (SPWeb web = context.Web; web != null; web = web.ParentWeb)
                {
                    if (web.AllProperties.ContainsKey(propertyName))
                    {
                        return ToText(web.AllProperties[propertyName]);
                    }
                }
                if (context.Site.WebApplication.Properties.ContainsKey(propertyName))
                {
                    return ToText(context.Site.WebApplication.Properties[propertyName]);
                }
            }
            return ToText(SPFarm.Local.Properties[propertyName]);
        }

        public static bool GetPropertyRecursiveForBooleanPropertyName(string propertyName)
        {
            return StringCompare(StringToLower(GetPropertyRecursive(propertyName)), "true");
        }

        private static string ToText(object value)
        {
            return value == null ? string.Empty : Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>Adds an infrastructure switch to the farm, enabled, unless the farm has it; false when it cannot.</summary>
        public static bool AddInfrastructureProperty(string propertyName)
        {
            try
            {
                if (!SPFarm.Local.Properties.ContainsKey(propertyName))
                {
                    SetInfrastructureProperty(propertyName, true);
                }
                return true;
            }
            catch (Exception exception)
            {
                Logger.TraceToDeveloper(exception, "Exception while adding the infrastructure property " + propertyName, 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                return false;
            }
        }

        /// <summary>Whether the farm's infrastructure switch is on.</summary>
        public static bool CheckInfrastructureProperty(string propertyName)
        {
            return StringCompare(StringToLower(ToText(SPFarm.Local.Properties[propertyName])), "true");
        }

        public static void SetInfrastructureProperty(string propertyName, bool enabled)
        {
            SPFarm.Local.Properties[propertyName] = enabled ? "true" : "false";
            SPFarm.Local.Update();
        }

        public static bool IsClientLoggingEnabled(SPSite site)
        {
            return StringCompare(StringToLower(GetProperty(site, Constants.EnableClientLogging_PropertyKey)), "true");
        }

        /// <summary>The site's client log upload interval in seconds; 15 when none is set.</summary>
        public static string GetClientLogUploadInterval(SPSite site)
        {
            string interval = GetProperty(site, Constants.ClientLoggingUploadInterval_PropertyKey);
            return string.IsNullOrEmpty(interval) ? DefaultClientLogUploadInterval : interval;
        }

        #endregion

        #region User settings

        /// <summary>
        /// Adds a text field for a per-user setting to the site's user information list, titled by
        /// the resource keys (or defaultTitle).
        /// </summary>
        public static void AddUserProfileProperty(SPWeb web, string fieldName, string titleResourceKey, string descriptionResourceKey, string resourceFile, string defaultTitle)
        {
            SPList userInfoList = web.SiteUserInfoList;
            SPField field;
            if (userInfoList.Fields.ContainsField(fieldName))
            {
                field = userInfoList.Fields.GetField(fieldName);
            }
            else
            {
                field = userInfoList.Fields.GetField(userInfoList.Fields.Add(fieldName, SPFieldType.Text, false));
            }
            field.Title = GetLocalizedStringWithDefault(titleResourceKey, resourceFile, defaultTitle);
            field.Description = GetLocalizedStringWithDefault(descriptionResourceKey, resourceFile, defaultTitle);
            field.Update();
            userInfoList.Update();
        }

        /// <summary>The user's value of a per-user setting, or empty.</summary>
        public static string GetUserProfileProperty(SPWeb web, int userId, string fieldName)
        {
            SPList userInfoList = web.SiteUserInfoList;
            if (!userInfoList.Fields.ContainsField(fieldName))
            {
                return string.Empty;
            }
            return ToText(userInfoList.GetItemById(userId)[fieldName]);
        }

        /// <summary>The current user's own key for an outside service, else the workspace's.</summary>
        public static string GetAPIAccessCodeRecursive(string userProfileFieldName, string propertyName)
        {
            SPContext context = SPContext.Current;
            string code = context == null || context.Web.CurrentUser == null
                ? string.Empty
                : GetUserProfileProperty(context.Site.RootWeb, context.Web.CurrentUser.ID, userProfileFieldName);
            return string.IsNullOrEmpty(code) ? GetPropertyRecursive(propertyName) : code;
        }

        /// <summary>Whether the current user may manage the current web (its owners and site administrators).</summary>
        public static bool IsCurrentUserSiteOwner()
        {
            return SPContext.Current.Web.DoesUserHavePermissions(SPBasePermissions.ManageWeb);
        }

        #endregion

        #region Webs, features, roles and groups

        /// <summary>Turns on the workspace's supported languages for the web.</summary>
        public static void AddSupportedLanguagesToSite(SPWeb web)
        {
            web.IsMultilingual = true;
            foreach (uint language in Constants.SupportedLanguages)
            {
                web.AddSupportedUICulture(CultureInfo.GetCultureInfo((int)language));
            }
            web.Update();
        }

        /// <summary>Creates a workspace sub-site of the site collection's root web.</summary>
        public static SPWeb CreateNewWorkspaceSite(SPSite site, string title, string url, string description, string template, bool useUniquePermissions)
        {
            SPWeb rootWeb = site.RootWeb;
            rootWeb.AllowUnsafeUpdates = true;
            SPWeb web = rootWeb.Webs.Add(url, title, description, rootWeb.Language, template, useUniquePermissions, false);
            web.Update();
            return web;
        }

        /// <summary>Activates a site collection feature; ids in Guid text form.</summary>
        public static void ActivateFeature(string siteId, string featureId)
        {
            using (var site = new SPSite(new Guid(siteId)))
            {
                var id = new Guid(featureId);
                if (site.Features[id] == null)
                {
                    site.Features.Add(id);
                }
            }
        }

        /// <summary>Deactivates a site collection feature; ids in Guid text form.</summary>
        public static void DeactivateFeature(string siteId, string featureId)
        {
            using (var site = new SPSite(new Guid(siteId)))
            {
                var id = new Guid(featureId);
                if (site.Features[id] != null)
                {
                    site.Features.Remove(id);
                }
            }
        }

        /// <summary>Adds a permission level to the site collection unless one of that name exists.</summary>
        public static void CreateCustomRoleDefinition(SPSite site, string name, string description, SPBasePermissions permissions)
        {
            SPWeb rootWeb = site.RootWeb;
            if (GetRoleDefinitionByNameInWeb(rootWeb, name) != null)
            {
                return;
            }
            rootWeb.AllowUnsafeUpdates = true;
            rootWeb.RoleDefinitions.Add(new SPRoleDefinition { Name = name, Description = description, BasePermissions = permissions });
            rootWeb.Update();
        }

        /// <summary>The web's permission level of that name, or null.</summary>
        public static SPRoleDefinition GetRoleDefinitionByNameInWeb(SPWeb web, string name)
        {
            return web.RoleDefinitions.Cast<SPRoleDefinition>().FirstOrDefault(role => role.Name == name);
        }

        /// <summary>The claim of that type and value, keyed by its encoded form.</summary>
        public static Hashtable GetClaimForClaimTypeAndClaimValue(SPWeb web, string claimType, string claimValue, string claimValueType)
        {
            var claim = new SPClaim(claimType, claimValue, claimValueType, SPOriginalIssuers.Format(SPOriginalIssuerType.SecurityTokenService));
            return new Hashtable { { claim.ToEncodedString(), claim } };
        }

        /// <summary>
        /// Creates the web's group (unless it exists), grants it the roles, and makes the users who
        /// hold the claim members of it.
        /// </summary>
        public static void CreateSharePointGroupAndAssociateClaim(SPWeb web, string groupName, string groupDescription, IEnumerable<SPRoleDefinition> roles,
                                                                  string claimType, string claimValue, string claimNote)
        {
            web.AllowUnsafeUpdates = true;
            SPGroup group = web.SiteGroups.Cast<SPGroup>().FirstOrDefault(g => g.Name == groupName);
            if (group == null)
            {
                web.SiteGroups.Add(groupName, web.Site.RootWeb.CurrentUser, null, groupDescription);
                group = web.SiteGroups[groupName];
            }

            var assignment = new SPRoleAssignment(group);
            foreach (SPRoleDefinition role in roles)
            {
                assignment.RoleDefinitionBindings.Add(role);
            }
            web.RoleAssignments.Add(assignment);

            foreach (DictionaryEntry entry in GetClaimForClaimTypeAndClaimValue(web, claimType, claimValue, ClaimValueTypes.String))
            {
                SPUser claimUser = web.EnsureUser((string)entry.Key);
                claimUser.Name = claimValue;
                claimUser.Notes = claimNote;
                group.AddUser(claimUser);
            }
            group.Update();
            web.Update();
        }

        #endregion
    }
}
