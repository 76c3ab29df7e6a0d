using System;
using System.Web;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.Utilities;
using Dorveren.CompanyOn.Core;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.WebParts
{
    /// <summary>
    /// Favorites web part
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class FavoritesWebPart : WebPart
    {
        #region "private data members"
        /// <summary>
        /// Favorites User Control Path
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren/FavoritesUserControl.ascx";

        /// <summary>
        /// resource version
        /// Unique Key to avoid the cache issues.
        /// </summary>
        private string resourceVersion = Dorveren.CompanyOn.Core.Utilities.GetResourceUniqueKey();

        /// <summary>
        /// Catalog Web Part Icon
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_favorites_20x20.png";

        /// <summary>
        /// Title Icon
        /// </summary>
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_favorites_20x20.png";

        #endregion

        /// <summary>
        /// FavoritesWebpart Constructor
        /// </summary>
        public FavoritesWebPart()
        {
            this.CssClass = "dorveren-webpart";
        }

        #region "Public methods"

        /// <summary>
        /// CatalogIconImageUrl
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The version query string changes the icon address on each resource release so
                // browsers fetch the new image instead of a cached one.
                return catalogIconImageUrl + "?resourceVersion=" + resourceVersion;
            }

            set
            {
                catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// TitleIconImageUrl
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                // Same cache-busting suffix as the catalog icon; the setter stores the bare path,
                // so the getter appends the suffix on every read.
                return string.Format("{0}?resourceVersion={1}", titleIconImageUrl, resourceVersion);
            }

            set
            {
                titleIconImageUrl = value;
            }
        }
        #endregion

        #region "Protected methods"
        /// <summary>
        /// This method will load the Favorites user control
        /// </summary>
        protected override void CreateChildControls()
        {
            // Assigned a fresh error control in each catch; this initial instance is never added
            // to the page.
            HtmlGenericControl errorDiv = new HtmlGenericControl();

            try
            {
                string dorveren_Infrastructure_WebPart_Shortcuts_Enabled_CentralAdminFlag = Constants.Dorveren_Infrastructure_WebPart_Shortcuts_Enabled;
                bool infWebpartEnabledCentralAdmin = Utilities.CheckInfrastructureProperty(dorveren_Infrastructure_WebPart_Shortcuts_Enabled_CentralAdminFlag);

                // Check if the webpart is enabled or disabled via Shortcuts_Enabled key in Infrastructure settings tab in Central Admin Website.
                // If enabled then load the webpart control in the webpart container
                // Else load the generic disabled webpart control.
                if (infWebpartEnabledCentralAdmin)
                {
                    // The user control does all the listing and editing; this web part only hosts
                    // it or shows the disabled message.
                    System.Web.UI.Control c = this.Page.LoadControl(AscxPath);
                    this.Controls.Add(c);
                }
                else
                {
                    // disabled webpart (general error message)
                    this.Controls.Clear();
                    // Clearing first leaves the disabled message as the only child. The empty
                    // exception only satisfies the error control's signature; the resource key and
                    // fallback text carry the message.
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (CompanyOnException coe)
            {
                errorDiv = Utilities.GetErrorControl(coe, "WebParts_Favorites_Unavailable", "Exception loading Shortcuts WebPart.");

                // Errors from the infrastructure check or from loading the control both end here,
                // so the part renders an error box instead of failing the whole page.
                this.Controls.Add(errorDiv);
            }
            catch (Exception ex)
            {
                errorDiv = Utilities.GetErrorControl(ex, "WebParts_Favorites_Unavailable", "Exception loading Shortcuts WebPart.");

                this.Controls.Add(errorDiv);
            }
        }

        /// <summary>
        /// OnLoad Event of this webwart
        /// </summary>
        /// <param name="e">Event Argument</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // Help URL, title and description are reapplied on every load so they follow the
                // current UI language.
                this.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Help_URL", Constants.CompanyOnResourceFile);                
                // Goes through the personalization helper so a title the user has changed is not
                // overwritten by the resource string.
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:WebParts_Favorites_Title");
                this.Description = Utilities.GetLocalizedString("$Resources:WebParts_Favorites_Description", Constants.CompanyOnResourceFile);
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // A resource failure only logs; the part still renders with whatever title and
                // description it already had.
                Logger.LogToOperations(ex, "Error accessing resources for Favorites Webpart", 0, EventSeverity.Error, Constants.DorverenCompanyOnLoggingCategory);
            }
        }

        #endregion
    }
}
