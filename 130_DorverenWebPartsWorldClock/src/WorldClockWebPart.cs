/*
 * SharePoint web part that shows up to six clocks by loading WorldClockUserControl and passing it
 * each location's time zone and caption. The twelve settings are personalized per user and hidden
 * from the standard property pane. They are edited through the editor part added in
 * CreateEditorParts, which gets its time-zone choices from Constants.TimeZoneList. If loading the
 * user control fails, the part renders an error control and writes a trace entry instead.
 */
namespace Dorveren.WebParts.WorldClock
{
    using System;
    using System.ComponentModel;
    using System.Web.UI;
    using System.Web.UI.WebControls.WebParts;

    using Dorveren.CompanyOn.Core;

    using Microsoft.SharePoint.Administration;

    /// <summary>
    /// World Clock web part: up to six clocks, each a time zone with a caption, chosen per user in
    /// WorldClockWebPartEditorPart and shown by WorldClockUserControl.
    /// </summary>
    [ToolboxItem(false)]
    public class WorldClockWebPart : WebPart
    {
        /// <summary>
        /// Path of the user control under the control templates folder. If the file is not there,
        /// LoadControl throws and the error branch in CreateChildControls runs.
        /// </summary>
        private const string AscxPath = @"~/_CONTROLTEMPLATES/Dorveren.WebParts.WorldClock/WorldClock/WorldClockUserControl.ascx";

        /// <summary>
        /// Each location is a pair of time-zone value and caption. Both start as empty strings,
        /// never null, so a clock the user has not set reaches the user control as empty text.
        /// </summary>
        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location1TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location1Title { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location2TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location2Title { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location3TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location3Title { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location4TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location4Title { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location5TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location5Title { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location6TimeZone { get; set; } = string.Empty;

        [Personalizable(PersonalizationScope.User), WebBrowsable(false)]
        public string Location6Title { get; set; } = string.Empty;

        public override EditorPartCollection CreateEditorParts()
        {
            // The editor part's ID is derived from the web part's ID, so two world clocks on one
            // page get distinct editor IDs. The part is added to the base editor parts, not in
            // place of them.
            var editorPart = new WorldClockWebPartEditorPart(Constants.TimeZoneList()) { ID = ID + "_editorPart" };
            return new EditorPartCollection(base.CreateEditorParts(), new[] { editorPart });
        }

        /// <summary>
        /// Copies the personalized values into the user control when the control tree is built;
        /// each Title property feeds the matching TimeZoneText property.
        /// </summary>
        protected override void CreateChildControls()
        {
            try
            {
                // A missing file makes LoadControl throw, and a control of another type makes the
                // cast throw; both cases end in the catch below.
                var control = (WorldClockUserControl)Page.LoadControl(AscxPath);
                control.Location1TimeZone = Location1TimeZone;
                control.Location1TimeZoneText = Location1Title;
                control.Location2TimeZone = Location2TimeZone;
                control.Location2TimeZoneText = Location2Title;
                control.Location3TimeZone = Location3TimeZone;
                control.Location3TimeZoneText = Location3Title;
                control.Location4TimeZone = Location4TimeZone;
                control.Location4TimeZoneText = Location4Title;
                control.Location5TimeZone = Location5TimeZone;
                control.Location5TimeZoneText = Location5Title;
                control.Location6TimeZone = Location6TimeZone;
                control.Location6TimeZoneText = Location6Title;
                // The control is added only after all twelve values have been set.
                Controls.Add(control);
            }
            catch (Exception exception)
            {
                // The error control gets a resource key, the resource name and a default text. The
                // exception is also traced with High severity under the world clock event ID.
                Controls.Add(Utilities.GetErrorControl(exception, "WebParts_WorldClock_Error", Constants.ResourceName, "Error loading World Clock web part."));
                Logger.TraceToDeveloper(exception, "Error building World Clock user control", Constants.WorldClockLoggingEventId, TraceSeverity.High, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }
    }
}
