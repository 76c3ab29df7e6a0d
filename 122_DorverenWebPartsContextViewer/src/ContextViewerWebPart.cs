/*
 * Hosts the context viewer as a SharePoint web part with one per-user setting, the message type it
 * listens to. CreateChildControls loads the user control only when the infrastructure key is
 * enabled, and copies the current and previous message types into it; otherwise it shows an error
 * control. The nested editor part is where the message type is edited. It shows a text box and
 * hooks the tool pane's OK and Apply buttons to a client-side check. On apply it moves the old
 * value into PrevContextViewerPublisher so the client can unregister it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Text;
using System.Web.UI;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.WebControls;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebPartPages;
using Microsoft.SharePoint.Administration;
using Microsoft.SharePoint.WebControls;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.Core.Impl.Common;
using System.Web.Script.Serialization;

namespace Dorveren.WebParts.ContextViewer
{
    [ToolboxItemAttribute(false)]
    public class ContextViewerWebPart : System.Web.UI.WebControls.WebParts.WebPart
    {
        // Visual Studio might automatically update this path when you change the Visual Web Part project item.
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.ContextViewer/ContextViewerWebPart/ContextViewerUserControl.ascx";
        
        /// <summary>
        /// Both icon fields hold a bare path; the getters append the resourceVersion query on every
        /// read, so a URL given to a setter is stored unversioned and versioned only when read
        /// back.
        /// </summary>
        private string catalogIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contextViewer_20x20.png";
        private string titleIconImageUrl = "/_layouts/Images/Dorveren.CompanyOn/rightpane/webparticons/icn_rtPane_contextViewer_20x20.png";

        private ContextViewerUserControl control;
        
        /// <summary>
        /// Both default to empty, not null: the setters call Equals on the incoming value, so
        /// assigning null throws inside the setter.
        /// </summary>
        private string contextViewerPublisher = string.Empty;
        private string prevContextViewerPublisher = string.Empty;

        public ContextViewerWebPart() : base()
        {
            //Set it as dorveren-webpart so that the header of webpart will be aligned to center
            //with css class dorveren-webpart
            this.CssClass = "dorveren-webpart";
        }

        /// <summary>
        /// Returns the catalog icon image URL.
        /// </summary>
        public override string CatalogIconImageUrl
        {
            get
            {
                return catalogIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); ;
            }

            set
            {
                catalogIconImageUrl = value;
            }
        }

        public override string TitleIconImageUrl
        {
            get
            {
                return titleIconImageUrl + "?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString(); ;
            }
            set
            {
                titleIconImageUrl = value;
            }
        }
        /// <summary>
        /// Stored per user, so each user can follow a different message type; WebBrowsable(false)
        /// keeps it out of the standard property grid, leaving the nested editor part as the place
        /// to edit it.
        /// </summary>
        [LocalizedWebCategoryName("WebParts_ContextViewer_ReceiveFrom_Category")]
        [WebBrowsable(false)]
        [WebPartStorage(Storage.Personal)]
        [Personalizable(PersonalizationScope.User)]
        [LocalizedWebDisplayName("WebParts_ContextViewer_ReceiveFrom")]
        [LocalizedWebDescriptionAttribute("WebParts_ContextViewer_ReceiveFrom_Description")]
        public string ContextViewerPublisher
        {
            get { return contextViewerPublisher; }
            set
            {
                if (!value.Equals(contextViewerPublisher))
                {
                    contextViewerPublisher = value;
                }
            }
        }

        /// <summary>
        /// Holds the message type replaced by the last editor change so the client can unregister
        /// it; unlike ContextViewerPublisher it carries no personalization attributes.
        /// </summary>
        public string PrevContextViewerPublisher
        {
            get { return prevContextViewerPublisher; }
            set
            {
                if (!value.Equals(prevContextViewerPublisher))
                {
                    prevContextViewerPublisher = value;
                }
            }
        }
        /// <summary>
        /// Returns a collection holding the single custom editor, or null if building it throws,
        /// after tracing the exception.
        /// </summary>
        public override EditorPartCollection CreateEditorParts()
        {
            EditorPartCollection parts = null;
            try
            {
                ArrayList editors = new ArrayList();
                ContextViewerWebPartEditorPart editor = new ContextViewerWebPartEditorPart();
                // The editor ID is derived from the part's ID, e.g. a part with ID "g_1" gets
                // "g_1_editorPart1", keeping it unique per instance.
                editor.ID = this.ID + "_editorPart1";
                editors.Add(editor);
                parts = new EditorPartCollection(editors);
            }
            catch (Exception ex)
            {
                Logger.TraceToDeveloper(ex, "Exception while creating context viewer editor part", Constants.ContextViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);                
            }
            return parts;
        }

        /// <summary>
        /// Will compute dynamic properties.
        /// </summary>
        /// <param name="e">Standard event arguments</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base loading runs first; a failure in any localized assignment below skips the
            // remaining ones and is only logged, so the part still loads.
            base.OnLoad(e);

            try
            {
                //Localizing the help url dynamically                                                
                HelpUrl = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContextViewer_Help_URL", Constants.ResourceName, "Dorveren Help Url");
                //get the localized title if the title is same as the title set while adding the web part
                this.Title = WebPartUtilities.GetLocalizedOrPersonalizedString(this.Title, "$Resources:Dorveren.ContextViewer,WebParts_ContextViewer_Title");
                
                this.Description = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContextViewer_Description", Constants.ResourceName, "Context Viewer Description");
                HelpMode = WebPartHelpMode.Modal;
            }
            catch (Exception ex)
            {
                //log the exception
                Logger.LogToOperations(ex, "Error getting help url for Context Viewer WebPart", Constants.ContextViewerLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// It is called when ASP.NET begins to build the child control tree
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                // This is the same key the feature receiver adds on activation; when the check
                // fails the user control is never loaded and only the disabled message is shown.
                string enabledkey = Constants.Dorveren_Infrastructure_WebPart_ContextViewer_Enabled;

                /// If the given Infrastructure key is enabled, Load the usercontrol file and Add to Controls, else
                /// clear all the Child Controls and Show an Error.
                if (Utilities.CheckInfrastructureProperty(enabledkey))
                {
                    /// Load the usercontrol file
                    control = (ContextViewerUserControl)Page.LoadControl(AscxPath);
                                        
                    // Both values are copied before the control joins the tree, because adding it
                    // lets it catch up with the page lifecycle and run Page_Load, which reads them
                    // to build the client registration.
                    control.ContextViewerPublisher = ContextViewerPublisher;
                    control.PrevContextViewerPublisher = PrevContextViewerPublisher;
                    Controls.Add(control);
                    //Need to add unique order/identifier to webpart to be registred as client script registeered using the webpart.ClientID
                    StringBuilder clientScript = new StringBuilder();
                    clientScript.Append("<script type=\"text/javascript\">");
                    // Sets one global client variable to this part's client ID; the registration
                    // key is fixed per type, so ASP.NET emits this script once per page and with
                    // several instances only the first one's ID is written.
                    clientScript.Append("dorveren.companyon.contextviewer.webPartId = '" + this.ClientID + "';");
                    clientScript.Append("</script>\r\n");
                    Page.ClientScript.RegisterStartupScript(GetType(), "ContextViewerVariable", clientScript.ToString());
                }
                else
                {
                    // Clearing first drops anything already added, so the error control is the
                    // only child.
                    Controls.Clear();
                    Controls.Add(Utilities.GetErrorControl(new Exception(), "WebParts_Infrastructure_Setting_Disabled", "Dorveren.CompanyOn", "This WebPart has been disabled based on the current settings in Dorveren10 Workspace Infrastructure Settings page in Central Administration Site. Please contact your System Administrator."));
                }
            }
            catch (Exception ex)
            {                
                //Any error building Context Viewer user control will result in the entire webpart failing to load.
                Controls.Clear();
                // Any failure, including a failed cast of the loaded control, replaces all content
                // with one error control and is traced.
                Controls.Add(Utilities.GetErrorControl(ex, "WebParts_ContextViewer_Error", Constants.ResourceName, "Error buildingContext Viewer user control"));
                Logger.TraceToDeveloper(ex, "Exception while creating context viewer editor part", Constants.ContextViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Editor shown in the SharePoint tool pane: SyncChanges fills the text box from the part,
        /// and ApplyChanges writes the text back.
        /// </summary>
        private class ContextViewerWebPartEditorPart : EditorPart
        {
            private TextBox contextViewerPublisher;           
            /// <summary>
            /// Reading through this property forces CreateChildControls to run first, so the text
            /// box exists before SyncChanges writes to it.
            /// </summary>
            private TextBox ContextViewerPublisher
            {
                get
                {
                    this.EnsureChildControls();
                    return contextViewerPublisher;
                }
            }

            public override bool ApplyChanges()
            {
                bool retVal = false;
                try
                {
                    ContextViewerWebPart wp = WebPartToEdit as ContextViewerWebPart;
                    // The old value moves into PrevContextViewerPublisher only when the text
                    // differs: changing "A" to "B" gives previous "A" and current "B"; applying
                    // "B" again keeps previous "A".
                    if (contextViewerPublisher.Text != wp.ContextViewerPublisher)
                    {
                        wp.PrevContextViewerPublisher = wp.ContextViewerPublisher;
                    }
                    wp.ContextViewerPublisher = contextViewerPublisher.Text;
                    // True only when both assignments finished; any exception, such as the edited
                    // part not being a ContextViewerWebPart, is traced and false is returned.
                    retVal = true;
                }
                catch (Exception ex)
                {
                    //log the exception
                    Logger.TraceToDeveloper(ex, "Exception while applying changes context viewer editor part", Constants.ContextViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
                return retVal;
            }

            public override void SyncChanges()
            {
                ContextViewerWebPart wp = WebPartToEdit as ContextViewerWebPart;
                // Each sync overwrites the box with the part's stored value, discarding unsaved
                // text.
                ContextViewerPublisher.Text = wp.ContextViewerPublisher;                
            }

            /// <summary>
            /// Will compute dynamic properties.
            /// </summary>
            /// <param name="e">Standard event arguments</param>
            protected override void OnLoad(EventArgs e)
            {
                base.OnLoad(e);

                try
                {
                    // The editor's title is localized on each load; a failure is only logged and
                    // leaves the title unchanged.
                    Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContextViewer_Attribute_Category", Constants.ResourceName, "Custom Settings");
                }
                catch (Exception ex)
                {
                    //log the exception
                    Logger.LogToOperations(ex, "Error getting help url for Context Viewer WebPart", Constants.ContextViewerLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            /// <summary>
            /// It is called when ASP.NET begins to build the child control tree
            /// </summary>
            protected override void CreateChildControls()
            {
                Controls.Clear();
                contextViewerPublisher = new TextBox();
                contextViewerPublisher.ID = "txtContextViewer";                
                Controls.Add(contextViewerPublisher);
                // Both buttons run the client check first; an OnClientClick handler that returns
                // false cancels the postback, so ApplyChanges runs only when the check allows it.
                ToolPane toolPane = Zone as ToolPane;
                toolPane.OK.OnClientClick = "return dorveren.companyon.contextviewer.ContextViewer.onApplyClientClick()";
                toolPane.Apply.OnClientClick = "return dorveren.companyon.contextviewer.ContextViewer.onApplyClientClick()";
            }

            protected override void RenderContents(HtmlTextWriter writer)
            {
                try
                {
                    // Nothing is rendered before CreateChildControls has created the text box.
                    if (contextViewerPublisher != null)
                    {
                        string label = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContextViewer_PublisherSource", "Dorveren.ContextViewer", "Message Type");
                        string maxLengthError = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_ContextViewer_ErrorMaxLength", "Dorveren.ContextViewer", "Message Type is more than maximum length 100");
                        writer.Write(label);
                        writer.WriteBreak();
                        contextViewerPublisher.RenderControl(writer);
                        writer.WriteBreak();
                        // The max-length message is rendered hidden with display:none under the id
                        // errorMaximumLength; nothing here shows it, so it stays invisible unless
                        // client code changes its style.
                        writer.Write("<div id='errorMaximumLength' class='companyon-error' style='display:none;'>" + maxLengthError + "</div>");
                        writer.WriteBreak();
                    }                    
                }
                catch (Exception ex)
                {
                    // On a rendering error the editor shows the shared error control in place of
                    // its contents and traces the exception.
                    Control control = Utilities.GetErrorControl(ex, "WebParts_ContextViewer_Error", Constants.ResourceName, "Error buildingContext Viewer user control");
                    control.RenderControl(writer);
                    Logger.TraceToDeveloper(ex, "Exception while rendering context viewer editor part", Constants.ContextViewerLoggingEventId, TraceSeverity.Medium, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }
        }
    }
}
