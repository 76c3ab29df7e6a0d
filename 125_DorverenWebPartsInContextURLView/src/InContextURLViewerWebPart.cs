/*
 * A SharePoint web part that hosts the viewer user control. OnLoad sets its help link, title and
 * description from localized resources, with built-in English defaults. CreateChildControls loads
 * the user control only when both infrastructure settings are on. Otherwise, or on any exception,
 * it replaces its children with a single error control. The user control later reads this web
 * part's Height and Width and ClientID through its Parent, so it must be added directly to this
 * web part.
 */
using System;
using System.Web.UI.WebControls.WebParts;
using System.ComponentModel;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.Administration;
using System.Web.UI.WebControls;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.InContextURLViewer
{
    [ToolboxItem(false)]
    public class InContextURLViewerWebPart : WebPart
    {
        /// <summary>
        /// Virtual path of the user control that CreateChildControls loads with Page.LoadControl.
        /// </summary>
        private const string _ascxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.InContextURLViewer/InContextURLViewer/InContextURLViewerUserControl.ascx";

        /// <summary>
        /// The Catalog icon image URL value.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_InContextURLViewer_20x20.png";

        /// <summary>
        /// The Title icon image URL value.
        /// </summary>
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_InContextURLViewer_20x20.png";

        #region Method overrides

        /// <summary>
        /// The on load method.
        /// </summary>
        /// <param name="e">The event args</param>
        protected override void OnLoad(EventArgs e)
        {
            // The base load runs first, so the property changes below come after the web part's
            // own load handling.
            base.OnLoad(e);

            try
            {
                // Each text comes from the viewer's resource file and falls back to the given
                // English string when the resource key cannot be resolved.
                base.HelpUrl = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_Help_Url", Constants.ResourceName, "Dorveren Help Url");
                // The title is resolved through WebPartUtilities. It is passed both the current
                // Title and a resource key, so a personalized title can take the place of the
                // localized one.
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.InContextURLViewer,WebParts_InContextURLViewer_Title");
                this.Description = Dorveren.CompanyOn.Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_InContextURLViewer_Description", Constants.ResourceName, "InContextURLViewer Description");
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // A failure here is logged to operations only, and the page goes on loading with
                // whatever properties were already set.
                Logger.LogToOperations(ex, "Error getting help url for InContextURLViewer WebPart", Constants.InContextURLViewerLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Create the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string InContextURLViewerWP_Settingkey, InternetConnectivity_Settingkey;

                InContextURLViewerWP_Settingkey = Constants.Dorveren_Infrastructure_WebPart_InContextURLViewer_Enabled;
                InternetConnectivity_Settingkey = Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                // Applied to the web part's outer element so shared styling reaches every web part
                // using this class.
                this.CssClass = "dorveren-webpart";
                // The cast fails with an exception, handled by the catch below, if the control at
                // _ascxPath is not an InContextURLViewerUserControl.
                InContextURLViewerUserControl objInContextURLViewerUserControl = (InContextURLViewerUserControl)this.Page.LoadControl(_ascxPath);
                objInContextURLViewerUserControl.IFrameHeight = this.Height.Value;
                objInContextURLViewerUserControl.IFrameWidth = this.Width.Value;
                // Both settings must be enabled. If either check fails, the viewer is never added
                // and only the disabled message renders.
                if (Dorveren.CompanyOn.Core.Utilities.CheckInfrastructureProperty(InContextURLViewerWP_Settingkey) && Dorveren.CompanyOn.Core.Utilities.CheckInfrastructureProperty(InternetConnectivity_Settingkey))
                {
                    // A fresh instance is loaded and added here. The user control reads its size
                    // from this web part itself in OnPreRender, so it does not depend on the
                    // values assigned above.
                    objInContextURLViewerUserControl = (InContextURLViewerUserControl)this.Page.LoadControl(_ascxPath);
                    this.Controls.Add(objInContextURLViewerUserControl);
                }
                else
                {
                    // Clearing first leaves the error control as the only child, so nothing partly
                    // built renders next to it.
                    this.Controls.Clear();
                    this.Controls.Add(Dorveren.CompanyOn.Core.Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                // Any exception while building the viewer replaces all children with a localized
                // error control and traces the exception for developers.
                this.Controls.Clear();
                this.Controls.Add(Dorveren.CompanyOn.Core.Utilities.GetErrorControl(ex, "WebParts_InContextURLViewer_Error", Constants.ResourceName, "Error building InContextURLViewer user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating InContextURLViewer web part", Constants.InContextURLViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }
        #endregion
    }
}
