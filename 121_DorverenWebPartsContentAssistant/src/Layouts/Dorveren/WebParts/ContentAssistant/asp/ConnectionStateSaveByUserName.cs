/*
 * Saves a per-user connection status for a web part in the web application's property bag. The
 * entry is keyed by the current user's display name and holds a dictionary from webPartID to
 * status. An existing user entry is updated in place and a new one is created otherwise, and the
 * web application is then persisted. Errors are traced and swallowed, so the caller gets an empty
 * response either way.
 */
using System;
using System.Collections.Generic;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;

namespace Dorveren.WebParts.ContentAssistant.Layouts.Dorveren.WebParts.ContentAssistant.asp
{
    public class ConnectionStateSaveByUserName : LayoutsPageBase
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                var key = Page.Request.QueryString["webPartID"];
                var value = Page.Request.QueryString["status"];
                Dictionary<string, string> Connection = new Dictionary<string, string>();
                // A missing webPartID query value gives a null key, and Add throws
                // ArgumentNullException, which is caught and traced.
                Connection.Add(key, value);
                string userName = SPContext.GetContext(Context).Web.CurrentUser.Name;
                string Weburl = SPContext.Current.Web.Url;
                SPWebApplication webApplication = SPWebApplication.Lookup(new Uri(Weburl));
                // The property bag key is the display name (Name), not a login name.
                if (!webApplication.Properties.Contains(userName))
                {
                    webApplication.Properties.Add(userName, Connection);
                }
                else
                {
                    // Assumes the stored value is a Dictionary<string, string>; any other type
                    // throws InvalidCastException, which the catch handles.
                    Dictionary<string, string> properties = (Dictionary<string, string>)webApplication.Properties[userName];
                    if (properties.ContainsKey(key))
                    {
                        // Removing and then adding replaces the status for an existing web part,
                        // for example status "open" overwritten by "closed".
                        properties.Remove(key);
                        properties.Add(key, value);
                    }
                    else
                    {
                        properties.Add(key, value);
                    }
                }
                // Persists the property bag change; without Update the new status would not be
                // saved.
                webApplication.Update();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0,
                    TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
