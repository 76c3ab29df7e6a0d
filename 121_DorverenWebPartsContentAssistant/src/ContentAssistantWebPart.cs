/*
 * Hosts the content assistant user control inside a SharePoint web part, or an error control when
 * the content assistant infrastructure setting is off. OnLoad fills the title, description and
 * help URL from resources. CreateChildControls loads the user control and hands the part's client
 * ID to the client-side content assistant object through a startup script. CreateEditorParts
 * supplies the custom editor part for the two personalizable settings, the content management
 * profile and the number of search results.
 */
using System;
using System.ComponentModel;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebPartPages;
using System.Xml.Serialization;
using System.Text;
using System.Web.UI.HtmlControls;
using Dorveren.WebParts.ContentAssistant.Classes.Core;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.ContentAssistant
{
    /// <summary>
    /// WebPart that enables administrators to upload documents for content calalization with the 
    /// associated keywords.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class ContentAssistantWebPart : WebPart
    {
        #region Private Fields
        
        /// <summary>
        /// Loaded by CreateChildControls and cast to ContentAssistantUserControl, so the control at
        /// this path must be of that type or the cast throws.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.ContentAssistant/ContentAssistant/ContentAssistantUserControl.ascx";
        private ContentAssistantUserControl control;
        private int numberOfSearchResultsReturned;
        private string catalogIconImageUrl = @"/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contentAssistant_20x20.png";
        private string titleIconImageUrl = @"/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contentAssistant_20x20.png";
        private string contentManagementProfile = string.Empty;
        #endregion

        #region Constructor

        /// <summary>
        /// Overrided Constructor
        /// </summary>
        public ContentAssistantWebPart()
        {
            this.CssClass = "dorveren-webpart";

        }
        #endregion

        #region Properties

        /// <summary>
        /// Overrided CatalogIconImageUrl property to get the IconUrl for webpart in web part gallery.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The resourceVersion parameter comes from the hash code of the loaded assembly
                // object, so the URL handed out differs from the stored one. Only the setter
                // stores a bare URL, and writing a value read from here back through the setter
                // would store the suffix and append a second one on the next read.
                return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// Overrided TitleIcomImageUrl property to get the IconUrl for web part.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                // Same suffix scheme as CatalogIconImageUrl; the stored field keeps the plain URL.
                return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// Getter Setter for Content Management Profile.
        /// </summary>
        [Dorveren.CompanyOn.Core.Impl.Common.LocalizedWebCategoryName("WebParts_ContentAssistant_Category")]
        [WebPartStorage(Storage.Shared)]
        [Personalizable(PersonalizationScope.User)]
        [WebBrowsable(false)]
        public string ContentManagementProfile
        {
            get
            {
                return contentManagementProfile;
            }
            set
            {
                if (!value.Equals(contentManagementProfile))
                {
                    contentManagementProfile = value;
                }
            }
        }

        /// <summary>
        /// Getter Setter for Maximum No. Of search results returned.
        /// </summary>
        [WebPartStorage(Storage.Shared)]
        [Personalizable(PersonalizationScope.User)]
        [Dorveren.CompanyOn.Core.Impl.Common.LocalizedWebCategoryName("WebParts_ContentAssistant_Category")]
        [WebBrowsable(false)]
        public int NumberOfSearchResultsReturned
        {
            get
            {
                return numberOfSearchResultsReturned;
            }
            set
            {
                if (!value.Equals(numberOfSearchResultsReturned))
                {
                    numberOfSearchResultsReturned = value;
                }
            }
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Overridden the CreateEditorParts method to create Custom editor part to set properties.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the collection fails, so callers get null rather than an
            // empty collection.
            EditorPartCollection editorPartCollection = null;
            try
            {
                ArrayList editorParts = new ArrayList();
                // This is the only editor part in the returned collection; none of the base
                // class's editor parts are added to it.
                ContentAssistantWebPartEditorPart customEditorPart1 = new ContentAssistantWebPartEditorPart();

                // Give the editor part a unique ID.
                customEditorPart1.ID = this.ID + "_editorPart1";

                // Add the editor parts to the ArrayList.
                editorParts.Add(customEditorPart1);
                
                // Create a new collection from the ArrayList.
                editorPartCollection = new EditorPartCollection(editorParts);
            }
            catch (Exception exception)
            {
                // The exception is only traced, and the method then returns null.
                Logger.TraceToDeveloper(exception, "Exception while creating context viewer editor part", ContentConstants.ContentAssistantLoggingEventId, TraceSeverity.Medium, Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorPartCollection;
        }
        #endregion

        #region Overriden Methods
        /// <summary>
        /// Overriden the ONLoad Event. Gets the title,description and help URLs from resources.
        /// </summary>
        /// <param name="e">Event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the resource lookups below see the part's loaded
            // property values.
            base.OnLoad(e);
            try
            {
                // The current value is passed along with the resource key, so the helper can
                // choose between a personalized title and the localized one.
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Title");
                this.Description = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Description");
                
                // A help URL that is already set goes through the same localize-or-personalize
                // helper; a null or empty one is filled straight from resources with an empty
                // default.
                if (base.HelpUrl != null && !string.Equals(base.HelpUrl, string.Empty))
                {
                    base.HelpUrl = WebPartUtilities.GetLocalizedOrPersonalizedString(base.HelpUrl, "$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Help_Url");
                }
                else
                {
                    base.HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.ContentAssistant,WebParts_ContentAssistant_Help_Url",
                "Dorveren.CompanyOn", string.Empty);

                }
                // Reached only when every lookup above succeeded; an exception leaves the help
                // mode unchanged.
                base.HelpMode = WebPartHelpMode.Modal;
                 
            }
            catch (Exception exception)
            {
                // Errors are logged and swallowed, so the part still renders with whatever title
                // and description it already had.
                Logger.LogToOperations(exception, "Error reading resources for ContentAssistant Web Part");
            }
        }

        /// <summary>
        /// Overrided the Method to check Workspace infrastructure settings are enabled in Admin.
        /// Creates Control of ContentAssistantUserControl
        /// </summary>
        protected override void CreateChildControls()
        {
            string isContentAssistantEnabled = ContentConstants.Dorveren_Infrastructure_WebPart_ContentAssistant_Enabled;
            // Only when the infrastructure property is on does the user control load; otherwise
            // the part shows just the error control.
            if (Utilities.CheckInfrastructureProperty(isContentAssistantEnabled))
            {
                this.control = (ContentAssistantUserControl)this.Page.LoadControl(AscxPath);
                this.Controls.Add(this.control);

                //Registering Content Assistan WebPart Variable
                StringBuilder sb = new StringBuilder();

                sb.Append("<script type=\"text/javascript\">");
                // The check keeps the script from setting the ID before the client object exists.
                sb.Append("if(dorveren.companyon.contentAssistant != undefined) {");
                sb.Append("dorveren.companyon.contentAssistant.webPartId = '" + this.ClientID + "';");
                sb.Append("}");
                sb.Append("</script>\r\n");

                // The script is registered under a fixed key for this type, so with several of
                // these parts on one page only the first registration is emitted and webPartId
                // holds that part's client ID.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "ContentAssistantVariable", sb.ToString());
            }
            else
            {
                // Any child controls already added are removed so the error control is the part's
                // only content.
                this.Controls.Clear();
                // The English text is the fallback used when the localized resource is not found.
                var error = Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn",
                                  "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator.");
                this.Controls.Add(error);                 
            }
        }
        #endregion
    }
}
