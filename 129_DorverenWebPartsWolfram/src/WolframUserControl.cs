/*
 * User control that the web part loads; it registers the stylesheet and client script and hands
 * that script its settings. Page_Load builds an options dictionary holding the culture, control
 * ids, localized UI strings, whether an app id is configured and the user's stored disconnected
 * status. It serializes the dictionary to JSON and emits a startup script that passes it to the
 * client registerWebPart call together with the wolfram script object. The stored status comes
 * from the web application property bag entries that WolframContextHandler writes.
 */
using System;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using Constants = Dorveren.WebParts.Wolfram.Classes.Constants;
using Dorveren.CompanyOn.Core;
using System.Web.Script.Serialization;
using System.Collections.Generic;
using System.Globalization;
using Microsoft.SharePoint.Administration;
using System.Web;

namespace Dorveren.WebParts.Wolfram
{
    public class WolframUserControl : UserControl
    {
        /// <summary>
        /// Only GetContextStatus sets this to true. False means either that the stored status is
        /// not disconnected or that no status is stored.
        /// </summary>
        private bool isContextdisconnected = false;

        protected UpdateProgress UpdateProgress1;
        protected UpdatePanel wolframUpdatePanel;
        protected HtmlInputText txtSearch;
        protected HtmlGenericControl divProgress;
        protected HtmlGenericControl wolframContent;

        /// <summary>
        /// The getter and setter read and write the same field that GetContextStatus sets.
        /// </summary>
        public bool ContextConnected
        {
            get
            {
                return isContextdisconnected;
            }
            set
            {
                isContextdisconnected = value;
            }
        }

        protected void Page_Load(object sender, EventArgs e)
        {

            // Both include paths pass through Utilities.AppendResourceUniqueKey before they are
            // registered.
            CssRegistration.Register(Utilities.AppendResourceUniqueKey(@"/_layouts/Dorveren.WebParts/wolfram/css/wolfram.css"));
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-wolfram.js", Utilities.AppendResourceUniqueKey(@"/_layouts/Dorveren.WebParts/Wolfram/js/dorveren-companyon-wolfram.js"));

            JavaScriptSerializer serializer = new JavaScriptSerializer();

            StringBuilder content = new StringBuilder();
            Dictionary<string, object> webPartOptions = new Dictionary<string, object>();
            // The culture comes from the web's regional settings locale id, not from the browser,
            // and the client receives its name.
            CultureInfo culture = new CultureInfo((int)SPContext.Current.RegionalSettings.LocaleId);
            // Evaluated once per load; an empty value sets renderWebPart to false further down.
            string appId = Constants.WolframAlphaAppId;

            webPartOptions.Add("culture", culture.Name);
            webPartOptions.Add("clientID", this.ClientID);
            // Parent.ClientID is the key under which GetContextStatus looks up the stored status,
            // so this value ties the client to that entry.
            webPartOptions.Add("webPartId", this.Parent.ClientID);
            // Each string takes the resource value when one is found and the English default
            // otherwise.
            webPartOptions.Add("WebParts_Wolfram_NoConfig", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_NoConfig", Constants.ResourceName, "The Wolfram Alpha Web part has not been properly configured. It can be used only after an application key is provided by the site administrator. Inform your administrator of this message."));
            webPartOptions.Add("WebParts_Wolfram_Empty_Query", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Empty_Query", Constants.ResourceName, "input parameter not present in query."));
            webPartOptions.Add("WebParts_Wolfram_Disconnected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Disconnected", Constants.ResourceName, "Disconnected."));
            webPartOptions.Add("WebParts_Wolfram_Connected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Connected", Constants.ResourceName, "Connected"));
            webPartOptions.Add("WebParts_Wolfram_NoUpdatesAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_NoUpdatesAvailable", Constants.ResourceName, "No Updates Available"));
            webPartOptions.Add("WebParts_Wolfram_UpdateAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_UpdateAvailable", Constants.ResourceName, "Update Available"));
            webPartOptions.Add("WebParts_Wolfram_Search", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Search", Constants.ResourceName, "Search"));
            webPartOptions.Add("WebParts_Wolfram_Title", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Title", Constants.ResourceName, "Wolfram Alpha"));
            webPartOptions.Add("WebParts_Wolfram_ContextInfoNote", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_ContextInfoNote", Constants.ResourceName, "[Note: Click on any terms below to add to your search.]"));
            webPartOptions.Add("WebParts_Wolfram_ContextTitle", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_ContextTitle", Constants.ResourceName, "Context Information"));
            webPartOptions.Add("WebParts_Wolfram_SearchTitle", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_SearchTitle", Constants.ResourceName, "Search Results"));
            webPartOptions.Add("WebParts_Wolfram_Social_Share_Message", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Social_Share_Message", Constants.ResourceName, "Hey, look at the cool info I found on Wolfram|Alpha.\nSee the link"));
            webPartOptions.Add("WebParts_Wolfram_Social_Url_Text", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Social_Url_Text", Constants.ResourceName, "View on Wolframal web site"));
            // These two entries come from a different resource file than the others.
            webPartOptions.Add("SocialSahre", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", "Dorveren.CompanyOn", "Share"));
            webPartOptions.Add("SocialMessage", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", "Dorveren.CompanyOn", "Message"));

            // In the JSON, renderWebPart is the string "true" or "false", not a Boolean.
            if (appId.Equals(string.Empty))
            {
                webPartOptions.Add("renderWebPart", "false");
            }
            else
            {
                webPartOptions.Add("renderWebPart", "true");
            }

            // A failed status lookup is only traced, and the part then starts as connected.
            try
            {
                GetContextStatus();
            }
            catch (System.Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering wolfram user control", 0, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // Added after GetContextStatus so that it carries the stored status; it serializes as
            // a JSON Boolean.
            webPartOptions.Add("disconnected", isContextdisconnected);
            content.Append("<script type=\"text/javascript\">");
            content.Append("dorveren.companyon.registerWebPart(");
            content.Append(serializer.Serialize(webPartOptions));
            content.Append(",");
            content.Append("dorveren.companyon.wolfram)\r\n");
            content.Append("</script>\r\n");

            // Keying the script on ClientID lets each instance on a page register its own startup
            // script, since a repeated type and key pair would be ignored.
            Page.ClientScript.RegisterStartupScript(this.GetType(), "initJs_" + this.ClientID, content.ToString());
        }
        
        private bool GetContextStatus()
        {
            // The status is keyed by the user's display name, the same key that
            // WolframContextHandler writes.
            string user = SPControl.GetContextWeb(Context).CurrentUser.Name;
            string webUrl = SPContext.Current.Web.Url;

            SPWebApplication webApp = SPWebApplication.Lookup(new System.Uri(webUrl));
            if (webApp.Properties.Contains(user))
            {
                Dictionary<string, string> userWebPartStatus = (Dictionary<string, string>)webApp.Properties[user];

                if (userWebPartStatus.ContainsKey(this.Parent.ClientID))
                {
                    string status_webPart = userWebPartStatus[this.Parent.ClientID];
                    // The comparison ignores case and surrounding spaces, so " Disconnected " also
                    // matches. Any other value leaves the flag unchanged.
                    if (status_webPart.ToLower().Trim() == "disconnected")
                    {
                        isContextdisconnected = true;
                    }
                }
            }
            return isContextdisconnected;
        }
    }
}
