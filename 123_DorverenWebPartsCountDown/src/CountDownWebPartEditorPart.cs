/*
 * Lets the current user set up to three countdown events, each with a title, date, hour, minute
 * and show flag, kept as one row per user in a list on the site collection's root web, matched by
 * the UserId field. CreateChildControls builds three identical control groups, fills them from the
 * user's row and places them in an UpdatePanel. Image buttons toggle a pop-up Calendar that writes
 * the picked day into the date text box. ApplyChanges validates every shown event, then writes all
 * three back under elevated privileges. Dates are shown and parsed in the site's regional format,
 * but stored in culture 1033's "g" pattern, so GetEventDateToStore and PopulateDateTime must agree
 * on that culture.
 */
using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls.Expressions;

using Microsoft.SharePoint;
using Microsoft.SharePoint.Administration;
using Dorveren.CompanyOn.Core;
using System.Globalization;
using Calendar = System.Web.UI.WebControls.Calendar;
namespace Dorveren.WebParts.CountDown
{
    partial class CountDownWebPart
    {
        private class CountDownWebPartEditorPart : EditorPart
        {
            /// <summary>
            /// Date format of the site's regional locale. It is set in the constructor and used for
            /// every date shown to or typed by the user.
            /// </summary>
            private IFormatProvider datetimeFormat;
            private UpdatePanel updPanel;
            /// <summary>
            /// The controls form three parallel sets, suffixed 1 to 3, one per event. Helpers such
            /// as ValidateEvent, PopulateDateTime and GetEventDateToStore take one set at a time,
            /// and its members must never be mixed across events.
            /// </summary>
            private TextBox txtDate1;
            private TextBox txtDate2;
            private TextBox txtDate3;
            private ImageButton btnDate1;
            private ImageButton btnDate2;
            private ImageButton btnDate3;
            private TextBox eventTitle1;
            private Calendar countdownDate1;
            private DropDownList countdownTimeHour1;
            private DropDownList countdownTimeMinute1;
            private DropDownList countdownTimeHour2;
            private DropDownList countdownTimeMinute2;
            private DropDownList countdownTimeHour3;
            private DropDownList countdownTimeMinute3;
            private CheckBox showEvent1;
            private Label errorEvent1;
            private TextBox eventTitle2;
            private Calendar countdownDate2;
            private CheckBox showEvent2;
            private Label errorEvent2;
            private TextBox eventTitle3;
            private Calendar countdownDate3;
            private CheckBox showEvent3;
            private Label errorEvent3;
            /// <summary>
            /// Assigned only in the catch block of CreateChildControls.
            /// </summary>
            private HtmlGenericControl errorControl;

            /// <summary>
            /// Initializes a new instance of the <see cref="CountDownWebPartEditorPart"/> class.
            /// </summary>
            public CountDownWebPartEditorPart()
            {
                this.Title = Utilities.GetLocalizedString("$Resources:WebParts_CountDown_Category", @"Dorveren.CountDown");
                // The LCID comes from the current site's regional settings, so constructing the
                // editor part requires a current SharePoint context.
                CultureInfo ci1 = new CultureInfo((int)Microsoft.SharePoint.SPContext.Current.RegionalSettings.LocaleId);
                datetimeFormat = ci1.DateTimeFormat;
            }

            private UpdatePanel UpdPanel
            {
                get
                {
                    // Forces CreateChildControls to have run, so the returned panel is the
                    // populated one.
                    EnsureChildControls();
                    return updPanel;
                }
            }

