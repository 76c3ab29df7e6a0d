/*
 * Shows a language translator web part: it gets a bearer token from the client id and secret,
 * fetches the list of translatable language codes from an HTTP translation service, and then
 * fetches display names for those codes. It sorts the pairs by name and hands them to a user
 * control that renders the translator. OnLoad obtains the token, and OnPreRender then uses it to
 * fill the shared codes and names fields, so the two methods must run in that order.
 * CreateEditorParts gets its own token and fills the same fields. It turns any failure into an
 * error control, which LanguageTranslatorEditorPart renders instead of its From and To drop-downs.
 */
using System;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Collections;
using System.Net;
using System.IO;
using System.Runtime.Serialization.Json;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using Microsoft.SharePoint.WebControls;
using System.Threading;

namespace Dorveren.CompanyOn.WebParts
{
    [ToolboxItemAttribute(false)]
    public class LanguageTranslator : WebPart
    {
        /// <summary>
        /// Loaded in OnPreRender and cast to LanguageTranslatorUserControl, so the markup at this
        /// path must inherit that class or the cast throws and the catch-all error control is
        /// shown.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren/LanguageTranslatorUserControl.ascx";

        private const string LanguageNames = "http://api.microsofttranslator.com/v2/Http.svc/GetLanguageNames?appId={0}&locale={1}";

        private const string LanguageCodes = "http://api.microsofttranslator.com/V2/Http.svc/GetLanguagesForTranslate?appId={0}";

        /// <summary>
        /// Milliseconds, applied to each HttpWebRequest: 5000 gives each service call 5 seconds
        /// before a WebException.
        /// </summary>
        private const int TimeOut = 5000;

        // The property points the translator at another address (a local replacement of the service).
        private static string ServiceUrl
        {
            get
            {
                // An empty result falls back to the fixed address below; both request builders
                // append the operation name to whatever is returned here.
                string url = Utilities.GetPropertyRecursive("Dorveren_WebParts_BingTranslator_ServiceUrl");
                return url.Length > 0 ? url : "http://api.microsofttranslator.com/v2/Http.svc";
            }
        }

        /// <summary>
        /// Language codes, fetched at most once per instance while null and then replaced by
        /// SortData with a sorted copy; always index-aligned with names.
        /// </summary>
        private string[] codes;

        /// <summary>
        /// Display names for codes, in the same index order, so names[i] labels codes[i].
        /// </summary>
        private string[] names;

        private string fromLang;

        private string toLang;

        private LanguageTranslatorUserControl control;

        public string PropClientId
        {
            get;
            set;
        }

        public string PropClientSecret
        {
            get;
            set;
        }

