/*
 * Renders a Bing Maps web part on a SharePoint page. MapWebPart first checks two infrastructure
 * settings. It then loads MapWebPartUserControl from its .ascx path and copies the per-user
 * location and distance unit into it. The user control registers the Bing map control script and a
 * startup script that passes a JSON configuration, including localized strings, to
 * dorveren.companyon.registerWebPart. The nested MapWebPartEditorPart edits the two personalized
 * properties: SyncChanges fills its text box and drop-down from the web part, and ApplyChanges
 * writes them back. Exceptions at each stage are caught and either logged or turned into an error
 * control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Map Web Part user control class
    /// </summary>
    public class MapWebPartUserControl : UserControl
    {
        /// <summary>
        /// Passed as the default text to GetLocalizedStringWithDefault for the
        /// WebParts_Map_Disclaimer entry in GetMapJSON.
        /// </summary>
        const string DISCLAIMER_DEFAULT_TEXT = "Distance measurement (mi or kms) provided may vary from distances calculated "
                                               + "by other tools.";

        /// <summary>
        /// Culture names such as "fr-FR" that Page_Load and GetMapJSON accept as the map market.
        /// SetBingSupportedCultureInfo fills it at the start of Page_Load, and entries are compared
        /// with CurrentUICulture.Name using exact, case-sensitive string equality.
        /// </summary>
        private ArrayList bingSupportedCultures = new ArrayList();
		private string myLocation;
        private string distanceUnit;
        /// <summary>
        /// Set only when Page_Load catches an exception; CreateChildControls then adds it as the
        /// only child.
        /// </summary>
        private HtmlGenericControl errorControl;
        protected HtmlGenericControl DirectionsPanelDiv;
        
        /// <summary>
        /// Location text copied in by MapWebPart.CreateChildControls; null and empty both read as
        /// String.Empty, so GetMapJSON always gets a string for myLocation.
        /// </summary>
        public string MyLocation
        {
            get
            {
                if (!String.IsNullOrEmpty(this.myLocation))
                {
                    return this.myLocation;
                }
                return String.Empty;
            }

            set
            {
                this.myLocation = value;
            }
        }

        /// <summary>
        /// Unit code copied in from MapWebPart.SelectedDistanceUnit; null reads as String.Empty,
        /// and GetMapJSON maps any value its miles comparison rejects to kilometres.
        /// </summary>
        public string DistanceUnit
        {
            get
            {
                if (!String.IsNullOrEmpty(this.distanceUnit))
                {
                    return this.distanceUnit;
                }
                return String.Empty;
            }

            set
            {
                this.distanceUnit = value;
            }
        }

        /// <summary>
        /// The culture list is filled first because both the script URL choice here and the
        /// current_culture entry in GetMapJSON read it. The configuration script is built and
        /// registered even when no Bing key is found; only the map control include depends on the
        /// key. Any exception stops registration and leaves errorControl for CreateChildControls.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {
            try
            {
                SetBingSupportedCultureInfo();
                string json = GetMapJSON();
                string bingMapKey = Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingMapAppIdFieldName, Constants.BingMapPropertyKey);
                if (!String.IsNullOrEmpty(bingMapKey))
                {
                    // The default market is en-US and is replaced only when the UI culture is in
                    // the supported list. For example, fr-FR gives mkt=fr-FR, while fr-BE is not
                    // listed and keeps mkt=en-US. Reusing the request scheme makes the include
                    // follow the page's http or https.
                    string bingMapControlUrl = this.Page.Request.Url.Scheme
                                               + "://ecn.dev.virtualearth.net/mapcontrol/mapcontrol.ashx?v=7.0&s=1&mkt=en-US";
                    if (this.bingSupportedCultures.Contains(System.Threading.Thread.CurrentThread.CurrentUICulture.Name))
                    {
                        bingMapControlUrl = this.Page.Request.Url.Scheme
                                            + "://ecn.dev.virtualearth.net/mapcontrol/mapcontrol.ashx?v=7.0&s=1&mkt="
                                            + System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
                    }
                    // The fixed key means the include is registered once per page, even when
                    // several map parts are present.
                    this.Page.ClientScript.RegisterClientScriptInclude("bing-mapcontrol-url", bingMapControlUrl);
                }
                // Keying by ClientID gives each map part instance its own startup registration,
                // since ClientScriptManager keeps only the first script for a given type and key.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "initJs_" + this.ClientID, json);
            }
            catch (Exception ex)
            {
                errorControl = Utilities.GetErrorControl(ex, "WebParts_Map_Unavailable", "Error Occurred while loading the map webpart.");
            }
        }

        /// <summary>
        /// Empties the child collection after the base call. After a failed Page_Load it shows the
        /// error control alone; exceptions here are only traced.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                base.CreateChildControls();
                this.Controls.Clear();
                if (errorControl != null)
                {
                    Controls.Add(errorControl);
                }
            }
            catch (Exception e)
            {
                Logger.TraceToDeveloper(e, "Error occurred while applying webpart setting changes.", 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
            }
        }

        /// <summary>
        /// Appends 22 culture names without clearing the list first, so it relies on running once
        /// per control instance, which Page_Load provides.
        /// </summary>
        private void SetBingSupportedCultureInfo()
        {
            this.bingSupportedCultures.Add("cs-CZ");
            this.bingSupportedCultures.Add("da-DK");
            this.bingSupportedCultures.Add("nl-NL");
            this.bingSupportedCultures.Add("en-AU");
            this.bingSupportedCultures.Add("en-CA");
            this.bingSupportedCultures.Add("en-GB");
            this.bingSupportedCultures.Add("en-US");
            this.bingSupportedCultures.Add("fi-FI");
            this.bingSupportedCultures.Add("fr-CA");
            this.bingSupportedCultures.Add("fr-FR");
            this.bingSupportedCultures.Add("de-DE");
            this.bingSupportedCultures.Add("it-IT");
            this.bingSupportedCultures.Add("ja-JP");
            this.bingSupportedCultures.Add("nb-NO");
            this.bingSupportedCultures.Add("pt-BR");
            this.bingSupportedCultures.Add("pt-PT");
            this.bingSupportedCultures.Add("es-ES");
            this.bingSupportedCultures.Add("es-US");
            this.bingSupportedCultures.Add("sv-SE");
            this.bingSupportedCultures.Add("ar-SA");
            this.bingSupportedCultures.Add("th-TH");
            this.bingSupportedCultures.Add("he-IL");
        }

        /// <summary>
        /// Returns a complete script element, not bare JSON. It hands the configuration, the
        /// localized strings and the dorveren.companyon.map module to registerWebPart.
        /// </summary>
        private string GetMapJSON()
        {
            JavaScriptSerializer jsSerializer = new JavaScriptSerializer();
            StringBuilder html = new StringBuilder();
            // Keys added here become the property names of the object literal passed to
            // registerWebPart.
            Dictionary<string, object> globalJSON = new Dictionary<string, object>();
            globalJSON.Add("clientID", this.ClientID);
            globalJSON.Add("myLocation", MyLocation);
            // Maps each resource key to its localized text, so the client receives every string
            // under the same key name used in the resource file; each entry is a single
            // Utilities.GetLocalizedString lookup.
            Dictionary<string, object> resources = new Dictionary<string, object>();
            resources.Add("WebParts_Map_Attribute_Category", Utilities.GetLocalizedString("$Resources:WebParts_Map_Attribute_Category", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_CannotFindRoute", Utilities.GetLocalizedString("$Resources:WebParts_Map_CannotFindRoute", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_ColoringRouteFound", Utilities.GetLocalizedString("$Resources:WebParts_Map_ColoringRouteFound", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Default_Address", Utilities.GetLocalizedString("$Resources:WebParts_Map_Default_Address", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Default_Address_Description", Utilities.GetLocalizedString("$Resources:WebParts_Map_Default_Address_Description", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Description", Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Destination", Utilities.GetLocalizedString("$Resources:WebParts_Map_Destination", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DistanceUnit_Kms", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Kms", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DistanceUnit_Miles", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Miles", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DistanceUnit_Total", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Total", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DistanceUnit_TotalDistance", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_TotalDistance", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DrivingDirections_Title", Utilities.GetLocalizedString("$Resources:WebParts_Map_DrivingDirections_Title", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_ErrorGeoCodeStatus", Utilities.GetLocalizedString("$Resources:WebParts_Map_ErrorGeoCodeStatus", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_GetDirection", Utilities.GetLocalizedString("$Resources:WebParts_Map_GetDirection", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Help_URL", Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_LocationNotFoundError", Utilities.GetLocalizedString("$Resources:WebParts_Map_LocationNotFoundError", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_MapView_Title", Utilities.GetLocalizedString("$Resources:WebParts_Map_MapView_Title", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_MultipleLocationsFoundError", Utilities.GetLocalizedString("$Resources:WebParts_Map_MultipleLocationsFoundError", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_MyLocation", Utilities.GetLocalizedString("$Resources:WebParts_Map_MyLocation", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Reverse", Utilities.GetLocalizedString("$Resources:WebParts_Map_Reverse", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_SelectUnit", Utilities.GetLocalizedString("$Resources:WebParts_Map_SelectUnit", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Title", Utilities.GetLocalizedString("$Resources:WebParts_Map_Title", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_UnableToGetLocation", Utilities.GetLocalizedString("$Resources:WebParts_Map_UnableToGetLocation", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_PinPointLocation", Utilities.GetLocalizedString("$Resources:WebParts_Map_PinPointLocation", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Watermark", Utilities.GetLocalizedString("$Resources:WebParts_Map_Watermark", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_CopyLinkToolTip", Utilities.GetLocalizedString("$Resources:WebParts_Map_CopyLinkToolTip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_CopyDirectionsToolTip", Utilities.GetLocalizedString("$Resources:WebParts_Map_CopyDirectionsToolTip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_PrintToolTip", Utilities.GetLocalizedString("$Resources:WebParts_Map_PrintToolTip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_LocationRequiredError", Utilities.GetLocalizedString("$Resources:WebParts_Map_LocationRequiredError", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_ClipboardNotSupportedError", Utilities.GetLocalizedString("$Resources:WebParts_Map_ClipboardNotSupportedError", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_NoBingKey", Utilities.GetLocalizedString("$Resources:WebParts_Map_NoBingKey", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_HomeButton_Message", Utilities.GetLocalizedString("$Resources:WebParts_Map_HomeButton_Message", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Clipboard_Not_Supported_Message", Utilities.GetLocalizedString("$Resources:WebParts_Map_Clipboard_Not_Supported_Message", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_RouteNotFoundError", Utilities.GetLocalizedString("$Resources:WebParts_Map_RouteNotFoundError", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_ClearRoute", Utilities.GetLocalizedString("$Resources:WebParts_Map_ClearRoute", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_AddTooltip", Utilities.GetLocalizedString("$Resources:WebParts_Map_AddTooltip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_DownTooltip", Utilities.GetLocalizedString("$Resources:WebParts_Map_DownTooltip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_UpTooltip", Utilities.GetLocalizedString("$Resources:WebParts_Map_UpTooltip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_Home", Utilities.GetLocalizedString("$Resources:WebParts_Map_Home", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_RemoveTooltip", Utilities.GetLocalizedString("$Resources:WebParts_Map_RemoveTooltip", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_MaxAddresslimit", Utilities.GetLocalizedString("$Resources:WebParts_Map_MaxAddresslimit", Constants.CompanyOnResourceFile));
            resources.Add("WebParts_Map_ViewOnBINGMaps", Utilities.GetLocalizedString("$Resources:WebParts_Map_ViewOnBINGMaps", Constants.CompanyOnResourceFile));
            // Only entry with an explicit default: DISCLAIMER_DEFAULT_TEXT is passed as the
            // default text to GetLocalizedStringWithDefault.
            resources.Add("WebParts_Map_Disclaimer", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Map_Disclaimer", Constants.CompanyOnResourceFile, DISCLAIMER_DEFAULT_TEXT));
            resources.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Share_icon", Constants.CompanyOnResourceFile));
            resources.Add("Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Utilities.GetLocalizedString("$Resources:Dorveren_CompanyOn_SocialEnterprise_Shell_Message_icon", Constants.CompanyOnResourceFile));
            // Unlike the other lookups, this one passes "Unknown Error" as a third argument.
            resources.Add("WebParts_Map_Unavailable", Utilities.GetLocalizedString("$Resources:WebParts_Map_Unavailable", Constants.CompanyOnResourceFile, "Unknown Error"));
            // Chooses the unit object sent to the client. "miles" yields the localized miles title
            // with distanceCode "mi". Any other value, such as "kms" from the editor, yields the
            // kilometres title with "km".
            var du = DistanceUnit ?? "miles";
            Dictionary<string, string> distanceUnit = new Dictionary<string, string>();
            if (Utilities.StringCompare(du, "miles"))
            {
                distanceUnit.Add("title", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Miles", Constants.CompanyOnResourceFile));
                distanceUnit.Add("distanceCode", "mi");
            }
            else
            {
                distanceUnit.Add("title", Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Kms", Constants.CompanyOnResourceFile));
                distanceUnit.Add("distanceCode", "km");
            }
            globalJSON.Add("distanceUnit", distanceUnit);
            // When MapWebPart.CreateChildControls loads this control, Parent is that web part, so
            // this is the host web part's client id, distinct from clientID of this control.
            globalJSON.Add("webPartClientId", this.Parent.ClientID);
            // Same lookup as in Page_Load; here the result, possibly empty, is handed to the
            // client.
            globalJSON.Add("bingKey", Utilities.GetAPIAccessCodeRecursive(Constants.UserProfileBingMapAppIdFieldName, Constants.BingMapPropertyKey));
            globalJSON.Add("resourceVersion", Utilities.GetResourceUniqueKey());
            // Uses the same supported-culture test as the script URL in Page_Load, so the map
            // market and client culture agree; unsupported cultures fall back to en-US.
            string currentCulture = System.Threading.Thread.CurrentThread.CurrentUICulture.Name;
            if (this.bingSupportedCultures.Contains(currentCulture))
            {
                globalJSON.Add("current_culture", System.Threading.Thread.CurrentThread.CurrentUICulture.Name);
            }
            else
            {
                globalJSON.Add("current_culture", "en-US");
            }
            globalJSON.Add("resources", resources);
            html.Append("<script type=\"text/javascript\">");
            // The serialized dictionary becomes the first argument, as in
            // registerWebPart({"clientID":"…","myLocation":"",…}, dorveren.companyon.map). The
            // call runs when the startup script executes, so dorveren.companyon and its map module
            // must already be defined on the page by then.
            html.Append("dorveren.companyon.registerWebPart(" + jsSerializer.Serialize(globalJSON) + ", dorveren.companyon.map)\r\n");
            html.Append("</script>\r\n");
            return html.ToString();
        }
    }

    /// <summary>
    /// Map Web Part class
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class MapWebPart : WebPart
    {
        /// <summary>
        /// Application-relative path loaded in CreateChildControls; the cast there requires the
        /// .ascx to inherit MapWebPartUserControl.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren/MapWebPartUserControl.ascx";
        private MapWebPartUserControl control;
        /// <summary>
        /// Parallel arrays built in CreateEditorParts: codes[i] is the stored unit value and
        /// names[i] is its localized label.
        /// </summary>
        private string[] codes;
        private string[] names;
		private string myLocation;
        /// <summary>
        /// Unit used until the user personalizes one; the editor offers "miles" and "kms".
        /// </summary>
        private string selectedDistanceUnit = "miles";
        /// <summary>
        /// Evaluated once per instance and appended to both icon URLs as a query string, so a
        /// changed key gives a different URL.
        /// </summary>
        private String resourceVersion = Utilities.GetResourceUniqueKey();
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_maps_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_maps_20x20.png";

        public MapWebPart()
        {
            this.CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// The getter returns the stored URL plus the version query, while the setter stores the
        /// bare value. For example, with key K the getter yields
        /// …/icn_maps_20x20.png?resourceVersion=K.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                return catalogIconImageUrl + "?resourceVersion=" + resourceVersion;
            }
            set
            {
                catalogIconImageUrl = value;
            }
        }

        public override string TitleIconImageUrl
        {
            get
            {
                return titleIconImageUrl + "?resourceVersion=" + resourceVersion;
            }
            set
            {
                titleIconImageUrl = value;
            }
        }

		/// <summary>
		/// Stored per user and hidden from the standard property grid, since WebBrowsable is false.
		/// It is edited through MapWebPartEditorPart and copied into the user control by
		/// CreateChildControls. The setter assigns only when the new value differs from the current
		/// one.
		/// </summary>
		[LocalizedWebDisplayNameAttribute("WebParts_Map_MyLocation")]
        [LocalizedWebCategoryNameAttribute("WebParts_Map_Attribute_Category")]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDescriptionAttribute("WebParts_Map_MyLocation")]
        [WebBrowsable(false)]
        public string MyLocation
        {
            get
            {
                return this.myLocation;
            }

            set
            {
                if (!value.Equals(this.myLocation))
                {
                    this.myLocation = value;
                }
            }
        }

		/// <summary>
		/// Per-user unit code, "miles" or "kms" when set through the editor, and copied to the user
		/// control's DistanceUnit.
		/// </summary>
		[LocalizedWebDisplayNameAttribute("WebParts_Map_SelectUnit")]
        [LocalizedWebCategoryNameAttribute("WebParts_Map_Attribute_Category")]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        [LocalizedWebDescriptionAttribute("WebParts_Map_SelectUnit")]
        public string SelectedDistanceUnit
        {
            get
            {
                return this.selectedDistanceUnit;
            }

            set
            {
                this.selectedDistanceUnit = value;
            }
        }

        /// <summary>
        /// Builds the two unit options fresh on each call and hands them to a single editor part.
        /// The part's ID is the web part ID plus a suffix, so each instance's editor gets a
        /// distinct ID. If anything throws, the failure is traced and null is returned instead of a
        /// collection.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection editorParts = null;
            try
            {
                string[] nameCodes = { "miles", "kms" };
                string[] displayNames = { Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Miles", Constants.CompanyOnResourceFile), Utilities.GetLocalizedString("$Resources:WebParts_Map_DistanceUnit_Kms", Constants.CompanyOnResourceFile) };
                this.names = displayNames;
                this.codes = nameCodes;
                ArrayList editorPartArray = new ArrayList();
                MapWebPartEditorPart editorPart = new MapWebPartEditorPart(this.codes, this.names);
                editorPart.ID = this.ID + "_editorPart1";
                editorPartArray.Add(editorPart);
                editorParts = new EditorPartCollection(editorPartArray);
            }
            catch (Exception e)
            {
                Logger.TraceToDeveloper(e, 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
            }
            return editorParts;
        }

        /// <summary>
        /// Base OnLoad runs first. Then the help URL, title and description are set from resources,
        /// with the title passed through GetLocalizedOrPersonalizedString together with the current
        /// Title. Failures are logged and leave any values already set in place.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Map_Help_URL", Constants.CompanyOnResourceFile);
				this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:WebParts_Map_Title");
                this.Description = Utilities.GetLocalizedString("$Resources:WebParts_Map_Description", Constants.CompanyOnResourceFile);
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Error accessing resources for Maps Webpart", 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
            }
        }

        /// <summary>
        /// The map is built only when both infrastructure properties pass; otherwise a
        /// disabled-setting message is shown instead.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string mapWebpartEnabled = Constants.Dorveren_Infrastructure_WebPart_Maps_Enabled;
                string internetConnectivityEnabled = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                if (Utilities.CheckInfrastructureProperty(mapWebpartEnabled) && Utilities.CheckInfrastructureProperty(internetConnectivityEnabled))
                {
                    // Location and unit are copied before the control is added, so they are in
                    // place by the time the control's Page_Load builds its JSON.
                    this.control = (MapWebPartUserControl)this.Page.LoadControl(AscxPath);
					this.control.MyLocation = this.MyLocation;
                    this.control.DistanceUnit = this.SelectedDistanceUnit;
                    Controls.Add(this.control);
                    StringBuilder html = new StringBuilder();
                    html.Append("<script type=\"text/javascript\">");
                    // Exposes this web part's ClientID as the global
                    // dorveren.companyon.BingMapWebPartId. Because the key "BingMapVariable" is
                    // fixed, only the first registration is emitted when several map parts share a
                    // page.
                    html.Append("dorveren.companyon.BingMapWebPartId = '" + this.ClientID + "';");
                    html.Append("</script>\r\n");
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "BingMapVariable", html.ToString());
                }
                else
                {
                    // Clearing drops anything added before the check. The error control is given a
                    // fresh Exception because there is no real failure to report.
                    Controls.Clear();
                    Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception e)
            {
                // Any failure while loading or wiring the user control replaces all children with
                // an error control.
                Controls.Clear();
                Controls.Add(Utilities.GetErrorControl(e, "WebParts_Map_Unavailable", "Error building Map Web Part user control"));
            }
        }

        /// <summary>
        /// Editor that shows a text box for the location and a drop-down built from the codes and
        /// names arrays. It exchanges values with the MapWebPart being edited through SyncChanges
        /// and ApplyChanges.
        /// </summary>
        private class MapWebPartEditorPart : EditorPart
        {
            private DropDownList selectedDistanceUnit;
            private TextBox myLocation;
            private string[] codes;
            private string[] names;
            private HtmlGenericControl errorControl;
            /// <summary>
            /// Set to true when the location text box raises TextChanged.
            /// </summary>
            private bool purge;
            public MapWebPartEditorPart(string[] codes, string[] names)
            {
                this.codes = codes;
                this.names = names;
                this.Title = Utilities.GetLocalizedString("$Resources:WebParts_Map_Attribute_Category", Constants.CompanyOnResourceFile);
            }
            public bool Purge
            {
                get
                {
                    return this.purge;
                }
                set
                {
                    this.purge = value;
                }
            }
            /// <summary>
            /// Calls EnsureChildControls so the drop-down exists before use; it is still null if
            /// CreateChildControls returned early.
            /// </summary>
            private DropDownList SelectedDistanceUnit
            {
                get
                {
                    this.EnsureChildControls();
                    return this.selectedDistanceUnit;
                }
            }

            private TextBox MyLocation
            {
                get
                {
                    this.EnsureChildControls();
                    return this.myLocation;
                }
            }

            /// <summary>
            /// Copies the selected drop-down value and the text box text into the web part. Returns
            /// true only when both assignments complete, and false after logging any exception.
            /// </summary>
            public override bool ApplyChanges()
            {
                bool success = false;
                try
                {
                    MapWebPart webpart = (MapWebPart)this.WebPartToEdit;
                    webpart.SelectedDistanceUnit = this.SelectedDistanceUnit.SelectedValue;
                    webpart.MyLocation = this.myLocation.Text;
                    success = true;
                }
                catch (Exception ex)
                {
                    Logger.TraceToDeveloper(ex, "Error occurred while applying webpart setting changes.", 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
                }
                return success;
            }

            /// <summary>
            /// Works in the opposite direction to ApplyChanges: it writes the web part's location
            /// into the text box and marks the drop-down item whose value equals the stored unit.
            /// With "kms" stored, only the kms item gets Selected; a code with no matching item
            /// leaves every item unselected.
            /// </summary>
            public override void SyncChanges()
            {
                try
                {
                    MapWebPart webPart = (MapWebPart)this.WebPartToEdit;
                    string selectedDistanceUnit = webPart.SelectedDistanceUnit;
                    this.MyLocation.Text = webPart.MyLocation;
                    foreach (ListItem displayItem in this.SelectedDistanceUnit.Items)
                    {
                        displayItem.Selected = (displayItem.Value == selectedDistanceUnit);
                    }
                }
                catch (Exception ex)
                {
                    Logger.TraceToDeveloper(ex, "Error occurred while syncing the webpart and editor setting values", 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
                }
            }

            protected override void CreateChildControls()
            {
                try
                {
                    // Returns with no controls when either array is missing, leaving both fields
                    // null; RenderContents checks each for null.
                    this.Controls.Clear();
                    if (this.names == null || this.codes == null)
                    {
                        return;
                    }
                    this.selectedDistanceUnit = new DropDownList();
                    this.myLocation = new TextBox();
                    this.myLocation.TextChanged += MyLocation_TextChanged;
                    // The loop bound is names.Length, so names[i] labels codes[i]; with the arrays
                    // from CreateEditorParts this yields two items, miles then kms.
                    for (int i = 0; i < this.names.Length; i++)
                    {
                        this.selectedDistanceUnit.Items.Add(new ListItem(this.names[i], this.codes[i]));
                    }
                    // The order added here matches the render order in RenderContents: location
                    // first, then unit.
                    this.Controls.Add(this.myLocation);
                    this.Controls.Add(this.selectedDistanceUnit);
                }
                catch (Exception e)
                {
                    this.errorControl = Utilities.GetErrorControl(e, "WebParts_Map_Unavailable", "Error Occurred while creating child controls for map webpart");
                }
            }

            /// <summary>
            /// Renders the error control instead of the inputs when child creation failed.
            /// Otherwise each existing input is preceded by its localized label and followed by a
            /// break, and a trailing break is always written.
            /// </summary>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                try
                {
                    if (this.errorControl != null)
                    {
                        this.errorControl.RenderControl(writer);
                    }
                    else
                    {
                        if (this.myLocation != null)
                        {
                            string MyLocation = Utilities.GetLocalizedString("$Resources:WebParts_Map_MyLocation", Constants.CompanyOnResourceFile);
                            writer.Write(MyLocation);
                            writer.WriteBreak();
                            this.myLocation.RenderControl(writer);
                            writer.WriteBreak();
                        }
                        if (this.selectedDistanceUnit != null)
                        {
                            string selectDistanceUnit = Utilities.GetLocalizedString("$Resources:WebParts_Map_SelectUnit", Constants.CompanyOnResourceFile);
                            writer.Write(selectDistanceUnit);
                            writer.WriteBreak();
                            this.selectedDistanceUnit.RenderControl(writer);
                            writer.WriteBreak();    
                        }
                    }
                    writer.WriteBreak();
                }
                catch (Exception ex)
                {
                    Logger.TraceToDeveloper(ex, "Error occurred while rendering the html controls.", 3, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingCategory);
                }
            }
            /// <summary>
            /// Marks the editor as having a changed location by setting Purge.
            /// </summary>
            private void MyLocation_TextChanged(object sender, EventArgs e)
            {
                this.Purge = true;
            }
        }
    }
}
