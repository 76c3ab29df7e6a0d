/*
 * Renders the client-side translator for LanguageTranslator. The web part fills the properties and
 * public fields and then adds this control. On Page_Load, the control registers the script and
 * stylesheet and emits a startup script. That script passes the language codes and names, the
 * chosen languages, the bearer token and localized messages as one JSON object to the client-side
 * registerWebPart function. Every property must be assigned before Page_Load runs, because the
 * JSON is built from their values at that moment.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Net.Cache;
using System.Xml.Serialization;
using Microsoft.Win32;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Security;
using Dorveren.CompanyOn.Core;
using System.Web.Script.Serialization;
using System.Runtime.Serialization.Json;
using System.Web.UI.HtmlControls;

namespace Dorveren.CompanyOn.WebParts
{
    public class LanguageTranslatorUserControl : UserControl
    {
        public string CurrentCulture { get; set; }
        private string[] codes;
        private string[] names;
        private string fromLang;
        private string toLang;
        public string BingAppId { get; set; }
        /// <summary>
        /// These public fields are copied from the web part; headerAuthToken is written into the
        /// page script under the key headerAuthToken.
        /// </summary>
        public string propClientId;
        public string propClientSecret;
        public string headerAuthToken;

        /// <summary>
        /// Filled by ASP.NET from server elements with matching IDs in the .ascx markup; none of
        /// them is read in this class.
        /// </summary>
        protected HtmlGenericControl languageTranslator;
        protected HtmlGenericControl lblFrom;
        protected HtmlSelect cmbFrom;
        protected HtmlImage swapLanguages;
        protected HtmlGenericControl lblTo;
        protected HtmlSelect cmbTo;
        protected HtmlGenericControl lblEnterText;
        protected HtmlTextArea txtTextToBeConverted;
        protected HtmlGenericControl errorDiv;
        protected HtmlGenericControl lblError;
        protected HtmlGenericControl btnClear;
        protected HtmlGenericControl btnTranslate;
        protected HtmlGenericControl lblConvertedText;
        protected HtmlTextArea txtConvertedText;
        protected HtmlGenericControl btnCopy;

        /// <summary>
        /// Stored as given, without copying; it is expected to be index-aligned with Names and is
        /// serialized as languageCodes.
        /// </summary>
        public string[] Codes
        {
            get
            {
                return this.codes;
            }
            set
            {
                this.codes = value;
            }
        }


        public string[] Names
        {
            get { return this.names; }
            set { this.names = value; }
        }

        public string FromLang
        {
            get { return this.fromLang; }
            set { this.fromLang = value; }
        }

        public string ToLang
        {
            get { return this.toLang; }
            set { this.toLang = value; }
        }
        
        /// <summary>
        /// The script include is keyed by a fixed name, so it is emitted once per page even with
        /// several instances. The startup script is keyed by ClientID, so each instance gets its
        /// own initialization call.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            Page.ClientScript.RegisterClientScriptInclude("dorveren-languagetranslator", Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.LanguageTranslator/js/Dorveren-LanguageTranslator.js"));
            CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.LanguageTranslator/css/Dorveren-LanguageTranslator.css"));

            var script = this.GetLanguageTranslatorJSON();
            Page.ClientScript.RegisterStartupScript(this.GetType(), "initJs_" + this.ClientID, script);
        }

        /// <summary>
        /// Collects settings and localized strings into dictionaries and serializes them with
        /// JavaScriptSerializer. String arrays become JSON arrays and null values become null; e.g.
        /// FromLang "Auto Detect" appears as "fromLanguage":"Auto Detect". The messages dictionary
        /// is nested under "resources" and keyed by resource name, so the client can look up labels
        /// without another request.
        /// </summary>
        private string GetLanguageTranslatorJSON()
        {
            var jss = new JavaScriptSerializer();
            var script = new StringBuilder();
            var data = new Dictionary<string, object>();
            var messages = new Dictionary<string, object>();
            data.Add("appId", this.BingAppId);
            data.Add("currentCulture", this.CurrentCulture);
            data.Add("languageCodes", this.codes);
            data.Add("languageNames", this.names);
            data.Add("fromLanguage", this.fromLang);
            data.Add("toLanguage", this.toLang);
            data.Add("headerAuthToken", this.headerAuthToken);


            messages.Add("WebParts_LanguageTranslator_Attribute_Category", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Attribute_Category", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_AutoDetect", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_AutoDetect", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_AutoDetected", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_AutoDetected", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Caption", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Caption", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Clear", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Clear", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Copy", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Copy", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Description", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Description", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_EnterText", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_EnterText", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_From", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_From", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_FromMessage", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_FromMessage", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_From_Description", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_From_Description", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Translation", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Translation", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_FromTextBox_MaxLength", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_FromTextBox_MaxLength", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Help_URL", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_NoBingKey", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_NoBingKey", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_NoCodes", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_NoCodes", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_NothingToCopy", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_NothingToCopy", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Title", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Title", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_To", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_To", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_To_Description", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_To_Description", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_Translate", Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Translate", Constants.CompanyOnResourceFile));
            messages.Add("WebParts_LanguageTranslator_ClipboardNotSupportedError", Utilities.GetLocalizedString("$Resources:WebParts_Map_ClipboardNotSupportedError", Constants.CompanyOnResourceFile));
            messages.Add("share", Utilities.GetLocalizedString("$Resources:Dorveren.CompanyOn, Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile));
            messages.Add("message", Utilities.GetLocalizedString("$Resources:Dorveren.CompanyOn, Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile));
            data.Add("resources", messages);
            data.Add("clientID", this.ClientID);
            // Parent is the LanguageTranslator web part this control was added to, so this matches
            // the web part id the web part publishes in its own startup script. A null Parent
            // throws here.
            data.Add("webPartId", this.Parent.ClientID);

            script.Append("<script type=\"text/javascript\">");
            // The output has the form registerWebPart({...json...}, languagetranslator module)
            // inside one script tag. Startup scripts are emitted after script includes, so the
            // objects defined by the included file are already available when this call runs.
            script.Append("dorveren.companyon.registerWebPart(" + jss.Serialize(data) + ", dorveren.companyon.languagetranslator)\r\n");
            script.Append("</script>\r\n");

            return script.ToString();
        }
    }
}
