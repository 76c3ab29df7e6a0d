/*
 * Emits, on each load, a client startup script that registers one context-viewer instance in the
 * browser. The hosting web part copies its current and previous message types into the two
 * publisher properties before adding this control. Page_Load packs them, the parent's client ID
 * and localized texts into a JSON object and passes it to the client registration function along
 * with the client-side viewer type.
 */
using System;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.WebControls;
using System.Text;
using System.Collections.Generic;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;

namespace Dorveren.WebParts.ContextViewer
{
    public class ContextViewerUserControl : UserControl
    {
        protected UpdatePanel ContextViewerUpdatePanel;
        protected HtmlGenericControl tab1;
        protected HtmlGenericControl tab2;

        /// <summary>
        /// Both start empty rather than null, because Page_Load and the setters call Equals on
        /// these values; assigning null throws.
        /// </summary>
        private string contextViewerPublisher = string.Empty;
        private string prevContextViewerPublisher = string.Empty;

        public string ContextViewerPublisher
        {
            get { return contextViewerPublisher; }
            set
            {
                if (!value.Equals(contextViewerPublisher))
                {
                    contextViewerPublisher = value;
                }
            }
        }

        public string PrevContextViewerPublisher
        {
            get { return prevContextViewerPublisher; }
            set
            {
                if (!value.Equals(prevContextViewerPublisher))
                {
                    prevContextViewerPublisher = value;
                }
            }
        }

        /// <summary>
        /// Page Load Method
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {           
            // The resourceVersion query is the assembly object's hash code, so the browser treats
            // a different hash as a different CSS or script file.
            CssRegistration.Register("/_layouts/Dorveren.ContextViewer/CSS/Dorveren-Companion-ContextViewer.css?resourceVersion=" + GetType().Assembly.GetHashCode().ToString());
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-contextviewer", "/_layouts/Dorveren.ContextViewer/js/Dorveren-Companion-ContextViewer.js?resourceVersion=" + GetType().Assembly.GetHashCode().ToString());          
            Dictionary<string, string> webPartProperties = new Dictionary<string, string>();
            webPartProperties.Add("messageTypeToRegister", contextViewerPublisher);
            // The unregister entry is sent only when a previous message type exists; e.g. after
            // the editor changes "A" to "B", the object carries "B" to register and "A" to
            // unregister.
            if (!prevContextViewerPublisher.Equals(string.Empty))
            {
                webPartProperties.Add("messageTypeToUnRegister", prevContextViewerPublisher);
            }
            // Parent.ClientID is the hosting web part's client ID, which ties the JSON object to
            // that instance.
            webPartProperties.Add("webPartId", Parent.ClientID);
            string subscriptionDisabledMessage = Utilities.GetLocalizedString("$Resources:WebParts_ContextViewer_No_Subscription_Message", Constants.ResourceName);
            string subscriptionEnabledMessage = Utilities.GetLocalizedString("$Resources:WebParts_ContextViewer_Subscription_Message", Constants.ResourceName);
            webPartProperties.Add("subscriptionDisabledMessage", subscriptionDisabledMessage);
            webPartProperties.Add("subscriptionEnabledMessage", subscriptionEnabledMessage);

            string jsonObjectView = Utilities.GetLocalizedString("$Resources:WebParts_ContextViewer_JsonObjectView", Constants.ResourceName);
            webPartProperties.Add("JSONObjectView", jsonObjectView);

            string jsonTextView = Utilities.GetLocalizedString("$Resources:WebParts_ContextViewer_JsonTextView", Constants.ResourceName);
            webPartProperties.Add("JSONTextView", jsonTextView);

            JavaScriptSerializer serializer = new JavaScriptSerializer();
            string resultString = serializer.Serialize(webPartProperties);

            StringBuilder data = new StringBuilder();
            data.Append("dorveren.companyon.registerWebPart(");
            data.Append(resultString);
            data.Append(", dorveren.companyon.contextviewer.ContextViewer);");
            // ScriptManager registration against the update panel lets the script also run after
            // partial postbacks; the key includes the parent's client ID, so each instance on the
            // page gets its own script.
            ScriptManager.RegisterStartupScript(ContextViewerUpdatePanel, ContextViewerUpdatePanel.GetType(), "ContextViewer" + this.Parent.ClientID, data.ToString(), true);
        }
    }
}
