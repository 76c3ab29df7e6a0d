/*
 * Helpers that read SharePoint lists in the current site's root web with CAML queries and return
 * logical ID prefixes, deployment logical IDs, generic view entries and view URLs. They chain
 * rather than share state: GetLogicalIdPrefixList keeps a prefix only when GetLogicalIdList finds
 * deployments for it, GetApplicationViewIdList checks each view against the generic views list and
 * drops repeats through CheckIfViewAlreadyExists, and GetViewUrlForLogicalIdPrefix resolves a
 * prefix to its first deployment before calling GetViewUrl. Every public method needs
 * SPContext.Current, so it can only run inside a SharePoint request.
 */
#region Namespace being used
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using Microsoft.SharePoint;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.WebControls;
using System.Data.SqlClient;
using Dorveren.CompanyOn.Core.Impl;
#endregion

namespace Dorveren.CompanyOn.WebParts.Classes
{
    public class Utilities
    {
        #region Variables
        /// <summary>
        /// Static list fields; each method below fetches its list into a local variable of the
        /// same name.
        /// </summary>
        static SPList lstDeploymentList;
        static SPList lstApplicationViewList;

        static SPList lstApplicationList;

        /// <summary>
        /// Pairs a view ID with its URL; GetApplicationViewIdList fills ViewUrl with the raw URL
        /// Template field value, not a resolved address.
        /// </summary>
        public class ApplicationView
        {
            public string ViewId { get; set; }
            public string ViewUrl { get; set; }
        }
        #endregion

        #region GetLogicalIdPrefix
        // Gets the logical ID prefix for the items in the Application Deployment List
        private static string  GetLogicalIdPrefix(string logicalId)
        {
            //Fetch the logical Id prefix from the logical URI
            string requiredLogicalIdPrefix = logicalId.Substring(0, logicalId.LastIndexOf("."));
            return requiredLogicalIdPrefix;
        }

        /// <summary>
        /// Gets a list  containing  distinct logical id prefix
        /// </summary>
        public static List<string> GetLogicalIdPrefixList(bool isERPLNWebPart)
        {
            // Result stays empty when the generic views list is missing or no prefix has a
            // deployment.
            List<string> lstLogicalIdPrefix = new List<string>();
            SPListItemCollection items = null;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstApplicationList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.DorverenApplicationGenericViews);
            if (lstApplicationList != null)
            {
                SPQuery query = new SPQuery();
                // Without this filter the query has no Where clause, so every item's prefix is
                // read.
                if (isERPLNWebPart)
                {
                    query.Query = "<Where>" +
                              "<Contains>" +
                                 "<FieldRef Name='LogicalID_x0020_Prefix' />" +
                                 "<Value Type='Text'>lid://dorveren.ln</Value>" +
                              "</Contains>" +
                             "</Where>";
                }
                query.ViewFields = "<FieldRef Name='LogicalID_x0020_Prefix' />";
                query.ViewFieldsOnly = true;
                items = lstApplicationList.GetItems(query);
                #endregion
                #region Get all distinct Logical Id
                // Distinct works on the boxed field values, which compare by string value, so each
                // prefix is checked once; an item with an empty prefix field yields null and
                // ToString below then throws NullReferenceException.
                var distinctLogicalId = ((items.Cast<SPListItem>()).
                                                       Select(item => item["LogicalID_x0020_Prefix"]).Distinct()).ToArray();
                foreach (var logicalId in distinctLogicalId)
                {
                    // One extra deployment-list query runs per distinct prefix, so the cost grows
                    // with the number of prefixes.
                    List<string> logicalIdList = GetLogicalIdList(logicalId.ToString());
                    if (logicalIdList.Count > 0)
                    {
                        lstLogicalIdPrefix.Add(logicalId.ToString());
                    }
                }
                #endregion
            }

            return lstLogicalIdPrefix;
        }
        #endregion

        #region GetLogicalIdList
        /// <summary>
        /// Matches with Contains, so a prefix also matches any deployment whose Logical ID holds it
        /// anywhere, not only at the start.
        /// </summary>
        public static List<string> GetLogicalIdList(string logicalIdPrefix)
        {
            List<string> lstLogicalId = new List<string>();
            SPListItemCollection items = null;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstDeploymentList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName);
            if (lstDeploymentList != null)
            {
                SPQuery query = new SPQuery();
                // Escape turns XML special characters in the prefix into entities so the value
                // cannot break the CAML markup.
                query.Query = "<Where>" +
                                "<Contains>" +
                                   "<FieldRef Name='Logical_x0020_ID'/>" +
                                   "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>"+
                                "</Contains>" +
                               "</Where>";
                query.ViewFields = "<FieldRef Name='Title' />" +
                                    "<FieldRef Name='Logical_x0020_ID' />" +
                                    "<FieldRef Name='ERP_x0020_Version' />" +
                                    "<FieldRef Name='Hostname' />" +
                                    "<FieldRef Name='Port' />" +
                                    "<FieldRef Name='Use_x0020_HTTPS' />";

                query.ViewFieldsOnly = true;
                items = lstDeploymentList.GetItems(query);
                #endregion
                #region Get all distinct Logical Id
                foreach (SPListItem item in items)
                {
                    // Values are added in query order and duplicates are kept; callers only use
                    // the count or the first entry.
                    lstLogicalId.Add(item["Logical_x0020_ID"].ToString());
                }
                #endregion
            }