        /// <summary>
        /// Holds "Bearer " plus the access token and is sent as the Authorization header of both
        /// service requests. It stays null if OnLoad skipped token retrieval, and is empty when
        /// GetHeaderAuthToken swallowed a WebException.
        /// </summary>
        public string HeaderAuthToken
        {
            get;
            set;
        }

        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_translate_20x20.png";
        /// <summary>
        /// Each read appends the resource key to the stored URL; the setter stores the raw value,
        /// so reading it back does not return what was set.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                return Dorveren.CompanyOn.Core.Utilities.AppendResourceUniqueKey(this.catalogIconImageUrl);
            }
            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_translate_20x20.png";
        public override string TitleIconImageUrl
        {
            get
            {
                return Dorveren.CompanyOn.Core.Utilities.AppendResourceUniqueKey(this.titleIconImageUrl);
            }
            set
            {
                this.titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// The CSS class is set at construction so every instance renders with the shared web part
        /// styling.
        /// </summary>
        public LanguageTranslator()
        {
            this.CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// Personalized per user but hidden from the tool pane; it is edited only through
        /// LanguageTranslatorEditorPart, which stores the selected drop-down value, possibly "Auto
        /// Detect". Setting an equal value leaves the field untouched.
        /// </summary>
        [WebBrowsable(false)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_LanguageTranslator_From"), LocalizedWebDescription("WebParts_LanguageTranslator_From_Description"), LocalizedWebCategoryName("WebParts_LanguageTranslator_Attribute_Category")]
        [Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        public string FromLanguage
        {
            get
            {
                return this.fromLang;
            }
            set
            {
                if (value != this.fromLang)
                {
                    this.fromLang = value;
                }
            }
        }

        /// <summary>
        /// Same rules as FromLanguage for the target language, except that "Auto Detect" is never
        /// offered in the To list.
        /// </summary>
        [LocalizedWebCategoryName("WebParts_LanguageTranslator_Attribute_Category")]
        [WebBrowsable(false)]
        [LocalizedWebDescription("WebParts_LanguageTranslator_To_Description"), LocalizedWebDisplayName("WebParts_LanguageTranslator_To"), Microsoft.SharePoint.WebPartPages.WebPartStorage(Microsoft.SharePoint.WebPartPages.Storage.Shared)]
        [Personalizable(PersonalizationScope.User)]
        public string ToLanguage
        {
            get
            {
                return this.toLang;
            }
            set
            {
                if (value != this.toLang)
                {
                    this.toLang = value;
                }
            }
        }

        /// <summary>
        /// Re-reads the client id and secret into the properties and asks AdmAuthentication for a
        /// token. A WebException is logged and yields an empty string, so the caller gets ""
        /// instead of an exception; other exceptions propagate. The local variable shadows the
        /// HeaderAuthToken property, so the property changes only when the caller assigns the
        /// result.
        /// </summary>
        public string GetHeaderAuthToken()
        {
            AdmAccessToken authToken;
            var HeaderAuthToken = string.Empty;
            try
            {
                PropClientId = Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingTranslatorClientIdPropertyKey, Constants.BingClientIdPropertyKey);
                PropClientSecret = Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingTranslatorClientSecretPropertyKey, Constants.BingClientSecretPropertyKey);

                AdmAuthentication admAuth = new AdmAuthentication(PropClientId, PropClientSecret);
                authToken = admAuth.GetAccessToken();
                HeaderAuthToken = "Bearer " + authToken.access_token;
            }
            catch (WebException ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating language translator editor part", 5, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return HeaderAuthToken;
        }

        /// <summary>
        /// Builds the single editor part. A fresh token is requested every time. Any failure while
        /// loading languages is captured as editorPartError rather than thrown, and the editor part
        /// is still created, with codes and names possibly null.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            var arrayList = new ArrayList();
            var editorPartCollection = default(EditorPartCollection);
            var editorPartError = default(HtmlGenericControl);

            try
            {
                HeaderAuthToken = GetHeaderAuthToken();

                // The null checks make fetching happen at most once per instance; SortData
                // replaces both fields, so later calls reuse the sorted arrays.
                if (codes == null)
                {
                    codes = GetLanguagesForTranslate(HeaderAuthToken);
                }

                if (names == null)
                {
                    // Names must come after codes because the names request posts the code list,
                    // and the result is paired with it by index.
                    names = GetLanguageNamesForTranslate(HeaderAuthToken, codes);
                }

                this.SortData(codes, names);
            }
            catch (WebException wex)
            {
                // A WebException here comes from the language requests, since GetHeaderAuthToken
                // already swallows its own WebExceptions.
                editorPartError = Utilities.GetErrorControl(wex, "WebParts_LanguageTranslator_NoBingKey", "Activation keys not configured.");
                Logger.TraceToDeveloper(wex, "Exception while creating language translator editor part", 5, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            catch (Exception ex)
            {
                editorPartError = Utilities.GetErrorControl(ex, "WebParts_LanguageTranslator_Error", "Error fetching language translator data from external source.");
                Logger.TraceToDeveloper(ex, "Exception while creating language translator editor part", 5, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // editorPartError is null on success; a non-null value makes the editor part render
            // only that error.
            var editorPart1 = new LanguageTranslatorEditorPart(codes, names, editorPartError);

            // Set the editor part's ID explicitly.
            editorPart1.ID = this.ID + "_editorPart1";
            arrayList.Add(editorPart1);

            editorPartCollection = new EditorPartCollection(arrayList);
            return editorPartCollection;
        }

        /// <summary>
        /// Sets the localized help URL, title and description. A token is requested only when both
        /// credentials are non-empty and both infrastructure switches are on; otherwise
        /// HeaderAuthToken keeps its previous value. Every failure is only logged, so rendering
        /// continues in OnPreRender.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                this.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Help_URL", Constants.CompanyOnResourceFile);
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:WebParts_LanguageTranslator_Title");
                this.Description = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:WebParts_LanguageTranslator_Description");
                HelpMode = WebPartHelpMode.Modal;

                PropClientId = Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingTranslatorClientIdPropertyKey, Constants.BingClientIdPropertyKey);
                PropClientSecret = Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingTranslatorClientSecretPropertyKey, Constants.BingClientSecretPropertyKey);

                // Both the id and the secret must be present; if either is null or empty, no token
                // request is made.
                if (!(string.IsNullOrEmpty(PropClientId) || string.IsNullOrEmpty(PropClientSecret)))
                {
                    AdmAccessToken admToken;
                    var wpEnabled = Constants.Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled;
                    var serviceEnabled = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                    if (Utilities.CheckInfrastructureProperty(wpEnabled) && Utilities.CheckInfrastructureProperty(serviceEnabled))
                    {
                        var admAuth = new AdmAuthentication(PropClientId, PropClientSecret);
                        admToken = admAuth.GetAccessToken();
                        HeaderAuthToken = "Bearer " + admToken.access_token;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting help url for LanguageTranslator WebPart", 5, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
            }
        }

        /// <summary>
        /// Builds the visible UI when both infrastructure switches are on, and otherwise shows a
        /// disabled message. Any exception clears the partly built controls and shows an error
        /// control in their place, so the page still renders.
        /// </summary>
        protected override void OnPreRender(EventArgs e)
        {
            base.OnPreRender(e);
            try
            {
                var wpEnabled = Constants.Dorveren_Infrastructure_WebPart_LanguageTranslator_Enabled;
                var serviceEnabled = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                if (Utilities.CheckInfrastructureProperty(wpEnabled) && Utilities.CheckInfrastructureProperty(serviceEnabled))
                {
                    if (codes == null)
                    {
                        codes = GetLanguagesForTranslate(HeaderAuthToken);
                    }

                    if (names == null)
                    {
                        names = GetLanguageNamesForTranslate(HeaderAuthToken, codes);
                    }

                    // SortData replaces the codes and names fields with new arrays, so the control
                    // must be given the fields after this call to receive the sorted order.
                    this.SortData(codes, names);
                    control = (LanguageTranslatorUserControl)this.Page.LoadControl(AscxPath);
                    control.Codes = codes;
                    control.Names = names;
                    control.propClientId = PropClientId;
                    control.propClientSecret = PropClientSecret;
                    control.headerAuthToken = HeaderAuthToken;
                    // The UI culture name, e.g. "en-US", is the same value used as the locale when
                    // requesting names.
                    control.CurrentCulture = System.Globalization.CultureInfo.CurrentUICulture.Name;
                    control.FromLang = fromLang;
                    control.ToLang = toLang;

                    // All properties are assigned before the control is added, so they are already
                    // in place when the late-added control catches up on its lifecycle events and
                    // builds its script.
                    this.Controls.Add(control);

                    var script = new System.Text.StringBuilder();
                    script.Append("<script type=\"text/javascript\">");
                    // Publishes this web part's ClientID to client script. Registration is keyed
                    // by type and "LanguageTranslatorVariable", so on a page with several
                    // instances only the first registration is emitted.
                    script.Append("dorveren.companyon.languagetranslator.webPartId = '" + this.ClientID + "';");
                    script.Append("</script>\r\n");
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "LanguageTranslatorVariable", script.ToString());
                }
                else
                {
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (WebException wex)
            {
                // Clearing first removes a user control that may already have been added before
                // the failure.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(wex, "WebParts_LanguageTranslator_NoBingKey", "Activation keys not configured."));
                Logger.TraceToDeveloper(wex, "Exception while creating language translator editor part", 5, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
                return;
            }
            catch (Exception ex)
            {
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(ex, "WebParts_LanguageTranslator_Unavailable", "Error building Language Translator user control"));
                Logger.LogToOperations(ex, "Error during createchild control", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Sends a GET to GetLanguagesForTranslate and reads the XML response as a string array
        /// with DataContractSerializer. A null array raises CompanyOnException, which callers catch
        /// as a general Exception. The response is closed in finally on both success and failure.
        /// </summary>
        private string[] GetLanguagesForTranslate(string authToken)
        {
            string[] codes = null;

            string uri = ServiceUrl + "/GetLanguagesForTranslate";
            HttpWebRequest httpWReq = (HttpWebRequest)HttpWebRequest.Create(uri);
            // The request first gets the default proxy with the process credentials, and then
            // Utilities.SetWebProxy receives the request.
            httpWReq.Proxy = WebRequest.DefaultWebProxy;
            httpWReq.Proxy.Credentials = CredentialCache.DefaultCredentials;
            httpWReq.Timeout = TimeOut;
            // authToken is the full "Bearer ..." header value, not the raw token.
            httpWReq.Headers.Add("Authorization", authToken);
            Utilities.SetWebProxy(httpWReq);

            WebResponse response = null;
            try
            {
                response = httpWReq.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {
                    System.Runtime.Serialization.DataContractSerializer dcs = new DataContractSerializer(typeof(string[]));
                    codes = (string[])dcs.ReadObject(stream);
                    if (codes == null)
                    {
                        throw new CompanyOnException("No Language Codes available", "WebParts_LanguageTranslator_NoCodes");
                    }
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }
            return codes;
        }

        /// <summary>
        /// POSTs languageCodes, serialized as an XML string array, to GetLanguageNames. It reads
        /// back a string array with the same serializer, and callers pair that array with
        /// languageCodes by index. Unlike the codes request, a null result is returned as is.
        /// </summary>
        private string[] GetLanguageNamesForTranslate(string authToken, string[] languageCodes)
        {
            string[] languageNames;
            // The locale is the current UI culture, e.g. locale=fr-FR, so the names come back in
            // the user's display language.
            string uri = String.Format(ServiceUrl + "/GetLanguageNames?locale={0}", System.Globalization.CultureInfo.CurrentUICulture.Name);
            HttpWebRequest httpWReq = (HttpWebRequest)HttpWebRequest.Create(uri);
            httpWReq.Proxy = WebRequest.DefaultWebProxy;
            httpWReq.Proxy.Credentials = CredentialCache.DefaultCredentials;
            httpWReq.Timeout = TimeOut;
            httpWReq.Headers.Add("Authorization", authToken);
            httpWReq.ContentType = "text/xml";
            httpWReq.Method = "POST";
            Utilities.SetWebProxy(httpWReq);

            // Type.GetType("System.String[]") yields the same type as typeof(string[]); one
            // serializer handles both the request body and the response.
            DataContractSerializer dcs = new DataContractSerializer(System.Type.GetType("System.String[]"));
            // The body must be written and its stream closed before GetResponse sends the request.
            using (Stream stream = httpWReq.GetRequestStream())
            {
                dcs.WriteObject(stream, languageCodes);
            }

            WebResponse response = null;
            try
            {
                response = httpWReq.GetResponse();
                using (Stream stream = response.GetResponseStream())
                {
                    languageNames = (string[])dcs.ReadObject(stream);
                }
            }
            catch
            {
                throw;
            }
            finally
            {
                if (response != null)
                {
                    response.Close();
                    response = null;
                }
            }
            return languageNames;
        }

        /// <summary>
        /// Pairs oldCodes[i] with oldNames[i], sorts the pairs by name and writes them back into
        /// the fields as new arrays. Because the arguments are usually those same fields, the pairs
        /// are collected before the fields are reassigned. Example: codes [de, en] with names
        /// [German, English] become [en, de] and [English, German]. oldNames must be at least as
        /// long as oldCodes, and a null array throws.
        /// </summary>
        private void SortData(string[] oldCodes, string[] oldNames)
        {
            ArrayList sortedMap = new ArrayList();

            for (int i = 0; i < oldCodes.Length; i++)
            {
                var item = new LanguageTranslationItem();
                item.Code = oldCodes[i];
                item.Name = oldNames[i];
                sortedMap.Add(item);
            }

            // ArrayList.Sort uses LanguageTranslationItem.CompareTo and is not stable, so pairs
            // with equal names may come out in either order.
            sortedMap.Sort();

            codes = new string[sortedMap.Count];
            names = new string[sortedMap.Count];

            var j = 0;
            foreach (LanguageTranslationItem item in sortedMap)
            {
                this.codes[j] = item.Code;
                this.names[j] = item.Name;
                j++;
            }
        }

        /// <summary>
        /// A code-name pair ordered by Name through string.CompareTo, which compares by the current
        /// culture. Comparing with an object of another type throws InvalidCastException, and a
        /// null Name throws NullReferenceException.
        /// </summary>
        public class LanguageTranslationItem : IComparable
        {
            public string Code { get; set; }
            public string Name { get; set; }

            public int CompareTo(object obj)
            {
                var languageTranslator = (LanguageTranslationItem)obj;
                var equals = this.Name.CompareTo(languageTranslator.Name);
                if (equals == 0)
                {
                    equals = this.Name.CompareTo(languageTranslator.Name);
                }
                return equals;
            }
        }
    }

    /// <summary>
    /// Tool pane editor for FromLanguage and ToLanguage. It receives the language arrays and an
    /// optional error control from LanguageTranslator.CreateEditorParts; when that error control is
    /// present, only the error is rendered and no drop-downs are filled.
    /// </summary>
    public class LanguageTranslatorEditorPart : EditorPart
    {
        private System.Web.UI.WebControls.DropDownList fromLanguage;
        private System.Web.UI.WebControls.DropDownList toLanguage;
        private string[] codes;
        private string[] names;
        private HtmlGenericControl errorControl;

        public LanguageTranslatorEditorPart(string[] codes, string[] names, HtmlGenericControl errorControl)
        {
            this.codes = codes;
            this.names = names;
            this.errorControl = errorControl;

            Title = Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_Attribute_Category", Constants.CompanyOnResourceFile);
        }

        /// <summary>
        /// EnsureChildControls guarantees CreateChildControls has run, so this never returns null
        /// even before rendering.
        /// </summary>
        private DropDownList FromDropDown
        {
            get
            {
                EnsureChildControls();
                return this.fromLanguage;
            }
        }

        private DropDownList ToDropDown
        {
            get
            {
                EnsureChildControls();
                return this.toLanguage;
            }
        }

        /// <summary>
        /// Copies the selected values into the web part. With an empty list, SelectedValue is an
        /// empty string, which is stored. It returns false only when an exception was logged.
        /// </summary>
        public override bool ApplyChanges()
        {
            var success = false;
            try
            {
                var _webPart = (LanguageTranslator)WebPartToEdit;
                _webPart.FromLanguage = FromDropDown.SelectedValue;
                _webPart.ToLanguage = ToDropDown.SelectedValue;
                success = true;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error during ApplyChanges in editor control of language translator", 0, Microsoft.SharePoint.Administration.EventSeverity.Error, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return success;
        }

        /// <summary>
        /// Selects the list item whose value equals the stored language. When none matches, e.g.
        /// the value is null on first use, nothing is marked, and the drop-down shows its first
        /// item.
        /// </summary>
        public override void SyncChanges()
        {
            var _webPart = (LanguageTranslator)WebPartToEdit;
            var fromLanguage = _webPart.FromLanguage;
            var toLanguage = _webPart.ToLanguage;

            FromDropDown.ClearSelection();
            foreach (ListItem item in FromDropDown.Items)
            {
                if (item.Value == fromLanguage)
                {
                    item.Selected = true;
                    break;
                }
            }
            ToDropDown.ClearSelection();
            foreach (ListItem item in ToDropDown.Items)
            {
                if (item.Value == toLanguage)
                {
                    item.Selected = true;
                    break;
                }
            }
        }

        /// <summary>
        /// Always creates both drop-downs so the accessor properties never return null. They are
        /// filled and added to Controls only when there is no error and both arrays exist. The loop
        /// indexes codes by names.Length, so codes must be at least as long as names.
        /// </summary>
        protected override void CreateChildControls()
        {
            this.Controls.Clear();
            fromLanguage = new DropDownList();
            toLanguage = new DropDownList();

            if (errorControl == null)
            {
                if (names != null && codes != null)
                {
                    // The From list alone starts with this entry; its value, the literal "Auto
                    // Detect", is what FromLanguage stores when it is chosen.
                    fromLanguage.Items.Add(new ListItem(Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_AutoDetect", Constants.CompanyOnResourceFile), "Auto Detect"));

                    for (int i = 0; i < names.Length; i++)
                    {
                        fromLanguage.Items.Add(new ListItem(names[i], codes[i]));
                        toLanguage.Items.Add(new ListItem(names[i], codes[i]));
                    }

                    this.Controls.Add(fromLanguage);
                    this.Controls.Add(toLanguage);
                }
            }
        }

        /// <summary>
        /// Writes each localized label, a break and then the drop-down, or only the error control
        /// when one was supplied.
        /// </summary>
        protected override void RenderContents(HtmlTextWriter writer)
        {
            if (errorControl == null)
            {
                if (fromLanguage != null)
                {
                    writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_From", Constants.CompanyOnResourceFile));
                    writer.WriteBreak();
                    fromLanguage.RenderControl(writer);
                    writer.WriteBreak();
                }
                writer.WriteBreak();
                if (toLanguage != null)
                {
                    writer.Write(Utilities.GetLocalizedString("$Resources:WebParts_LanguageTranslator_To", Constants.CompanyOnResourceFile));
                    writer.WriteBreak();
                    toLanguage.RenderControl(writer);
                    writer.WriteBreak();
                }
                writer.WriteBreak();
            }
            else
            {
                errorControl.RenderControl(writer);
                writer.WriteBreak();
            }
        }
    }
}
