/*
 * Hosts the claims viewer as a SharePoint web part that shows content only when an infrastructure
 * setting enables it and it sits in a zone whose parent client ID contains PlaceHolderMain.
 * CreateChildControls checks the setting, then the zone, and loads the user control at ASCX_PATH;
 * otherwise it adds a localized error control instead. OnLoad sets the title, description, help
 * URL, CSS class and help mode from resources, and the icon properties add a resourceVersion query
 * to their stored URLs. Failures in either method are logged to operations and not rethrown.
 */
using System;
using System.Security.Principal;
using System.Web;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using Microsoft.SharePoint;
using System.Security.Permissions;

using Microsoft.SharePoint.WebControls; 
using Microsoft.SharePoint.Administration;

using Microsoft.IdentityModel.Claims;

using Dorveren.CompanyOn.Core;

namespace Dorveren.Companion.WebParts.ClaimsViewer
{
    /// <summary>
    /// ToolboxItem(false) keeps the class out of the Visual Studio toolbox.
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class ClaimsViewerWebPart : WebPart
    {
        /// <summary>
        /// Virtual path passed to Page.LoadControl; it must match where the user control is
        /// deployed, or loading throws and the exception is only logged.
        /// </summary>
        const string ASCX_PATH = @"~/_CONTROLTEMPLATES/WebParts.ClaimsViewer/ClaimsViewer/ClaimsViewerUserControl.ascx";

        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_claimsViewer_20x20.png";
        /// <summary>
        /// The setter stores the URL as given and the getter appends the suffix on each read, e.g.
        /// a stored "/x.png" reads back as "/x.png?resourceVersion=" followed by the hash code.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_claimsViewer_20x20.png";
        /// <summary>
        /// Same suffix rule as CatalogIconImageUrl, applied to its own stored URL.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                this.titleIconImageUrl = value;
            }
        }

        protected override void CreateChildControls()
        {
            string settingToCheck = Constants.Dorveren_Infrastructure_WebPart_ClaimsViewer_Enabled;

            try
            {
                // When the setting is off, the else branch shows a disabled-by-settings message
                // and the zone is never examined.
                if (Utilities.CheckInfrastructureProperty(settingToCheck))
                {
                    // Cast the WebPartZone object as one object for usage purpose
                    System.Web.UI.WebControls.WebParts.WebPartZone objWebPartZone = (System.Web.UI.WebControls.WebParts.WebPartZone)Zone;

                    // To ensure boundaries are placed, the webpart will only be visible if its used on a page layout, not on a content page
                    // Content pages doesn't have the PlaceHolderMain WebPartZone that Page Layouts has
                    if (objWebPartZone.Parent.ClientID.Contains("PlaceHolderMain"))
                    {
                        // Only this branch loads the ASCX; adding it to Controls brings it into
                        // the page lifecycle so it renders inside the web part.
                        Control controlToBeLoaded = Page.LoadControl(ASCX_PATH);
                        // Add your control to the control collection.
                        this.Controls.Add(controlToBeLoaded);
                        
                    }
                    else
                    {
                        // Clearing first leaves the invalid-zone error as the only child.
                        Controls.Clear();
                        HtmlGenericControl errorControl = new HtmlGenericControl();
                        errorControl = Utilities.GetErrorControl(new Exception(), "WebParts_ClaimsViewer_InvalidZone", "Dorveren.ClaimsViewer", "Error adding Claims Viewer Web Part in an Invalid Zone");
                        this.Controls.Add(errorControl);
                    }
                }
                else
                {
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                // Exceptions here, such as a null Zone reaching objWebPartZone.Parent or a failed
                // LoadControl, are logged and swallowed, so the part renders whatever children
                // were added before the throw.
                Logger.LogToOperations(ex, "Error loading Claims Viewer WebPart", Constants.ClaimsLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            try
            {
                // This English fallback is used only for Description; the title and help URL calls
                // get no default text here.
                string defaultDescription = "The Claims Viewer Web Part displays all the claim types and values that are sent to the user account by the ADFS server and helps to debug security and user authorization issues. This web part should be added to the left zone.";

                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.ClaimsViewer,WebParts_ClaimsViewer_Title");
                this.Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Description", "Dorveren.ClaimsViewer", defaultDescription);
                this.HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_ClaimsViewer_Help_URL", "Dorveren.ClaimsViewer");
                this.CssClass = "dorveren-webpart";
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // Assignments made before a failing one keep their new values; later properties
                // keep whatever they held.
                Logger.LogToOperations(ex, "Error getting help url for Claims Viewer WebPart", Constants.ClaimsLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

    }
}
