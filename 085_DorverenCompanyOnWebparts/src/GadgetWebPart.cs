/*
 * When both the gadget-container and internet-connectivity infrastructure settings are on, the web
 * part loads the gadget user control and registers a startup script that publishes its client ID
 * as dorveren.companyon.gadgetcontainer.webPartId. If either setting is off, or building fails, it
 * shows an error control instead. GadgetScript is stored per user and is edited through the
 * GadgetEditor that IWebEditable supplies. The loaded user control reads that property from this
 * part during its own load. OnLoad fills the help URL, title and description from resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using Microsoft.SharePoint.WebPartPages;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Webparts.Classes;
using Dorveren.CompanyOn.Core.Impl.Common;
using Constants = Dorveren.CompanyOn.Webparts.Classes.Constants;

namespace Dorveren.CompanyOn.Webparts
{
    /// <summary>
    /// WebPart to configure a gadget
    /// </summary>
    [ToolboxItemAttribute(false)]
    public class GadgetWebPart : System.Web.UI.WebControls.WebParts.WebPart, IWebEditable
    {
        /// <summary>
        /// Loaded in CreateChildControls; the user control behind it casts its Parent back to
        /// GadgetWebPart, so it must only be hosted by this class.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/DorverenGadgetContainer/Dorveren.GadgetWebPart/DorverenGadgetContainerWebPartUserControl.ascx";
        private Control control;
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_gadgetContainer_20x20.png";

        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_gadgetContainer_20x20.png";
        public GadgetWebPart()
        {
            this.CssClass = "dorveren-webpart";
            // All exports every property, so the per-user GadgetScript can travel with an exported
            // part.
            ExportMode = WebPartExportMode.All;
        }

        /// <summary>
        /// Gets or sets the catalog icon image URL.
        /// </summary>
        /// <value>The catalog icon image URL.</value>
        public override string CatalogIconImageUrl
        {
            get
            {
                // The query string is the loaded Assembly object's hash code, so the URL changes
                // whenever that value differs and the browser fetches the icon again; the getter
                // always builds from the field, not from base.
                return catalogIconImageUrl + "?resourceVersion=" + GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                base.CatalogIconImageUrl = value;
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
                return titleIconImageUrl + "?resourceVersion=" + GetType().Assembly.GetHashCode().ToString();
            }
            set
            {
                // Stored in the field, so the getter returns the new value with the same suffix.
                titleIconImageUrl = value;
            }
        }


        /// <summary>
        /// Gets or sets the gadget script.
        /// </summary>
        /// <value>The gadget script.</value>
        [LocalizedWebDisplayName("WebParts_GadgetContainer_GadgetScript")]
        [LocalizedWebDescription("WebParts_GadgetContainer_GadgetScript_Description")]
        [LocalizedWebCategoryName("WebParts_GadgetContainer_Attribute_Category")]
        [WebBrowsable(false)]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        public string GadgetScript
        {
            // WebBrowsable(false) keeps this out of the default property pane; the only way to
            // edit it here is GadgetEditor, and each user keeps their own value.
            get;
            set;
        }

        #region IWebEditable Members

        /// <summary>
        /// Gets the web browsable object.
        /// <para>
        /// This interface value needs to returned only because this webpart will be personalizable for many users and have to save that value personally.
        /// </para>
        /// </summary>
        /// <value>The web browsable object.</value>
        object IWebEditable.WebBrowsableObject
        {
            // Returning this makes editor parts read and write this instance's personalizable
            // properties, GadgetScript included.
            get { return this; }
        }


        /// <summary>
        /// Creates the editor parts.
        /// </summary>
        /// <returns></returns>
        EditorPartCollection IWebEditable.CreateEditorParts()
        {
            // If building the editor throws, the error is logged and an empty collection is
            // returned, so the edit pane still opens without the gadget editor.
            List<EditorPart> partsToDisplay = new List<EditorPart>();
            try
            {
                GadgetEditor editor = new GadgetEditor();
                // Deriving the ID from this part's ID keeps editor IDs distinct when several parts
                // are on one page.
                editor.ID = this.ID + "_editorPart1";
                partsToDisplay.Add(editor);
            }
            catch (Exception ex1)
            {
                Logger.LogToOperations(ex1, "Error creating editor part", Constants.GadgetContainerLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            return new EditorPartCollection(partsToDisplay);

        }
        #endregion

        /// <summary>
        /// Creates the child controls.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                string GadgetContainerSetting = Constants.Dorveren_Infrastructure_WebPart_GadgetContainer_Enabled;
                string InternetConnectivitySetting = Core.Constants.Dorveren_Infrastructure_Internet_Connectivity_Enabled;
                // Both settings must be true; if either is false the else branch renders the
                // disabled-settings message.
                if (Utilities.CheckInfrastructureProperty(GadgetContainerSetting) && Utilities.CheckInfrastructureProperty(InternetConnectivitySetting))
                {
                    control = Page.LoadControl(AscxPath);
                    // Adding the control here makes this web part its Parent, which
                    // GadgetWebPartUserControl.OnLoad relies on when it casts.
                    Controls.Add(control);

                    StringBuilder sbScript = new StringBuilder();
                    sbScript.Append("<script type=\"text/javascript\">");

                    // Each level is created only when missing, so objects that other scripts
                    // already defined under dorveren are kept.
                    sbScript.Append("if (typeof (dorveren) == \"undefined\") {\r\n");
                    sbScript.Append("dorveren = {};\r\n");
                    sbScript.Append("}\r\n");

                    sbScript.Append("if (typeof (dorveren.companyon) == \"undefined\") {\r\n");
                    sbScript.Append("dorveren.companyon = {};\r\n");
                    sbScript.Append("}\r\n");

                    // Since Gadget container is the only webpart dependent on this, namespace is hard coded here.
                    sbScript.Append("if (typeof (dorveren.companyon.gadgetcontainer) == \"undefined\") {\r\n");
                    sbScript.Append("dorveren.companyon.gadgetcontainer = {};\r\n");
                    sbScript.Append("}\r\n");

                    // ClientID is the rendered id of this part, for example "ctl00_m_g_abc"
                    // becomes webPartId = 'ctl00_m_g_abc'.
                    sbScript.Append("dorveren.companyon.gadgetcontainer.webPartId = '" + this.ClientID + "';");

                    sbScript.Append("</script>\r\n");

                    // Registration by type and key happens once per page, so with several gadget
                    // parts only the first part's ClientID is published.
                    this.Page.ClientScript.RegisterStartupScript(this.GetType(), "GadgetContainerVariable", sbScript.ToString());
                }
                else
                {
                    // Clearing first guarantees the error control is the only thing rendered.
                    this.Controls.Clear();
                    this.Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {
                // Removes any partly built children, such as an already loaded user control,
                // before the error control is added.
                this.Controls.Clear();
                this.Controls.Add(Utilities.GetErrorControl(ex, "WebParts_GadgetContainer_Error", Constants.GadgetContainerResourceName, "Error building Gadget Container user control"));
                Core.Logger.TraceToDeveloper(ex, "Exception while creating context viewer editor part", Constants.GadgetContainerLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Raises the <see cref="E:System.Web.UI.Control.Load"/> event.
        /// </summary>
        /// <param name="e">An <see cref="T:System.EventArgs"/> object that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base load runs first; localization failures below are only traced and never stop the
            // part from rendering.
            base.OnLoad(e);
            try
            {
                //Getting help url for webpart
                HelpUrl = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Help_URL", "Dorveren.DorverenGadgetContainer");
                // Help opens in a modal dialog using the localized URL set just above.
                HelpMode = WebPartHelpMode.Modal;
                Title = WebPartUtilities.GetLocalizedOrPersonalizedString(Title, "$Resources:Dorveren.DorverenGadgetContainer,WebParts_GadgetContainer_Title");
                Description = Utilities.GetLocalizedString("$Resources:WebParts_GadgetContainer_Description", "Dorveren.DorverenGadgetContainer");

            }
            catch (Exception ex)
            {
                Core.Logger.TraceToDeveloper(ex, "Error getting help url for Gadget", Constants.GadgetContainerLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }




        }
    }
}
