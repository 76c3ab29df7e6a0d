/*
 * Records, for each user, the status of a web part in the current web application's property bag
 * so that other code can read it back. Page_Load reads webPartID and status from the query string
 * and uses the current user's name as the bag key. It inserts or overwrites that web part's entry
 * in the user's dictionary and saves the web application. Any exception is only traced.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.CompanyOn.WebParts.Layouts.WebParts.EmbeddedBI
{
    /// <summary>
    /// Application page that stores a web part's status for the current user so that it can be used by other apps.
    /// </summary>
    public class EBI_Application_Page : LayoutsPageBase
    {
        /// <summary>
        /// Stores the web part status passed in the query string in the web application's properties, keyed by the current user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var webPartID = Page.Request.QueryString["webPartID"];
                var status = Page.Request.QueryString["status"];
                Dictionary<string, string> webpartProperty = new Dictionary<string, string>();
                // Add throws when webPartID is null, so a request without that parameter goes to
                // the catch and nothing is stored.
                webpartProperty.Add(webPartID, status);

                var ContextWeb = SPControl.GetContextWeb(Context);

                //Posession based user key - Alias Name @Domain
                string userKey = ContextWeb.CurrentUser.Name;

                //Posession based App key - Web-site or collection based.Generally Web-site FullURL is used.URL is mandatory parameter for this app
                string URL = SPContext.Current.Web.Url;
                SPWebApplication webApp = SPWebApplication.Lookup(new Uri(URL));
                // The first status for a user stores this new one-entry dictionary, and later
                // requests change the stored dictionary in place. For example, a second call with
                // webPartID=wp1 and status=collapsed replaces wp1's value and leaves other web
                // parts untouched.
                if (!webApp.Properties.Contains(userKey))
                    webApp.Properties.Add(userKey, webpartProperty);
                else
                {
                    // If a value of another type is stored under this user's key, the cast throws,
                    // the catch traces it, and nothing is saved.
                    Dictionary<string, string> properties = ((Dictionary<string, string>)webApp.Properties[userKey]);
                    if (properties.ContainsKey(webPartID))
                    {
                        // Removing and re-adding the entry gives the same result as overwriting
                        // it: the web part ends with only the new status.
                        properties.Remove(webPartID);
                        properties.Add(webPartID, status);
                    }
                    else
                    {
                        properties.Add(webPartID, status);
                    }
                }
                // Update saves the changed property bag; without it the new status would be lost
                // when this request ends.
                webApp.Update();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.VerboseEx, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
