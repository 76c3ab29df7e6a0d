/*
 * Shows up to three countdown events for each user and sets up the list that stores them. On
 * pre-render the user control reads the current user's single item from a list in the site
 * collection's root web. It copies each event's title, date text and show flag into page controls
 * and records whether any event is flagged to show. It then includes a client script and registers
 * a startup call that passes the part's client ID and, when nothing is flagged, a localized
 * message. The feature receiver creates that list on activation, with the nine event columns and
 * the UserId column the control queries by.
 */
namespace Dorveren.WebParts.CountDown
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Web;
    using System.Web.UI;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using Microsoft.SharePoint;
    using System.Web.Script.Serialization;
    using System.Web.UI.WebControls.WebParts;
    using System.Runtime.InteropServices;
    using Core = Dorveren.CompanyOn.Core;

    /// <summary>
    /// Dorveren Count Down user control
    /// </summary>
    public class CountDownUserControl : UserControl
    {
        /// <summary>
        /// Flag to indicate if events are configured
        /// </summary>
        private bool eventConfigured;
        /// <summary>
        /// Three parallel sets of controls, numbered 1 to 3, each holding one event's title, its
        /// date text and its show flag; BindCountDown fills them using the same suffix as the list
        /// columns.
        /// </summary>
        protected UpdatePanel countdownUpdatePanel;
        protected HtmlGenericControl lblEventTitle1;
        protected HtmlInputHidden hdnEventDate1;
        protected HtmlInputHidden hdnEventShow1;
        protected HtmlGenericControl lblEventTitle2;
        protected HtmlInputHidden hdnEventDate2;
        protected HtmlInputHidden hdnEventShow2;
        protected HtmlGenericControl lblEventTitle3;
        protected HtmlInputHidden hdnEventDate3;
        protected HtmlInputHidden hdnEventShow3;

        /// <summary>
        /// Localized string that will be shown before the count division in WebParts_CountDown.
        /// </summary>
        public string WebPartsCountDownDays
        {
            get
            {
                // Passes a resource key, a resource file name and "Day(s)" as default text; the
                // three getters below follow the same pattern with their own keys and defaults.
                return Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CountDown_Days", "Dorveren.CountDown", "Day(s)");
            }
        }

        /// <summary>
        /// Localized string that will be shown before the count division in WebParts_CountDown.
        /// </summary>
        public string WebPartsCountDownHours
        {
            get
            {
                return Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CountDown_Hours", "Dorveren.CountDown", "Hour(s)");
            }
        }

        /// <summary>
        /// Localized string that will be shown before the count division in WebParts_CountDown.
        /// </summary>
        public string WebPartsCountDownMinutes
        {
            get
            {
                return Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CountDown_Minutes", "Dorveren.CountDown", "Minute(s)");
            }
        }

        /// <summary>
        /// Localized string that will be shown before the count division in WebParts_CountDown.
        /// </summary>
        public string WebPartsCountDownSeconds
        {
            get
            {
                return Core.Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CountDown_Seconds", "Dorveren.CountDown", "Second(s)");
            }
        }

        /// <summary>
        /// Method invoked when OnPreRender event is triggerred
        /// </summary>
        /// <param name="e">OnPreRender event args</param>
        protected override void OnPreRender(EventArgs e)
        {
            // BindCountDown must run first, because it sets eventConfigured, which decides the
            // NoEventConfigured value added below.
            try
            {
                // Bind countdown with database
                this.BindCountDown();
                // Register the javascript to initiate the loading of this countdown web part
                // Appending the resourceversion query string to avoid browser javascript caching.
                this.Page.ClientScript.RegisterClientScriptInclude("dorveren-companyon-countdownr", "/_layouts/Dorveren.WebParts/CountDown/js/Dorveren-Companion-CountDown.js?resourceVersion=" + this.GetType().Assembly.GetHashCode().ToString());
                Dictionary<string, string> countDownJsonParameters = new Dictionary<string, string>();

                // The parent's client ID identifies this instance on the page and also makes the
                // startup script key unique, so two countdown parts on one page each register
                // their own call.
                countDownJsonParameters.Add("webPartId", this.Parent.ClientID);

                // When no event is flagged to show, the client receives the localized message;
                // otherwise it receives an empty string.
                if (!this.eventConfigured)
                {
                    countDownJsonParameters.Add("NoEventConfigured", Core.Utilities.GetLocalizedString("$Resources:WebParts_No_Event_Configured", Constants.ResourceName));
                }
                else
                {
                    countDownJsonParameters.Add("NoEventConfigured", string.Empty);
                }

                JavaScriptSerializer javaScriptSerializer = new JavaScriptSerializer();

                // For example, when an event is shown this yields
                // {"webPartId":"ctl00_x","NoEventConfigured":""}.
                string countDownJsonParametersString = javaScriptSerializer.Serialize(countDownJsonParameters);

                StringBuilder countDownRegistrationString = new StringBuilder();
                // The finished script reads dorveren.companyon.registerWebPart({...},
                // dorveren.companyon.countDown.CountDown); the second argument names the client
                // constructor to use for this part.
                countDownRegistrationString.Append("dorveren.companyon.registerWebPart(");
                countDownRegistrationString.Append(countDownJsonParametersString);
                countDownRegistrationString.Append(", dorveren.companyon.countDown.CountDown);");

                // Registering against the update panel lets ScriptManager emit the call on
                // asynchronous postbacks of that panel as well as on full page loads; the final
                // true wraps the text in script tags.
                ScriptManager.RegisterStartupScript(this.countdownUpdatePanel, countdownUpdatePanel.GetType(), "CountDown" + this.Parent.ClientID, countDownRegistrationString.ToString(), true);
            }
            catch (Exception exception)
            {
                // Any failure lands here, including one from the list lookup or query in
                // BindCountDown.
                Core.Logger.TraceToDeveloper("Time after sending the request:" + DateTime.Now.ToString());

                // The countdown will not be loaded if the exception occurs while loading the web part properties
                this.Controls.Clear();

                // The replacement control is built from the exception, a resource key and an
                // English message.
                this.Controls.Add(Core.Utilities.GetErrorControl(exception, "WebParts_CountDown_Unavailable", Constants.ResourceName, "Error loading Count Down web part."));
            }
        }

        /// <summary>
        /// Method to Bind The Count Down From Database.
        /// </summary>
        private void BindCountDown()
        {
            // The list is always read from the root web of the current site collection, whatever
            // web the part sits on.
            SPSite currentSite = SPContext.Current.Site;
            SPWeb countdownSPWeb = currentSite.RootWeb;
            SPQuery countDownItemsQuery = new SPQuery();
            // UserId is a text column, so the user's numeric ID is compared as text; for user 12
            // the value is '12'.
            countDownItemsQuery.Query = "<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>"
                + countdownSPWeb.CurrentUser.ID.ToString() + "</Value></Eq></Where>";
            // Only the first matching item is read; if none exists, the controls keep their empty
            // values and eventConfigured stays false, so the client gets the no-event message.
            countDownItemsQuery.RowLimit = 1;
            SPList countDownList = countdownSPWeb.Lists[Constants.DorverenCountDownListName];
            SPListItemCollection countDownSPListItemCollection = countDownList.GetItems(countDownItemsQuery);
            if (countDownSPListItemCollection.Count > 0)
            {
                this.lblEventTitle1.InnerText = Convert.ToString(countDownSPListItemCollection[0]["EventTitle1"]);
                this.hdnEventDate1.Value = Convert.ToString(countDownSPListItemCollection[0]["EventDate1"]);
                this.hdnEventShow1.Value = Convert.ToString(countDownSPListItemCollection[0]["ShowEvent1"]);
                // Convert.ToString of a Boolean field gives "True" or "False", so the ordinal
                // comparison with "True" is the flag test; this first assignment sets
                // eventConfigured from event 1 alone.
                this.eventConfigured = this.hdnEventShow1.Value == "True" ? true : false;

                this.lblEventTitle2.InnerText = Convert.ToString(countDownSPListItemCollection[0]["EventTitle2"]);
                this.hdnEventDate2.Value = Convert.ToString(countDownSPListItemCollection[0]["EventDate2"]);
                this.hdnEventShow2.Value = Convert.ToString(countDownSPListItemCollection[0]["ShowEvent2"]);
                // Each later event is ORed into the flag, so it ends true if any of the three is
                // shown; with flags False, True, False it goes false, true, true.
                this.eventConfigured = this.hdnEventShow2.Value == "True" || this.eventConfigured;

                this.lblEventTitle3.InnerText = Convert.ToString(countDownSPListItemCollection[0]["EventTitle3"]);
                this.hdnEventDate3.Value = Convert.ToString(countDownSPListItemCollection[0]["EventDate3"]);
                this.hdnEventShow3.Value = Convert.ToString(countDownSPListItemCollection[0]["ShowEvent3"]);
                this.eventConfigured = this.hdnEventShow3.Value == "True" || this.eventConfigured;
            }
        }
    }

    /// <summary>
    /// Feature receiver that, on activation, registers the countdown infrastructure property and
    /// then creates the event list if it does not exist yet.
    /// </summary>
    [Guid("af49a86b-b7af-4e4a-98d9-d3260ef989f7")]
    public class CountDownEventReceiver : SPFeatureReceiver
    {
        /// <summary>
        /// Method invoked when the Count Down web part feature is activated
        /// </summary>
        /// <param name="properties">List of feature properties</param>
        public override void FeatureActivated(SPFeatureReceiverProperties properties)
        {
            // Exceptions are logged to operations and not rethrown, so a failure here does not
            // leave this method.
            try
            {
                // Add the infrastructure properties that will allow to control the behavior of web parts individually
                // Note that once the property is set, the value remains the same.
                bool success = Core.Utilities.AddInfrastructureProperty(Constants.Dorveren_Infrastructure_WebPart_Countdown_Enabled);

                // Without the property, the method stops before any list work.
                if (!success)
                {
                    Core.Logger.TraceToDeveloper("Error occured while adding 'Dorveren_Infrastructure_WebPart_Countdown_Enabled' infrastructure key", Constants.CountDownLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                    return;
                }

                Core.Logger.TraceToDeveloper("Activating Count Down Feature Receiver", Constants.CountDownLoggingEventId, Microsoft.SharePoint.Administration.TraceSeverity.Medium, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                SPSite currentSite = properties.Feature.Parent as SPSite;
                SPWeb countdownSPWeb = currentSite.RootWeb;
                if (currentSite != null)
                {
                    // The existing list is matched on its root folder name, not on its display
                    // title.
                    SPList countDownList = countdownSPWeb.Lists.Cast<SPList>().Where(list => list.RootFolder.Name.Equals(Constants.DorverenCountDownListName)).FirstOrDefault();
                    if (countDownList == null)
                    {
                        // Allows changes to the web from within this request.
                        countdownSPWeb.AllowUnsafeUpdates = true;
                        SPListCollection countdownSPListCollection = countdownSPWeb.Lists;
                        Guid countDownListId = countdownSPWeb.Lists.Add(Constants.DorverenCountDownListName, Constants.DorverenCountDownListDescription, SPListTemplateType.GenericList);
                        SPList newlyAddeCountDownList = countdownSPWeb.Lists[countDownListId];
                        newlyAddeCountDownList.OnQuickLaunch = false;
                        // Column names must match the ones BindCountDown reads: EventTitle1..3,
                        // EventDate1..3, ShowEvent1..3 and UserId; dates are plain text, so the
                        // stored string reaches the page's hidden field unchanged.
                        for (int i = 1; i <= 3; i++)
                        {
                            countdownSPListCollection[countDownListId].Fields.Add("EventTitle" + i, SPFieldType.Text, false);
                            countdownSPListCollection[countDownListId].Fields.Add("EventDate" + i, SPFieldType.Text, false);
                            countdownSPListCollection[countDownListId].Fields.Add("ShowEvent" + i, SPFieldType.Boolean, false);
                        }

                        countdownSPListCollection[countDownListId].Fields.Add("UserId", SPFieldType.Text, false);
                        // Columns are committed before the views are touched.
                        countdownSPListCollection[countDownListId].Update();

                        // The query of the template's first view is kept so the replacement view
                        // filters and sorts the same way.
                        string viewQuery = countdownSPListCollection[countDownListId].Views[0].Query;
                        SPViewCollection viewCollection = countdownSPListCollection[countDownListId].Views;
                        viewCollection.Delete(countdownSPListCollection[countDownListId].Views[0].ID);

                        System.Collections.Specialized.StringCollection view = new System.Collections.Specialized.StringCollection();
                        for (int i = 1; i <= 3; i++)
                        {
                            view.Add("EventTitle" + i);
                            view.Add("EventDate" + i);
                            view.Add("ShowEvent" + i);
                        }

                        view.Add("UserId");
                        // The new view shows all ten columns, 100 rows per page with paging on,
                        // and becomes the default view.
                        countdownSPListCollection[countDownListId].Views.Add("Default View", view, viewQuery, 100, true, true);

                        countdownSPListCollection[countDownListId].Update();
                    }
                }
            }
            catch (Exception exception)
            {
                Core.Logger.LogToOperations(exception, "Exception while activating the Count Down web part feature", Constants.CountDownLoggingEventId, Microsoft.SharePoint.Administration.EventSeverity.Error, Core.Constants.DorverenCompanyOnLoggingAreaCategory);
            }
        }

        /// <summary>
        /// Method invoked when the Count Down web part feature is deactivating
        /// </summary>
        /// <param name="properties">List of feature properties</param>
        public override void FeatureDeactivating(SPFeatureReceiverProperties properties)
        {
        }
    }
}
