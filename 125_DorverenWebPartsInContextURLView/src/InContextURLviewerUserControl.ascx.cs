/*
 * Builds the viewer's client-side start-up. Before render it registers the viewer's stylesheet and
 * script file. It then gathers a configuration set: the parent web part's client id, this user's
 * stored connection state, localized message texts and the frame size. That set is serialized to
 * JSON and passed to a registerWebPart script call through the ScriptManager. The connection state
 * is read from the same per-user property bag entry the handler page writes. Only a stored
 * "disconnected" status changes the default of connected.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using Microsoft.SharePoint.WebControls;
using System.Web.Script.Serialization;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.WebParts.InContextURLViewer
{
    /// <summary>
    /// Expects its Parent to be an InContextURLViewerWebPart. The parent's size and ClientID are
    /// read directly during OnPreRender.
    /// </summary>
    public class InContextURLViewerUserControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Update panel hosting the viewer
        /// </summary>
        protected UpdatePanel InContextURLViewerUpdatePanel;

        /// <summary>
        /// Height of the IFrame
        /// </summary>
        public double IFrameHeight { get; set; }

        /// <summary>
        /// Width of the IFrame
        /// </summary>
        public double IFrameWidth { get; set; }

        /// <summary>
        /// In context status variable
        /// </summary>
        private bool isContextdisconnected;

        /// <summary>
        /// In context status variable
        /// </summary>
        public bool ContextConnected
        {
            get { return isContextdisconnected; }
            set { isContextdisconnected = value; }
        }

        #region Method Override

        /// <summary>
        /// The on load method.
        /// </summary>
        /// <param name="sender">Button sender</param>
        /// <param name="e">Event parameter.</param>
        protected void Page_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The on pre-render method
        /// </summary>
        /// <param name="e">Event arguments.</param>
        protected override void OnPreRender(EventArgs e)
        {

            StringBuilder sbStartupScript = new StringBuilder();
            // The stylesheet path is passed through AppendResourceUniqueKey before registration.
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.WebParts/InContextURLViewer/css/InContextURLViewer.css"));
            // The query value comes from the hash code of this type's assembly object. The
            // registration key is fixed, so the script include is emitted once per page even with
            // several viewers.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-webpart-InContextURLViewer", "/_layouts/Dorveren.WebParts/InContextURLViewer/js/dorveren-webpart-incontexturlviewer.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());

            //client configuration serialization start
            JavaScriptSerializer objJSSerializer = new JavaScriptSerializer();
            Dictionary<string, object> objCollection = new Dictionary<string, object>();

            // The as cast gives null for any other parent type, and the next line then throws
            // outside any try block.
            InContextURLViewerWebPart objInContextURLViewerWebPart = this.Parent as InContextURLViewerWebPart;
            // These overwrite any size set earlier. Unit.Value is 0 when the web part has no
            // explicit height or width, which triggers the defaults below.
            IFrameHeight = objInContextURLViewerWebPart.Height.Value;
            IFrameWidth = objInContextURLViewerWebPart.Width.Value;
            try
            {
                // A failure to read the stored status is traced only. The flag then keeps its
                // current value, false unless set earlier, and the viewer renders as connected.
                GetContextStatus();
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "exception during rendering InContextURLViewer user control", (int)DorverenTraceEventId.Page, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            // The parent's ClientID is both the id the script receives and the key looked up in
            // the stored per-user dictionary, so the handler must be called with this same value
            // as webPartID.
            objCollection.Add("webPartId", this.Parent.ClientID);
            objCollection.Add("disconnected", isContextdisconnected);
            // Each message is localized from the viewer's resources, with the given English text
            // as fallback, so the client script needs no server round trip to show it.
            objCollection.Add("WebParts_InContextURLViewer_NoConfig", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_NoConfig", Constants.ResourceName, "The InContextURLViewer Web part has not been properly configured. It can be used only after an application key is provided by the site administrator. Inform your administrator of this message."));
            objCollection.Add("WebParts_InContextURLViewer_Disconnected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_Disconnected", Constants.ResourceName, "Disconnected."));
            objCollection.Add("WebParts_InContextURLViewer_Connected", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_Connected", Constants.ResourceName, "Connected"));
            objCollection.Add("WebParts_InContextURLViewer_NoUpdatesAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_NoUpdatesAvailable", Constants.ResourceName, "No Updates Available"));
            objCollection.Add("WebParts_InContextURLViewer_UpdateAvailable", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_UpdateAvailable", Constants.ResourceName, "Update Available"));
            objCollection.Add("WebParts_InContextURLViewer_Title", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_Title", Constants.ResourceName, "InContextURLViewer"));
            objCollection.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", "Dorveren.CompanyOn", "Message"));
            objCollection.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon ", "Dorveren.CompanyOn", "Share"));
            // For example, a web part with no height set has Value 0 and is sent as "300". A width
            // of 0 is likewise sent as "278".
            if (IFrameHeight == 0)
            {
                IFrameHeight = 300;
            }
            // Sizes are sent as strings from double.ToString, so they follow the current culture's
            // number format.
            objCollection.Add("IFrameHeight", IFrameHeight.ToString());
            if (IFrameWidth == 0)
            {
                IFrameWidth = 278;
            }
            objCollection.Add("IFrameWidth", IFrameWidth.ToString());
            // Produces one JSON object, such as
            // {"webPartId":"...","disconnected":false,...,"IFrameWidth":"278"}, which becomes the
            // first argument of the start-up call.
            string serialized = objJSSerializer.Serialize(objCollection);
            //client configuration serialization end
            sbStartupScript.Append("dorveren.companyon.registerWebPart(");
            sbStartupScript.Append(serialized);
            sbStartupScript.Append(", dorveren.companyon.incontexturlviewer.InContextURLViewer);");
            // The key includes the parent ClientID so each viewer on a page registers its own
            // call. The final true makes the ScriptManager add the script tags around the text.
            ScriptManager.RegisterStartupScript(this.InContextURLViewerUpdatePanel, this.InContextURLViewerUpdatePanel.GetType(), "InContextURLViewer" + this.Parent.ClientID, sbStartupScript.ToString(), true);
        }

        /// <summary>
        /// Looks up the current user's display name in the web application property bag, then this
        /// web part's ClientID in the stored dictionary. A missing user entry, a missing id, or any
        /// status other than "disconnected" leaves the flag unchanged. For example, " Disconnected
        /// " trims and lowercases to a match and sets true, while "connected" does not. OnPreRender
        /// ignores the return value and reads the field instead.
        /// </summary>
        private bool GetContextStatus()
        {
            string loginName = ((SPUser)SPControl.GetContextWeb(Context).CurrentUser).Name;
            string webURL = SPContext.Current.Web.Url;
            SPWebApplication webApp = SPWebApplication.Lookup(new Uri(webURL));
            if (webApp.Properties.Contains(loginName))
            {
                // The entry written by the handler page is a Dictionary<string, string>. A value
                // of any other type under this user name throws on this cast.
                Dictionary<string, string> weblobjDictionary = (Dictionary<string, string>)webApp.Properties[loginName];
                if (weblobjDictionary.ContainsKey(this.Parent.ClientID))
                {
                    string Status = weblobjDictionary[this.Parent.ClientID];
                    if (Status.ToLower().Trim() == "disconnected")
                    {
                        isContextdisconnected = true;
                    }
                }
            }
            return isContextdisconnected;
        }
        #endregion
    }
}
