/*
 * A layouts page that records a status string for each web part per user. It reads webPartID and
 * status from the query string. It then stores them in a dictionary kept in the web application's
 * property bag, under the current user's name. Each user therefore gets one dictionary, mapping a
 * web part id to that user's most recent status.
 */
namespace Dorveren.WebParts.Yelp
{
    using System;
    using System.Collections.Generic;
    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.Core.Impl.Common;
    using Microsoft.SharePoint;
    using Microsoft.SharePoint.Administration;
    using Microsoft.SharePoint.WebControls;
    using Microsoft.SharePoint.WebPartPages;
    using Core = Dorveren.CompanyOn.Core;

    #region Yelp Handler Class
    /// <summary>
    /// The Yelp Handler class
    /// </summary>
    public class YelpHandler : LayoutsPageBase
    {
        /// <summary>
        /// Page load event
        /// </summary>
        /// <param name="sender">Event sender</param>
        /// <param name="e">Event arguments</param>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                string webPartId = Page.Request.QueryString["webPartID"];
                string status = Page.Request.QueryString["status"];
                Dictionary<string, string> webPartIdStatus = new Dictionary<string, string>();
                // A missing webPartID gives a null key, so Add throws and the catch block only
                // traces the error; nothing is stored.
                webPartIdStatus.Add(webPartId, status);
                string userLogin = SPControl.GetContextWeb(this.Context).CurrentUser.Name;
                string urlName = SPContext.Current.Web.Url;
                SPWebApplication webaapp = SPWebApplication.Lookup(new Uri(urlName));
                if (!webaapp.Properties.Contains(userLogin))
                {
                    webaapp.Properties.Add(userLogin, webPartIdStatus);
                }
                else
                {
                    // The stored value is cast back to Dictionary<string, string>, so any other
                    // type kept under a user-name key throws here and is caught.
                    Dictionary<string, string> userProperty = (Dictionary<string, string>)webaapp.Properties[userLogin];
                    if (userProperty.ContainsKey(webPartId))
                    {
                        // Remove followed by Add replaces an existing entry. For example, a saved
                        // "wp1"->"open" becomes "wp1"->"closed".
                        userProperty.Remove(webPartId);
                        userProperty.Add(webPartId, status);
                    }
                    else
                    {
                        userProperty.Add(webPartId, status);
                    }
                }

                // Persists the web application properties. Without this call the change would last
                // only in memory.
                webaapp.Update();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
    #endregion
}
