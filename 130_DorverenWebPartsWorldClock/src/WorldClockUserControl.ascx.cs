/*
 * Builds the startup data for a world clock web part that shows up to six clocks, then hands that
 * data to client-side script. Page_Load registers the script and CSS includes and takes one UTC
 * snapshot. For each of the six location slots it either records the zone's local time, UTC
 * offset, label and a before-noon flag, or records empty strings. It then adds the web part id, a
 * no-clock message, the 24-hour setting and localized tooltip texts. It serializes everything to
 * JSON and registers a startup call that passes that JSON to dorveren.companyon.registerWebPart;
 * YMDHMSM turns each local time into comma-separated components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Timers;
using Microsoft.SharePoint;
using Microsoft.SharePoint.WebControls;
using System.Web.Script.Serialization;
using System.Security.Policy;
using Dorveren.CompanyOn.Core;

namespace Dorveren.WebParts.WorldClock
{
    /// <summary>
    /// WorldClockUserControl class which inherits System.Web.UI.UserControl
    /// </summary>
    public class WorldClockUserControl : System.Web.UI.UserControl
    {
        /// <summary>
        /// Supplies both the control and the type under which the setup script is registered at the
        /// end of Page_Load, so it must be non-null by then.
        /// </summary>
        protected UpdatePanel worldClockUpdatePanel;

        #region WebPart Properties

        /// <summary>
        /// Each holds a Windows time zone id that is passed to TimeZoneInfo.FindSystemTimeZoneById;
        /// an empty string or the literal "none" turns that slot off. Page_Load calls Equals on
        /// each one, so none of the six may be null when it runs.
        /// </summary>
        public string Location1TimeZone { get; set; }
        public string Location2TimeZone { get; set; }
        public string Location3TimeZone { get; set; }
        public string Location4TimeZone { get; set; }
        public string Location5TimeZone { get; set; }
        public string Location6TimeZone { get; set; }



        /// <summary>
        /// Display label sent to the client as locationNtimezonetext; Page_Load itself only assigns
        /// these when it falls back to the default six cities.
        /// </summary>
        public string Location1TimeZoneText { get; set; }
        public string Location2TimeZoneText { get; set; }
        public string Location3TimeZoneText { get; set; }
        public string Location4TimeZoneText { get; set; }
        public string Location5TimeZoneText { get; set; }
        public string Location6TimeZoneText { get; set; }
        public string Location1TimeZoneValue { get; set; }
        public string Location2TimeZoneValue { get; set; }
        public string Location3TimeZoneValue { get; set; }
        public string Location4TimeZoneValue { get; set; }
        public string Location5TimeZoneValue { get; set; }
        public string Location6TimeZoneValue { get; set; }
        #endregion
     
        /// <summary>
        /// Runs on every load, including postbacks, and rebuilds the whole parameter set from the
        /// current property values each time.
        /// </summary>
        protected void Page_Load(object sender, EventArgs e)
        {

            // Its keys become the property names of the JSON object given to the client script, so
            // renaming a key changes what the client receives.
            Dictionary<string, object> parameters = new Dictionary<string, object>();

            //register client scripts
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-worldclock", "/_layouts/Dorveren.WebParts/WorldClock/js/dorveren-clock.js?resourceVersion=" + GetType().Assembly.GetHashCode());
            // The assembly's hash code is appended as a query value so the script URL changes
            // whenever that value changes.
            Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-jqueryrotate", "/_layouts/Dorveren.WebParts/WorldClock/js/jquery.rotate.1-1.js?resourceVersion=" + GetType().Assembly.GetHashCode());
            Microsoft.SharePoint.WebControls.CssRegistration.Register(Utilities.AppendResourceUniqueKey("/_layouts/Dorveren.WebParts/WorldClock/css/clock.css"));

            // One UTC instant is shared by all six slots, so every clock is computed from the same
            // moment and clocks in the same zone never differ by the time the code took to run.
            DateTime Utc = DateTime.UtcNow;
            // Reused by each slot block; every block assigns it before reading it, so no value
            // leaks from one slot to the next.
            TimeZoneInfo LocalZone = null;
            DateTime LocalTime;

            // Set by any slot that is neither empty nor "none"; it decides whether the no-clock
            // message is sent.
            bool atLeastOneClockConfigured = false;

            // Used only for ContainsKey checks when the default labels are chosen.
            Dictionary<string, string> timezone = Constants.TimeZoneList();

            // Defaults apply only when all six ids are exactly empty. If any slot holds "none",
            // the defaults are skipped, so six slots set to "none" stay blank rather than showing
            // the six default cities.
            if (Location1TimeZone.Equals(string.Empty) && Location2TimeZone.Equals(string.Empty) && Location3TimeZone.Equals(string.Empty) && Location4TimeZone.Equals(string.Empty) && Location5TimeZone.Equals(string.Empty) && Location6TimeZone.Equals(string.Empty))
            {
                // The id is always assigned, but the label is set only if the id appears in
                // Constants.TimeZoneList; otherwise the slot keeps whatever text it already had.
                Location1TimeZone = "Eastern Standard Time";
                if (timezone.ContainsKey("Eastern Standard Time"))
                {
                    Location1TimeZoneText = "New York";
                }

                Location2TimeZone = "GMT Standard Time";
                if (timezone.ContainsKey("GMT Standard Time"))
                {
                    Location2TimeZoneText = "London";
                }

                Location3TimeZone = "Romance Standard Time";
                if (timezone.ContainsKey("Romance Standard Time"))
                {
                    Location3TimeZoneText = "Paris";
                }

                Location4TimeZone = "China Standard Time";
                if (timezone.ContainsKey("China Standard Time"))
                {
                    Location4TimeZoneText = "Shanghai";
                }

                Location5TimeZone = "Arabian Standard Time";
                if (timezone.ContainsKey("Arabian Standard Time"))
                {
                    Location5TimeZoneText = "Abu Dhabi";
                }

                Location6TimeZone = "Central Europe Standard Time";
                if (timezone.ContainsKey("Central Europe Standard Time"))
                {
                    Location6TimeZoneText = "Rome";
                }
            }

            string offSetString1;
            string offSetString2;
            string offSetString3;
            string offSetString4;
            string offSetString5;
            string offSetString6;
            // Kept as the strings "true" or "false" rather than a bool, so it serializes as a JSON
            // string.
            string Is24HrsTimeFormat;
                // The six slot blocks are identical apart from the digit in their keys, so a
                // change to one should be repeated in all six.
                if (!Location1TimeZone.Equals(string.Empty) && !Location1TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    // Throws TimeZoneNotFoundException if the id is not known on the server, which
                    // aborts the whole load rather than just this slot.
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location1TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    // The offset is taken at the local time, so it includes daylight saving.
                    // Eastern Standard Time in summer gives -4 rather than -5.
                    TimeSpan Span1 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet1 = Span1.TotalHours;
                    // TotalHours can be fractional: a +05:30 zone gives 5.5. Under a culture that
                    // uses a decimal comma this prints as "5,5", and the Replace turns it into
                    // "5.5" so the value reads the same for the client whatever the server
                    // culture.
                    offSetString1 = OffSet1.ToString();
                    offSetString1 = offSetString1.Replace(',', '.');
                    // Sent as "year,month,day,hour,minute,second,millisecond" using the zone's
                    // local wall-clock time, not UTC.
                    parameters.Add("location1timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location1timezone", Location1TimeZone);
                    parameters.Add("location1timezonetext", Location1TimeZoneText);
                    parameters.Add("Offset1", offSetString1);
                    // Hours 0 through 11 give "1" and hours 12 through 23 give "0"; for example
                    // 11:59 yields "1" and 12:00 yields "0".
                    if (LocalTime.Hour < 12)
                        parameters.Add("location1Day", "1");
                    else
                        parameters.Add("location1Day", "0");

                }
                else
                {
                    // No Offset1 key is added in this branch, so an unused slot's JSON has no
                    // offset property at all, while its other four keys are empty strings.
                    parameters.Add("location1timezonevalue", string.Empty);
                    parameters.Add("location1timezone", string.Empty);
                    parameters.Add("location1timezonetext", string.Empty);
                    parameters.Add("location1Day", string.Empty);

                }


                // Same steps as slot 1, writing the location2 and Offset2 keys.
                if (!Location2TimeZone.Equals(string.Empty) && !Location2TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location2TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    TimeSpan Span2 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet2 = Span2.TotalHours;
                    offSetString2 =  OffSet2.ToString();
                    offSetString2 = offSetString2.Replace(',', '.');
                    parameters.Add("location2timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location2timezone", Location2TimeZone);
                    parameters.Add("location2timezonetext", Location2TimeZoneText);
                    parameters.Add("Offset2", offSetString2);
                    if (LocalTime.Hour < 12)
                        parameters.Add("location2Day", "1");
                    else
                        parameters.Add("location2Day", "0");

                }
                else
                {
                    parameters.Add("location2timezonevalue", string.Empty);
                    parameters.Add("location2timezone", string.Empty);
                    parameters.Add("location2timezonetext", string.Empty);
                    parameters.Add("location2Day", string.Empty);
                }


                // Same steps as slot 1, writing the location3 and Offset3 keys.
                if (!Location3TimeZone.Equals(string.Empty) && !Location3TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location3TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    TimeSpan Span3 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet3 = Span3.TotalHours;
                    offSetString3 = OffSet3.ToString();
                    offSetString3 = offSetString3.Replace(',', '.');
                    parameters.Add("location3timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location3timezone", Location3TimeZone);
                    parameters.Add("location3timezonetext", Location3TimeZoneText);
                    parameters.Add("Offset3", offSetString3);
                    if (LocalTime.Hour < 12)
                        parameters.Add("location3Day", "1");
                    else
                        parameters.Add("location3Day", "0");



                }
                else
                {
                    parameters.Add("location3timezonevalue", string.Empty);
                    parameters.Add("location3timezone", string.Empty);
                    parameters.Add("location3timezonetext", string.Empty);
                    parameters.Add("location3Day", string.Empty);
                }
                // Same steps as slot 1, writing the location4 and Offset4 keys.
                if (!Location4TimeZone.Equals(string.Empty) && !Location4TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location4TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    TimeSpan Span4 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet4 = Span4.TotalHours;
                    offSetString4 =OffSet4.ToString();
                    offSetString4 = offSetString4.Replace(',', '.');
                    parameters.Add("location4timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location4timezone", Location4TimeZone);
                    parameters.Add("location4timezonetext", Location4TimeZoneText);
                    parameters.Add("Offset4", offSetString4);
                    if (LocalTime.Hour < 12)
                        parameters.Add("location4Day", "1");
                    else
                        parameters.Add("location4Day", "0");

                }
                else
                {
                    parameters.Add("location4timezonevalue", string.Empty);
                    parameters.Add("location4timezone", string.Empty);
                    parameters.Add("location4timezonetext", string.Empty);
                    parameters.Add("location4Day", string.Empty);
                }


                // Same steps as slot 1, writing the location5 and Offset5 keys.
                if (!Location5TimeZone.Equals(string.Empty) && !Location5TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location5TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    TimeSpan Span5 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet5 = Span5.TotalHours;
                    offSetString5 = OffSet5.ToString();
                    offSetString5 = offSetString5.Replace(',', '.');
                    parameters.Add("location5timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location5timezone", Location5TimeZone);
                    parameters.Add("location5timezonetext", Location5TimeZoneText);
                    parameters.Add("Offset5", offSetString5);
                    if (LocalTime.Hour < 12)
                        parameters.Add("location5Day", "1");
                    else
                        parameters.Add("location5Day", "0");

                }
                else
                {
                    parameters.Add("location5timezonevalue", string.Empty);
                    parameters.Add("location5timezone", string.Empty);
                    parameters.Add("location5timezonetext", string.Empty);
                    parameters.Add("location5Day", string.Empty);
                }



                // Same steps as slot 1, writing the location6 and Offset6 keys.
                if (!Location6TimeZone.Equals(string.Empty) && !Location6TimeZone.Equals("none"))
                {
                    atLeastOneClockConfigured = true;
                    LocalZone = TimeZoneInfo.FindSystemTimeZoneById(Location6TimeZone);
                    LocalTime = TimeZoneInfo.ConvertTimeFromUtc(Utc, LocalZone);
                    TimeSpan Span6 = LocalZone.GetUtcOffset(LocalTime);
                    double OffSet6 = Span6.TotalHours;
                    offSetString6 = OffSet6.ToString();
                    offSetString6 = offSetString6.Replace(',', '.');
                    parameters.Add("location6timezonevalue", YMDHMSM(LocalTime));
                    parameters.Add("location6timezone", Location6TimeZone);
                    parameters.Add("location6timezonetext", Location6TimeZoneText);
                    parameters.Add("Offset6", offSetString6);
                    if (LocalTime.Hour < 12)
                        parameters.Add("location6Day", "1");
                    else
                        parameters.Add("location6Day", "0");

                }
                else
                {
                    parameters.Add("location6timezonevalue", string.Empty);
                    parameters.Add("location6timezone", string.Empty);
                    parameters.Add("location6timezonetext", string.Empty);
                    parameters.Add("location6Day", string.Empty);
                }

            // The parent's client id ties this data to the hosting web part's element; the same id
            // also makes the startup script key unique.
            parameters.Add("webPartId", Parent.ClientID);

            // After the default step this is reached only when every slot is empty or "none" and
            // at least one is "none". For example, one "none" and five empty strings sends the
            // localized message.
            if (!atLeastOneClockConfigured)
            {
                parameters.Add("NoClockConfigured", Utilities.GetLocalizedString("$Resources:WebParts_WorldClock_No_Clock_Configured", Constants.ResourceName));
            }
            else
            {
                // An empty string is still added so that the NoClockConfigured key is present in
                // every case.
                parameters.Add("NoClockConfigured", string.Empty);
            }
            // The format follows the SharePoint regional settings of the current request's locale,
            // not the browser's, so every user of the same site locale gets the same choice.
            if (SPContext.Current.RegionalSettings.GetDefaultTime24(SPContext.Current.RegionalSettings.LocaleId) == true)
            {
                Is24HrsTimeFormat = "true";
            }
            else
            {
                Is24HrsTimeFormat = "false";
            }
            
            parameters.Add("Is24HrsTimeFormat", Is24HrsTimeFormat);

            // Serialized as a nested JSON object under "resourceinfo". Each text falls back to the
            // given English string when no localized value is available.
            Dictionary<string,object> resourceInfo = new Dictionary<string,object>();
            resourceInfo.Add("WebParts_WorldClock_link_hover_button", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_link_hover_button", Constants.ResourceName, "Copy to Clipboard"));
            resourceInfo.Add("WebParts_WorldClock_disabled_hover_button", Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_WorldClock_disabled_hover_button", Constants.ResourceName, "This browser does not support copying to the clipboard."));

            parameters.Add("resourceinfo", resourceInfo);

            // Serializing the Dictionary<string, object> produces one JSON object; string values
            // are escaped by the serializer, so labels containing quotes stay valid inside the
            // script.
            JavaScriptSerializer serializer = new JavaScriptSerializer();

            String data = serializer.Serialize(parameters);

            //this is a faster way to build string.
             StringBuilder setupScript = new StringBuilder();
            //script for setting up the webpart.
            setupScript.Append("dorveren.companyon.registerWebPart(");
            // The JSON object literal is the first argument of the call.
            setupScript.Append(data);
            // The WorldClock function object is passed as the second argument. The script calls
            // both names directly, so the included scripts must have defined them before it runs.
            setupScript.Append(", dorveren.companyon.worldclock.WorldClock);");
            // Registering against the UpdatePanel makes the script run again after asynchronous
            // postbacks that refresh the panel. Keying on Parent.ClientID lets two world clock web
            // parts on one page each register their own script, and the final true wraps the code
            // in script tags.
            ScriptManager.RegisterStartupScript(worldClockUpdatePanel, worldClockUpdatePanel.GetType(), "WorldClock" + Parent.ClientID, setupScript.ToString(), true);
        }

        /// <summary>
        /// YMDHMSM method which converts DateTime parameter into string
        /// </summary>
        /// <param name="t">parameter of the type DateTime</param>
        /// <returns>string format of DateTime</returns>
        private string YMDHMSM(DateTime t)
        {
            // No zero padding is applied and the month is 1 to 12; for example, month 3, day 7 at
            // 09:05:07.030 produces "...,3,7,9,5,7,30". The output is culture-neutral because only
            // integers are formatted.
            return String.Format("{0},{1},{2},{3},{4},{5},{6}",t.Year,t.Month,t.Day,t.Hour,t.Minute,t.Second,t.Millisecond);
        }

    }
}
