namespace Dorveren.CompanyOn.WebParts
{

    using System;
    using System.ComponentModel;
    using System.Text;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls.WebParts;

    using Dorveren.CompanyOn.Core;
    using Dorveren.CompanyOn.Core.Impl;

    using Microsoft.SharePoint.Administration;

    /// <summary>
    /// Dorveren Companion Documentation WebPart
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class DocumentationWebPart : WebPart
    {
        /// <summary>
        /// Width of the documentation html frame inside Companion WebPart
        /// </summary>
        private const int DocFrameWidth = 278;

        /// <summary>
        /// Resource Version information to be appended to all WebPart image URL
        /// </summary>
        private string resourceVersion = Utilities.GetResourceUniqueKey();

        /// <summary>
        /// Catalog Icon Image URL for this WebPart
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_doc-help_20x20.png";

        /// <summary>
        /// Title Icon Image URL for this WebPart
        /// </summary>
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_doc-help_20x20.png";

        /// <summary>
        /// Documentation WebPart Constructor.
        /// Sets Default Height and CssClass properties
        /// </summary>
        public DocumentationWebPart()
        {
            // Default height, also used to size the iframe in CreateChildControls.
            this.Height = 275;
            this.CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// Gets or sets Catalog Icon Image URL
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The resource version is appended as a query string so a new version gives a new
                // URL and browsers fetch the icon again instead of using a cached copy. The setter
                // stores the bare URL, so the suffix is added on every read and never doubled.
                return this.catalogIconImageUrl + "?resourceVersion=" + this.resourceVersion;
            }

            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets Title Icon Image URL
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                return this.titleIconImageUrl + "?resourceVersion=" + this.resourceVersion;
            }

            set
            {
                this.titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// Initializes help properties for editor pane
        /// </summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                this.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Help_URL", Constants.CompanyOnResourceFile);
                // The current Title is passed in, which lets a personalized title be kept instead
                // of always being replaced by the resource string.
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:WebParts_Documentation_Title");
                this.Description = Utilities.GetLocalizedString("$Resources:WebParts_Documentation_Description", Constants.CompanyOnResourceFile);

                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // Failures here are only logged, so the part still renders. Help URL, title and
                // description then keep whatever values they had before the failing call.
                Logger.LogToOperations(ex, "Error getting help url for Documentation WebPart", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
            }
        }

        /// <summary>
        /// Renders Html for this webpaprt
        /// </summary>
        protected override void CreateChildControls()
        {
            var web = Microsoft.SharePoint.SPContext.Current.Web;
            var webId = web.ID.ToString();
            string theDocURL = null;

            // Iframe control to display the Documentation webpart content
            var iFrame = new HtmlGenericControl();

            try
            {
                // Check Infrastructure setting
                string enableSetting = Constants.Dorveren_Infrastructure_WebPart_Documentation_Enabled;
                if (Utilities.CheckInfrastructureProperty(enableSetting))
                {
                    // The site ID is wrapped in braces before lookup, e.g. "{" + guid + "}", so
                    // the key has the braced GUID form.
                    theDocURL = ApplicationDrillbackUtil.GetApplicationDocumentationURL("{" + webId + "}");

                    // apply new URL segmentation procedure
                    theDocURL = Utilities.AppendCompanionParametersToUrl(theDocURL, string.Empty);

                    // -----------------------------------------------------
                    // Iframe Version
                    // -----------------------------------------------------

                    // IFrame styling
                    iFrame.TagName = "iframe";
                    iFrame.Attributes["id"] = "companyonDocumentation";
                    iFrame.Attributes["class"] = "companyon-documentation";
                    iFrame.Attributes["name"] = "companyonDocumentation";
                    iFrame.Attributes["width"] = DocFrameWidth + "px";
                    // Leaves two pixels of the part's height unused by the frame. With the
                    // constructor default of 275 the frame is 273px tall.
                    iFrame.Attributes["height"] = (this.Height.Value - 2) + "px";

                    // reference the documentation helppage
                    iFrame.Attributes["src"] = theDocURL;
                    // Removes the default frame border, which matters for a frame with a fixed
                    // width.
                    iFrame.Attributes["frameBorder"] = "0";

                    // -----------------------------------------------------
                    // Webpart initialization code
                    // -----------------------------------------------------

                    var javascript = new StringBuilder();

                    // When the document is ready initialize the webpart
                    javascript.Append("$(document).ready(function() {\r\n");

                    // webpart initialization after dom re-ordering
                    javascript.Append("dorveren.companyon.initDocumentationWebPart('");
                    // ClientID is passed so the client script can find this part's own element
                    // after the DOM is re-ordered; it is unique per instance on the page.
                    javascript.Append(this.ClientID);
                    javascript.Append("')");
                    // The generated call has no trailing semicolon before the closing brace; it
                    // relies on JavaScript inserting one at the end of the statement.
                    javascript.Append("});\r\n");

                    // Render the initialization to the client using the client script manager
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "DocJavascript", javascript.ToString(), true);
                }
                else
                {
                    // Show a message if disabled.
                    this.Controls.Clear();
                    // Clearing and adding here does not skip the final Add below: the untouched,
                    // tag-less iFrame control is still appended after this message.
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (CompanyOnException ex)
            {
                // The error control replaces the iframe, so the single Add below renders the
                // message instead of a half-built frame. Any start-up script registered before the
                // failure stays registered.
                iFrame = Utilities.GetErrorControl(ex, "WebParts_Documentation_Unavailable", "Error building Documentation WebPart.");
            }
            catch (Exception ex)
            {
                iFrame = Utilities.GetErrorControl(ex, "WebParts_Documentation_Unavailable", "Error building Documentation WebPart.");
            }

            // Add rendering results to HTML
            this.Controls.Add(iFrame);
        }
    }
}