            /// <summary>
            /// Applies the changes.
            /// </summary>
            /// <returns></returns>
            public override bool ApplyChanges()
            {
                // Invalid input saves nothing and returns false; the error labels filled during
                // validation explain why.
                if (!ValidCountdown())
                {
                    return false;
                }
                else
                {
                    try
                    {
                        SPItem item = null;
                        // The user ID is captured before elevation, so the row is keyed to the
                        // signed-in user and not to the elevated identity.
                        string strUserId = SPContext.Current.Site.RootWeb.CurrentUser.ID.ToString();

                        SPSecurity.RunWithElevatedPrivileges(delegate()
                        {
                            // A new SPSite opened by URL inside the elevated delegate carries the
                            // elevated rights; objects from SPContext would not. The using blocks
                            // dispose of both objects.
                            using (SPSite site = new SPSite(SPContext.Current.Site.RootWeb.Url))
                            using (SPWeb web = site.OpenWeb())
                            {
                                SPQuery query = new SPQuery();
                                // CAML equality on the text field UserId. RowLimit 1 takes at most
                                // one row, so any duplicate rows for a user are ignored.
                                query.Query = @"<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>" + strUserId + @"</Value></Eq></Where>";
                                query.RowLimit = 1;
                                SPList list = web.Lists[Constants.DorverenCountDownListName];
                                SPListItemCollection collection = list.GetItems(query);
                                // An existing row is updated in place; otherwise a new row is
                                // added, which keeps one row per user.
                                if (collection.Count > 0)
                                {
                                    item = collection[0];
                                }
                                else
                                {
                                    item = list.AddItem();
                                }

                                // All three events are written whatever their show flags, so an
                                // unticked event keeps its title and date for later.
                                item["EventTitle1"] = eventTitle1.Text;
                                item["EventDate1"] = GetEventDateToStore(txtDate1, countdownTimeHour1, countdownTimeMinute1);
                                item["ShowEvent1"] = showEvent1.Checked;
                                item["EventTitle2"] = eventTitle2.Text;
                                item["EventDate2"] = GetEventDateToStore(txtDate2, countdownTimeHour2, countdownTimeMinute2);
                                item["ShowEvent2"] = showEvent2.Checked;
                                item["EventTitle3"] = eventTitle3.Text;
                                item["EventDate3"] = GetEventDateToStore(txtDate3, countdownTimeHour3, countdownTimeMinute3);
                                item["ShowEvent3"] = showEvent3.Checked;
                                // Writing UserId on every save is what lets the query above find a
                                // newly added row next time.
                                item["UserId"] = strUserId;
                                // Unsafe updates are enabled only around Update and switched off
                                // again right after it.
                                web.AllowUnsafeUpdates = true;
                                item.Update();
                                web.AllowUnsafeUpdates = false;

                            }
                        });
                        // Reached only when the elevated block finished without throwing.
                        return true;
                    }
                    catch (Exception ex)
                    {
                        Logger.TraceToDeveloper(ex, "Exception while applying changes Count Down editor part", Constants.CountDownLoggingEventId, TraceSeverity.Unexpected, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                    }
                }
                // Reached only after an exception in the save was logged.
                return false;
            }

            /// <summary>
            /// Syncs the changes.
            /// </summary>
            public override void SyncChanges()
            {
                // The editor's fields are loaded from the per-user list in CreateChildControls,
                // not copied from web part properties here.
                CountDownWebPart webpart = (CountDownWebPart)this.WebPartToEdit;

            }

            protected override void OnLoad(EventArgs e)
            {
                // The fixed key lets the page emit the script include once; the assembly hash code
                // is added as a resourceVersion query value.
                this.Page.ClientScript.RegisterClientScriptInclude(@"dorveren-companyon-countdownr", @"/_layouts/Dorveren.WebParts/CountDown/js/Dorveren-Companion-CountDown.js?resourceVersion=" + this.GetType().Assembly.GetHashCode());
                base.OnLoad(e);
                try
                {
                    // The title is set again on each load, with a default text if the resource is
                    // missing; a failure is only logged.
                    this.Title = Utilities.GetLocalizedStringWithDefault("$Resources:WebParts_CountDown_Category", @"Dorveren.CountDown", @"Custom Settings");
                }
                catch (Exception ex)
                {
                    Logger.LogToOperations(ex, "Error getting help url for CountDown WebPart", Constants.CountDownLoggingEventId, EventSeverity.Error, Dorveren.CompanyOn.Core.Constants.DorverenCompanyOnLoggingAreaCategory);
                }
            }

            protected override void CreateChildControls()
            {
                // Clearing first prevents duplicate children if control creation runs again.
                this.Controls.Clear();
                updPanel = new UpdatePanel();
                // The panel ID is derived from this editor part's ID, so it differs between
                // editors on one page.
                updPanel.ID = this.ID + "updPanel";

                CountDownWebPart webpart = (CountDownWebPart)this.WebPartToEdit;

                // Titles may be up to 120 characters in zones titled "ZoneBottom" or "ZoneTop" and
                // 30 elsewhere; for example, a web part in a side zone caps each title box at 30.
                int maxlength = (webpart.Zone.DisplayTitle == "ZoneBottom" || webpart.Zone.DisplayTitle == "ZoneTop") ? 120 : 30;

                try
                {
                    #region first initialisatoin

                    this.eventTitle1 = new TextBox();
                    this.eventTitle1.ID = @"eventTitle1";
                    this.eventTitle1.MaxLength = maxlength;

                    this.txtDate1 = new TextBox();
                    this.btnDate1 = new ImageButton();
                    this.btnDate1.ImageUrl = @"~/_layouts/images/Dorveren.WebParts/CountDown/icn_calendar_countdown.png";
                    this.btnDate1.Click += new ImageClickEventHandler(BtnDate1_Click);

                    this.countdownDate1 = new Calendar();
                    this.countdownDate1.ID = @"countdownDate1";
                    this.countdownDate1.Visible = false;
                    // Only calendar 1 preselects the current date; the other two get a selection
                    // when their button parses an existing date or the user picks a day.
                    this.countdownDate1.SelectedDate = DateTime.Now;
                    this.countdownDate1.SelectionChanged += new EventHandler(CountdownDate1_SelectionChanged);
                    this.countdownDate1.DayRender += new DayRenderEventHandler(countdownDate_DayRender);
                    // InitHours and InitMinutes return new lists on each call, so each event gets
                    // its own dropdown instances.
                    this.countdownTimeHour1 = this.InitHours();
                    this.countdownTimeMinute1 = this.InitMinutes();

                    this.showEvent1 = new CheckBox();
                    this.showEvent1.ID = @"showEvent1";
                    this.errorEvent1 = new Label();
                    this.errorEvent1.ID = @"errorEvent1";
                    this.errorEvent1.CssClass = "ms-error";

                    #endregion first initialisatoin

                    #region second initialisation

                    this.eventTitle2 = new TextBox();
                    this.eventTitle2.ID = @"eventTitle2";
                    this.eventTitle2.MaxLength = maxlength;

                    this.txtDate2 = new TextBox();
                    this.btnDate2 = new ImageButton();
                    this.btnDate2.ImageUrl = @"~/_layouts/images/Dorveren.WebParts/CountDown/icn_calendar_countdown.png";
                    this.btnDate2.Click += new ImageClickEventHandler(BtnDate2_Click);

                    this.countdownDate2 = new Calendar();
                    this.countdownDate2.ID = @"countdownDate2";
                    this.countdownDate2.Visible = false;
                    this.countdownDate2.SelectionChanged += new EventHandler(CountdownDate2_SelectionChanged);
                    this.countdownDate2.DayRender += new DayRenderEventHandler(countdownDate_DayRender);
                    this.countdownTimeHour2 = this.InitHours();
                    this.countdownTimeMinute2 = this.InitMinutes();

                    this.showEvent2 = new CheckBox();
                    this.showEvent2.ID = @"showEvent2";
                    this.errorEvent2 = new Label();
                    this.errorEvent2.ID = @"errorEvent2";
                    this.errorEvent2.CssClass = "ms-error";

                    #endregion second initialisation

                    #region third initialisation

                    this.eventTitle3 = new TextBox();
                    this.eventTitle3.ID = @"eventTitle3";
                    this.eventTitle3.MaxLength = maxlength;

                    this.txtDate3 = new TextBox();
                    this.btnDate3 = new ImageButton();
                    this.btnDate3.ImageUrl = @"~/_layouts/images/Dorveren.WebParts/CountDown/icn_calendar_countdown.png";
                    this.btnDate3.Click += new ImageClickEventHandler(BtnDate3_Click);

                    this.countdownDate3 = new Calendar();
                    this.countdownDate3.ID = @"countdownDate3";
                    this.countdownDate3.Visible = false;
                    this.countdownDate3.SelectionChanged += new EventHandler(CountdownDate3_SelectionChanged);
                    this.countdownDate3.DayRender += new DayRenderEventHandler(countdownDate_DayRender);
                    this.countdownTimeHour3 = this.InitHours();
                    this.countdownTimeMinute3 = this.InitMinutes();

                    this.showEvent3 = new CheckBox();
                    this.showEvent3.ID = @"showEvent3";
                    this.errorEvent3 = new Label();
                    this.errorEvent3.ID = @"errorEvent3";
                    this.errorEvent3.CssClass = "ms-error";

                    #endregion third initialisation

                    // The row is read through the current context with the user's own rights,
                    // while ApplyChanges writes with elevated rights.
                    SPSite site = SPContext.Current.Site;
                    SPWeb rootWeb = site.RootWeb;
                    SPQuery query = new SPQuery();
                    query.Query = @"<Where><Eq><FieldRef Name='UserId'/><Value Type='Text'>" + rootWeb.CurrentUser.ID.ToString() + @"</Value></Eq></Where>";
                    query.RowLimit = 1;
                    SPList list = rootWeb.Lists[Constants.DorverenCountDownListName];
                    SPListItemCollection collection = list.GetItems(query);
                    string eventDate;

                    // With no row for the user, the titles and dates stay empty, the boxes
                    // unticked and both dropdowns on their first item.
                    if (collection.Count > 0)
                    {
                        eventTitle1.Text = Convert.ToString(collection[0]["EventTitle1"]);
                        showEvent1.Checked = Convert.ToBoolean(collection[0]["ShowEvent1"]);
                        eventDate = Convert.ToString(collection[0]["EventDate1"]);
                        // Converts the stored culture-1033 string into the site-format date text
                        // and the matching hour and minute selections.
                        PopulateDateTime(eventDate, txtDate1, countdownTimeHour1, countdownTimeMinute1);

                        eventTitle2.Text = Convert.ToString(collection[0]["EventTitle2"]);
                        showEvent2.Checked = Convert.ToBoolean(collection[0]["ShowEvent2"]);
                        eventDate = Convert.ToString(collection[0]["EventDate2"]);
                        PopulateDateTime(eventDate, txtDate2, countdownTimeHour2, countdownTimeMinute2);

                        eventTitle3.Text = Convert.ToString(collection[0]["EventTitle3"]);
                        showEvent3.Checked = Convert.ToBoolean(collection[0]["ShowEvent3"]);
                        eventDate = Convert.ToString(collection[0]["EventDate3"]);
                        PopulateDateTime(eventDate, txtDate3, countdownTimeHour3, countdownTimeMinute3);
                    }
                    // The panel is filled first and then added to Controls. Any exception before
                    // this point leaves the panel out of the control tree.
                    this.AddControlsToUpdatePanel();
                    this.Controls.Add(updPanel);
                    //Call the base class
                    base.CreateChildControls();
                }
                catch (Exception ex)
                {
                    // The failure time is traced, and an error control built from the exception is
                    // kept in errorControl.
                    Logger.TraceToDeveloper(@"Time after sending the request:" + System.DateTime.Now.ToString());
                    errorControl = Utilities.GetErrorControl(ex, @"WebParts_CountDown_Error", "Error while Createing Child Controls.");
                }
            }

            /// <summary>
            /// Days from the neighbouring months that appear in the calendar grid are disabled, so
            /// only days of the shown month can be picked.
            /// </summary>
            private void countdownDate_DayRender(object sender, DayRenderEventArgs e)
            {
                if (e.Day.IsOtherMonth)
                {
                    e.Cell.Enabled = false;
                }
            }

            protected void BtnDate1_Click(object sender, ImageClickEventArgs e)
            {
                string eventDate = txtDate1.Text;
                // The clicked calendar toggles, and the other two are hidden, so at most one
                // calendar is open at a time.
                countdownDate1.Visible = !countdownDate1.Visible;
                countdownDate2.Visible = countdownDate3.Visible = false;
                if (countdownDate1.Visible)
                {
                    try
                    {
                        // An empty or unparseable text box throws FormatException, which is
                        // swallowed, leaving the calendar on its previous selection and month.
                        DateTime dt = Convert.ToDateTime(eventDate, datetimeFormat);
                        countdownDate1.SelectedDate = countdownDate1.VisibleDate = dt;
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            protected void BtnDate2_Click(object sender, ImageClickEventArgs e)
            {
                countdownDate2.Visible = !countdownDate2.Visible;
                countdownDate1.Visible = countdownDate3.Visible = false;
                if (countdownDate2.Visible)
                {
                    try
                    {
                        DateTime dt = Convert.ToDateTime(txtDate2.Text, datetimeFormat);
                        countdownDate2.SelectedDate = countdownDate2.VisibleDate = dt;
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            protected void BtnDate3_Click(object sender, ImageClickEventArgs e)
            {
                countdownDate3.Visible = !countdownDate3.Visible;
                countdownDate1.Visible = countdownDate2.Visible = false;
                if (countdownDate3.Visible)
                {
                    try
                    {
                        DateTime dt = Convert.ToDateTime(txtDate3.Text, datetimeFormat);
                        countdownDate3.SelectedDate = countdownDate3.VisibleDate = dt;
                    }
                    catch (FormatException)
                    {
                    }
                }
            }

            protected void CountdownDate1_SelectionChanged(object sender, EventArgs e)
            {
                // The old message is cleared, so an error shows only for the latest pick.
                errorEvent1.Text = string.Empty;

                // ValidateDate returns true for a day before today. Such a pick shows the error
                // and leaves the text box unchanged.
                if (ValidateDate(countdownDate1.SelectedDate))
                {
                    errorEvent1.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_PassedAway", @"Dorveren.CountDown", @"The selected date/time has already passed.");
                }
                else
                {
                    // "d" is the short date pattern of the site's locale, which is also the format
                    // ValidateEvent and GetEventDateToStore parse.
                    txtDate1.Text = countdownDate1.SelectedDate.ToString("d", datetimeFormat);
                }

                // The calendar closes after every selection, accepted or not.
                countdownDate1.Visible = false;
            }

            protected void CountdownDate2_SelectionChanged(object sender, EventArgs e)
            {
                // Same flow as event 1, acting on the second control set.
                errorEvent2.Text = string.Empty;

                if (ValidateDate(countdownDate2.SelectedDate))
                {
                    errorEvent2.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_PassedAway", @"Dorveren.CountDown", @"The selected date/time has already passed.");
                }
                else
                {
                    txtDate2.Text = countdownDate2.SelectedDate.ToString("d", datetimeFormat);
                }

                countdownDate2.Visible = false;
            }

            protected void CountdownDate3_SelectionChanged(object sender, EventArgs e)
            {
                // Same flow as event 1, acting on the third control set.
                errorEvent3.Text = string.Empty;

                if (ValidateDate(countdownDate3.SelectedDate))
                {
                    errorEvent3.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_PassedAway", @"Dorveren.CountDown", @"The selected date/time has already passed.");
                }
                else
                {
                    txtDate3.Text = countdownDate3.SelectedDate.ToString("d", datetimeFormat);
                }

                countdownDate3.Visible = false;
            }

            private void AddControlsToUpdatePanel()
            {
                // The localized labels are fetched once and reused for all three groups.
                string strEvent = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Event", @"Dorveren.CountDown", @"Event");
                string strTitle = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_EventTitle", @"Dorveren.CountDown", @"Title");
                string strDate = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_EventDate", @"Dorveren.CountDown", @"Date");
                string strTime = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_EventTime", @"Dorveren.CountDown", @"Time");
                string strShow = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_ShowEvent", @"Dorveren.CountDown", @"Show Countdown");

                // Layout per group: heading "Event - n", title label and box, date label, date box
                // with calendar button, the calendar, time label with the hour and minute lists,
                // the show label with its checkbox, then the error label. Every control goes into
                // the UpdatePanel's content container.
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strEvent + @" - 1"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTitle));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(eventTitle1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strDate));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(txtDate1);
                updPanel.ContentTemplateContainer.Controls.Add(btnDate1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownDate1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTime));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeHour1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("&nbsp;"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeMinute1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strShow));
                updPanel.ContentTemplateContainer.Controls.Add(showEvent1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(errorEvent1);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));

                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strEvent + @" - 2"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTitle));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(eventTitle2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strDate));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(txtDate2);
                updPanel.ContentTemplateContainer.Controls.Add(btnDate2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownDate2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTime));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeHour2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("&nbsp;"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeMinute2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strShow));
                updPanel.ContentTemplateContainer.Controls.Add(showEvent2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(errorEvent2);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));

                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strEvent + @" - 3"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTitle));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(eventTitle3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));

                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strDate));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(txtDate3);
                updPanel.ContentTemplateContainer.Controls.Add(btnDate3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownDate3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strTime));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeHour3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("&nbsp;"));
                updPanel.ContentTemplateContainer.Controls.Add(countdownTimeMinute3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl(strShow));
                updPanel.ContentTemplateContainer.Controls.Add(showEvent3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
                updPanel.ContentTemplateContainer.Controls.Add(errorEvent3);
                updPanel.ContentTemplateContainer.Controls.Add(new LiteralControl("<br/>"));
            }

            private bool ValidateDate(DateTime dt)
            {
                // Midnight at the start of the current server-local day.
                DateTime Today = DateTime.Now;
                Today = new DateTime(Today.Year, Today.Month, Today.Day, 0, 0, 0);
                // Returns true only when dt is earlier than that midnight. A calendar pick of
                // today is itself midnight, compares equal, returns false and is accepted.
                return (DateTime.Compare(dt, Today) < 0);
            }

            private bool ValidCountdown()
            {
                bool isValid = true;
                // All labels are cleared before validating, so messages from an earlier attempt do
                // not linger.
                errorEvent1.Text = errorEvent2.Text = errorEvent3.Text = string.Empty;

                // The &= operator does not short-circuit, so all three events are validated and
                // each error label is filled even after one has failed.
                isValid &= ValidateEvent(showEvent1, eventTitle1, txtDate1, countdownTimeHour1, countdownTimeMinute1, errorEvent1);
                isValid &= ValidateEvent(showEvent2, eventTitle2, txtDate2, countdownTimeHour2, countdownTimeMinute2, errorEvent2);
                isValid &= ValidateEvent(showEvent3, eventTitle3, txtDate3, countdownTimeHour3, countdownTimeMinute3, errorEvent3);

                return isValid;
            }

            private bool ValidateEvent(CheckBox showEvent, TextBox eventTitle, TextBox eventDate,
            DropDownList eventHour, DropDownList eventMinute, Label errorEvent)
            {

                Boolean isValid = true;

                // An event that is not shown is always valid, whatever its title or date holds.
                if (!(showEvent.Checked))
                {
                    return true;
                }

                //if title is empty
                if (eventTitle.Text == string.Empty)
                {
                    // A missing title stops here, so the date is not checked until a title is
                    // given.
                    errorEvent.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_TitleRequired", @"Dorveren.CountDown", @"Event Title is Required.") + " ";
                    return false;
                }

                if (eventDate.Text == string.Empty)
                {
                    // An empty date box gets the invalid-format message.
                    errorEvent.Text += Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_InValidFormat", @"Dorveren.CountDown", @"Event Date is not in a valid format.");
                    return false;
                }

                try
                {
                    // The site-format date parses to midnight of that day, and the selected hour
                    // and minute values are added; for example, hour value "14" and minute value
                    // "30" give 14:30 on that day.
                    DateTime dt = Convert.ToDateTime(eventDate.Text, datetimeFormat);
                    dt = dt.AddHours(int.Parse(eventHour.SelectedItem.Value));
                    dt = dt.AddMinutes(int.Parse(eventMinute.SelectedItem.Value));
                    // Round-tripping through the locale's default string pattern keeps only the
                    // fields that pattern shows.
                    dt = Convert.ToDateTime(dt.ToString(datetimeFormat),datetimeFormat);
                    
                    // The current UTC time is round-tripped the same way, so both sides of the
                    // comparison have the same precision.
                    DateTime Today = Convert.ToDateTime(DateTime.UtcNow.ToString(datetimeFormat),datetimeFormat);
                    // The parsed value has no time-zone kind, so ConvertTimeToUtc treats it as
                    // server-local time before the UTC comparison.
                    dt = TimeZoneInfo.ConvertTimeToUtc(dt);

                    // An event time earlier than now in UTC is rejected with the "already passed"
                    // message.
                    if (dt.Ticks < Today.Ticks)
                    {
                        isValid = false;
                        errorEvent.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_PassedAway", @"Dorveren.CountDown", @"The selected date/time has already passed.");
                    }
                }
                catch (FormatException)
                {
                    // Reached when the date text does not parse in the site's format.
                    isValid = false;
                    errorEvent.Text = Utilities.GetLocalizedStringWithDefault(@"$Resources:WebParts_CountDown_Date_InValidFormat", @"Dorveren.CountDown", @"Event Date is not in a valid format.");
                }

                return isValid;
            }

            private DropDownList InitHours()
            {
                // A fixed midnight base; one hour is added on each of the 24 passes.
                DateTime time = new DateTime(2011, 10, 1, 0, 0, 0);
                DropDownList dropdownlist = new DropDownList();
                for (Int32 index = 0; index < 24; index++)
                {
                    // The "t" short time pattern includes minutes, which are cut off below. For
                    // example, "13:00" has its last ':' at index 2, and removing three characters
                    // leaves "13", while "1:00 PM" becomes "1 PM".
                    string timeC = time.ToString("t",datetimeFormat);
                    int hoursIndex = timeC.LastIndexOfAny(new char[] { ':', '.', '.' });
                    timeC = timeC.Remove(hoursIndex, 3);
                    ListItem listItem = new ListItem(timeC);
                    // Values are "00" to "23" whatever the display text, which is the format
                    // PopulateDateTime searches for and ValidateEvent and GetEventDateToStore
                    // parse.
                    listItem.Value = Convert.ToString(index.ToString("0#"));
                    dropdownlist.Items.Add(listItem);
                    time = time.AddHours(1);
                }
                return dropdownlist;
            }

            private DropDownList InitMinutes()
            {
                DropDownList dropdownlist = new DropDownList();
                // Twelve entries, "00" to "55" in steps of 5. Each text doubles as its value.
                for (Int32 minute = 0; minute <= 55; minute += 5)
                {
                    ListItem listItem = new ListItem(minute.ToString("0#"));
                    dropdownlist.Items.Add(listItem);
                }
                return dropdownlist;
            }

            private void PopulateDateTime(string eventDate, TextBox date, DropDownList hour, DropDownList minute)
            {
                // A null or empty stored value leaves the controls untouched.
                if (!string.IsNullOrEmpty(eventDate))
                {
                    CultureInfo ci1 = new CultureInfo(1033);
                    // The stored string is parsed with culture 1033, the same culture
                    // GetEventDateToStore writes with.
                    DateTime dt = Convert.ToDateTime(eventDate, ci1.DateTimeFormat);
                    // Seconds are dropped; only the date, hour and minute fill the controls.
                    DateTime dtTmp = new DateTime(dt.Year, dt.Month, dt.Day, dt.Hour, dt.Minute, 0);
                    date.Text = dtTmp.ToString("d", datetimeFormat);

                    string strHours, strMinutes;
                    ListItem itemH, itemM;
                    // Two-digit strings match the "0#" values given to the dropdown items.
                    strHours = (dtTmp.Hour).ToString("0#");
                    strMinutes = (dtTmp.Minute).ToString("0#");

                    itemH = hour.Items.FindByValue(strHours);
                    itemM = minute.Items.FindByValue(strMinutes);

                    // When no item has the value, for example a stored minute of 07, the item is
                    // null and IndexOf returns -1.
                    hour.SelectedIndex = hour.Items.IndexOf(itemH);
                    minute.SelectedIndex = minute.Items.IndexOf(itemM);
                }
            }

            private string GetEventDateToStore(TextBox date, DropDownList hour, DropDownList minute)
            {
                string strDate = string.Empty;
                // An empty date box is stored as an empty string.
                if (date.Text == string.Empty)
                {
                    return string.Empty;
                }
                try
                {
                    CultureInfo ci1 = new CultureInfo(1033);
                    // The box text is parsed in the site's format, and the selected hour and
                    // minute values are added to that day's midnight.
                    DateTime dt = Convert.ToDateTime(date.Text, datetimeFormat);
                    dt = dt.AddHours(int.Parse(hour.SelectedItem.Value));
                    dt = dt.AddMinutes(int.Parse(minute.SelectedItem.Value));
                    // The value is written in culture 1033's "g" pattern, so it reads back the
                    // same whatever the viewer's locale. A date that fails to parse leaves strDate
                    // empty.
                    strDate = dt.ToString("g", ci1.DateTimeFormat);
                }
                catch (FormatException) { }
                return strDate;
            }
        }

    }
}
