/*
 * Layouts page that records, for each user, the status of a web part instance, taking the web part
 * id and the status from the query string. The statuses live in the web application's property bag
 * under the user's display name, as a Dictionary from web part id to status. WolframUserControl
 * reads that same entry to decide whether the part starts disconnected.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Wolfram
{
    public class WolframContextHandler : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string webPartId = Page.Request.QueryString["webPartID"];
                string webPartStatus = Page.Request.QueryString["status"];

                Dictionary<string, string> statusCollection = new Dictionary<string, string>();
                // A missing webPartID value makes Add throw, so execution lands in the catch and
                // nothing is stored.
                statusCollection.Add(webPartId, webPartStatus);

                string user = SPControl.GetContextWeb(Context).CurrentUser.Name;
                string webUrl = SPContext.Current.Web.Url;

                SPWebApplication webApp = SPWebApplication.Lookup(new System.Uri(webUrl));
                if (!webApp.Properties.Contains(user))
                {
                    webApp.Properties.Add(user, statusCollection);
                }
                else
                {
                    Dictionary<string, string> userwebPartStatus = (Dictionary<string, string>)webApp.Properties[user];
                    if (userwebPartStatus.ContainsKey(webPartId))
                    {
                        // The old entry is removed before the new one is added, which replaces the
                        // status; calling Add alone would throw on the existing key.
                        userwebPartStatus.Remove(webPartId);
                        userwebPartStatus.Add(webPartId, webPartStatus);
                    }
                    else
                    {
                        userwebPartStatus.Add(webPartId, webPartStatus);
                    }
                }
                // Update persists the property bag change; without it the new status is not saved.
                webApp.Update();
            }
            catch (System.Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
