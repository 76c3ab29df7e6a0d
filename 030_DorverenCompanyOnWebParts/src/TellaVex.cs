/*
 * A web part that hosts a Silverlight video player. On load it localizes its title, description
 * and help link and includes the client script once per page. In CreateChildControls it first
 * checks the infrastructure flag. If the flag allows it, the part writes a hidden host div
 * containing the Silverlight object, passes site and part details as init parameters, and
 * registers a startup script that hands the part's client ID to the client-side framework.
 * DefaultVideo is shared across users and is edited only through TellaVexEditorPart. Any rendering
 * failure is logged and replaced by an error control.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.Script.Serialization;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using Dorveren.CompanyOn.WebParts.Classes;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.Security;
using Microsoft.SharePoint.Utilities;
using Microsoft.SharePoint.WebControls;
using Microsoft.SharePoint.WebPartPages;

namespace Dorveren.CompanyOn.WebParts
{
    [ToolboxItemAttribute(false)]
    public class TellaVex : System.Web.UI.WebControls.WebParts.WebPart
    {

        #region Private Constans (Localized)

        /// <summary>
        /// Both icons use the same image. The overridden getters append a version suffix to the
        /// path stored here.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_video_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_video_20x20.png";
        /// <summary>
        /// Empty until a value is set through the editor part.
        /// </summary>
        private string defaultVideo = string.Empty;
        #endregion Private Constans (Localized)


        public TellaVex()
        {
            this.CssClass = "dorveren-webpart";
        }

        #region Personalized Properties

        /// <summary>
        /// Not shown in the tool pane; TellaVexEditorPart edits it instead. Shared scope means one
        /// value for all users of the page.
        /// </summary>
        [WebBrowsable(false)]
        [LocalizedWebDisplayName("WebParts_Video_DefaultVideo_Name"), LocalizedWebDescription("WebParts_Video_DefaultVideo_Description"), LocalizedWebCategoryName("WebParts_Video_Attribute_Category")]
        [WebPartStorage(Storage.Shared), Personalizable(PersonalizationScope.Shared)]
        public string DefaultVideo
        {
            get { return defaultVideo; }
            set { defaultVideo = value; }
        }

        #endregion Personalized Properties

        #region Property Overrides
        public override string CatalogIconImageUrl
        {
            // Appends the loaded assembly's hash code as a resourceVersion query value. The script
            // include and the xap path use the same suffix.
            get { return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode(); }

            set { catalogIconImageUrl = value; }
        }

        public override string TitleIconImageUrl
        {
            get { return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode(); }

            set { titleIconImageUrl = value; }
        }

        #endregion Property Overrides

        #region WebPart Overrides

        /// <summary>
        /// Returns only TellaVexEditorPart, without merging in editor parts from the base class. If
        /// building it throws, null is returned after tracing.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection editorParts = null;
            try
            {
                ArrayList arrEditors = new ArrayList();

                TellaVexEditorPart editorPart1 = new TellaVexEditorPart();
                // Deriving the ID from the web part's ID keeps it unique when several instances
                // sit on one page.
                editorPart1.ID = this.ID + "_editorPart1";
                arrEditors.Add(editorPart1);

                editorParts = new EditorPartCollection(arrEditors);
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "Error getting help url for TellaVex WebPart", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorParts;
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            try
            {
                // A title the user has personalized is kept, and otherwise the localized default
                // is used.
                this.Title = Core.WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:TellaVex,WebParts_Video_Title");
                this.Description = Core.Utilities.GetLocalizedString("$Resources:TellaVex,WebParts_Video_Description", "Dorveren.CompanyOn.WebParts.TellaVex.Client.Resources.TellaVex", new object[0]);
                HelpUrl = Core.Utilities.GetLocalizedString("$Resources:TellaVex,WebParts_Video_Help_URL", "Dorveren.CompanyOn.WebParts.TellaVex.Client.Resources.TellaVex", new object[0]);
                // ASP.NET emits a script include only once per key. Several instances of the part
                // on one page therefore share one script tag.
                this.Page.ClientScript.RegisterClientScriptInclude("Dorveren-VideoWebPart-js", "/_layouts/TellaVex/js/Dorveren-VideoWebPart.js?resourceVersion="+this.GetType().Assembly.GetHashCode());
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Dorveren.CompanyOn.Core.Logger.TraceToDeveloper(ex, "Error getting help url for Video WebPart", Classes.Constants.TellaVexLoggingEventId, TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

        }

        protected override void CreateChildControls()
        {


            try
            {
                // When the infrastructure flag is off, the part shows only a disabled message and
                // returns. No Silverlight markup or startup script is produced.
                if (!Utilities.CheckInfrastructureProperty(Classes.Constants.Dorveren_Infrastructure_WebPart_Video_Enabled))
                {


                    Controls.Clear();
                    Controls.Add(Core.Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                    return;
                }

                LiteralControl liObj = new LiteralControl();
                string objString = string.Empty;
                // ClientId carries the same "TellaVexControl" prefix as the object id below, so
                // the client can find its own element. Values are joined as comma-separated
                // key=value pairs.
                objString = string.Format("MS.SP.url={0}, ClientId={1}, ServerRelativeUrl={2}, DefaultVideo={3}, Title={4}", SPContext.Current.Site.Url, "TellaVexControl" + this.ClientID, SPContext.Current.Site.RootWeb.ServerRelativeUrl, this.DefaultVideo,this.Title);
                string xapPath =   "/_layouts/TellaVex/TellaVex.Client.xap" + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
                // The UI culture and the formatting culture are passed to the plug-in as separate
                // parameters.
                string culture = System.Globalization.CultureInfo.CurrentUICulture.Name;
                string cultureCurrent = System.Globalization.CultureInfo.CurrentCulture.Name;

                StringBuilder videoControl = new StringBuilder();
                // The host div starts hidden. The ids videoHost plus ClientID and TellaVexControl
                // plus ClientID tie the div and the object to this instance. initParams is
                // HTML-attribute-encoded so quotes or ampersands in the title or default video
                // cannot end the attribute early.
                string htmlToAppend = videoControl + "<div style=\"display:none\"" + "  id=\"videoHost" + this.ClientID + "\"><object " +
                               " id=\"TellaVexControl" + this.ClientID +
                               "\" data=\"data:application/x-silverlight,\"" +
                               " type=\"application/x-silverlight-2\"" +
                               " width=\"100%\"" +
                               " height=\"100%\">"
                               + "<param name=\"source\" value=\"" + xapPath + "\"/>"
                               + "<param name=\"culture\" value=\"" + cultureCurrent + "\" />"
                               + "<param name=\"uiculture\" value=\"" + culture + "\" />"
                               + "<param name=\"windowless\" value=\"true\"/>"
                               + "<param name=\"onError\" value=\"onSilverlightError\" />"
                               + "<param name=\"background\" value=\"black\" />"
                               + "<param name=\"minRuntimeVersion\" value=\"4.0.50401.0\" />"
                               + "<param name=\"autoUpgrade\" value=\"true\" />"
                               + "<param name=\"initParams\" value=\"" + HttpUtility.HtmlAttributeEncode(objString) + "\" />"
                               + "<a href=\"http://go.microsoft.com/fwlink/?LinkID=149156&v=4.0.50401.0\" style=\"text-decoration:none\">"
                               + "<img src=\"http://go.microsoft.com/fwlink/?LinkId=161376\" alt=\"Get Microsoft Silverlight\" style=\"border-style:none\"/>"
                               + "</a>"
                               + "</object><iframe id=\"_sl_historyFrame\" style=\"visibility:hidden;height:0px;width:0px;border:0px\"></iframe></div>";

                // A LiteralControl writes its text unchanged, so the markup above is emitted
                // exactly as built.
                liObj.Text = htmlToAppend;
                this.Controls.Add(liObj);

                JavaScriptSerializer fastJSON = new JavaScriptSerializer();

                StringBuilder sbJavaScript = new StringBuilder();
                sbJavaScript.Append("<script type=\"text/javascript\">");
                // The serializer produces an object literal. For example, a ClientID of ctl00_g_1
                // yields {"clientID":"ctl00_g_1"}, which is passed to registerWebPart together
                // with the client-side Video constructor.
                sbJavaScript.Append("dorveren.companyon.registerWebPart(" + fastJSON.Serialize(new Dictionary<string, object>()
                                                                         {                                                                            
                                                                               {"clientID", this.ClientID}
                                                                         })   + ", dorveren.companyon.videowebpart.Video)\r\n");
                sbJavaScript.Append("</script>\r\n");

                // The key includes ClientID, so each instance registers its own startup script.
                // The final false is required because the string already contains its script tags.
                this.Page.ClientScript.RegisterStartupScript(this.GetType(), "initJs_" + this.ClientID, sbJavaScript.ToString(), false);

            }
            catch (Exception ex)
            {
                // The error is logged to operations, and every child control built so far is
                // replaced by a single error control.
                Dorveren.CompanyOn.Core.Logger.LogToOperations(ex, "Error loading Video WebPart", Classes.Constants.TellaVexLoggingEventId, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                HtmlGenericControl errorControl = Utilities.GetErrorControl(ex, "WebParts_Video_Unavailable", Classes.Constants.TellaVexResourceFileName, "Error Rendering Video WebPart");
                this.Controls.Clear();
                this.Controls.Add(errorControl);
            }

        }


        /// <summary>
        /// Adds nothing to the base rendering.
        /// </summary>
        protected override void Render(System.Web.UI.HtmlTextWriter writer)
        {
            base.Render(writer);
        }

        #endregion WebPart Overrides



    }
}
