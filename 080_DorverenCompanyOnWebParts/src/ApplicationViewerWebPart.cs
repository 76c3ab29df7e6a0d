/*
 * A SharePoint web part that renders nothing server-side beyond a placeholder and hands its
 * configuration to client script. In design or edit display mode it shows only a localized notice.
 * Otherwise, when an infrastructure setting allows it, it registers a script and stylesheet and
 * emits one startup call per instance to dorveren.companyon.registerWebPart with a JSON object
 * holding the client ID, a generated frame name, the configured Url with appended parameters, and
 * the height. Url is shared-scope personalization hidden from the property grid; the nested editor
 * part only displays it and never writes it back. Failures are logged and, while building
 * controls, replaced by an error control.
 */
#region

using System;
using System.ComponentModel;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using Microsoft.SharePoint.WebPartPages;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Collections.Generic;
using System.Text;
using System.Web.Script.Serialization;
using WebPart = System.Web.UI.WebControls.WebParts.WebPart;

#endregion

namespace Dorveren.CompanyOn.WebParts {
    /// <summary>
    /// Application viewer web part
    /// </summary>
    [ToolboxItem(false)]
    public class ApplicationViewerWebPart : WebPart {
        #region Constructor

        /// <summary>
        ///     Initializes a new instance of the <see cref="ApplicationViewerWebPart" /> class.
        /// </summary>
        public ApplicationViewerWebPart() {
            CssClass = "dorveren-webpart";
        }
        #endregion
        #region Private Fields

        /// <summary>
        /// Default icon path; the getter below adds a query string, so reading the property never
        /// returns exactly what was stored.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_generic_20x20.png";
        private string url = string.Empty;
        #endregion
        #region Public Properties

        /// <summary>
        ///     Gets or sets the catalog icon image URL.
        /// </summary>
        public override string CatalogIconImageUrl {
            // Appends resourceVersion taken from the loaded assembly object's hash code. The
            // setter stores the bare path, so setting a value and reading it back gives a longer
            // string.
            get { return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); }
            set { catalogIconImageUrl = value; }
        }

