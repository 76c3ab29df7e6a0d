using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Text;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls;
using System.Web.Script.Serialization;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.Core.Impl
{
    /// <summary>
    /// This class contains utility functions which can be used as SharePoint value converters
    /// from parametrized Urls
    /// </summary>
    public class ApplicationDrillbackUtil
    {
        /// <summary>
        /// this method return the dirlback URL given a logical Id. It replaces any "{xxx}" value with
        /// the value given as input. It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="json">The JSON version of the request details.</param>
        /// <returns>The URL replaced</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationDrillbackURL(...)")]
        public static string getApplicationDrillbackURL(
            string json)
        {
            return GetApplicationDrillbackURL(json);
        }

        /// <summary>
        /// this method return the dirlback URL given a logical Id. It replaces any "{xxx}" value with
        /// the value given as input. It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="json">The JSON version of the request details.</param>
        /// <returns>The Drillback URL</returns>
        public static string GetApplicationDrillbackURL(string json)
        {
            DrillbackRequest drillbackRequest = null;
            JavaScriptSerializer ser = new JavaScriptSerializer();
            // JavaScriptSerializer throws ArgumentException for malformed JSON and
            // ArgumentNullException for a null string. Unlike
            // GetApplicationDrillbackQueryParamString, this overload lets those exceptions
            // propagate unwrapped. The JSON literal "null" deserialises to null, which the
            // validation below rejects.
            drillbackRequest = ser.Deserialize<DrillbackRequest>(json);
            ValidateDrillbackParameters(drillbackRequest);
            return GetApplicationDrillbackURL(drillbackRequest);
        }

        /// <summary>
        /// Determines if a site is a SharePoint App or Not
        /// </summary>
        /// <returns>A boolean flag representing whether it is Sharepoint App or Not</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.IsSharepointApp(...)", false)]
        public static bool isSharepointApp(string siteGuid)
        {
            return IsSharepointApp(siteGuid);
        }

        /// <summary>
        /// Determines if a site is a SharePoint App or Not
        /// </summary>
        /// <returns>A boolean flag representing whether it is Sharepoint App or Not</returns>
        public static bool IsSharepointApp(string siteGuid)
        {
            bool isSharepointApp = true;
            // Both lists are opened from the root web of the current site collection, so this
            // needs an SPContext, which means it must run inside a SharePoint request.
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList depList = rootWeb.Lists.TryGetList(Constants.ApplicationDeploymentListName);
            SPList appList = rootWeb.Lists.TryGetList(Constants.ApplicationsListName);
            if (depList == null)
            {
                throw new SPException("Unable to open the " + Constants.ApplicationDeploymentListName + " list");
            }
            if (appList == null)
            {
                throw new SPException("Unable to open the " + Constants.ApplicationsListName + " list");
            }
            SPQuery query = new SPQuery();
            // The site id is XML-escaped because it is concatenated into CAML. Without escaping,
            // an "&" or "<" in the value would make the query invalid XML.
            query.Query =
                "<Where>"
                + "<Eq>"
                + "<FieldRef Name='DorverenSiteLookup'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(siteGuid) + "</Value>"
                + "</Eq>"
                + "</Where>";
            SPListItemCollection items = null;
            items = depList.GetItems(query);
            try
            {
                int count = items.Count;
                if ((items == null) || (count < 1))
                {
                    return isSharepointApp;
                }
            }
            catch (Exception e)
            {
                throw new SPException("Unable to query the " + Constants.ApplicationDeploymentListName + " list.", e);
            }
            SPListItem depItem = items[0];
            string version = (string)depItem["DorverenSiteLookup"];
            string logicalId = (string)depItem["Logical_x0020_ID"];
            if (!string.IsNullOrEmpty(logicalId))
            {
                logicalId = logicalId.Trim();
            }
            string depVersion = (string)depItem["ERP_x0020_Version"];
            string logicalIdPrefix = GetLogicalIdPrefix(logicalId);
            // next get application info based on the logical ID & version
            depVersion = GetMappedVersion(logicalIdPrefix, depVersion);
            depItem = GetApplicationListItem(logicalIdPrefix, depVersion);
            if (depItem != null)
            {
                isSharepointApp = false;
            }
            isSharepointApp = (bool)depItem["Is Sharepoint App"];
            return isSharepointApp;
        }

        /// <summary>
        /// this method return the dirlback URL given a logical Id. It replaces any "{xxx}" value with
        /// the value given as input. This is to avoid depending on the Web layer jar and do with a Json obect as input param for the method
        /// </summary>
        /// <param name="drillbackRequest">The drillback request containing the drillback params</param>
        /// <returns>The URL replaced</returns>
        public static string GetApplicationDrillbackURL(DrillbackRequest drillbackRequest)
        {
            // first get the deployment & application entry for the logical ID, the site GUID
            SPListItem deployment = GetDeploymentListItemByLogicalId(drillbackRequest.LogicalId);
            // The deployment is found by the request's logical id, after the fallback mapping, and
            // the request's ViewId selects the template. A missing deployment or view row throws
            // before any request value is used.
            string url = GetApplicationUrlForViewType(deployment, drillbackRequest.ViewId);
            //Encoding all the params.
            url = url.Replace("{AccountingEntity}", Utilities.EscapeDataString(drillbackRequest.AccountingEntity));
            url = url.Replace("{Location}", Utilities.EscapeDataString(drillbackRequest.Location));
            url = url.Replace("{ApplicationInstanceIdentifier}", Utilities.EscapeDataString(drillbackRequest.ApplicationInstanceIdentifier));

            url = url.Replace("{LogicalId}", Utilities.EscapeDataString(drillbackRequest.LogicalId));
            // Because the closing brace is part of the token, "{ID1}" is not a substring of
            // "{ID10}" through "{ID15}". The order of these replacements therefore does not
            // matter.
            url = url.Replace("{ID1}", Utilities.EscapeDataString(drillbackRequest.ID1));
            url = url.Replace("{ID2}", Utilities.EscapeDataString(drillbackRequest.ID2));
            url = url.Replace("{ID3}", Utilities.EscapeDataString(drillbackRequest.ID3));
            url = url.Replace("{ID4}", Utilities.EscapeDataString(drillbackRequest.ID4));
            url = url.Replace("{ID5}", Utilities.EscapeDataString(drillbackRequest.ID5));
            url = url.Replace("{ID6}", Utilities.EscapeDataString(drillbackRequest.ID6));
            url = url.Replace("{ID7}", Utilities.EscapeDataString(drillbackRequest.ID7));
            url = url.Replace("{ID8}", Utilities.EscapeDataString(drillbackRequest.ID8));
            url = url.Replace("{ID9}", Utilities.EscapeDataString(drillbackRequest.ID9));
            url = url.Replace("{ID10}", Utilities.EscapeDataString(drillbackRequest.ID10));
            url = url.Replace("{ID11}", Utilities.EscapeDataString(drillbackRequest.ID11));
            url = url.Replace("{ID12}", Utilities.EscapeDataString(drillbackRequest.ID12));
            url = url.Replace("{ID13}", Utilities.EscapeDataString(drillbackRequest.ID13));
            url = url.Replace("{ID14}", Utilities.EscapeDataString(drillbackRequest.ID14));
            url = url.Replace("{ID15}", Utilities.EscapeDataString(drillbackRequest.ID15));
            return url;
        }

        /// <summary>
        /// this method return the dirlback URL given a logical Id. It replaces any "{xxx}" value with
        /// the value given as input. This is to avoid depending on the Web layer jar and do with a Json obect as input param for the method
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="drillbackRequest">The drillback request containing the drillback params</param>
        /// <returns>The Drillback URL</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationDrillback(DrillbackRequest)", false)]
        public static string getApplicationDrillbackURL(DrillbackRequest drillbackRequest)
        {
            return GetApplicationDrillbackURL(drillbackRequest);
        }

        /// <summary>
        /// this method return the drillback URL parameters given a logical Id. It formats to include only the Query Parameters.
        /// This is to avoid depending on the Web layer jar and do with a Json obect as input param for the method
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="json">The JSON version of the request details to get drill back URL
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </param>
        /// <returns>The Drillback URL with relative URI</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationDrillbackQueryParamString(...)", false)]
        public static string getApplicationDrillbackQueryParamString(
                string json)
        {
            return GetApplicationDrillbackQueryParamString(json);
        }

        /// <summary>
        /// this method return the drillback URL parameters given a logical Id. It formats to include only the Query Parameters.
        /// This is to avoid depending on the Web layer jar and do with a Json obect as input param for the method
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="json">The JSON version of the request details to get drill back URL
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </param>
        /// <returns>The Query and the Fragment parameter from the formed url.</returns>
        public static string GetApplicationDrillbackQueryParamString(string json)
        {
            DrillbackRequest drillbackRequest = null;
            try
            {
                JavaScriptSerializer ser = new JavaScriptSerializer();
                drillbackRequest = ser.Deserialize<DrillbackRequest>(json);
            }
            catch (Exception e)
            {
                // Parse failures are wrapped so that callers of this overload see a single
                // ArgumentException type.
                throw new ArgumentException("Unable to parse JSON string", e);
            }
            // Validation runs after parsing, so a JSON "null" is reported as a CompanyOnException
            // rather than as a parse error.
            ValidateDrillbackParameters(drillbackRequest);
            return GetApplicationDrillbackQueryParamString(drillbackRequest);
        }


        /// <summary>
        /// this method return the dirlback URL parameters given a logical Id. It formats to include only the Query Parameters.
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="drillbackRequest">The drillback request containing the drillback params
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </param>
        /// <returns>The Drillback URL with relative URI</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationDrillbackQueryParamString(...)", false)]
        public static string getApplicationDrillbackQueryParamString(DrillbackRequest drillbackRequest)
        {
            return GetApplicationDrillbackQueryParamString(drillbackRequest);
        }

        /// <summary>
        /// this method return the dirlback URL parameters given a logical Id. It formats to include only the Query Parameters.
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </summary>
        /// <param name="drillbackRequest">The drillback request containing the drillback params
        /// It searches for ERP value, then implementation value, based on the logical ID
        /// information.
        /// </param>
        /// <returns>The Query and the Fragment parameter from the formed url.</returns>
        public static string GetApplicationDrillbackQueryParamString(DrillbackRequest drillbackRequest)
        {
            string url = GetApplicationDrillbackURL(drillbackRequest);
            if (url == null)
            {
                return null;
            }
            Uri uriBuilder = new Uri(url);
            url = uriBuilder.Query + uriBuilder.Fragment;
            return url;
        }

        /// <summary>
        /// this method return the application home URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The application home URL</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationHomeURL(...)", false)]
        public static string getApplicationHomeURL(string siteGuid)
        {
            return GetApplicationHomeURL(siteGuid);
        }

        /// <summary>
        /// this method return the application home URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The application home URL</returns>
        public static string GetApplicationHomeURL(string siteGuid)
        {
            // first get the deployment & application entry for the logical ID, the site GUID
            return GetApplicationUrlForViewType(siteGuid, "Home");
        }

        /// <summary>
        /// gets all the application infos by enumerting the application deployments and applications.
        /// </summary>
        /// <returns>the application infos</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationInfos(...)", false)]
        public static IDictionary<string, ApplicationInfo> getApplicationInfos()
        {
            return GetApplicationInfos();
        }

        /// <summary>
        /// gets all the application infos by enumerting the application deployments and applications.
        /// </summary>
        /// <returns>the application infos</returns>
        public static IDictionary<string, ApplicationInfo> GetApplicationInfos()
        {
            IDictionary<string, ApplicationInfo> appInfos = new Dictionary<string, ApplicationInfo>();
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList depList = GetSPList(Constants.ApplicationDeploymentListName);
            SPListItemCollection items = depList.Items;
            // Every deployment row must resolve to an application row. A single row without one
            // makes GetApplicationRecord throw and aborts the whole dictionary.
            foreach (SPListItem item in items)
            {
                string siteId = GetValueFromListItem(item, "DorverenSiteLookup", "");
                string logicalId = GetValueFromListItem(item, "Logical_x0020_ID", "");
                string depVersion = GetValueFromListItem(item, "ERP_x0020_Version", "");
                string logicalIdPrefix = GetLogicalIdPrefix(logicalId);
                // next get application info based on the logical ID & version
                depVersion = GetMappedVersion(logicalIdPrefix, depVersion);
                SPListItem appItem = GetApplicationListItem(logicalIdPrefix, depVersion);
                // The deployment's context wins, and the application's context is used only when
                // it is blank.
                string context = GetValueFromListItem(item, "Context", "");
                if (string.IsNullOrEmpty(context))
                {
                    context = GetValueFromListItem(appItem, "Context", "");
                }
                ApplicationInfo appInfo =
                   GetApplicationInfoFromListItem(logicalId, context, appItem);
                // Add throws ArgumentException on a duplicate key. Two deployment rows with the
                // same site lookup value, or two with an empty one, fail the whole enumeration
                // instead of overwriting each other.
                appInfos.Add(siteId, appInfo);
            }
            return appInfos;
        }

        /// <summary>
        /// Returns the deployment items with the specified logical id prefix.
        /// </summary>
        /// <param name="logicalIdPrefix">The logicalIdPrefix to be searched for.</param>
        /// <returns>The deployment items with the specified logical id prefix.</returns>
        public static IList<ApplicationInfo> GetApplicationsByLogicalIdPrefix(string logicalIdPrefix)
        {
            IList<ApplicationInfo> appInfos = new List<ApplicationInfo>();
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPQuery query = new SPQuery();
            query.Query =
                "<Where>"
                + "<Contains>"
                + "<FieldRef Name='Logical_x0020_ID'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Contains>"
                + "</Where>";
            SPListItemCollection items = GetSPListItemCollection(Constants.ApplicationDeploymentListName, query);
            string depVersion = string.Empty;
            foreach (SPListItem item in items)
            {
                string siteId = GetValueFromListItem(item, "DorverenSiteLookup", "");
                string logicalId = GetValueFromListItem(item, "Logical_x0020_ID", "");
                depVersion = GetValueFromListItem(item, "ERP_x0020_Version", "");
                // The version is mapped with the caller's prefix, so compatibility rows must exist
                // for that prefix.
                depVersion = GetMappedVersion(logicalIdPrefix, depVersion);
                // next get application info based on the logical ID & version
                SPListItem appItem = GetApplicationListItem(logicalIdPrefix, depVersion);
                string context = GetValueFromListItem(item, "Context", "");
                if (string.IsNullOrEmpty(context))
                {
                    context = GetValueFromListItem(appItem, "Context", "");
                }
                ApplicationInfo appInfo =
                   GetApplicationInfoFromListItem(logicalId, context, appItem);
                // One entry is added per matching deployment. Deployments that share a site are
                // all listed, and an empty list means no ids contained the prefix.
                appInfos.Add(appInfo);
            }
            return appInfos;
        }

        /// <summary>
        /// this method return the application info for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The application info</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationInfo(...)", false)]
        public static ApplicationInfo getApplicationInfo(string siteGuid)
        {
            return GetApplicationInfo(siteGuid);
        }

        /// <summary>
        /// this method return the application info for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The application info</returns>
        public static ApplicationInfo GetApplicationInfo(string siteGuid)
        {
            // first get the deployment & application entry for the logical ID, the site GUID
            SPListItem depItem = GetDeploymentListItemBySiteGuid(siteGuid);
            // Site lookup and application lookup each throw on absence, so a non-null
            // ApplicationInfo is always returned when this completes.
            return GetApplicationInfo(depItem);
        }

        /// <summary>
        /// this method return the documentation URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The documentation URL</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationDocumentationURL(...)", false)]
        public static string getApplicationDocumentationURL(string siteGuid)
        {
            return GetApplicationDocumentationURL(siteGuid);
        }

        /// <summary>
        /// this method return the documentation URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The documentation URL</returns>
        public static string GetApplicationDocumentationURL(string siteGuid)
        {
            // Documentation comes only from the application's view rows. Unlike context-sensitive
            // help, no help library mapping is consulted.
            return GetApplicationUrlForViewType(siteGuid, "Documentation");
        }

        /// <summary>
        /// this method return the context sensitive help URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The context sensitive help URL</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationContextSensitiveHelpURL(...)", false)]
        public static string getApplicationContextSensitiveHelpURL(string siteGuid)
        {
            return GetApplicationContextSensitiveHelpURL(siteGuid);
        }

        /// <summary>
        /// this method return the context sensitive help URL for {SiteGuid}
        /// </summary>
        /// <param name="siteGuid">The site GUID for the application instance.</param>
        /// <returns>The context sensitive help URL</returns>
        public static string GetApplicationContextSensitiveHelpURL(string siteGuid)
        {
            // get the mapped Help Url
            string contextSensitiveHelpUrl = GetMappedHelpUrl(siteGuid, "ContextSensitiveHelp");
            // When no help library mapping produces a URL, the context-sensitive help comes from
            // the application's own view rows. That fallback throws if no such view row exists
            // either.
            if (string.IsNullOrEmpty(contextSensitiveHelpUrl))
            {
                contextSensitiveHelpUrl = GetApplicationUrlForViewType(siteGuid, "ContextSensitiveHelp");
            }
            return contextSensitiveHelpUrl;
        }

        /// <summary>
        /// Checks if the bread crumb should be shown or not
        /// </summary>
        /// <param name="siteGuid">the site instance for which we need to verify</param>
        /// <returns>the boolean value that determines if drillback operation needs to be performed.</returns>
        public static bool IsShowBreadCrumb(string siteGuid)
        {
            // A site with no deployment row shows the breadcrumb, via the catch below. Any other
            // failure, such as a missing application row or list, propagates to the caller.
            bool showBreadCrumb = false;
            try
            {
                SPListItem depItem = GetDeploymentListItemBySiteGuid(siteGuid);
                ApplicationInfo appInfo = GetApplicationInfo(depItem);
                if (appInfo != null)
                {
                    // Only the DefaultIFrame navigation method shows the breadcrumb. Every other
                    // method hides it.
                    showBreadCrumb = appInfo.NavigationMethod == NavigationMethod.DefaultIFrame? true : false;
                }
            }
            catch (DeploymentRecordNotFoundException)
            {
                Logger.TraceToDeveloper("No deployment entry found for  " + siteGuid
                                + " in the " + Constants.ApplicationDeploymentListName
                                + " list. returning true from IsShowBreadCrumb method"
                    , 0
                    , TraceSeverity.Medium
                    , Constants.DorverenCompanyOnLoggingAreaCategory
                    );
                showBreadCrumb = true;
            }
            return showBreadCrumb;
        }

        //Helper Functions
        /// <summary>
        /// Queries SPList for the logicalId and returns the deployment item.
        /// </summary>
        /// <param name="logicalId">The Logical Id whose deployment item needs to be found.</param>
        /// <returns>Returns the deployment item.</returns>
        public static SPListItem GetDeploymentListItemByLogicalId(string logicalId)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList depList = GetSPList(Constants.ApplicationDeploymentListName);
            // before doing anything, return the base logical id if any and reset the logical id
            logicalId = GetFallBackLogicalId(logicalId);
            SPQuery query = new SPQuery();
            query.Query =
                "<Where>"
                + "<Eq>"
                + "<FieldRef Name='Logical_x0020_ID'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalId) + "</Value>"
                + "</Eq>"
                + "</Where>";
            SPListItemCollection items = depList.GetItems(query);
            // No matching deployment raises DeploymentRecordNotFoundException. IsShowBreadCrumb
            // catches that type specifically, so it must not be replaced by a more general
            // exception.
            if ((items == null) || (items.Count < 1))
            {
                string exceptionMessage = "No record found for Logical Id " + logicalId
                    + " in the " + Constants.ApplicationDeploymentListName + " list";
                throw new DeploymentRecordNotFoundException(
                        exceptionMessage
                        , Constants.NoDeploymentRecordFoundForLogicalIdMessageKey
                        , new object[] { logicalId, Constants.ApplicationDeploymentListName });
            }
            else if (items.Count > 1)
            {
                Logger.TraceToDeveloper("Multiple records found for site id " + logicalId
                                + " in the " + Constants.ApplicationDeploymentListName
                                + " list. Using the first one.."
                    , 0
                    , TraceSeverity.Medium
                    , Constants.DorverenCompanyOnLoggingAreaCategory
                    );
            }
            // When several rows share the id, the first row in query order is used and the
            // duplicates are only traced.
            SPListItem depItem = items[0];
            return depItem;
        }

        /// <summary>
        /// Queries SPList for the ApplicationView list next, and determines the url template for the
        /// specified type.
        /// </summary>
        /// <param name="deployment">The deployment for which we need to find the templates.</param>
        /// <param name="type">The type for which we need to find the URLs.</param>
        /// <returns>Returns the applicationUrl for the specified type and list item combination.</returns>
        public static string GetApplicationUrlForViewType(SPListItem deployment, string type)
        {
            // null argument checks
            if (deployment == null)
            {
                throw new System.ArgumentNullException("deployment item cannot be null");
            }
            if (string.IsNullOrEmpty(type))
            {
                type = "";
            }

            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList appViewList = GetSPList(Constants.ApplicationViewsListName);

            string hostName = GetValueFromListItem(deployment, "Hostname", "");
            string logicalId = GetValueFromListItem(deployment, "Logical_x0020_ID", "");
            // "80" is used only when the Port field is null. An empty string stored in the field
            // comes back trimmed as "", because the default applies only to null.
            string port = GetValueFromListItem(deployment, "Port", "80");
            // The cast throws when the Use HTTPS field holds no value. Every deployment row must
            // have it set.
            bool useHttps = (bool)deployment["Use_x0020_HTTPS"];
            string version = GetValueFromListItem(deployment, "ERP_x0020_Version", "");
            string logicalIdPrefix = GetLogicalIdPrefix(logicalId);
            string context = GetValueFromListItem(deployment, "Context", "");
            string tenantId = GetValueFromListItem(deployment, "TenantId", "");
            bool isOldVersion = false;

            // check for version mapping first
            version = GetMappedVersion(logicalIdPrefix, version);

            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            SPQuery query = new SPQuery();
            // All three conditions must match exactly. Nested And elements are needed because a
            // CAML And accepts only two children.
            query.Query =
                "<Where>"
                + "<And>"
                + "<And>"
                + "<Eq>"
                + "<FieldRef Name='LogicalID_x0020_Prefix'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Eq>"
                + "<Eq>"
                + "<FieldRef Name='View_x0020_ID'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(type) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "<Eq>"
                + "<FieldRef Name='ERP_x0020_Version'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(version) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "</Where>";
            SPListItemCollection items = appViewList.GetItems(query);
            // A missing view row throws here, so every path that reaches the code below has at
            // least one row. The view type, prefix and mapped version must all match exactly.
            if ((items != null) && (items.Count > 0))
            {
                isOldVersion = true;
            }
            else
            {
                throw new ViewNotFoundException("No record found in the " + Constants.ApplicationViewsListName + "list for type " + type
                    , Constants.NoViewRecordFoundForLidPrefixVersionAndTypeMessageKey
                    , new object[] { logicalIdPrefix, version, type, Constants.ApplicationViewsListName });
            }
            string url = string.Empty;
            if (isOldVersion)
            {
                // When several view rows match, the first one returned by the query is used.
                SPListItem urlItem = items[0];
                url = GetValueFromListItem(urlItem, "URL_x0020_Template");
                // A view row with a blank template is treated as an error rather than producing an
                // empty URL.
                if (string.IsNullOrEmpty(url))
                {
                    string exceptionMessage =
                        "The url template for view " + type + " is null in "
                        + Constants.ApplicationViewsListName + "list.";
                    throw new CompanyOnException(exceptionMessage
                    , Constants.EmptyUrlTemplateFoundForLidPrefixVersionAndTypeMessageKey
                    , new object[] { logicalIdPrefix, version, type, Constants.ApplicationViewsListName });
                }
                // query the context if not retrieved from the deployments entry
                if (string.IsNullOrEmpty(context))
                {
                    SPListItem applicationItem = GetApplicationListItem(logicalIdPrefix, version);
                    context = GetValueFromListItem(applicationItem, "Context", "");
                }
                // replace the fields in the controls
                url = url.Replace("{Hostname}", hostName);
                url = url.Replace("{Port}", port);
                url = url.Replace("{Context}", context);
                url = url.Replace("{TenantId}", Utilities.EscapeDataString(tenantId));
                url = url.Replace("{ProductVersion}", Utilities.EscapeDataString(version));
                url = url.Replace("{ViewId}", Utilities.EscapeDataString(type));
                url = url.Replace("{LogicalId}", Utilities.EscapeDataString(logicalId));

                // SharePoint web & site
                SPWeb web = SPContext.Current.Web;
                SPSite site = SPContext.Current.Site;
                url = url.Replace("{SharePointWeb}", web.Url);
                url = url.Replace("{SharePointSite}", site.Url);

                // language parameters
                if (url.Contains("{LanguageCode}"))
                {
                    // The current thread's UI culture supplies the locale, for example "en-US".
                    // The result therefore depends on the request culture.
                    string localeName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                    string languageFallback = GetLanguageFallback(
                            logicalIdPrefix, version, localeName);
                    url = url.Replace("{LanguageCode}", Utilities.EscapeDataString(languageFallback));
                }

                // A scheme is added only when the filled template does not already start with one.
                // Templates may therefore either carry their own scheme or leave it to the Use
                // HTTPS flag.
                if (!Utilities.StringStartsWith(url, "http://") && !Utilities.StringStartsWith(url, "https://"))
                {
                    if (useHttps)
                    {
                        url = "https://" + url;
                    }
                    else
                    {
                        url = "http://" + url;
                    }
                }
            }
            return url;
        }


        /// <summary>
        /// Queries SPList for the ApplicationView list next, and determines the url template for the
        /// specified type.
        /// </summary>
        /// <param name="deployment">The deployment for which we need to find the templates.</param>
        /// <param name="type">The type for which we need to find the URLs.</param> 
        /// <param name="appLogicalId">The logical ID of the application for which url needs to be found</param>
        /// <returns>Returns the applicationUrl for the specified type and list item combination.</returns>
        public static string GetApplicationUrlForDocumentViewType(SPListItem deployment,
                string type, string appLogicalId, string mappedLogicalIdPrefix)
        {
            // null argument checks
            if (deployment == null)
            {
                throw new System.ArgumentNullException("deployment item cannot be null");
            }
            if (string.IsNullOrEmpty(type))
            {
                type = "";
            }

            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList appViewList = GetSPList(Constants.ApplicationViewsListName);

            string hostName = GetValueFromListItem(deployment, "Hostname", "");
            string port = GetValueFromListItem(deployment, "Port", "80");
            bool useHttps = (bool)deployment["Use_x0020_HTTPS"];
            // The version comes from the application's own deployment row, looked up by
            // appLogicalId, not from the help deployment passed in. Host, port, context and tenant
            // still come from the help deployment. The call throws if appLogicalId has no
            // deployment.
            SPListItem appItem = GetDeploymentListItemByLogicalId(appLogicalId);
            string version = GetValueFromListItem(appItem, "ERP_x0020_Version", "");
            // The view query and the language lookup use the application's prefix, so help view
            // rows are keyed by that prefix.
            string logicalIdPrefix = GetLogicalIdPrefix(appLogicalId);
            string context = GetValueFromListItem(deployment, "Context", "");
            string tenantId = GetValueFromListItem(deployment, "TenantId", "");
            bool isOldVersion = false;

            // check for version mapping first
            version = GetMappedVersion(logicalIdPrefix, version);

            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            SPQuery query = new SPQuery();
            query.Query =
                "<Where>"
                + "<And>"
                + "<And>"
                + "<Eq>"
                + "<FieldRef Name='LogicalID_x0020_Prefix'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Eq>"
                + "<Eq>"
                + "<FieldRef Name='View_x0020_ID'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(type) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "<Eq>"
                + "<FieldRef Name='ERP_x0020_Version'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(version) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "</Where>";
            SPListItemCollection items = appViewList.GetItems(query);
            // Unlike GetApplicationUrlForViewType, a missing view row is only traced here. The
            // method then returns an empty string, which callers read as "no help URL".
            if ((items != null) && (items.Count > 0))
            {
                isOldVersion = true;
            }
            else
            {
                Logger.TraceToDeveloper("No record found in the "
                                        + Constants.ApplicationViewsListName + "list for type " + type
                    , 0
                    , TraceSeverity.Medium
                    , Constants.DorverenCompanyOnLoggingAreaCategory
                    );
            }
            string url = string.Empty;
            if (isOldVersion)
            {
                SPListItem urlItem = items[0];
                url = GetValueFromListItem(urlItem, "URL_x0020_Template");
                if (string.IsNullOrEmpty(url))
                {
                    string exceptionMessage =
                            "The url template for view " + type + " is null in "
                            + Constants.ApplicationViewsListName + "list.";
                    throw new CompanyOnException(exceptionMessage
                        , Constants.EmptyUrlTemplateFoundForLidPrefixVersionAndTypeMessageKey
                        , new object[] { logicalIdPrefix, version, type, Constants.ApplicationViewsListName });
                }
                // query the context if not retrieved from the deployments entry
                if (string.IsNullOrEmpty(context))
                {
                    SPListItem applicationItem = GetApplicationListItem(logicalIdPrefix, version);
                    context = GetValueFromListItem(applicationItem, "Context", "");
                }
                // replace the fields in the controls
                url = url.Replace("{Hostname}", hostName);
                url = url.Replace("{Port}", port);
                url = url.Replace("{Context}", context);
                url = url.Replace("{TenantId}", Utilities.EscapeDataString(tenantId));
                url = url.Replace("{ProductVersion}", Utilities.EscapeDataString(version));
                url = url.Replace("{ViewId}", Utilities.EscapeDataString(type));
                // {LogicalId} receives the application's logical id rather than the help
                // deployment's id.
                url = url.Replace("{LogicalId}", Utilities.EscapeDataString(appLogicalId));

                // SharePoint web & site
                SPWeb web = SPContext.Current.Web;
                SPSite site = SPContext.Current.Site;
                url = url.Replace("{SharePointWeb}", web.Url);
                url = url.Replace("{SharePointSite}", site.Url);

                // language parameters
                if (url.Contains("{LanguageCode}"))
                {
                    string localeName = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                    string languageFallback = GetLanguageFallback(
                            logicalIdPrefix, version, localeName);
                    url = url.Replace("{LanguageCode}", Utilities.EscapeDataString(languageFallback));
                }

                if (!Utilities.StringStartsWith(url, "http://") && !Utilities.StringStartsWith(url, "https://"))
                {
                    if (useHttps)
                    {
                        url = "https://" + url;
                    }
                    else
                    {
                        url = "http://" + url;
                    }
                }
            }
            return url;
        }

        #region Help related functions

        /// <summary>
        /// Queries SPList for the logicalId and returns the ApplicationHelpLibraryMapping item.
        /// </summary>
        /// <param name="logicalId">The Logical Id whose help lib item needs to be found.</param>
        /// <returns>Returns the help lib mapping item.</returns>
        public static SPListItem GetAppHelpLibMappingListItem(string logicalId)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList helpLibMapping = GetSPList(Constants.ApplicationHelpLibraryMapping);

            SPQuery query = new SPQuery();
            // Only the first mapping row for the logical id is used. No row gives null, and
            // callers treat null as "no help library mapping".
            query.Query =
                            "<Where>"
                            + "<Eq>"
                            + "<FieldRef Name='Application_x0020_Logical_x0020_'/>"
                            + "<Value Type='Text'>" + SecurityElement.Escape(logicalId) + "</Value>"
                            + "</Eq>"
                            + "</Where>";
            SPListItemCollection items = helpLibMapping.GetItems(query);
            if ((items == null) || (items.Count <= 0))
            {
                return null;
            }
            return items[0];
        }

        /// <summary>
        /// This method gets the mapped Logical Id from the given list Item.
        /// </summary>
        /// <param name="listItem">the list item.</param>
        /// <returns>the string representing the mapped logical id</returns>
        public static string GetHelpLibMappedLogicalId(SPListItem listItem)
        {
            string mappedLogicalId = string.Empty;
            // The result is "" when the field is null. GetHelpUrl then throws on that empty value
            // and its catch absorbs the failure.
            mappedLogicalId = GetValueFromListItem(listItem, "Help Library Logical Id");
            return mappedLogicalId;
        }

        /// <summary>
        /// This method returns the mappedHelpUrl with respect to the given application logical id 
        /// and the information type of the url to give. Options are Documentation, ContextSensitiveHelp.
        /// </summary>
        /// <param name="currentSiteId">the site id for the current application instance.</param>
        /// <param name="type">the type of help url to give - documentation | contextsensitivehelp.</param>
        /// <returns>the string representing the url</returns>
        public static string GetMappedHelpUrl(string currentSiteId, string type)
        {
            // This throws when the site has no deployment row. Only the GetHelpUrl step below
            // absorbs its own failures.
            ApplicationInfo appInfo = GetApplicationInfo(currentSiteId);
            string logicalId = string.Empty;
            if (!string.IsNullOrEmpty(appInfo.LogicalId))
            {
                string mappedHelpUrl = GetHelpUrl(appInfo.LogicalId, type);
                if (!string.IsNullOrEmpty(mappedHelpUrl))
                {
                    // Despite its name, this variable ends up holding the help URL, or "" when
                    // none was found.
                    logicalId = mappedHelpUrl;
                }
            }
            return logicalId;
        }

        /// <summary>
        /// This method returns the url with respect to the given logical id and the information type of the GUID to give. 
        /// Options are Documentation, ContextSensitiveHelp.
        /// </summary>
        /// <param name="logicalId">the logical id of the application instance.</param>
        /// <param name="type">the type of help guid to give - documentation | contextsensitivehelp.</param>
        /// <returns>the string representing the url</returns>
        public static string GetHelpUrl(string logicalId, string type)
        {
            // An empty string, never null, is the "no help" result.
            string helpUrl = string.Empty;
            try
            {
                SPListItem mappingItem = GetAppHelpLibMappingListItem(logicalId);
                if (mappingItem != null)
                {
                    string appLangLogicalId = GetHelpLibMappedLogicalId(mappingItem);
                    string baseHelpLibLogicalId = string.Empty;
                    baseHelpLibLogicalId = appLangLogicalId.Substring(0
                        , appLangLogicalId.LastIndexOf("."));

                    if (baseHelpLibLogicalId.Length > 0)
                    {
                        /*set the mapped logical id*/
                        string searchType = string.Empty;
                        // The type is compared in lower case, so "Documentation" and
                        // "documentation" both match. A type other than these two leaves
                        // searchType empty, and no URL is built.
                        if (Utilities.StringToLower(type) == "documentation")
                        {
                            // Only the two known base library ids map to a view type. Any other
                            // base id leaves searchType empty and returns "".
                            if (baseHelpLibLogicalId == Constants.Dorveren_HelpLibrary_Lid_Cloud)
                            {
                                searchType = Constants.Dorveren_Help_Documentation_Cloud;
                            }
                            else if (baseHelpLibLogicalId == Constants.Dorveren_HelpLibrary_Lid_External)
                            {
                                searchType = Constants.Dorveren_Help_Documentation_External;
                            }
                        }
                        else if (Utilities.StringToLower(type) == "contextsensitivehelp")
                        {
                            if (baseHelpLibLogicalId == Constants.Dorveren_HelpLibrary_Lid_Cloud)
                            {
                                searchType = Constants.Dorveren_Help_ContextSensitiveHelp_Cloud;
                            }
                            else if (baseHelpLibLogicalId == Constants.Dorveren_HelpLibrary_Lid_External)
                            {
                                searchType = Constants.Dorveren_Help_ContextSensitiveHelp_External;
                            }
                        }
                        // The deployment is looked up by the full mapped id, including its last
                        // segment, not by the base id. This call throws when no such deployment
                        // exists, and that failure is also absorbed by the catch below.
                        SPListItem helpDepItem = GetDeploymentListItemByLogicalId(appLangLogicalId);
                        if ((helpDepItem != null) && (!string.IsNullOrEmpty(searchType)))
                        {

                            helpUrl = GetApplicationUrlForDocumentViewType(helpDepItem
                                    , searchType, logicalId, baseHelpLibLogicalId);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(
                    "Error found in GetHelpUrl function " + ex.Message
                    , 0
                    , TraceSeverity.Medium
                    , Constants.DorverenCompanyOnLoggingAreaCategory
                );
            }
            return helpUrl;
        }
        #endregion

        /// <summary>
        /// gets a language mapping dictionary.
        /// </summary>
        /// <param name="collListItems">the language List Items collection to gather the language mapping dictionary in.</param>
        /// <returns>the mapping dictionary</returns>
        [Obsolete("This method is replaced by ApplicationDrillbackUtil.GetLanguageMapping(...)", false)]
        private static IDictionary<string, string> getLanguageMapping(SPListItemCollection collListItems)
        {
            return GetLanguageMapping(collListItems);
        }

        /// <summary>
        /// gets the application info from the deployment item
        /// </summary>
        /// <param name="deploymentItem">The spList item for the deployment</param>
        /// <returns>the application info fot the applicaiton</returns>
        private static ApplicationInfo GetApplicationInfo(SPListItem deploymentItem)
        {
            // first get the deployment & application entry for the logical ID, the site GUID
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList appList = GetSPList(Constants.ApplicationsListName);
            string logicalId = GetValueFromListItem(deploymentItem, "Logical_x0020_ID", "");
            string depVersion = GetValueFromListItem(deploymentItem, "ERP_x0020_Version", "");
            string logicalIdPrefix = GetLogicalIdPrefix(logicalId);
            // next get application info based on the logical ID & version
            depVersion = GetMappedVersion(logicalIdPrefix, depVersion);
            // This throws when no application row exists for the prefix and mapped version. As a
            // result, GetApplicationInfo never returns null from this path.
            SPListItem depItem = GetApplicationListItem(logicalIdPrefix, depVersion);
            // The context from the deployment row takes precedence over the context from the
            // application row.
            string context = GetValueFromListItem(deploymentItem, "Context", "");
            if (string.IsNullOrEmpty(context))
            {
                context = GetValueFromListItem(depItem, "Context", "");
            }
            return GetApplicationInfoFromListItem(
                    logicalId
                   , context
                   , depItem);
        }

        /// <summary>
        /// gets a language mapping dictionary.
        /// </summary>
        /// <param name="collListItems">the language List Items collection to gather the language mapping dictionary in.</param>
        /// <returns>the mapping dictionary of the fallback langauges</returns>
        private static IDictionary<string, string> GetLanguageMapping(SPListItemCollection collListItems)
        {
            IDictionary<string, string> langMapDictionary = new Dictionary<string, string>();
            foreach (SPListItem item in collListItems)
            {
                string localeId = GetValueFromListItem(item, "LocaleIdentifier");
                string falLg = GetValueFromListItem(item, "FallbackLanguageCode");
                if (!string.IsNullOrEmpty(localeId) && !string.IsNullOrEmpty(falLg))
                {
                    // Dictionary.Add throws ArgumentException when two rows for the same prefix
                    // and version share a LocaleIdentifier. Rows with an empty locale or an empty
                    // fallback are skipped rather than added.
                    langMapDictionary.Add(localeId, falLg);
                }
            }
            return langMapDictionary;
        }

        /// <summary>
        /// Queries SPList for application version compatibility view and gets the mapped version
        /// for the deployed version
        /// </summary>
        /// <param name="logicalIdPrefix">the logical id prefix for the application</param>
        /// <param name="version">the deployed version</param>
        /// <returns>the mapped version for the deployed version</returns>
        private static string GetMappedVersion(string logicalIdPrefix, string version)
        {
            // When there is no compatibility row, the deployed version is returned unchanged. The
            // list itself must still exist, because GetSPList throws otherwise.
            string mappedVersion = version;
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList appCompViewList = GetSPList(Constants.ApplicationVersionCompatibiltyViewName);
            // query for the mapped version from the list
            SPQuery query = new SPQuery();
            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            query.Query =
                "<Where>"
                + "<And>"
                + "<Eq>"
                + "<FieldRef Name='LogicalID_x0020_Prefix'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Eq>"
                + "<Eq>"
                + "<FieldRef Name='ERP_x0020_Version'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(version) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "</Where>";
            SPListItemCollection items = appCompViewList.GetItems(query);
            if ((items != null) && (items.Count > 0))
            {
                // When several compatibility rows match, the first one wins. A null Backward
                // Compatibility Version keeps the deployed version. A non-null value replaces the
                // deployed version after trimming, even when it is blank.
                SPListItem appCompItem = items[0];
                // gets the version for back end
                mappedVersion = GetValueFromListItem(appCompItem, "Backward Compatibility Version", version);
            }
            return mappedVersion;
        }

        /// <summary>
        /// Queries SPList for application version compatibility view and gets the mapped version
        /// for the deployed version
        /// </summary>
        /// <param name="logicalIdPrefix">the logical id prefix for the application</param>
        /// <param name="version">the deployed version</param>
        /// <returns>the mapped version for the deployed version</returns>
        [Obsolete("This method is replaced by ApplicationDrillbackUtil.GetMappedVersion(...)", false)]
        private static string getMappedVersion(string logicalIdPrefix, string version)
        {
            return GetMappedVersion(logicalIdPrefix, version);
        }

        /// <summary>
        /// Queries SPList for the language fallback query.
        /// </summary>
        /// <param name="logicalIdPrefix">The logicalIdPrefix.</param>
        /// <param name="version">The version.</param>
        /// <param name="localeName">The requested locale name.</param>
        /// <returns>fallback language</returns>
        [Obsolete("This method is replaced by ApplicationDrillbackUtil.GetLanguageFallback(...)", false)]
        private static string getLanguageFallback(string logicalIdPrefix, string version, string localeName)
        {
            return GetLanguageFallback(logicalIdPrefix, version, localeName);
        }

        /// <summary>
        /// Queries SPList for the language fallback query.
        /// </summary>
        /// <param name="logicalIdPrefix">The logicalIdPrefix.</param>
        /// <param name="version">The version.</param>
        /// <param name="localeName">The requested locale name.</param>
        /// <returns>fallback language</returns>
        private static string GetLanguageFallback(string logicalIdPrefix, string version, string localeName)
        {
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            // Constants.DefaultLanguageFallback is returned only when the locale name is empty and
            // the query finds no rows. When rows are found, the dictionary lookup starts again
            // from localeName, so an empty locale with no matching or "*" row yields "".
            string fallBackLanguage = Constants.DefaultLanguageFallback;
            if (!string.IsNullOrEmpty(localeName))
                fallBackLanguage = localeName;
            // The fallback view must exist even when the locale is empty, because GetSPList throws
            // for an absent list.
            SPList appLanguageViewList = GetSPList(Constants.ApplicationLanguageFallbackViewName);
            // query for the fallback language from the list
            SPQuery query = new SPQuery();
            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            query.Query =
                "<Where>"
                + "<And>"
                + "<Eq>"
                + "<FieldRef Name='LogicalID_x0020_Prefix'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Eq>"
                + "<Eq>"
                + "<FieldRef Name='ERP_x0020_Version'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(version) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "</Where>";
            // Rows are matched on the mapped version passed in, not on the deployed version.
            SPListItemCollection items = appLanguageViewList.GetItems(query);
            if ((items != null) && (items.Count > 0))
            {
                // Every row for this prefix and version is merged into one map. Each row
                // contributes a single locale-to-fallback pair.
                IDictionary<string, string> langMapDictionnary = GetLanguageMapping(items);
                fallBackLanguage = GetLanguageFallbackFromDictionary(langMapDictionnary, localeName);
            }
            return fallBackLanguage;
        }

        /// <summary>
        /// gets the language fallback from a language mapping dictionary.
        /// </summary>
        /// <param name="languageMap">The LanguageMap.</param>
        /// <param name="localeName">The locale whose language need to be evaluated.</param>
        /// <returns>the fallback language</returns>
        [Obsolete("This method is replaced by ApplicationDrillbackUtil.GetLanguageFallbackFromDictionary(...)", false)]
        private static string getLanguageFallbackFromDictionary(IDictionary<string, string> languageMap, string localeName)
        {
            return GetLanguageFallbackFromDictionary(languageMap, localeName);
        }

        /// <summary>
        /// gets the language fallback from a language mapping dictionary.
        /// </summary>
        /// <param name="languageMap">the LanguageMap.</param>
        /// <param name="localeName">The locale whose language need to be evaluated.</param>
        /// <returns>the fallback language</returns>
        private static string GetLanguageFallbackFromDictionary(IDictionary<string, string> languageMap, string localeName)
        {
            string fallBackLanguage = localeName;
            // Lookup order is the exact locale first, then the "*" wildcard row, and finally the
            // locale name itself. With the map {"fr-CA":"fr","*":"en"}, "fr-CA" gives "fr",
            // "de-DE" gives "en", and without the "*" row "de-DE" stays "de-DE". A null localeName
            // makes ContainsKey throw ArgumentNullException.
            if (languageMap.ContainsKey(localeName))
            {
                fallBackLanguage = languageMap[localeName];
            }
            else if (languageMap.ContainsKey("*"))
            {
                fallBackLanguage = languageMap["*"];
            }
            return fallBackLanguage;
        }

        #region Methods from Pasrser.cs

        /// <summary>
        ///  returns the application info object from the application list item
        /// </summary>
        /// <param name="logicalId">the logical id for the application</param>
        /// <param name="context">the context for the application </param>
        /// <param name="applicationItem">the application list item for the applicaiton</param>
        /// <returns>the applicaiton info object</returns>
        private static ApplicationInfo GetApplicationInfoFromListItem(string logicalId, string context, SPListItem applicationItem)
        {
            // get the relevant fields from the item
            string drillback = GetValueFromListItem(applicationItem, "DrillbackMethod", Constants.UrlRedirectDrillbackMethod);
            string favorites = GetValueFromListItem(applicationItem, "FavoritesMethod", Constants.UrlRedirectFavoriteMethod);
            string navigation = GetValueFromListItem(applicationItem, "NavigationMethod", Constants.DefaultIframeNavigationMethod);
            string appMsg = GetValueFromListItem(applicationItem, "App_x0020_Init_x0020_Message", Constants.DefaultAppInitMessage);
            // convert the enums for the values
            DrillbackMethod drillbackMethod = (DrillbackMethod)Enum.Parse(typeof(DrillbackMethod), drillback);
            FavoritesMethod favoritesMethod = (FavoritesMethod)Enum.Parse(typeof(FavoritesMethod), favorites);
            NavigationMethod navigationMethod = (NavigationMethod)Enum.Parse(typeof(NavigationMethod), navigation);
            AppInitMessage appMessage = (AppInitMessage)Enum.Parse(typeof(AppInitMessage), appMsg);
            // check if it is a SharePoint app 
            bool isSharepointApp = (bool)applicationItem["Is Sharepoint App"];
            // Create the new application info object and return the object
            return new ApplicationInfo()
                   {
                       LogicalId = logicalId,
                       DrillbackMethod = drillbackMethod,
                       FavoritesMethod = favoritesMethod,
                       NavigationMethod = navigationMethod,
                       TargetUrl = string.Empty,
                       AppContext = context,
                       AppInitMessage = appMessage,
                       IsSharepointApp = isSharepointApp
                   };
        }

        #endregion

        #region Helper Functions

        /// <summary>
        /// Returns the SP List for the input list's name, through a number of checks.
        /// The checks include whether the list is present or not.
        /// </summary>
        /// <returns>the SP list object</returns>
        private static SPList GetSPList(string listName)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            // TryGetList returns null for an absent list instead of throwing. That is why the
            // explicit check below is needed to raise an error the caller can localise.
            SPList appList = rootWeb.Lists.TryGetList(listName);
            if (appList == null)
            {
                throw new CompanyOnException("Unable to open the " + listName + " list",
                        Constants.ListNotFoundMessageKey,
                        new object[] { listName });
            }
            return appList;
        }

        /// <summary>
        /// Returns the SP List's items for the input list's name, through a number of checks.
        /// The checks include whether the list is present or not.
        /// </summary>
        /// <returns>the SP list items collection object</returns>
        private static SPListItemCollection GetSPListItemCollection(string listName, SPQuery query)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            // This repeats GetSPList's check inline, so both paths raise the same localisable
            // error for an absent list.
            SPList appList = rootWeb.Lists.TryGetList(listName);
            SPListItemCollection collection = null;
            if (appList == null)
            {
                throw new CompanyOnException("Unable to open the " + listName + " list",
                        Constants.ListNotFoundMessageKey,
                        new object[] { listName });
            }
            else
            {
                collection = appList.GetItems(query);
                // A null collection is reported with the same message key as a missing list.
                if (collection == null)
                {
                    throw new CompanyOnException("Unable to open items from " + listName + " list",
                        Constants.ListNotFoundMessageKey,
                        new object[] { listName });
                }
            }
            return collection;
        }

        /// <summary>
        /// Returns the SP List for the input list's name, through a number of checks.
        /// The checks include whether the list is present or not.
        /// </summary>
        /// <param name="listName">The name of the list to return.</param>
        /// <returns>the SP List</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetSPList(...)", false)]
        private static SPList getSPList(string listName)
        {
            return GetSPList(listName);
        }

        /// <summary>
        /// Queries SPList for the ApplicationView list next, and determines the url template for the
        /// specified type.
        /// </summary>
        /// <param name="siteGuid">: the GUID of the site where it is deployed</param>
        /// <param name="type">: the type for which we need to find the URLs</param>
        /// <returns>the Application URL for the siteGuid and list item combination.</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationUrlForViewType(...)", false)]
        private static string getApplicationUrlForViewType(string siteGuid, string type)
        {
            return GetApplicationUrlForViewType(siteGuid, type);
        }

        /// <summary>
        /// Queries SPList for the ApplicationView list next, and determines the url template for the
        /// specified type.
        /// </summary>
        /// <param name="siteGuid">: the GUID of the site where it is deployed</param>
        /// <param name="type">: the type for which we need to find the URLs</param>
        /// <returns>the Application URL for the siteGuid and list item combination.</returns>
        private static string GetApplicationUrlForViewType(string siteGuid, string type)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            // This throws DeploymentRecordNotFoundException when the site has no deployment row,
            // before any view lookup happens.
            SPListItem deployment = GetDeploymentListItemBySiteGuid(siteGuid);
            return GetApplicationUrlForViewType(deployment, type);
        }

        /// <summary>
        /// Queries SPList for the ApplicationView list next, and determines the url template for the
        /// specified type.
        /// </summary>
        /// <param name="deployment">The deployment for which we need to find the templates.</param>
        /// <param name="type">The type for which we need to find the URLs.</param>
        /// <returns>the Application URL for the deployment and type combination.</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationUrlForViewType(...)", false)]
        private static string getApplicationUrlForViewType(SPListItem deployment, string type)
        {
            return GetApplicationUrlForViewType(deployment, type);
        }

        /// <summary>
        /// Queries SPList for the ApplicationDeployment list and returns the deployment item.
        /// </summary>
        /// <param name="siteGuid">the GUID of the site whose deployment item needs to be found.</param>
        /// <returns>the deployment item</returns>
        private static SPListItem GetDeploymentListItemBySiteGuid(string siteGuid)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            // The site id is compared as text against the lookup field, so callers must pass it in
            // the same form that the list stores.
            SPList depList = GetSPList(Constants.ApplicationDeploymentListName);
            SPQuery query = new SPQuery();
            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            query.Query =
                "<Where>"
                + "<Eq>"
                + "<FieldRef Name='DorverenSiteLookup'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(siteGuid) + "</Value>"
                + "</Eq>"
                + "</Where>";
            SPListItemCollection items = depList.GetItems(query);
            // No matching deployment raises DeploymentRecordNotFoundException, which
            // IsShowBreadCrumb relies on to default to showing the breadcrumb.
            if ((items == null) || (items.Count < 1))
            {
                string exceptionMessage = "No record found for Site Id " + siteGuid
                    + " in the " + Constants.ApplicationDeploymentListName + " list";
                throw new DeploymentRecordNotFoundException(
                        exceptionMessage
                        , Constants.NoDeploymentRecordFoundForSiteIdMessageKey
                        , new object[] { siteGuid, Constants.ApplicationDeploymentListName });
            }
            else if (items.Count > 1)
            {
                Logger.TraceToDeveloper("Multiple records found for site id " + siteGuid
                                + " in the " + Constants.ApplicationDeploymentListName
                                + " list. Using the first one.."
                    , 0
                    , TraceSeverity.Medium
                    , Constants.DorverenCompanyOnLoggingAreaCategory
                    );
            }
            // When several rows share the site id, the first one in query order wins.
            SPListItem depItem = items[0];
            return depItem;
        }

        /// <summary>
        /// Queries SPList for the ApplicationLogicalIdFallbackListName list and checks if there is entry for the given logical id
        /// If so, returns the fall back logical id present in the 'Fallback' field.
        /// If not, just returns the logical id as it is.
        /// </summary>
        /// <param name="logicalId">the logical id of the application instance</param>
        /// <returns>the fallback logical id or the same logical id in case there is no fallback mapped for the logical Id.</returns>
        private static string GetFallBackLogicalId(string logicalId)
        {

            string result = logicalId;
            SPList fallbackMappingList = GetSPList(Constants.ApplicationLogicalIdFallbackListName);

            /* Get all the mapping list items */
            SPListItemCollection allMappingSPListItem = fallbackMappingList.GetItems();

            //parse the list items
            foreach (SPItem spItem in allMappingSPListItem)
            {
                //get the logical id value from the each SPItem
                var mappedlogicalId = (string)spItem["Logical_x0020_ID"];
                
                //check if the item's logical id is the same as the one to be searched
                if (logicalId.Equals(mappedlogicalId))
                {
                    // pick up the fallback field here and set the logical id with the same.
                    result = (string) spItem["FallbackLogicalID"];
                    break;
                }
            }
            return result;
        }

        /// <summary>
        /// gets the logical id prefix from the logical id
        /// </summary>
        /// <param name="logicalId">The logicalId.</param>
        /// <returns>the logical id up to its last period</returns>
        private static string GetLogicalIdPrefix(string logicalId)
        {
            return logicalId.Substring(0, logicalId.LastIndexOf("."));
        }

        /// <summary>
        /// gets the logical id prefix from the logical id
        /// </summary>
        /// <param name="logicalId">The logicalId.</param>
        /// <returns></returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetLogicalIdPrefix(...)", false)]
        private static string getLogicalIdPrefix(string logicalId)
        {
            return GetLogicalIdPrefix(logicalId);
        }

        /// <summary>
        /// gets the application list item for the logical id prefix and version.
        /// </summary>
        /// <param name="logicalIdPrefix">The logicalIdPrefix.</param>
        /// <param name="version">the version of the application</param>
        /// <returns>the Sp list object.</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetApplicationListItem(...)", false)]
        private static SPListItem getApplicationListItem(string logicalIdPrefix, string version)
        {
            return GetApplicationListItem(logicalIdPrefix, version);
        }

        /// <summary>
        /// gets the application list item for the logical id prefix and version.
        /// </summary>
        /// <param name="logicalIdPrefix">the logicalIdPrefix</param>
        /// <param name="version">the version of the application</param>
        /// <returns>the Sp list object.</returns>
        private static SPListItem GetApplicationListItem(string logicalIdPrefix, string version)
        {
            // first phase is to check if this query operation will work
            SPWeb rootWeb = SPContext.Current.Site.RootWeb;
            SPList appList = GetSPList(Constants.ApplicationsListName);
            SPQuery query = new SPQuery();
            // query quirk: need to wrap the list fields in <FieldRef Name></FieldRef>, otherwise timezone field
            // will not work.
            query.Query =
                "<Where>"
                + "<And>"
                + "<Eq>"
                + "<FieldRef Name='LogicalID_x0020_Prefix'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>"
                + "</Eq>"
                + "<Eq>"
                + "<FieldRef Name='ERP_x0020_Version'/>"
                + "<Value Type='Text'>" + SecurityElement.Escape(version) + "</Value>"
                + "</Eq>"
                + "</And>"
                + "</Where>";
            SPListItemCollection items = appList.GetItems(query);
            // No application row is an error here, never a null result. Callers read fields from
            // the returned item without checking it.
            if ((items == null) || (items.Count <= 0))
            {
                string exceptionMessage = "No Application record found for Logical Id Prefix " + logicalIdPrefix + " and version " + version +
                    " in " + Constants.ApplicationsListName + " list.";
                throw new CompanyOnException(
                        exceptionMessage
                        , Constants.NoApplicationRecordFoundForLidPrefixAndVersionMessageKey
                        , new object[] { logicalIdPrefix, version, Constants.ApplicationsListName });
            }
            // When several application rows match, the first one returned is used.
            return items[0];
        }

        /// <summary>
        /// gets the field value from the list item. If not found then returns the default field.
        /// </summary>
        /// <param name="item">The item whose field value needs to be found.</param>
        /// <param name="fieldName">name of the field to get from the item.</param>
        /// <param name="defaultValue">the default value to be returned in case the field is not found.</param>
        /// <returns>the field value of null for the item</returns>
        [Obsolete("This function is replaced by ApplicationDrillbackUtil.GetValueFromListItem(...)", false)]
        private static string getValueFromListItem(SPListItem item, string fieldName, string defaultValue = "")
        {
            return GetValueFromListItem(item, fieldName, defaultValue);
        }

        /// <summary>
        /// gets the field value from the list item. If not found then returns the default field.
        /// </summary>
        /// <param name="item">the item whose field value needs to be found.</param>
        /// <param name="fieldName">name of the field to get from the item.</param>
        /// <param name="defaultValue">the default value to be returned in case the field is not found.</param>
        /// <returns>the field value of null for the item</returns>
        private static string GetValueFromListItem(SPListItem item, string fieldName, string defaultValue = "")
        {
            string value = string.Empty;
            // A null field value gives defaultValue, and "" when defaultValue is empty. The result
            // is therefore never null. A value that is present is trimmed, but the default is
            // returned as given.
            object fieldObj = item[fieldName];
            if (fieldObj != null)
            {
                value = fieldObj.ToString().Trim();
            }
            else if (!string.IsNullOrEmpty(defaultValue))
            {
                value = defaultValue;
            }
            return value;
        }

        /// <summary>
        /// validates the drillback request.
        /// </summary>
        /// <param name="drillbackRequest">The Dirllback request to validate.</param>
        private static void ValidateDrillbackParameters(DrillbackRequest drillbackRequest)
        {
            // Only the request object and its LogicalId are required. Every other field is passed
            // as-is to the placeholder replacement.
            if (drillbackRequest == null)
            {
                throw new CompanyOnException("Cannot convert json to DrillbackRequest object"
                    , "Shell_Invalid_Drillback_Message"
                    , new object[0]);
            }
            if (string.IsNullOrEmpty(drillbackRequest.LogicalId))
            {
                throw new CompanyOnException("LogicalId cannot be null in drillback request"
                    , "Shell_Invalid_Drillback_LogicalId"
                    , new object[0]);
            }
        }

        /// <summary>
        /// Replaces the query string.
        /// </summary>
        /// <param name="url">The URL.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        /// <returns></returns>
        private static string ReplaceQueryString(string url, string key, string value)
        {
            // The key is placed into the pattern unescaped, so any regex metacharacters in it are
            // read as pattern syntax. Only non-empty values are rewritten, because [^?&]+ needs at
            // least one character. For example, "x?a=1&b=2" with key "b" and value "9" gives
            // "x?a=1&b=9", while "x?b=&c=1" is left as it is. Every occurrence of the key is
            // replaced, not just the first.
            return System.Text.RegularExpressions.Regex.Replace(url, @"([?&]" + key + ")=[^?&]+", "$1=" + value);
        }
        #endregion

        #region logicalIdStruct
        /// <summary>
        /// bean for the logical id struct.
        /// </summary>
        public struct LogicalIdStruct
        {
            public readonly string CompanyName;
            public readonly string ApplicationType;
            public readonly string InstanceId;

            public LogicalIdStruct(string logicalId)
            {
                // The fields are pre-set because a struct constructor must assign every readonly
                // field before it returns or throws. A default-constructed LogicalIdStruct still
                // holds nulls.
                CompanyName = string.Empty;
                ApplicationType = string.Empty;
                InstanceId = string.Empty;
                // first check to detect where we have a proper logical Id.
                if (string.IsNullOrEmpty(logicalId))
                {
                    throw new CompanyOnException("Logical Id is Null", Constants.InvalidLogicalIdFormat, null);
                }
                if (!Utilities.StringStartsWith(logicalId, "lid://"))
                {
                    throw new CompanyOnException("Invalid Logical Id Format", Constants.InvalidLogicalIdFormat, null);
                }
                //check the count of the period in the string 3
                string[] toks = logicalId.Substring(
                        logicalId.IndexOf("lid://") + 6)
                                .Split('.');
                if (toks.Length != 3)
                {
                    throw new CompanyOnException("Invalid Logical Id Format", Constants.InvalidLogicalIdFormat, null);
                }
                CompanyName = toks[0];
                ApplicationType = toks[1];
                InstanceId = toks[2];
            }
        }
        #endregion
    }
}
