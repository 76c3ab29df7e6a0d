/*
 * Shows the current user's claims in a grid, one row per claim, with five localized column
 * headers. Page_Load registers the control's stylesheet, reads the page user as a claims
 * principal, binds that identity's claim collection to ClaimsViewerGridView and then data-binds
 * it. If the principal, identity or claim collection is missing, or any step throws, the problem
 * is traced and ShowError replaces everything in the control with one error div.
 */
using System;
using System.Security.Principal;
using System.Web;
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
    public class ClaimsViewerWebPartUserControl : UserControl
    {
        protected GridView ClaimsViewerGridView;

        protected void Page_Load(object sender, EventArgs e)
        {
            // The resourceVersion query value comes from the Assembly object's hash code; it
            // changes only the URL, not the file path that is served.
            CssRegistration.Register("/_layouts/Dorveren.ClaimsViewer/CSS/Dorveren-Companion-ClaimsViewer.css" + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());

            IClaimsPrincipal principal = null;
            IClaimsIdentity identity = null;

            string claimType = "";
            string issuer = "";
            string originalIssuer = "";
            string claimValue = "";
            string valueType = "";

            try
            {
                principal = this.Page.User as IClaimsPrincipal;
                // If Page.User is not a claims principal, principal is null and this line throws,
                // so that user reaches the catch block rather than the else branch; both paths end
                // in ShowError.
                identity = (IClaimsIdentity)principal.Identity;
                if (principal != null && identity != null && identity.Claims != null)
                {
                    claimType = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Column_ClaimType", "Dorveren.ClaimsViewer", "Claim Type");
                    issuer = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Column_Issuer", "Dorveren.ClaimsViewer", "Issuer");
                    originalIssuer = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Column_OriginalIssuer", "Dorveren.ClaimsViewer", "Original Issuer");
                    claimValue = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Column_Value", "Dorveren.ClaimsViewer", "Value");
                    valueType = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ClaimsViewer_Column_ValueType", "Dorveren.ClaimsViewer", "Value Type");

                    this.ClaimsViewerGridView.DataSource = identity.Claims;
                    
                    // Indexes 0 to 4 need the grid markup to define at least five columns in this
                    // order; with fewer columns this throws ArgumentOutOfRangeException, and the
                    // catch turns that into the error display.
                    this.ClaimsViewerGridView.Columns[0].HeaderText = claimType;
                    this.ClaimsViewerGridView.Columns[1].HeaderText = issuer;
                    this.ClaimsViewerGridView.Columns[2].HeaderText = originalIssuer;
                    this.ClaimsViewerGridView.Columns[3].HeaderText = claimValue;
                    this.ClaimsViewerGridView.Columns[4].HeaderText = valueType;
                    this.ClaimsViewerGridView.DataBind();
                }
                else
                {
                    Logger.TraceToDeveloper("Either ClaimsPrinicipal, ClaimsIdentity Or ClaimsIdentity.Claims is Null for ClaimsViewer Webpart", Constants.ClaimsLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingCategory);
                    this.ShowError();
                }
                
                
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Error loading ClaimsViewer Webpart.", Constants.ClaimsLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingCategory);
                this.ShowError();
            }
        }

        /// <summary>
        /// Clearing Controls removes the grid too, so no partly bound grid is shown; the div shows
        /// the same not-claims-enabled resource string whichever failure led here.
        /// </summary>
        private void ShowError()
        {
            this.Controls.Clear();

            string error = "";
            HtmlGenericControl control = new HtmlGenericControl("div");

            error = Utilities.GetLocalizedString("$Resources:WebParts_ClaimsViewer_Error_Claims_Not_Enabled", "Dorveren.ClaimsViewer", "This SharePoint Web Application is not Claims enabled");

            control.Attributes["class"] = "companyon-error";
            // InnerHtml takes the resource text as markup, so any tags in it render as HTML.
            control.InnerHtml = error;

            this.Controls.Add(control);
        }
    }
}
