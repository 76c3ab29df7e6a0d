/*
 * Renders a SharePoint web control that writes script tags and an inline configuration block for
 * the client-side dorveren.companyon code. RenderContents builds the whole output in one
 * StringBuilder. It first emits a tag per listed script file. When IncludeConfigParameters is on,
 * it then calls GetUserInfoAttributes to load the user's pin and theme values into this control's
 * properties, and gathers localized messages, logical fallback IDs, request links and workspace
 * settings into a single JSON object. Further site values are serialized one by one and assigned
 * as global properties on dorveren.companyon.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core.Impl;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.ComponentModel;
using System.Threading;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Web;
using System.Web.Script.Serialization;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.CompanyOn.Core
{
    /// <summary>
    /// Web control whose Scripts and IncludeConfigParameters properties decide what RenderContents
    /// emits, while PinnedOnLoad and ThemeColor are overwritten per user during rendering.
    /// </summary>
    [DefaultProperty("Text")]
    [ToolboxData("<{0}:CompanyOnScriptBuilder runat=server></{0}:CompanyOnScriptBuilder>")]
    public class CompanyOnScriptInclude : WebControl
    {
        #region Properties

        /// <summary>
        /// Comma-separated list of script file names, each resolved under the product's _layouts js
        /// folder.
        /// </summary>
        private string scripts;

        [Localizable(true)]
        [Bindable(true)]
        [Category("Appearance")]
        [DefaultValue("")]
        public string Scripts
        {
            get { return scripts; }
            set { scripts = value; }
        }

        /// <summary>
        /// Defaults to true, so the configuration script block is written unless a page turns it
        /// off.
        /// </summary>
        private bool includeConfigParameters = true;

        [Bindable(true)]
        [Localizable(true)]
        [DefaultValue("")]
        [Category("Appearance")]
        public bool IncludeConfigParameters
        {
            get { return includeConfigParameters; }
            set { includeConfigParameters = value; }
        }

        /// <summary>
        /// Kept as a string rather than a bool because it is filled from a user profile field;
        /// RenderContents emits it as a JS boolean only when it parses as one.
        /// </summary>
        private string pinnedOnLoad = "false";
        public string PinnedOnLoad
        {
            get
            {
                return pinnedOnLoad;
            }
            set
            {
                // Null or empty input is ignored, so the previous value (initially "false") stays
                // in place.
                if (!string.IsNullOrEmpty(value))
                {
                    pinnedOnLoad = value;
                }
            }
        }

        /// <summary>
        /// Defaults to "blue" and is emitted as-is unless GetUserInfoAttributes finds a current
        /// user and replaces it.
        /// </summary>
        private string themeColor = "blue";
        public string ThemeColor
        {
            get
            {
                return themeColor;
            }
            set
            {
                themeColor = value;
            }
        }

        private string logicalFallbackIDs = string.Empty;
        public string LogicalFallbackIDs
        {
            get
            {
                return logicalFallbackIDs;
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    logicalFallbackIDs = value;
                }
            }
        }

        #endregion


        /// <summary>
        /// Everything is buffered and written only at the end, so an exception anywhere in the try
        /// block is logged and the control renders nothing at all.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter output)
        {
            try
            {
                var scriptReferences = new StringBuilder();
                var scriptsValue = this.Scripts;
                string scriptPath;
                if (!string.IsNullOrEmpty(scriptsValue))
                {
                    // Entries are not trimmed or filtered. "a.js, b.js" yields a second src ending
                    // in " b.js", and an empty entry yields a src pointing at the folder itself.
                    var scripts = scriptsValue.Split(new char[] { ',' });
                    foreach (var script in scripts)
                    {
                        // The resource key is appended to each path, so script URLs change
                        // whenever that key changes.
                        scriptPath = Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.CompanyOn/js/" + script);
                        scriptReferences.Append("<script type='text/javascript' src='");
                        scriptReferences.Append(scriptPath);
                        scriptReferences.Append("'></script>");
                    }
                }

                if (IncludeConfigParameters)
                {
                    var userId = SPContext.Current.Web.ID.ToString();

                    // Must run before PinnedOnLoad and ThemeColor are read further down, because
                    // it overwrites them from the current user's profile item.
                    this.GetUserInfoAttributes();
                    string staticResourceKey = Utilities.GetResourceUniqueKey();

                    scriptReferences.Append("<script type='text/javascript'>");
                    // Creates the dorveren and dorveren.companyon namespaces if the included
                    // scripts have not already defined them, so the assignments below cannot fail
                    // on an undefined object.
                    scriptReferences.Append("if (typeof dorveren == \"undefined\") {dorveren = {};}" +
                        "if (typeof dorveren.companyon == \"undefined\") {dorveren.companyon = {};}");
                    scriptReferences.Append("dorveren.companyon.setCompanyOnConfigData(");

                    // Values in this dictionary are passed as objects and serialized together as
                    // one JSON argument to setCompanyOnConfigData.
                    var companyOnAppConfiguration = new Dictionary<string, object>();
                    var messages = this.GetMessages();
                    var logicalFallbackInfo = this.GetLogicalFallbackInfo();
                    companyOnAppConfiguration.Add("resources", messages);
                    companyOnAppConfiguration.Add("logicalFallbackIDs", logicalFallbackInfo);
                    // Request.Params covers query string, form, cookies and server variables, so
                    // the link can come from any of those. It is added only when present and
                    // non-empty.
                    string clientFavoriteContextLink = HttpContext.Current.Request.Params["clientFavoriteContextLink"];
                    if (!string.IsNullOrEmpty(clientFavoriteContextLink))
                    {
                        companyOnAppConfiguration.Add("clientFavoriteContextLink", clientFavoriteContextLink);
                    }

                    string clientDrillbackLink = HttpContext.Current.Request.Params["clientDrillbackLink"];
                    if (!string.IsNullOrEmpty(clientDrillbackLink))
                    {
                        companyOnAppConfiguration.Add("clientDrillbackLink", clientDrillbackLink);
                    }

                    var workspaceSettings = GetWorkspaceSettings();
                    companyOnAppConfiguration.Add("workspaceSettings", workspaceSettings);

                    // Reused below to turn individual site values into JS literals, since those
                    // values are appended raw into the script text.
                    var serializer = new JavaScriptSerializer();
                    var serializedAppConfiguration = serializer.Serialize(companyOnAppConfiguration);
                    scriptReferences.Append(serializedAppConfiguration);
                    scriptReferences.Append(");");

                    int rightPanelControlCount = 0;

                    // Counts only WebPartZone controls that are direct children of the master
                    // page's PlaceHolderRight. Zones nested deeper are not counted, and the count
                    // stays 0 without a master page or placeholder.
                    if (this.Page.Master != null)
                    {
                        // A control with this ID that is not a ContentPlaceHolder throws here,
                        // which the outer catch turns into empty output.
                        ContentPlaceHolder rightPanel = (ContentPlaceHolder)this.Page.Master.FindControl("PlaceHolderRight");
                        if (rightPanel != null)
                        {
                            foreach (Control ctrl in rightPanel.Controls)
                            {
                                if (ctrl is WebPartZone)
                                {
                                    rightPanelControlCount++;
                                }
                            }
                        }
                    }

                    // Unlike the app configuration, each value here must already be valid
                    // JavaScript source, because it is concatenated directly into an assignment
                    // statement.
                    var companyOnSiteConfiguration = new Dictionary<string, object>();
                    companyOnSiteConfiguration.Add("rightPanelControlCount", rightPanelControlCount);
                    bool pinnedOnLoadValue;
                    // A parseable value such as "True" becomes the literal true. Anything else,
                    // e.g. "yes", is serialized as the quoted string "yes", so the client may
                    // receive either a boolean or a string.
                    companyOnSiteConfiguration.Add("pinnedOnLoad", bool.TryParse(PinnedOnLoad, out pinnedOnLoadValue) ? serializer.Serialize(pinnedOnLoadValue) : serializer.Serialize(PinnedOnLoad));

                    companyOnSiteConfiguration.Add("currentThemeColor", serializer.Serialize(ThemeColor ?? string.Empty));
                    // The null fallbacks guarantee a quoted "" literal rather than an empty
                    // right-hand side in the generated assignment.
                    companyOnSiteConfiguration.Add("currentSiteCollectionRootUrl", serializer.Serialize(SPContext.Current.Site.RootWeb.ServerRelativeUrl ?? string.Empty));

                    companyOnSiteConfiguration.Add("staticResourceKey", serializer.Serialize(staticResourceKey ?? string.Empty));

                    // Emitted unquoted, so the client receives a real boolean.
                    string clientLoggingEnabled = Utilities.IsClientLoggingEnabled(SPContext.Current.Site) ? "true" : "false";
                    companyOnSiteConfiguration.Add("clientLoggingEnabled", clientLoggingEnabled);
                    // Appended via its string form without serialization, so it arrives as
                    // whatever literal that value prints as.
                    companyOnSiteConfiguration.Add("clientLoggingUploadInterval", Utilities.GetClientLogUploadInterval(SPContext.Current.Site));

                    string poweredByIconUrl = Utilities.GetPropertyRecursive(Constants.PoweredByIconURL);
                    // A null or empty site property falls back to the default icon URL before the
                    // resource key is appended.
                    if (string.IsNullOrEmpty(poweredByIconUrl))
                    {
                        poweredByIconUrl = Constants.DefaultPoweredByIconURL;
                    }
                    poweredByIconUrl = Utilities.AppendResourceUniqueKey(poweredByIconUrl);

                    companyOnSiteConfiguration.Add("poweredByIconUrl", serializer.Serialize(poweredByIconUrl ?? string.Empty));

                    #region Topnav Configuration Settings

                    bool isShowBreadCrumb = false;

                    try
                    {
                        isShowBreadCrumb = true;
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceToDeveloper(ex, "Exception while populating CompanyOnScriptBuilder.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
                    }

                    companyOnSiteConfiguration.Add("showBreadCrumb", isShowBreadCrumb ? "true" : "false");

                    // Only the site collection's root web enables the top-level breadcrumb item.
                    // Sub-sites get "false".
                    if (SPContext.Current.Web.IsRootWeb)
                    {
                        companyOnSiteConfiguration.Add("enableTopLevelBreadCrumbItem", "true");
                    }
                    else
                    {
                        companyOnSiteConfiguration.Add("enableTopLevelBreadCrumbItem", "false");
                    }                    

                    string removeSignInAsDifferentUserVal = Utilities.GetPropertyRecursive(Constants.Dorveren_Workspace_RemoveSignInAsDifferentUser_MenuItem);
                    // An empty property is treated as "false". Any value other than one matching
                    // "true" under Utilities.StringCompare produces "false" below.
                    if (removeSignInAsDifferentUserVal.Equals(string.Empty))
                    {
                        removeSignInAsDifferentUserVal = "false";
                    }

                    if (Utilities.StringCompare(removeSignInAsDifferentUserVal, "true"))
                    {
                        companyOnSiteConfiguration.Add("removeSignInAsDifferentUserMenuItem", "true");
                    }
                    else
                    {
                        companyOnSiteConfiguration.Add("removeSignInAsDifferentUserMenuItem", "false");
                    }

                    #endregion

                    // Produces one statement per key, e.g.
                    // dorveren.companyon.rightPanelControlCount=2;
                    foreach (string configKey in companyOnSiteConfiguration.Keys)
                    {
                        scriptReferences.Append("dorveren.companyon.");
                        scriptReferences.Append(configKey);
                        scriptReferences.Append("=");
                        scriptReferences.Append(companyOnSiteConfiguration[configKey]);
                        scriptReferences.Append(";");
                    }

                    var logoutUrl = this.GetLogoutUrl();
                    // The logout call is written only when GetLogoutUrl returns a non-empty
                    // string. The value is inserted raw, so it must already be a JS expression.
                    if (!string.IsNullOrEmpty(logoutUrl))
                    {
                        scriptReferences.Append("dorverenCompanyOnSetLogoutUrl(");
                        scriptReferences.Append(logoutUrl);
                        scriptReferences.Append(");");
                    }

                    scriptReferences.Append("</script>");
                }



                output.Write(scriptReferences.ToString());
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while populating CompanyOnScriptBuilder.", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }


        /// <summary>
        /// Builds per-setting entries holding a current value and a warning message key. Each key
        /// also appears in messageKeys, so the client can resolve its text from the resources sent
        /// alongside.
        /// </summary>
        private Dictionary<string, Dictionary<string, string>> GetWorkspaceSettings()
        {
            var workspaceSettings = new Dictionary<string, Dictionary<string, string>>();
            var culture = Thread.CurrentThread.CurrentUICulture;
            var cultureValue = culture.Name;
            var cultureConfiguration = new Dictionary<string, string>();
            cultureConfiguration.Add("settingValue", cultureValue);
            // Convert.ToString on a bool gives "True" or "False" with a capital letter, not a JS
            // boolean.
            cultureConfiguration.Add("isRtl", Convert.ToString(culture.TextInfo.IsRightToLeft));
            cultureConfiguration.Add("warningMessage", "Shell_LanguageChanged_Warning");
            workspaceSettings.Add("cultureSetting", cultureConfiguration);

            // Anonymous requests get only the culture setting. The user ID and display name
            // entries are added only when a current user exists.
            if (SPContext.Current.Web.CurrentUser != null)
            {
                var userNameConfiguration = new Dictionary<string, string>();
                userNameConfiguration.Add("settingValue", SPContext.Current.Web.CurrentUser.ID.ToString());
                userNameConfiguration.Add("warningMessage", "Shell_LoginChanged_Warning");
                workspaceSettings.Add("userNameSetting", userNameConfiguration);

                if (SPContext.Current.Web.CurrentUser.Name != null)
                {
                    var windowsUserConfiguration = new Dictionary<string, string>();
                    windowsUserConfiguration.Add("settingValue", SPContext.Current.Web.CurrentUser.Name);
                    windowsUserConfiguration.Add("warningMessage", "Shell_UserDisplayNameChanged_Warning");

                    workspaceSettings.Add("userDisplayNameSetting", windowsUserConfiguration);
                }
            }

            return workspaceSettings;
        }

        [Obsolete]
        private Dictionary<string, string> getMessages()
        {
            return GetMessages();
        }

        /// <summary>
        /// Looks up every key in messageKeys from the product resource file and returns the
        /// non-empty results keyed by the same name. Keys that resolve to null or empty are left
        /// out rather than sent blank.
        /// </summary>
        private Dictionary<string, string> GetMessages()
        {
            var messages = new Dictionary<string, string>();

            string localizedString;
            foreach (String messageKey in messageKeys)
            {
                localizedString = Utilities.GetLocalizedString("$Resources:" + messageKey, Constants.CompanyOnResourceFile);
                if (!string.IsNullOrEmpty(localizedString))
                {
                    messages.Add(messageKey, localizedString);
                }
            }

            return messages;
        }

        /// <summary>
        /// Reads the current user's item from the root web's user info list and copies its
        /// PinnedOnLoad and Theme fields into this control. Errors are logged to operations and
        /// swallowed, so rendering continues with the existing property values.
        /// </summary>
        private void GetUserInfoAttributes()
        {
            try
            {
                if (SPContext.Current.Web.CurrentUser != null)
                {
                    var userInfoList = SPContext.Current.Site.RootWeb.SiteUserInfoList;
                    SPContext.Current.Site.RootWeb.AllowUnsafeUpdates = true;
                    var userId = SPContext.Current.Web.CurrentUser.ID;
                    var userInfoItem = userInfoList.GetItemById(userId);

                    // When the field exists but is empty, the PinnedOnLoad setter ignores the
                    // value and the earlier value is kept.
                    if (userInfoItem.Fields.ContainsField("PinnedOnLoad"))
                    {
                        this.PinnedOnLoad = (string)userInfoItem["PinnedOnLoad"];
                    }
                    else
                    {
                        this.PinnedOnLoad = "false";
                    }

                    var currentTheme = (string)userInfoItem["Theme"];
                    // A missing theme falls back to the lower-cased blue colour constant.
                    if (string.IsNullOrEmpty(currentTheme))
                    {
                        currentTheme = Utilities.StringToLower(ThemeManagement.ColorBlue);
                    }
                    // Values longer than five characters lose their first five. For example, a
                    // stored "AbcdeRed" becomes "red", while shorter values are only lower-cased.
                    if (currentTheme.Length > 5)
                    {
                        this.ThemeColor = Utilities.StringToLower(currentTheme.Substring(5));
                    }
                    else
                    {
                        this.ThemeColor = Utilities.StringToLower(currentTheme);
                    }
                }
                else
                {
                    Logger.TraceToDeveloper("User id is null. Assuming Anonymous access..", 0, TraceSeverity.High, Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
            catch (CompanyOnException cod)
            {
                Logger.LogToOperations(cod, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Maps each logical ID to its fallback ID, using the first root-web list whose title
        /// exactly matches the configured list name. Without that list the result is empty.
        /// </summary>
        private Dictionary<string, string> GetLogicalFallbackInfo()
        {
            var fallBackList = SPContext.Current.Site.RootWeb.Lists.Cast<SPList>().FirstOrDefault(list => list.Title == Constants.ApplicationLogicalIdFallbackListName);
            var fallbackInfo = new Dictionary<string, string>();
            if (fallBackList != null)
            {
                var listItems = fallBackList.GetItems();
                foreach (SPListItem item in listItems)
                {
                    // Convert.ToString turns a null field into an empty string, so a row without a
                    // fallback still maps its ID to "".
                    string logicalId = Convert.ToString(item["Logical_x0020_ID"]);
                    string fallbackLogicalID = Convert.ToString(item["FallbackLogicalID"]);
                    // Rows with an empty logical ID are skipped, and on duplicate IDs the first
                    // row read wins.
                    if (!string.IsNullOrEmpty(logicalId) && !fallbackInfo.ContainsKey(logicalId))
                    {
                        fallbackInfo.Add(logicalId, fallbackLogicalID);
                    }
                }
            }

            return fallbackInfo;
        }

        private string GetLogoutUrl()
        {
            string logoutUrl = string.Empty;
            return logoutUrl;
        }

        /// <summary>
        /// Resource keys sent to the client through GetMessages. Adding a key here makes its
        /// localized text available as resources[key] on the client, provided the resource file has
        /// a non-empty value for it.
        /// </summary>
        private static List<string> messageKeys = new List<string>()
        {
            "Theme_Title_Silver",
            "Theme_Title_Blue",
            "Theme_Title_Turquoise",
            "Theme_Title_Green",
            "Theme_Title_Yellow",
            "Theme_Title_Brown",
            "Theme_Title_Orange",
            "Theme_Title_Rose",
            "Theme_Title_Red",
            "Theme_Title_Purple",
            "Theme_Confirm_Message",
            "Shortcut_Title_Add",
            "Shortcut_Name_Empty_Error",
            "Shell_Invalid_Application",
            "Invalid_Favorite_URL",
            "Theme_Title_Tooltip",
            "Invalid_Favorite_URL_Length",
            "Invalid_Favorite_Name_Length",
            "Invalid_Favorite_Description_Length",
            "Shell_LanguageChanged_Warning",
            "Shell_LoginChanged_Warning",
            "Shell_UserDisplayNameChanged_Warning",
            "Shell_WebPartManager_Title",
            "Shell_TopNav_More_Link",
            "WebParts_More_Icons"
        };
    }
}
