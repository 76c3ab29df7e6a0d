/*
 * An editor part with one text box that edits the video web part's DefaultVideo. SyncChanges
 * copies the part's value into the box, and ApplyChanges writes it back and caps the part's height
 * at 325. Both reach the box through the DefaultVideo property, which builds the controls first.
 * The box becomes read-only when reading the site owner's name is denied. If building the controls
 * fails, RenderContents shows an error control instead of the box.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using Dorveren.CompanyOn.Core;
using Dorveren.CompanyOn.WebParts.Classes;
using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;

namespace Dorveren.CompanyOn.WebParts
{
    public class TellaVexEditorPart : EditorPart
    {
        public TellaVexEditorPart()
            : base()
        {
            // Only the catch in CreateChildControls sets this flag to true. RenderContents uses it
            // to choose what to draw.
            errorFetchingData = false;
            this.Title = Core.Utilities.GetLocalizedString("$Resources:TellaVex, WebParts_Video_Attribute_Category", Classes.Constants.TellaVexResourceFileName, new object[0]);
        }
        #region Private Members
        private TextBox defaultVideo;
        private HtmlGenericControl errorControl;
        private bool errorFetchingData;

        #region UI Controls
        public TextBox DefaultVideo
        {
            // EnsureChildControls guarantees the text box exists before SyncChanges or
            // ApplyChanges reads or writes it.
            get { EnsureChildControls(); return defaultVideo; }
        }
        #endregion

        #endregion


        #region EditorPart Overrides
        public override bool ApplyChanges()
        {
            bool success = false;
            try
            {
                // The cast assumes the edited part is always a TellaVex.
                TellaVex videoWebPart = (TellaVex)base.WebPartToEdit;
                videoWebPart.DefaultVideo = DefaultVideo.Text;

                // We are snoopping on the height and limiting it to a
                // maximum height.  Otherwise, a user will be able to go
                // off the dashboard page, due to Silverlight positioning
                // being odd.
                if (videoWebPart.Height.Value != 0)
                {
                    // For example, a height of 500 becomes 325 and a height of 200 is kept. A
                    // height of 0 counts as unset and skips this step.
                    videoWebPart.Height = new Unit(Math.Min(325, videoWebPart.Height.Value));
                }

                success = true;
            }
            catch (Exception ex)
            {
                //12-May-2010 Log to operations and ignore any exceptions
                Core.Logger.LogToOperations(ex, "Error while applying changes to Editor part of Video WebPart", Classes.Constants.TellaVexLoggingEventId, EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }

            // Returns false after logging when any step above throws, including a failed cast.
            return success;
        }//end method: ApplyChanges

        public override void SyncChanges()
        {
            // Unlike ApplyChanges, this has no try block, so a failed cast or missing control
            // propagates to the caller.
            TellaVex videoWebPart = (TellaVex)base.WebPartToEdit;
            DefaultVideo.Text = videoWebPart.DefaultVideo;
        }//end method: SyncChanges

        protected override void CreateChildControls()
        {

            try
            {
                Controls.Clear();
                defaultVideo = new TextBox();
                Controls.Add(defaultVideo);
             
            }
            catch (Exception e)
            {
                errorFetchingData = true;
                errorControl = Core.Utilities.GetErrorControl(e, "WebParts_Video_Unavailable" , "TellaVex", "Error creating controls.");
            }
            try
            {
                // Reading the site owner's name serves as a permission probe, and the value itself
                // is not used. Only UnauthorizedAccessException is caught, and it makes the text
                // box read-only.
                var test = SPContext.Current.Site.Owner.Name;

            }
            catch (UnauthorizedAccessException)
            {
                defaultVideo.ReadOnly = true;
            }
        }//end method: CreateChildControls

        protected override void RenderContents(HtmlTextWriter writer)
        {
            // On the error path, only the error control and a line break are written. The label
            // and text box are skipped.
            if (!errorFetchingData)
            {

                // The label text comes from the part's resource file, followed by the text box on
                // its own line.
                writer.Write(Core.Utilities.GetLocalizedString("$Resources:WebParts_Video_DefaultVideo_Name", Classes.Constants.TellaVexResourceFileName, new object[0]));
                writer.WriteBreak();
                DefaultVideo.RenderControl(writer);
                writer.WriteBreak();
                writer.WriteBreak();
            }
            else
            {
                errorControl.RenderControl(writer);
                writer.WriteBreak();
            }//end if-else
        }//end method: RenderContents

        #endregion
    }
}