        /// <summary>
        ///     Gets or sets the icon image URL.
        /// </summary>
        public override string TitleIconImageUrl {
            get { return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); }
            set { titleIconImageUrl = value; }
        }

        /// <summary>
        ///     Gets or sets the URL.
        /// </summary>
        [LocalizedWebCategoryName("WebParts_ApplicationViewer_Category")]
        [LocalizedWebDisplayName("WebParts_ApplicationViewer_Url")]
        [LocalizedWebDescription("WebParts_ApplicationViewer_Url_Description")]
        [Personalizable(PersonalizationScope.Shared)]
        [WebPartStorage(Storage.Shared)]
        [WebBrowsable(false)]
        public string Url
        {
            // Defaults to empty, so an unconfigured part passes an empty base URL to
            // AppendCompanionParametersToUrl.
            get { return url; }
            set
            {
                // A null value fails at value.Equals before anything is stored; an equal value
                // leaves the field as it is.
                if (!value.Equals(url))
                {
                    url = value;
                }
            }
        }

        /// <summary>
        /// Overridden only to attach shared personalization and storage, so one height is saved for
        /// all users; CreateChildControls reads it for the client call.
        /// </summary>
        [Personalizable(PersonalizationScope.Shared)]
        [WebPartStorage(Storage = Storage.Shared)]
        public override Unit Height
        {
            get { return base.Height; }
            set { base.Height = value; }
        }

        #endregion
        /// <summary>
        ///     Personalization option for the WebPart.
        /// </summary>
        /// <returns></returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the editor part throws, so callers receive a null collection
            // in that case.
            EditorPartCollection epColl = null;
            try
            {
                var epArrList = new System.Collections.ArrayList();

                // Create the new custom EditorPart.
                var apwEp = new ApplicationViewerWebPartEditorPart();
                // Suffixing the part's own ID keeps editor IDs distinct when several of these
                // parts sit on one page.
                apwEp.ID = ID + "_editorPart1";
                epArrList.Add(apwEp);

                // Create an EditorPartCollection object using the contents of the ArrayList.
                epColl = new EditorPartCollection(epArrList);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating generic editor part"
                    , Classes.Constants.ApplicationViewerLoggingEventId
                    , Microsoft.SharePoint.Administration.TraceSeverity.Medium
                    , Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return epColl;
        }

        /// <summary>
        ///     Called when the WebPart is loading.
        /// </summary>
        /// <param name="e">EaventArgs.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // Help URL and title are resolved per load; a failure here is logged to operations
                // and the part still loads with whatever values were already set.
                HelpUrl = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ApplicationViewer_Help", "Dorveren.CompanyOn", "Dorveren Help Url");
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(Title, "$Resources:Dorveren.CompanyOn,WebParts_ApplicationViewer_Title");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, "Error getting help url for Application Viewer WebPart", Classes.Constants.ApplicationViewerLoggingEventId
                    , Microsoft.SharePoint.Administration.EventSeverity.Error
                    , Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        ///     Called when [create child controls].
        /// </summary>
        protected override void CreateChildControls()
        {
            string contextSourceUrl = string.Empty;
            try
            {
                // A manager that is not an SPWebPartManager throws InvalidCastException, which the
                // catch below turns into the error control.
                SPWebPartManager partManager = (SPWebPartManager)WebPartManager.GetCurrentWebPartManager(Page);
                WebPartDisplayMode mode = partManager.DisplayMode;
                // Design and edit modes get a static notice instead of the client-side
                // application.
                if (mode == WebPartManager.DesignDisplayMode ||
                    mode == WebPartManager.EditDisplayMode)
                {
                    Controls.Clear();
                    HtmlGenericControl title = new HtmlGenericControl("div");
                    title.InnerHtml = Core.Utilities.GetLocalizedStringWithDefault("$Resources:Shell_WebParts_Page_In_EditMode", "Dorveren.CompanyOn", "This page is in edit mode, and this content is unavailable while the page is in this state.");
                    Controls.Add(title);
                }
                else
                {
                    var advPartContent = new HtmlGenericControl();
                    var infrastructureKey = Core.Constants.Dorveren_Infrastructure_WebPart_ApplicationViewer_Enabled;

                    // Registered under a fixed key, so several instances on one page include the
                    // script only once.
                    Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-applicationviewer", "/_layouts/Dorveren.ApplicationViewer/js/dorveren-webpart-applicationviewer.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
                    Microsoft.SharePoint.WebControls.CssRegistration.Register(Core.Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.ApplicationViewer/css/dorveren-webpart-applicationviewer.css"));

                    // When the setting is off, the script and stylesheet above are still
                    // registered but no startup call is emitted.
                    if (Core.Utilities.CheckInfrastructureProperty(infrastructureKey))
                    {
                        Dictionary<string, string> infoDictionary = new Dictionary<string, string>();
                        // A new GUID per request keeps frame names unique per instance; it also
                        // serves as the startup-script key, so each instance's call is registered
                        // separately.
                        string frameName = "applicationViewer_" + Guid.NewGuid().ToString();

                        // Companion parameters are added first, then the virtual hook, so
                        // overrides see the already-extended URL.
                        contextSourceUrl = Core.Utilities.AppendCompanionParametersToUrl(Url,"");
                        contextSourceUrl = AppendCustomParameters(contextSourceUrl);
                        // The parameterless HtmlGenericControl renders an empty span, the only
                        // server-side markup for this mode.
                        Controls.Add(advPartContent);
                        JavaScriptSerializer serializer = new JavaScriptSerializer();
                        infoDictionary.Add("webPartId", this.ClientID);
                        infoDictionary.Add("iFrameName", frameName);
                        infoDictionary.Add("iFrameSrc", contextSourceUrl);
                        // Only the numeric part of the Unit is sent: "300px" gives "300", "50%"
                        // gives "50", and an unset height gives "0", so the unit type is lost.
                        infoDictionary.Add("iFrameHeight", Height.Value.ToString());

                        // Serializing the dictionary embeds each value, including the URL, as a
                        // JSON string literal inside the script.
                        string sendDictionary = serializer.Serialize(infoDictionary);
                        StringBuilder myOutput = new StringBuilder();
                        myOutput.Append("dorveren.companyon.registerWebPart(");
                        myOutput.Append(sendDictionary);
                        // Produces
                        // registerWebPart({"webPartId":…,"iFrameName":…,"iFrameSrc":…,"iFrameHeight":…},
                        // dorveren.companyon.applicationviewer.ApplicationViewer); which the next
                        // line registers with script tags added.
                        myOutput.Append(", dorveren.companyon.applicationviewer.ApplicationViewer);");

                        //Send WebPart object to page-load for extraction and instantiation
                        Page.ClientScript.RegisterStartupScript(GetType(), @frameName, myOutput.ToString(), true);
                    }
                    else
                    {
                        Controls.Clear();
                        // A fresh Exception is passed because no error occurred; only the
                        // localized disabled message matters.
                        Controls.Add(Core.Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                    }
                }
            }
            catch (Exception ex)
            {
                // Clearing first drops any controls added before the failure, so only the error
                // control renders.
                Controls.Clear();
                Controls.Add(Core.Utilities.GetErrorControl(ex, "WebParts_ApplicationViewer_Error"
                    , Classes.Constants.ResourceName
                    , "Error building generic user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating generic editor part"
                    , Classes.Constants.ApplicationViewerLoggingEventId
                    , Microsoft.SharePoint.Administration.TraceSeverity.Medium
                    , Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Extension point for derived parts; the base version returns the URL unchanged.
        /// </summary>
        protected virtual string AppendCustomParameters(string applicationUrl)
        {
            return applicationUrl;
        }

        /// <summary>
        ///     Custom editor part for ApplicationViewerWebPart configuration.
        /// </summary>
        public class ApplicationViewerWebPartEditorPart : EditorPart
        {
            #region Private Fields

            /// <summary>
            /// Created in CreateChildControls; read through TxtUrl so the control exists before
            /// SyncChanges fills it.
            /// </summary>
            private HtmlGenericControl txtUrl;
            #endregion
            #region Private Properties

            private HtmlGenericControl TxtUrl
            {
                get
                {
                    EnsureChildControls();
                    return txtUrl;
                }
            }
            #endregion
            #region Overriden Methods

            /// <summary>
            /// Returns true without touching the part, so Url cannot be changed through this
            /// editor.
            /// </summary>
            public override bool ApplyChanges()
            {
                // The url text is read only here. Hence not required to save any data.
                return true;
            }
            /// <summary>
            ///     Synchronizes the changes.
            /// </summary>
            public override void SyncChanges()
            {
                // WebPartToEdit is cast directly, so this editor works only when attached to an
                // ApplicationViewerWebPart.
                var webPart = (ApplicationViewerWebPart)WebPartToEdit;
                // InnerText HTML-encodes the URL, so it shows as text rather than markup.
                TxtUrl.InnerText = webPart.Url;
            }

            /// <summary>
            ///     Called when the editor part is loaded.
            /// </summary>
            /// <param name="e">EventArgs</param>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);
                try
                {
                    // A lookup failure is logged and the editor keeps its default title.
                    Title = Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ApplicationViewer_Category", "Dorveren.CompanyOn", "Custom Settings");
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Error getting help url for Context Viewer WebPart", Classes.Constants.ApplicationViewerLoggingEventId
                        , Microsoft.SharePoint.Administration.EventSeverity.Error
                        , Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            /// <summary>
            ///     Create the Visual Editor controls.
            /// </summary>
            protected override void CreateChildControls()
            {
                Controls.Clear();

                // Create the read-only url box.
                txtUrl = new HtmlGenericControl("div");
                // Fixed size with overflow auto lets a long URL scroll inside the box instead of
                // widening the tool pane.
                txtUrl.Style.Add("width", "240px");
                txtUrl.Style.Add("height", "100px");
                txtUrl.Style.Add("overflow", "auto");
                txtUrl.Attributes.Add("title", Core.Utilities.GetLocalizedString("$Resources:WebParts_ApplicationViewer_UrlTextToolTip", Core.Constants.CompanyOnResourceFile));
                Controls.Add(txtUrl);
            }

            /// <summary>
            ///     Render editor parts contents.
            /// </summary>
            /// <param name="writer">HtmlTextWriter</param>
            protected override void RenderContents(HtmlTextWriter writer)
            {
                // Output order is label, break, URL box, then two breaks to separate it from
                // following editor content.
                writer.Write(Core.Utilities.GetLocalizedString("$Resources:WebParts_ApplicationViewer_Url", Core.Constants.CompanyOnResourceFile));
                writer.WriteBreak();
                txtUrl.RenderControl(writer);
                writer.WriteBreak();
                writer.WriteBreak();
            }

            #endregion
        }
    }
}
