/*
 * Hosts a countdown user control as a SharePoint web part and pairs it with one nested editor part
 * for per-user event settings. On load it sets the help URL, description and help mode from
 * resources, and keeps a title the user has customized. CreateChildControls checks an
 * infrastructure flag: if it is on, the .ascx is loaded; if it is off, only a localized "disabled"
 * error control is rendered. Both icon URLs get an assembly-based query value on every read.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.CountDown
{
    [ToolboxItem(false)]
    public partial class CountDownWebPart : WebPart
    {
        /// <summary>
        /// Virtual path passed to Page.LoadControl in CreateChildControls when the infrastructure
        /// flag is on.
        /// </summary>
        const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.CountDown/CountDown/CountDownUserControl.ascx";
        /// <summary>
        /// Bare icon paths. The setters store the value as given, and the getters append the
        /// resourceVersion query on each read, so the stored field never holds the query itself.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_countdown_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_countdown_20x20.png";
        /// <summary>
        /// Gets or sets the URL of the image that is displayed in the Add Web Parts dialog box.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The query value is the hash code of this web part's assembly object, so every
                // icon request made from the same loaded assembly carries the same value.
                return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.catalogIconImageUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets the URL for an image to be displayed in the Web Parts title bar.
        /// </summary>
        public override string TitleIconImageUrl
        {
            get
            {
                return this.titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode();
            }
            set
            {
                this.titleIconImageUrl = value;
            }
        }

        /// <summary>
        /// To create the Editor Part for Count Down .
        /// </summary>
        /// <returns></returns>
        public override EditorPartCollection CreateEditorParts()
        {
            // Stays null if building the editor part throws; the exception is logged and null is
            // returned.
            EditorPartCollection editorPartCollection = null;
            try
            {
                ArrayList editorParts = new ArrayList();
                CountDownWebPartEditorPart editorPart1 = new CountDownWebPartEditorPart();
                // Prefixing with this web part's ID keeps the editor part's ID distinct from that
                // of any other countdown web part on the same page.
                editorPart1.ID = this.ID + "_editorPart1";
                editorParts.Add(editorPart1);
                editorPartCollection = new EditorPartCollection(editorParts);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating count Down editor part", Constants.CountDownLoggingEventId, TraceSeverity.Unexpected, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
            return editorPartCollection;
        }

        #region Events

        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first, so a failure in the localization block below cannot skip
            // it.
            base.OnLoad(e);

            try
            {
                // Each lookup supplies a default text for a missing resource. Any exception is
                // logged to operations, and the properties already set keep their values.
                this.HelpUrl = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Help_Url", @"Dorveren.CountDown", @"Dorveren Help Url");
                //If the title is customized setting it to the custom one
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, @"$Resources:Dorveren.CountDown,WebParts_CountDown_Title");
                this.Description = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Description", @"Dorveren.CountDown", "Count Down Description");
                this.HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                Logger.LogToOperations(ex, @"Error getting help url for Count Down  WebPart", Constants.CountDownLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        protected override void CreateChildControls()
        {
            string dorveren_Infrastructure_WebPart_Countdown_Enabled = Constants.Dorveren_Infrastructure_WebPart_Countdown_Enabled;
            // The setting is read each time child controls are created, so switching it takes
            // effect on the next request without touching this web part.
            bool enabled = Utilities.CheckInfrastructureProperty(dorveren_Infrastructure_WebPart_Countdown_Enabled);

            if (enabled)
            {
                this.CssClass = @"dorveren-webpart";
                // The user control is loaded through the page, because a web part is not a
                // template control.
                Control cmp = base.Page.LoadControl(CountDownWebPart.AscxPath);
                this.Controls.Add(cmp);
            }
            else
            {
                // Any existing children are removed so that only the error control renders while
                // the web part is disabled.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", @"Dorveren.CompanyOn", @"This web part has been temporarily disabled in the Dorveren10 Workspace Infrastructure Settings page. Please contact your Site Collection Administrator."));
                return;
            }

        }
        #endregion
    }
}