            return lstLogicalId;
        }
        #endregion
        
        #region GetApplicationGenericViewList
        /// <summary>
        /// Returns the LogicalID Prefix field of each matching item, not its view ID, so the list
        /// can repeat the same prefix once per view row.
        /// </summary>
        public static List<string> GetApplicationGenericViewList(string logicalIdPrefix)
        {
            List<string> lstLogicalId = new List<string>();
            SPListItemCollection items = null;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstDeploymentList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.DorverenApplicationGenericViews);
            if (lstDeploymentList != null)
            {
                SPQuery query = new SPQuery();
                query.Query = "<Where>" +
                                "<Contains>" +
                                   "<FieldRef Name='LogicalID_x0020_Prefix'/>" +
                                   "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                                "</Contains>" +
                               "</Where>";
                query.ViewFields = "<FieldRef Name='Title' />" +
                                    "<FieldRef Name='LogicalID_x0020_Prefix' />" +
                                    "<FieldRef Name='Version' />" +
                                    "<FieldRef Name='View_x0020_Id' />";
                query.ViewFieldsOnly = true;
                items = lstDeploymentList.GetItems(query);
                #endregion
                #region Get all distinct Logical Id
                foreach (SPListItem item in items)
                {
                    lstLogicalId.Add(item["LogicalID_x0020_Prefix"].ToString());
                }
                #endregion
            }

            return lstLogicalId;
        }

        /// <summary>
        /// Callers treat a non-empty result as proof that the prefix, version and view ID
        /// combination exists in the generic views list.
        /// </summary>
        public static List<string> GetApplicationGenericViewList(string logicalIdPrefix, string version, string viewID)
        {
            List<string> lstLogicalId = new List<string>();
            SPListItemCollection items = null;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstDeploymentList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.DorverenApplicationGenericViews);
            if (lstDeploymentList != null)
            {
                SPQuery query = new SPQuery();
                // Two nested And nodes are needed because a CAML And takes exactly two conditions;
                // all three fields must match exactly.
                query.Query = "<Where>" +
                                "<And>" +
                                   "<And>" +
                                      "<Eq>" +
                                         "<FieldRef Name='LogicalID_x0020_Prefix'/>" +
                                         "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                                      "</Eq>" +
                                      "<Eq>" +
                                         "<FieldRef Name='Version'/>" +
                                         "<Value Type='Text'>" + System.Security.SecurityElement.Escape(version) + "</Value>" +
                                      "</Eq>" +
                                   "</And>" +
                                   "<Eq>" +
                                      "<FieldRef Name='View_x0020_Id'/>" +
                                      "<Value Type='Text'>" + System.Security.SecurityElement.Escape(viewID) + "</Value>" +
                                   "</Eq>" +
                                "</And>" +
                               "</Where>";
                 query.ViewFields = "<FieldRef Name='Title' />" +
                                    "<FieldRef Name='LogicalID_x0020_Prefix' />" +
                                    "<FieldRef Name='Version' />" +
                                    "<FieldRef Name='View_x0020_Id' />";
                query.ViewFieldsOnly = true;
                items = lstDeploymentList.GetItems(query);
                #endregion
                #region Get all distinct Logical Id
                foreach (SPListItem item in items)
                {
                    // Returns the View Id values of the matching rows; with exact matches on all
                    // three fields they all equal viewID.
                    lstLogicalId.Add(item["View_x0020_Id"].ToString());
                }
                #endregion
            }

            return lstLogicalId;
        }
        #endregion

        #region GetViewUrlForLogicalIdPrefix
        public static string GetViewUrlForLogicalIdPrefix(string applicationLogicalIdPrefix, string applicationViewName)
        {
            string viewUrl = string.Empty;
            string fullyQualifiedApplicationId = string.Empty;
            #region Get LogicalIDList
                List<string> logicalIdList = GetLogicalIdList(applicationLogicalIdPrefix);
                // Throws ArgumentOutOfRangeException when no deployment matches the prefix or the
                // deployment list is missing, since the list is then empty.
                fullyQualifiedApplicationId = logicalIdList[0];
                viewUrl = GetViewUrl(fullyQualifiedApplicationId, applicationViewName);
                // The chosen deployment's full logical ID is added to the view URL so the link
                // targets that specific deployment.
                viewUrl = Dorveren.CompanyOn.Core.Utilities.AppendLogicalIdToUrl(viewUrl, fullyQualifiedApplicationId);
            #endregion
            return viewUrl;
        }
        #endregion

        #region GetApplicationViewIdList
        /// <summary>
        /// Unlike GetApplicationGenericViewList, the prefix here is matched with Eq, so it must
        /// equal the LogicalID Prefix field exactly.
        /// </summary>
        public static List<ApplicationView> GetApplicationViewIdList(string logicalIdPrefix)
        {
            List<ApplicationView> lstApplicationView = new List<ApplicationView>();
            SPListItemCollection items = null;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstApplicationViewList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.ApplicationViewsListName);
            if (lstApplicationViewList != null)
            {
                SPQuery query = new SPQuery();
                query.Query = "<Where>" +
                                "<Eq>" +
                                   "<FieldRef Name='LogicalID_x0020_Prefix'/>" +
                                   "<Value Type='Text'>" + System.Security.SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                                "</Eq>" +
                               "</Where>";
                query.ViewFields = "<FieldRef Name='View_x0020_ID' />" +
                                    "<FieldRef Name='ERP_x0020_Version' />" +
                                    "<FieldRef Name='URL_x0020_Template' />";
                query.ViewFieldsOnly = true;
                items = lstApplicationViewList.GetItems(query);
                #endregion
                #region Get all distinct Logical Id
                foreach (SPListItem item in items)
                {
                    // A view row counts only if the generic views list holds the same prefix, ERP
                    // version and view ID; the version comes from this row, so each version row is
                    // checked separately.
                    List<string> lstLogicalId = GetApplicationGenericViewList(logicalIdPrefix, item["ERP_x0020_Version"].ToString(), item["View_x0020_ID"].ToString());
                    if (lstLogicalId.Count > 0)
                    {
                        string viewId = item["View_x0020_ID"].ToString();
                        // The first qualifying row per view ID wins: rows "Orders" for versions 10
                        // and 11 both qualifying give one entry carrying the version 10 row's URL
                        // template if that row came first.
                        if (!CheckIfViewAlreadyExists(lstApplicationView, viewId))
                        {
                            ApplicationView app = new ApplicationView();
                            app.ViewId = viewId;
                            app.ViewUrl = item["URL_x0020_Template"].ToString();
                            lstApplicationView.Add(app);
                        }
                    }
                }
                #endregion
            }
            return lstApplicationView;
        }

        /// <summary>
        /// Linear scan, so building the view list costs time proportional to the square of the
        /// number of distinct views.
        /// </summary>
        public static bool CheckIfViewAlreadyExists(List<ApplicationView> appLst, string viewId)
        {
            bool viewExist = false;
            foreach (ApplicationView app in appLst)
            {
                // Comparison ignores case through culture-sensitive ToLower; an entry whose ViewId
                // is null makes this throw NullReferenceException.
                if (app.ViewId.ToLower().Equals(viewId.ToLower()))
                {
                    viewExist = true;
                    break;
                }
            }
            return viewExist;
        }
        #endregion

        #region GetViewUrl
        /// <summary>
        /// Looks up the deployment whose Logical ID equals applicationLogicalId exactly and returns
        /// an empty string only when the deployment list is missing.
        /// </summary>
        public static string GetViewUrl(string applicationLogicalId, string applicationViewName)
        {
            string appViewUrl = string.Empty;
            #region Get all items from the list
            SPWeb web = SPContext.Current.Site.RootWeb;
            SPList lstDeploymentList = web.Lists.TryGetList(Dorveren.CompanyOn.Core.Constants.ApplicationDeploymentListName);
            if (lstDeploymentList != null)
            {
                //Create the query to get the item from the Application Deployment List
                SPQuery query = new SPQuery();
                // Eq requires the full logical ID, such as the value GetViewUrlForLogicalIdPrefix
                // takes from GetLogicalIdList.
                query.Query = "<Where>" +
                                "<Eq>" +
                                   "<FieldRef Name='Logical_x0020_ID'/>" +
                                   "<Value Type='Text'>" + System.Security.SecurityElement.Escape(applicationLogicalId) + "</Value>" +
                                "</Eq>" +
                               "</Where>";
                query.ViewFieldsOnly = true;

                //Get the item
                SPListItem requiredItem = lstDeploymentList.GetItems(query)[0];
                // The first matching item is used; if none matches, the indexer above throws
                // before this line runs.
                appViewUrl = ApplicationDrillbackUtil.GetApplicationUrlForViewType(requiredItem, applicationViewName);

            }
            #endregion
            return appViewUrl;
        }
        #endregion
    }
}
