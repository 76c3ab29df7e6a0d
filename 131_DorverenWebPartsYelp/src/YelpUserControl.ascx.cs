/*
 * Builds the client-side startup configuration for a Yelp search web part in SharePoint. On each
 * page load it registers a culture-dependent stylesheet and the client script, and it decides from
 * the API access code whether the part should render. It also checks the web application's
 * per-user property bag for a disconnected mark on this part instance. The settings and localized
 * strings are gathered into nested dictionaries, serialized to JSON and passed through a startup
 * script to a client-side registration call. MyPreferredLocation, SearchResults and
 * ContextConnected must be set before Page_Load runs for their values to reach the JSON.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using System.Globalization;

using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Yelp
{
    /// <summary>
    /// Yelp control that passes its settings and localized texts to the client as JSON
    /// </summary>

    public class YelpUserControl : UserControl
    {
        #region control properties
        #region Data Memebers
        /// <summary>
        /// Result count sent to the client both as a string and as the basis of the page count.
        /// </summary>
        int searchResults;
        /// <summary>
        /// Starts empty, so the JSON carries "" rather than null when the property is never
        /// assigned.
        /// </summary>
        private string myPreferredLocation = string.Empty;
        /// <summary>
        /// True means the part is marked disconnected. It defaults to false, and only
        /// GetContextStatus or the ContextConnected setter change it. GetContextStatus only ever
        /// sets it to true.
        /// </summary>
        private bool isContextdisconnected;
        protected UpdateProgress UpdateProgress1;
        /// <summary>
        /// The startup script is registered against this panel, so it must be non-null by the time
        /// Page_Load runs.
        /// </summary>
        protected UpdatePanel YelpUpdatePanel;
        protected HtmlSelect cmbOptions;
        #endregion
        /// <summary>
        /// Reads and writes the same flag that GetContextStatus sets, so a true value here means
        /// disconnected.
        /// </summary>
        public bool ContextConnected
        {
            set { isContextdisconnected = value; }
            get { return isContextdisconnected; }
        }
        /// <summary>
        /// Preffered location parameter
        /// </summary>
        public string MyPreferredLocation
        {
            set
            {
                // Assigning null throws from the Equals call, and assigning the current value
                // leaves the field untouched.
                if (!(value.Equals(this.myPreferredLocation)))
                {
                    this.myPreferredLocation = value;
                }
            }
            get
            {
                return myPreferredLocation;
            }

        }
        /// <summary>
        /// search results parameter
        /// </summary>
        public int SearchResults
        {
            set
            {
                if (!(value.Equals(this.myPreferredLocation)))
                {
                    this.searchResults = value;
                }
            }
            get
            {
                return searchResults;
            }
        }


        #endregion

        protected void Page_Load(object sender, EventArgs e)
        {
            //Register CSS and script include tags
            string culture = System.Threading.Thread.CurrentThread.CurrentUICulture.LCID.ToString();
            // Site regional settings supply the "culture" name sent to the client, while "langID"
            // comes from the thread's UI culture, so the two can differ.
            CultureInfo webSpCulture = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);

            // These two UI culture LCIDs get the alternate stylesheet, and every other culture
            // gets the default one.
            if (System.Threading.Thread.CurrentThread.CurrentUICulture.LCID == 1025 || System.Threading.Thread.CurrentThread.CurrentUICulture.LCID == 1037)
            {
                // The resourceVersion query carries the assembly object's hash code, so the URL
                // changes whenever that value does.
                CssRegistration.Register("/_layouts/Dorveren.WebParts/Yelp/css/Dorveren-WebParts-Yelp-Arabic.css?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
            }
            else
            {
                CssRegistration.Register("/_layouts/Dorveren.WebParts/Yelp/css/Dorveren-WebParts-Yelp.css?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
            }

            // Includes registered under the same key are emitted once per page, so several
            // instances of the part share one script tag.
            this.Page.ClientScript.RegisterClientScriptInclude("dorveren-webparts-yelp", "/_layouts/Dorveren.WebParts/Yelp/js/Dorveren-WebParts-Yelp.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
            String APIAccessCode = Constants.APIAccessCode;
            Dictionary<string, object> responseMessage = new Dictionary<string, object>();
            Dictionary<string, object> resource = new Dictionary<string, object>();
            // The client receives these three localized sort labels as an array in this fixed
            // order.
            string[] searchOptions = new string[3];

            searchOptions[0] = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_textBestMatch", Constants.ResourceName, "BestMatch");
            searchOptions[1] = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_textHighestRated", Constants.ResourceName, "Highest Rated");
            searchOptions[2] = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_textMostReviewed", Constants.ResourceName, "Most Reviewed");

              
            // renderWebPart is sent as the string "true" or "false", not as a JSON boolean. A null
            // access code would throw at this Equals call.
            if (APIAccessCode.Equals(string.Empty))
            {
                responseMessage.Add("renderWebPart", "false");
            }
            else
            {
                responseMessage.Add("renderWebPart", "true");
            }
            // A failure here is logged and the page still loads with the flag unchanged. The
            // returned value is ignored because the field itself is serialized.
            try
            {
                GetContextStatus();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering embedded bi user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            //Add properties into a responseMessage and return to client
            responseMessage.Add("myPreferredLocation", MyPreferredLocation);
            // Sent as a string here, while noOfPages below is computed from the same number.
            responseMessage.Add("searchResults", SearchResults.ToString());
            // The parent's client ID identifies this web part instance. The same ID keys the
            // property-bag lookup and the startup script.
            responseMessage.Add("webPartId", this.Parent.ClientID);
            responseMessage.Add("clientID", this.ClientID);
            responseMessage.Add("searchOptions", searchOptions);
            responseMessage.Add("culture", webSpCulture.Name);
            responseMessage.Add("langID", culture);
            responseMessage.Add("currentPage", 0);
            // Decimal division avoids integer truncation before rounding up. For example, 12
            // results give 12 / 5 = 2.4, which becomes 3 pages, and 0 results give 0 pages.
            responseMessage.Add("noOfPages", Math.Ceiling(SearchResults / 5m));
            // Placeholder that serializes as JSON null until the client fills in search results.
            responseMessage.Add("objSearchResults", null);
            responseMessage.Add("apiAccessCode", APIAccessCode);
            // Unlike renderWebPart, this goes out as a real JSON boolean.
            responseMessage.Add("disconnected", isContextdisconnected);
            responseMessage.Add("noOfRecords", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_NoOfRecords", Constants.ResourceName, "Most Reviewed"));
            resource.Add("WebParts_Yelp_lblSearchFor", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_lblSearchFor", Constants.ResourceName, "Search For"));
            resource.Add("WebParts_Yelp_lblNear", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_lblSNear", Constants.ResourceName, "Near"));
            resource.Add("WebParts_Yelp_btnClear", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_btnClear", Constants.ResourceName, "Clear"));
            resource.Add("WebParts_Yelp_btnSearch", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_btnSearch", Constants.ResourceName, "Search"));
            resource.Add("WebParts_Yelp_btnPinPoint", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_btnPinPoint", Constants.ResourceName, "Pin Point"));
            resource.Add("WebParts_Yelp_lblPinPont", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_lblPinPont", Constants.ResourceName, "Pin Point"));
            resource.Add("WebParts_Yelp_lblReviews", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_lblReviews", Constants.ResourceName, "reviews"));
            resource.Add("WebParts_Yelp_NoConfig", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_NoConfig", Constants.ResourceName, "The Yelp Web part has not been properly configured. It can be used only after an activation keys are provided by the site administrator. Inform your administrator of this message."));
            resource.Add("WebParts_Yelp_UpdateAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_UpdateAvailable", Constants.ResourceName, "Update Available"));
            resource.Add("WebParts_Yelp_NoUpdatesAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_NoUpdatesAvailable", Constants.ResourceName, "No Updates Available"));
            resource.Add("WebParts_Yelp_Connected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Connected", Constants.ResourceName, "Connected"));
            resource.Add("WebParts_Yelp_Disconnected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Disconnected", Constants.ResourceName, "Disconnected"));
            resource.Add("WebParts_Yelp_Empty_Location", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Empty_Location", Constants.ResourceName, "Near location is required"));
            resource.Add("WebParts_Yelp_Empty_Result", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_Empty_Result", Constants.ResourceName, "No results found"));
            resource.Add("WebParts_Yelp_lblCategory", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_lblCategory", Constants.ResourceName, "Categories :"));
            resource.Add("WebParts_Yelp_ShareLinkTitle", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_ShareLinkTitle", Constants.ResourceName, "Categories :"));
            
            resource.Add("WebParts_Yelp_API_Message_Server_Error", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Server_Error", Constants.ResourceName, "A Yelp system error occurred and request was unable to be processed."));
            resource.Add("WebParts_Yelp_API_Message_Invalid_YWSID", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Invalid_YWSID", Constants.ResourceName, "An invalid YWSID is supplied with the API request."));
            resource.Add("WebParts_Yelp_API_Message_Missing_YWSID", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Missing_YWSID", Constants.ResourceName, "The required YWSID parameter was not supplied with the request."));
            resource.Add("WebParts_Yelp_API_Message_Exceed_DailyLimit", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Exceed_DailyLimit", Constants.ResourceName, "The number of requests executed today exceeds the specified limit."));
            resource.Add("WebParts_Yelp_API_Message_API_NotAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_API_NotAvailable", Constants.ResourceName, "Yelp API is currently not available"));
            resource.Add("WebParts_Yelp_API_Bad_Query", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Bad_Query", Constants.ResourceName, "invalid API request was sent"));
            resource.Add("WebParts_Yelp_API_Message_No_Location", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_No_Location", Constants.ResourceName, "Enough information was not provided in the request to allow Yelp to determine a specific search location."));
            resource.Add("WebParts_Yelp_API_Message_Bad_Term_Param", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Bad_Term_Param", Constants.ResourceName, "The term parameter provided in the request could not be understood"));
            resource.Add("WebParts_Yelp_API_Message_Bad_Location", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Bad_Location", Constants.ResourceName, "The location parameter provided in the request could not be understood"));
            resource.Add("WebParts_Yelp_API_Message_Area_Too_Large", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Area_Too_Large", Constants.ResourceName, "The geographical area is too large for this search request. Max search area is 2,500 sq miles."));
            resource.Add("WebParts_Yelp_API_Message_Unknown_Category", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Yelp_API_Message_Unknown_Category", Constants.ResourceName, "Unknown category was specified."));
            resource.Add("SocialSahre", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", "Dorveren.CompanyOn", "Share"));
            resource.Add("SocialMessage", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", "Dorveren.CompanyOn", "Message"));
            
            // The localized labels and messages travel as one nested object under resourceinfo.
            responseMessage.Add("resourceinfo", resource);

            System.Web.Script.Serialization.JavaScriptSerializer oSerializer = new System.Web.Script.Serialization.JavaScriptSerializer();
            // The dictionaries, the string array and the decimal page count become one JSON object
            // literal.
            string sJSON = oSerializer.Serialize(responseMessage);

            StringBuilder sbTemp = new StringBuilder();

            // The result is a call that passes the JSON settings and the client-side Yelp
            // constructor to the registration function.
            sbTemp.Append("dorveren.companyon.registerWebPart(");
            sbTemp.Append(sJSON);
            sbTemp.Append(", dorveren.companyon.yelp.Yelp);");

            // The key includes the parent's client ID, so each instance registers its own script.
            // Passing true makes ScriptManager add the script tags.
            ScriptManager.RegisterStartupScript(this.YelpUpdatePanel, this.YelpUpdatePanel.GetType(), "Yelp" + this.Parent.ClientID, sbTemp.ToString(), true);
        }

        /// <summary>
        /// This method reads whether the web part is marked as disconnected for the current user
        /// </summary>
        /// <returns>
        /// returns true if disconnected else returns false
        /// </returns>
        private bool GetContextStatus()
        {
            // The user's display name is the key into the web application's property bag.
            string User = ((SPPrincipal)SPControl.GetContextWeb(Context).CurrentUser).Name;
            string currentWeb = SPContext.Current.Web.Url;
            // Resolves the web application that hosts the current web from that web's URL.
            SPWebApplication webApp = SPWebApplication.Lookup(new Uri(currentWeb));
            if (webApp.Properties.Contains(User))
            {
                // The stored value must be a Dictionary<string, string> that maps web part client
                // IDs to states. Any other type throws InvalidCastException, which Page_Load
                // catches and logs.
                Dictionary<string, string> WebPartIds = (Dictionary<string, string>)webApp.Properties[User];
                if (WebPartIds.ContainsKey(this.Parent.ClientID))
                {
                    string IWebPartState = WebPartIds[this.Parent.ClientID];
                    // The match ignores case and surrounding spaces. Any other state, a missing
                    // user entry or a missing part entry leaves the flag as it was.
                    if (IWebPartState.ToLower().Trim() == "disconnected")
                    {
                        isContextdisconnected = true;
                    }
                }
            }
            // Returns the field, so a flag that was already true stays true even when no
            // disconnected entry is found.
            return isContextdisconnected;
        }
    }
}
