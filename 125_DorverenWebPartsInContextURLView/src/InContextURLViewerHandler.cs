/*
 * Records, for each user, whether a viewer web part is connected or disconnected. The request's
 * query string carries the web part id and a status. The status goes into a dictionary keyed by
 * web part id. That dictionary is kept in the web application's property bag under the current
 * user's display name and saved with Update. The user control reads the same entry back to decide
 * what its client script shows.
 */
using System;
using System.Collections.Generic;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.InContextURLViewer
{
    public class InContextURLViewerHandler : LayoutsPageBase
    {
        protected void Page_Load(Object sender, EventArgs e)
        {
            try
            {
                string UserControlID = Page.Request.QueryString["webPartID"];
                string UserControlStatus = Page.Request.QueryString["status"];
                Dictionary<string, string> objDictionary = new Dictionary<string, string>();
                // A missing webPartID makes the key null, so Add throws here and the exception is
                // only traced by the catch below.
                objDictionary.Add(UserControlID, UserControlStatus);
                string loginName = ((SPUser)SPControl.GetContextWeb(Context).CurrentUser).Name;
                string webURL = SPContext.Current.Web.Url;
                SPWebApplication webApp = SPWebApplication.Lookup(new Uri(webURL));
                if (!webApp.Properties.Contains(loginName))
                {
                    webApp.Properties.Add(loginName, objDictionary);
                }
                else
                {
                    // The stored value is cast back to Dictionary<string, string>. An entry under
                    // this user name holding any other type throws here and is only traced.
                    Dictionary<string, string> weblobjDictionary = (Dictionary<string, string>)webApp.Properties[loginName];
                    if (weblobjDictionary.ContainsKey(UserControlID))
                    {
                        // Removing and re-adding replaces the earlier status for this web part, so
                        // each web part keeps one status per user.
                        weblobjDictionary.Remove(UserControlID);
                        weblobjDictionary.Add(UserControlID.ToString(), UserControlStatus);
                    }
                    else
                    {
                        weblobjDictionary.Add(UserControlID.ToString(), UserControlStatus);
                    }
                }
                // Writes the changed property bag back. Without this call the new status stays
                // only in this in-memory object and the user control never sees it.
                webApp.Update();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering InContextURLViewer user control", (int)DorverenTraceEventId.Page, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }
    }

}
