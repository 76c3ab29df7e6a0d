/*
 * Web part shell that sets its localized help link, title and description on load. When it creates
 * child controls, it loads the Wolfram user control only if both infrastructure switches are on.
 * If either switch is off, it shows a disabled-settings error control instead. Any exception while
 * building shows a generic error control and is traced with WolframEventId.
 */
using System;
using System.ComponentModel;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Constants = Dorveren.WebParts.Wolfram.Classes.Constants;
using System.Web.UI.HtmlControls;
using System.Web;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.Wolfram
{
    [ToolboxItemAttribute(false)]
    public class WolframWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        /// <summary>
        /// Virtual path of the user control loaded in CreateChildControls; LoadControl throws if no
        /// control is deployed at this path.
        /// </summary>
        const string ASPXPath = "~/_CONTROLTEMPLATES/Dorveren.WebParts.Wolfram/Wolfram/WolframUserControl.ascx";

        public WolframWebPart()
        {
            this.CssClass = "dorveren-webpart";
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Help_Url", Constants.ResourceName, "Dorveren Help Url");
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.Wolfram,WebParts_Wolfram_Title");
                Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_Wolfram_Description", Constants.ResourceName, "Wolfram Description");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                // A failure here affects only the help link and text properties; the part still
                // builds its child controls.
                Logger.TraceToDeveloper(ex, "Error getting help url for WolframAlpha", Constants.WolframEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        protected override void CreateChildControls()
        {
            
            try
            {
                string key_WolframEnabled = Constants.Dorveren_Infrastructure_WebPart_Wolfram_Enabled;
                // The connectivity key comes from the core library's Constants, while the web part
                // key comes from this project's Classes.Constants through the alias.
                string key_InternetConnectivity = Dorveren.CompanyOn.Core.Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;

                this.CssClass = "dorveren-webpart";
            
                // Both switches must be on. The web part key is checked first, and && skips the
                // connectivity check when that first switch is off.
                if (Utilities.CheckInfrastructureProperty(key_WolframEnabled) && Utilities.CheckInfrastructureProperty(key_InternetConnectivity))
                {
                     Control wolframUserControl = Page.LoadControl(ASPXPath);
                     Controls.Add(wolframUserControl);
                }
                else
                {
                    // Clearing removes any controls added earlier, so only the error control is
                    // shown.
                    Controls.Clear();
                    Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator.")); 
                }

            }
            catch (Exception ex)
            {
                // Clearing first removes a partly built user control, so only the error control
                // remains.
                Controls.Clear();
                Controls.Add(Utilities.GetErrorControl(ex, "WebParts_WolframAlpha_Error", Constants.ResourceName, "Error building WolframAlpha user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating WolframAlpha web part", Constants.WolframEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }
    }
}
