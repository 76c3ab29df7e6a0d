/*
 * Hosts the package tracker as a SharePoint web part. On load it fills the help URL, title and
 * description from resources. When its child controls are built, it loads the tracker user control
 * only if both the web part and internet connectivity infrastructure settings pass; otherwise it
 * shows an error control. Icon URLs are stored raw and get a resource unique key appended on each
 * read. Failures in either step are logged to the developer trace, and in CreateChildControls they
 * also replace all child controls with an error control.
 */
using System;
using System.ComponentModel;
using System.Security.Permissions;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.WebParts.PackageTracker.Classes;
using Constants = Dorveren.WebParts.PackageTracker.Classes.Constants;
using SP = Microsoft.SharePoint;

namespace Dorveren.WebParts.PackageTracker
{
    /// <summary>
    /// Package Tracker Web Part
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class PackageTrackerWebPart : WebPart
    {
        /// <summary>
        /// Both icon fields start at the same image path, and the setters can replace them with any
        /// URL.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_truckLogistics_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_truckLogistics_20x20.png";
        /// <summary>
        /// This is the virtual path of the user control loaded in CreateChildControls; that control
        /// reads this web part as its Parent.
        /// </summary>
        const string _ascxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.PackageTracker/PackageTracker/PackageTrackerUserControl.ascx";

        /// <summary>
        /// Gets or sets the catalog icon image URL.
        /// </summary>
        /// <value>The catalog icon image URL.</value>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The key is appended on each get rather than stored, so a value set through the
                // setter is kept raw and decorated only when read.
                return Utilities.AppendResourceUniqueKey(this.catalogIconImageUrl);
            }

            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the title icon image URL.
        /// </summary>
        /// <value>The title icon image URL.</value>
        public override string TitleIconImageUrl
        {
            get
            {
                return Utilities.AppendResourceUniqueKey(this.titleIconImageUrl);
            }

            set
            {
                this.titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// Sets Help Url at loading time
        /// </summary>
        /// <param name="e">The System.EventArgs containing the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs before the localized properties are assigned.
            base.OnLoad(e);

            // A failure in any assignment is logged and swallowed, so the page still loads.
            // Assignments made before the failing one keep their new values.
            try
            {
                this.HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_Help_URL", Constants.ResourceName, "Dorveren Help Url");
                // The current Title is passed in with the resource key, and the result overwrites
                // it on every load; Description below works the same way.
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_Title");
                this.Description = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Description, "$Resources:Dorveren.PackageTracker,WebParts_PackageTracker_Description");

                // Modal help mode is set last, so it is skipped if any localization call above
                // throws.
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating PackageTracker web part", Constants.PackageTrackerLoggingEventId, SP.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string isWebPartEnabled = Constants.Dorveren_Infrastructure_WebPart_PackageTracker_Enabled;
                string isInternetEnabled = CompanyOn.Core.Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;

                this.CssClass = "dorveren-webpart";

                // Both infrastructure properties must pass. Because && short-circuits, the
                // internet setting is not checked when the web part setting fails.
                if (Utilities.CheckInfrastructureProperty(isWebPartEnabled)
                    && Utilities.CheckInfrastructureProperty(isInternetEnabled))
                {
                    // Adding the loaded control here makes this web part its Parent, whose
                    // ClientID the control sends to the client and uses as its script key.
                    Control userControl = Page.LoadControl(_ascxPath);
                    this.Controls.Add(userControl);
                }
                else
                {
                    // Clear removes anything already in Controls, so the error control is the only
                    // child.
                    Controls.Clear();
                    // The disabled message is looked up in the shared resource file under this
                    // key, with English fallback text, and a new exception object is passed to the
                    // error control.
                    Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                // If LoadControl or the property checks throw, partial children are discarded and
                // replaced by one error control built from the caught exception, and the exception
                // is then traced.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(ex, "WebParts_PackageTracker_Error", Constants.ResourceName, "Error building package tracker user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating PackageTracker web part", Constants.PackageTrackerLoggingEventId, SP.Administration.TraceSeverity.Medium, CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
