/*
 * Records, per current user, the last status the query string reports for a web part id. The map
 * is stored in the web application's property bag under the user's display name and saved with
 * Update. A new user gets a new one-entry map, and an existing entry for the same web part id is
 * replaced. Any failure is traced and the page load carries on without rethrowing.
 */
using System;
using System.Collections.Generic;
using System.Web;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.AppStudioContainer
{
    /// <summary>
    /// This is the ASPX page class for App studio application page
    /// </summary>
    public partial class AppStudio_Application_Page : LayoutsPageBase
    {
        /// <summary>
        /// The OnLOad function for the Application Studio Page
        /// All the necesssary initialization is done here.
        /// </summary>
        /// <param name="sender">reference to object which has invoked this method</param>
        /// <param name="e">event information</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                ////[Refer to bug 107541 to indicate the reasoning behind the use of Request.QueryString]
                string webpartId = (Page.Request.QueryString)["webPartID"];
                // Both values come straight from the query string; a missing parameter gives null.
                string status = (Page.Request.QueryString)["status"];
                
                // Used only when this user has no entry yet; it becomes that user's stored map.
                var webpartIdStatusMap = new Dictionary<string,string>();
                // A null webPartID makes Dictionary.Add throw ArgumentNullException, which goes to
                // the catch below and nothing is stored.
                webpartIdStatusMap.Add(webpartId,status);
                // The user's display name is the property-bag key, so all users with the same name
                // share one map.
                string currentUser = SPContext.GetContext(this.Context).Web.CurrentUser.Name;
                string webApplicationUrl = SPContext.Current.Web.Url;
                // The web application is looked up from the current web's URL, so its Properties
                // bag is shared by every site under it.
                SPWebApplication webApplication = SPWebApplication.Lookup(new Uri(webApplicationUrl));
                if(!webApplication.Properties.Contains(currentUser))
                {
                    webApplication.Properties.Add(currentUser, webpartIdStatusMap);
                }
                else
                {
                    // An existing entry is assumed to be a Dictionary<string, string>; any other
                    // stored type makes the cast throw into the catch.
                    var properties = (Dictionary<string, string>)webApplication.Properties[currentUser];
                    if(properties.ContainsKey(webpartId))
                    {
                        // Removing before adding replaces the status, e.g. a stored "open" for id
                        // "A" followed by status "closed" leaves only "closed" for "A".
                        properties.Remove(webpartId);
                        properties.Add(webpartId, status);
                    }
                    else
                    {
                        properties.Add(webpartId, status);
                    }
                   
                }
                // Saves the changed property bag; without it the change is lost when the request
                // ends.
                webApplication.Update();
            }
            catch (Exception exception)
            {
                // Errors are traced at Medium severity and swallowed, so the page still loads.
                Logger.TraceToDeveloper(exception, "exception during rendering Application Studio Container user control", 0, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);

            }
        }

    }
}
