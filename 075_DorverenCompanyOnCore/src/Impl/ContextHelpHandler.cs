/*
 * Looks up help or view URLs for applications registered in the Application Deployment list of the
 * site collection's root web, and reads a logicalIdPrefix value out of a URL.
 * GetViewUrlForLogicalIdPrefix takes the first deployment row whose Logical ID contains the
 * prefix, and GetViewUrl then asks ApplicationDrillbackUtil.GetHelpUrl. When that returns nothing,
 * GetViewUrl builds the URL from the row with that exact Logical ID. Both list queries store the
 * list they open in the shared lstDeploymentList field. Errors in the prefix lookup and the URL
 * parsing are logged and turned into an empty URL or false.
 */
using System;
using System.Web;
using System.Security;
using Microsoft.SharePoint;
using System.Collections.Generic;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;


namespace Dorveren.CompanyOn.Core.Impl
{
    public class ContextHelpHandler : LayoutsPageBase
    {
        /// <summary>
        /// This is the parameter name CheckIfLogicalIdExists looks for at the start of each
        /// name-value pair.
        /// </summary>
        string logicalIdParamName = "logicalIdPrefix";
        private SPList lstDeploymentList;
        private SPList lstApplicationViewList;
        private SPList lstApplicationList;

        public string GetViewUrlForLogicalIdPrefix(string applicationLogicalIdPrefix, string applicationViewName)
        {
            string url = string.Empty;
            try
            {
                string applicationLogicalId = string.Empty;
                //code to get the application logicalId From Application Logical ID Prefix
                List<string> logicalIdList = GetLogicalIdList(applicationLogicalIdPrefix);
                // An empty list makes this index throw, and the catch below logs it so the method
                // returns an empty string. With several matches, the first one returned by the
                // query wins.
                applicationLogicalId = logicalIdList[0];
                url = GetViewUrl(applicationLogicalId, applicationViewName);
            }
            catch (Exception exp)
            {
                Logger.TraceToDeveloper(
                        "Error occured while Getting the ViewURL from GetViewUrlForLogicalIdPrefix method : " + exp.Message,
                        1, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return url;
        }

        public List<string> GetLogicalIdList( string logicalIdPrefix)
        {
            List<string> lstLogicalIds = new List<string>();
            SPListItemCollection collDeplItems = null;
            SPWeb root = SPContext.Current.Site.RootWeb;
            // TryGetList returns null when no list has that name, and the method then returns an
            // empty list.
            lstDeploymentList = root.Lists.TryGetList(Constants.ApplicationDeploymentListName);
            
            if (lstDeploymentList != null)
            {
                SPQuery query = new SPQuery();
                // Contains matches any Logical ID that includes the prefix anywhere, not only at
                // its start. SecurityElement.Escape keeps XML special characters in the value from
                // breaking the CAML.
                query.Query = "<Where><Contains>" +
                        "<FieldRef Name='Logical_x0020_ID'/>" +
                           "<Value Type='Text'>" + SecurityElement.Escape(logicalIdPrefix) + "</Value>" +
                        "</Contains></Where>"; //CAML to get the right logical ID to pass in

                query.ViewFields = "<FieldRef Name='Title' />" +
                               "<FieldRef Name='Logical_x0020_ID' />" +
                               "<FieldRef Name='ERP_x0020_Version' />" +
                               "<FieldRef Name='Hostname' />" +
                               "<FieldRef Name='Port' />" +
                               "<FieldRef Name='Use_x0020_HTTPS' />";
                query.ViewFieldsOnly = true;
                collDeplItems = lstDeploymentList.GetItems(query);

                foreach (SPListItem item in collDeplItems)
                {
                    
                        lstLogicalIds.Add(item["Logical_x0020_ID"].ToString());
                   
                }
            }

            return lstLogicalIds;
        }
        /// <summary>
        /// Gets the helps url for an applicationID and the view name.
        /// </summary>
        /// <param name="applicationLogicalId">application logicalID</param>
        /// <param name="applicationViewName">view name</param>
        /// <returns>The help or view url.</returns>
        public string GetViewUrl(string applicationLogicalId , string applicationViewName)
        {
            String url = string.Empty;
            // The help URL takes precedence, and the deployment list is read only when that URL
            // comes back null or empty.
            url = ApplicationDrillbackUtil.GetHelpUrl(applicationLogicalId, applicationViewName);
            if (string.IsNullOrEmpty(url))
            {
                SPWeb root = SPContext.Current.Site.RootWeb;
                lstDeploymentList = root.Lists.TryGetList(Constants.ApplicationDeploymentListName);
                
                if (lstDeploymentList != null)
                {
                    SPQuery query = new SPQuery();
                    // Eq matches only the exact Logical ID.
                    query.Query = "<Where><Eq>" +
                            "<FieldRef Name='Logical_x0020_ID'/>" +
                               "<Value Type='Text'>" + SecurityElement.Escape(applicationLogicalId) + "</Value>" +
                            "</Eq></Where>"; //CAML to get the right logical ID to pass in

                    query.ViewFieldsOnly = true;
                    var collDeplItems = lstDeploymentList.GetItems(query);
                   
                    // With no matching row this index throws, and GetViewUrl does not catch it.
                    // When the call comes through GetViewUrlForLogicalIdPrefix, the catch there
                    // turns the exception into an empty URL.
                    SPListItem itemDep = collDeplItems[0];

                    url = ApplicationDrillbackUtil.GetApplicationUrlForViewType(itemDep, applicationViewName);
                }
            }
            return url;
        }

        /// <summary>
        /// Check if Logical ID exists in the Application Deployment list
        /// </summary>
        /// <param name="url">URL to check if logicalID exists and then replace it.</param>
        /// <param name="logicalIdPrefix">The logical ID prefix found, or an empty string.</param>
        /// <returns>true if a logical ID prefix was found, otherwise false.</returns>
        public  bool CheckIfLogicalIdExists(string url, out string logicalIdPrefix)
        {

            bool logicalIdPrefixExists = false ;
            logicalIdPrefix = string.Empty;
            try
            {
                // The first pass splits on & only, so it finds the parameter in any pair after the
                // first, as in "page?a=1&logicalIdPrefix=AB" giving "AB".
                String[] breakURlNameVal = url.Split('&');
                foreach (string nameValPair in breakURlNameVal)
                {
                    // The first pair that passes the starts-with test ends the search, even if
                    // that pair has no '='.
                    if (Utilities.StringStartsWith(Utilities.StringToLower(nameValPair), logicalIdParamName.ToLower()))
                    {
                        string[] logicalIdPrefixValue = nameValPair.Split('=');

                        if (logicalIdPrefixValue.Length > 1)
                        {
                            // Only the text between the first and second '=' is kept, so
                            // "logicalIdPrefix=A=B" gives "A".
                            logicalIdPrefix = logicalIdPrefixValue[1];
                            logicalIdPrefixExists = true;
                        }
                        break;
                    }
                }

                if (!logicalIdPrefixExists)
                {
                    // This handles a url where the parameter follows '?' directly, as
                    // in "page?logicalIdPrefix=AB" giving "AB".
                    breakURlNameVal = url.Split('?', '&');
                    foreach (string nameValPair in breakURlNameVal)
                    {
                        if (Utilities.StringStartsWith(Utilities.StringToLower(nameValPair), Utilities.StringToLower(logicalIdParamName)))
                        {
                            string[] logicalIdPrefixValue = nameValPair.Split('=');
                            if (logicalIdPrefixValue.Length > 1)
                            {
                                logicalIdPrefix = logicalIdPrefixValue[1];
                                logicalIdPrefixExists = true;
                            }
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                // A null url makes Split throw. The exception is logged here, and the method
                // returns false with an empty prefix.
                Logger.TraceToDeveloper(
                        "Error occured while checking logicalIdPrefixExists  from CheckIfLogicalIdExists method : " + exp.Message,
                        1, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return logicalIdPrefixExists;
        }       
    }
}
