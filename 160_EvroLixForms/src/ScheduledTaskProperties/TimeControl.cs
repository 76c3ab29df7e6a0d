/*
 * Edits when a scheduled task runs: its start and end times, a recurrence (months, days, time of
 * day) and a time zone. LoadContent copies ScheduledTask and its CronDefinition into WinForms
 * controls, then runs the Update* methods so that only controls under the chosen radio buttons and
 * check boxes are enabled. ValidateContent marks bad fields with AddError and passes only when
 * ErrorsCount is zero. SaveContent writes a new CronDefinition from SaveRecurrence and stores the
 * selected zone. A pending check in the month or weekday list is held in
 * _currentlyCheckedItemState while OnValueFieldChanged runs, because the list itself has not
 * changed yet at that point.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms.ScheduledTaskProperties
{
    internal class TimeControl: BaseControl
    {
        /// <summary>
        /// Set only inside OnCheckedListBoxItemCheck and cleared in its finally block, so it is
        /// non-null only while OnValueFieldChanged runs for a list check. SaveRecurrence reads it
        /// to apply the new state of the item being checked.
        /// </summary>
        CurrentlyCheckedItemState _currentlyCheckedItemState;

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MaskedTextBox tbStartTime;
        private System.Windows.Forms.MaskedTextBox tbEndTime;
        private System.Windows.Forms.RadioButton rbEndOn;
        private System.Windows.Forms.RadioButton rbEndNever;
        private System.Windows.Forms.CheckBox cbEveryMonth;
        private System.Windows.Forms.CheckedListBox boxMonths;
        private System.Windows.Forms.CheckedListBox boxDays;
        private System.Windows.Forms.ComboBox cbEveryDays;
        private System.Windows.Forms.NumericUpDown udEveryDays;
        private System.Windows.Forms.RadioButton rbDaysOfWeek;
        private System.Windows.Forms.RadioButton rbEveryDays;
        private System.Windows.Forms.RadioButton rbDayOfMonth;
        private System.Windows.Forms.RadioButton rbEveryDay;
        private System.Windows.Forms.MaskedTextBox tbTimeTo;
        private System.Windows.Forms.CheckBox cbTimeTo;
        private System.Windows.Forms.MaskedTextBox tbTimeFrom;
        private System.Windows.Forms.CheckBox cbTimeFrom;
        private System.Windows.Forms.ComboBox cbTimeRepeatEveryWhat;
        private System.Windows.Forms.MaskedTextBox tbTimeOnceADay;
        private System.Windows.Forms.RadioButton rbTimeRepeatEvery;
        private System.Windows.Forms.RadioButton rbTimeOnceADay;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.TextBox tbDaysOfMonth;
        private System.Windows.Forms.NumericUpDown udTimeRepeatEvery;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private QuaneRaControls.ListViewCombo lvTimeZones;
        private System.Windows.Forms.Label txTimeShift;

        public TimeControl()
        {
            InitializeComponent();
        }

        public TimeControl(IApplicationConnection connection)
            : base(connection)
        {
        }

        /// <summary>
        /// Handlers are attached after InitializeComponent because the child controls must exist
        /// first. Every CheckedListBox on the page routes its ItemCheck through
        /// OnCheckedListBoxItemCheck, and every ListViewCombo reports selection changes as a value
        /// change.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            InitializeComponent();

            foreach (var c in this.GetControls<Control>())
            {
                if (c is CheckedListBox)
                    (c as CheckedListBox).ItemCheck += OnCheckedListBoxItemCheck;

                if (c is ListViewCombo)
                    (c as ListViewCombo).SelectionChanged += OnValueFieldChanged;
            }

            // A time zone change also refreshes the offset label. This lambda is added in addition
            // to the handler attached in the loop above.
            this.lvTimeZones.SelectionChanged += (a, b) => { this.OnValueFieldChanged(this, EventArgs.Empty); this.UpdateTimeZoneInfo(); };
            this.PopulateTimeZones();
        }

        protected override string PageCaption
        {
            get { return Strings.ScheduledTaskProperties_TimePage; }
        }

        protected override HelpIDs HelpContext
        {
            get { return (HelpIDs)36009; }
        }

        /// <summary>
        /// Order matters: LoadReccurence sets the radio buttons and check boxes first, and the
        /// Update* calls then derive enabled states from them. DateTime.MinValue for StartTime
        /// means unset, so the start box keeps its current text. DateTime.MaxValue for EndTime
        /// means the task never ends.
        /// </summary>
        protected override void LoadContent()
        {
            if (this.ScheduledTask.StartTime != DateTime.MinValue)
                this.tbStartTime.SetDateTime(this.ScheduledTask.StartTime);

            if (this.ScheduledTask.EndTime == DateTime.MaxValue)
            {
                this.rbEndNever.Checked = true;
            }
            else
            {
                this.rbEndOn.Checked = true;
            }

            if (this.ScheduledTask.EndTime != DateTime.MaxValue)
                this.tbEndTime.SetDateTime(this.ScheduledTask.EndTime);

            // A null schedule is replaced by a default CronDefinition inside LoadReccurence, so a
            // new task still loads.
            this.LoadReccurence(this.ScheduledTask.Schedule);

            this.LoadTimeZone();
            this.UpdateDurationControls();
            this.UpdateReccurenceMonths();
            this.UpdateReccurenceDays();
            this.UpdateReccurenceTime();

        }

        /// <summary>
        /// GetDateTime and GetTime returning DateTime.MinValue is treated as an empty or unparsable
        /// entry. Disabled boxes are skipped, so only fields under the selected options can fail.
        /// </summary>
        protected override bool ValidateContent()
        {
            if (this.tbStartTime.GetDateTime() == DateTime.MinValue)
                this.AddError(this.tbStartTime);

            if (this.tbEndTime.Enabled)
            {
                if (this.tbEndTime.GetDateTime() == DateTime.MinValue)
                    this.AddError(this.tbEndTime);
            }
                
            // Stays true only when every enabled time box parsed. The from/to order check below
            // depends on it.
            bool timeEnableled = true;
            
            if (this.tbTimeFrom.Enabled)
            {
                var from = this.tbTimeFrom.GetTime();
                if (from == DateTime.MinValue)
                {
                    timeEnableled = false;
                    this.AddError(tbTimeFrom);
                }
            }
                
            if (this.tbTimeTo.Enabled)
            {
                var to = this.tbTimeTo.GetTime();
                if (to == DateTime.MinValue)
                {
                    timeEnableled = false;
                    this.AddError(tbTimeTo);
                }
            }

            // A to-time earlier than the from-time is flagged on tbTimeTo. This check is skipped
            // when either box is disabled or has already failed to parse.
            if (timeEnableled && this.tbTimeFrom.Enabled && this.tbTimeTo.Enabled && this.tbTimeTo.GetTime() < this.tbTimeFrom.GetTime())
                this.AddError(tbTimeTo);

            // The month list needs either "every month" checked or at least one month ticked.
            if (!(this.cbEveryMonth.Checked || this.boxMonths.CheckedItems.Count > 0))
                 this.AddError(this.boxMonths);

            // Accepts a comma-separated list of whole days. Text that is empty, starts or ends
            // with a comma, or has two or more commas in a row is rejected before splitting. For
            // example "1,,5", ",3" and "3," all fail here.
            if (this.tbDaysOfMonth.Enabled)
            {
                string days = this.tbDaysOfMonth.Text.Trim();
                if (string.IsNullOrEmpty(days))
                    this.AddError(tbDaysOfMonth);
                else if (Regex.IsMatch(days, @"\,{2,}") || Regex.IsMatch(days, @"^\,") || Regex.IsMatch(days, @"\,$"))
                    this.AddError(tbDaysOfMonth);
                else
                {
                    var parts = days.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    var result = new List<int>();
                    int day;
                    foreach (var part in parts)
                    {
                        // A non-number stops the loop, but the range and duplicate checks below
                        // still run on the days parsed so far.
                        if (!Int32.TryParse(part, out day))
                        {
                            this.AddError(tbDaysOfMonth);
                            break;
                        }
                        result.Add(day);
                    }
                    result.Sort();
                    // Each day must be 1 to 31. The check does not depend on the selected months,
                    // so "31" passes even if only February is chosen.
                    if (result.Any(x => x < 1 || x > 31))
                        this.AddError(tbDaysOfMonth);

                    // After sorting, equal days sit next to each other, so comparing each day with
                    // the one before finds duplicates. Example: "5,1,5" sorts to 1,5,5, and the
                    // second 5 matches prev and is flagged.
                    int? prev = null;
                    foreach (var d in result)
                    {
                        if (!prev.HasValue)
                            prev = d;
                        else
                        {
                            if (d == prev && prev.HasValue)
                            {
                                this.AddError(tbDaysOfMonth);
                                break;
                            }
                            prev = d;
                        }
                    }
                }
            }

            return this.ErrorsCount == 0;
        }

        /// <summary>
        /// Mirrors LoadContent: "end never" is stored as DateTime.MaxValue. The recurrence is
        /// rebuilt from the controls rather than edited in place. This method always returns true,
        /// so it relies on ValidateContent having run first.
        /// </summary>
        protected override bool SaveContent(bool fullSave)
        {
            this.ScheduledTask.StartTime = tbStartTime.GetDateTime();
            this.ScheduledTask.EndTime = rbEndNever.Checked ? DateTime.MaxValue : tbEndTime.GetDateTime();

                this.ScheduledTask.Schedule = this.SaveRecurrence();
                this.SaveTimeZone();
                
                System.Text.StringBuilder sb = new StringBuilder();

                foreach (string s in this.ScheduledTask.Schedule.GetCron())
                    sb.AppendLine(s);
            return true;
        }

        /// <summary>
        /// Every masked box gets the same all-zero text and every checked list is unchecked. Radio
        /// buttons and plain text boxes are left to base.ClearContent.
        /// </summary>
        protected override void ClearContent()
        {
            base.ClearContent();

            foreach (var c in this.GetControls<MaskedTextBox>())
                c.Text = "000000000000";

            foreach (var c in this.GetControls<CheckedListBox>())
                c.Uncheck();
        }

        private void UpdateDurationControls()
        {
            this.tbEndTime.Enabled = this.rbEndOn.Checked;
        }

        private void UpdateReccurenceMonths()
        {
            this.boxMonths.Enabled = !this.cbEveryMonth.Checked;
        }

        private void UpdateReccurenceDays()
        {
            this.tbDaysOfMonth.Enabled = this.rbDayOfMonth.Checked;
            this.udEveryDays.Enabled = rbEveryDays.Checked;
            this.cbEveryDays.Enabled = rbEveryDays.Checked;
            this.boxDays.Enabled = rbDaysOfWeek.Checked;
        }

        /// <summary>
        /// The from and to boxes are enabled only in repeat mode with their own check box ticked.
        /// When both are enabled and "from" parsed, an empty "to" or one earlier than "from" is set
        /// equal to it. For example, from 10:00 and to 09:00 make "to" 10:00. This keeps the order
        /// rule that ValidateContent checks.
        /// </summary>
        private void UpdateReccurenceTime()
        {
            this.tbTimeOnceADay.Enabled = rbTimeOnceADay.Checked;
            this.udTimeRepeatEvery.Enabled = rbTimeRepeatEvery.Checked;
            this.cbTimeRepeatEveryWhat.Enabled = rbTimeRepeatEvery.Checked;
            this.cbTimeFrom.Enabled = rbTimeRepeatEvery.Checked;
            this.cbTimeTo.Enabled = rbTimeRepeatEvery.Checked;
            this.tbTimeFrom.Enabled = cbTimeFrom.Checked && rbTimeRepeatEvery.Checked;
            this.tbTimeTo.Enabled = cbTimeTo.Checked && rbTimeRepeatEvery.Checked;

            if (this.tbTimeFrom.Enabled && this.tbTimeTo.Enabled)
            {
                if (this.tbTimeFrom.GetTime() != DateTime.MinValue)
                {
                    if (this.tbTimeTo.GetTime() == DateTime.MinValue || this.tbTimeTo.GetTime() < this.tbTimeFrom.GetTime())
                        this.tbTimeTo.SetTime(this.tbTimeFrom.GetTime());
                }
            }
        }

        private void OnFromTimeLeave(object sender, EventArgs e)
        {
        }

        private void OnEveryMonthChecked(object sender, EventArgs e)
        {
            this.UpdateReccurenceMonths();
        }

        private void OnDaysRadioChanged(object sender, EventArgs e)
        {
            this.UpdateReccurenceDays();
        }

        /// <summary>
        /// Also wired to cbTimeFrom and cbTimeTo, so ticking either box re-runs the enabling and
        /// the from/to adjustment.
        /// </summary>
        private void OnTimeRadioChanged(object sender, EventArgs e)
        {
            this.UpdateReccurenceTime();
        }

        private void OnEndCheckedChanged(object sender, EventArgs e)
        {
            this.UpdateDurationEnd();
        }

        /// <summary>
        /// Index 0 of cbTimeRepeatEveryWhat means minutes (range 1 to 59); any other index means
        /// hours (1 to 23). SaveRecurrence and LoadReccurence use the same index mapping.
        /// </summary>
        private void OnRepeatEveryWhatChanged(object sender, EventArgs e)
        {
            if (cbTimeRepeatEveryWhat.SelectedIndex == 0)
            {
                udTimeRepeatEvery.Minimum = 1;
                udTimeRepeatEvery.Maximum = 59;
                udTimeRepeatEvery.Increment = 1;
            }
            else
            {
                udTimeRepeatEvery.Minimum = 1;
                udTimeRepeatEvery.Maximum = 23;
                udTimeRepeatEvery.Increment = 1;
            }
        }

        /// <summary>
        /// Runs for both end radio buttons. When the end box has no valid date, it is seeded with
        /// the task's stored StartTime, not the text in tbStartTime.
        /// </summary>
        private void UpdateDurationEnd()
        {
            this.tbEndTime.Enabled = rbEndOn.Checked;

            if (this.tbEndTime.GetDateTime() == DateTime.MinValue)
                this.tbEndTime.SetDateTime(this.ScheduledTask.StartTime);
        }

        /// <summary>
        /// Adds one node per system time zone, with the TimeZoneInfo kept in UserData for
        /// SaveTimeZone and LoadTimeZone. A zone whose StandardName matches the local zone's,
        /// ignoring case, is shown in bold.
        /// </summary>
        private void PopulateTimeZones()
        {
            this.lvTimeZones.UsedDocument = new ListDocTree();
            this.lvTimeZones.SimpleComboMode = true;

            ITreeNodeExt2 node;
            foreach (var timeZone in TimeZoneInfo.GetSystemTimeZones())
            {
                node = this.lvTimeZones.UsedDocument.RootNode.AddChild(timeZone.DisplayName) as ITreeNodeExt2;
                node.UserData = timeZone;

                if (0 == string.Compare(timeZone.StandardName, TimeZone.CurrentTimeZone.StandardName, true))
                    node.ItemFontStyle = FontStyle.Bold;
            }
        }

        /// <summary>
        /// WinForms raises ItemCheck before the item's check state changes. The new value and index
        /// are therefore stored for the length of the OnValueFieldChanged call. If SaveRecurrence
        /// runs during it, it can count the item as already changed. The finally block clears the
        /// state even if the handler throws.
        /// </summary>
        private void OnCheckedListBoxItemCheck(object sender, ItemCheckEventArgs e)
        {
            try
            {


                _currentlyCheckedItemState = new CurrentlyCheckedItemState { CheckedListBox = sender as CheckedListBox, CheckState = e.NewValue, Index = e.Index};
                this.OnValueFieldChanged(sender, e);
            }
            finally
            {
                _currentlyCheckedItemState = null;
            }
        }

        /// <summary>
        /// Only fields for the stored modes are written; controls for other modes keep their
        /// current values. DaysEveryWhat is 1-based here and in SaveRecurrence, while the combo
        /// index is 0-based. Both load and save pass 1 to the checked-list helpers, so the
        /// numbering round-trips.
        /// </summary>
        private void LoadReccurence(CronDefinition cronDefinition)
        {
            if (cronDefinition == null)
                cronDefinition = new CronDefinition();

            if (cronDefinition.MonthsMode == MonthsMode.EveryMonth)
                cbEveryMonth.Checked = true;

            if (!cbEveryMonth.Checked)
                boxMonths.CheckIndexes(cronDefinition.Months, 1);

            switch (cronDefinition.DaysMode)
            {
                case DaysMode.EveryDay:
                    rbEveryDay.Checked = true;
                    break;
                case DaysMode.DaysOfMonth:
                    rbDayOfMonth.Checked = true;
                    tbDaysOfMonth.Text = cronDefinition.DaysOfMonth;
                    break;
                case DaysMode.EveryPeriod:
                    rbEveryDays.Checked = true;
                    udEveryDays.Text = cronDefinition.DaysEvery.ToString();
                    cbEveryDays.SelectedIndex = cronDefinition.DaysEveryWhat - 1;
                    break;
                case DaysMode.DaysOfWeek:
                    rbDaysOfWeek.Checked = true;
                    boxDays.CheckIndexes(cronDefinition.DaysOfWeek, 1);
                    break;
            }

            // Any TimeMode other than OncePerDay loads as repeat mode. DateTime.MinValue for
            // TimeFrom or TimeTo means no bound, so that check box stays unticked.
            if (cronDefinition.TimeMode == TimeMode.OncePerDay)
            {
                rbTimeOnceADay.Checked = true;
                tbTimeOnceADay.SetTime(cronDefinition.OncePerDay);
            }
            else
            {
                rbTimeRepeatEvery.Checked = true;
                udTimeRepeatEvery.Text = cronDefinition.RepeatEvery.ToString();
                cbTimeRepeatEveryWhat.SelectedIndex = cronDefinition.RepeatEveryWhat == RepeatEveryMode.Minutes ? 0 : 1;
                if (cronDefinition.TimeFrom != DateTime.MinValue)
                {
                    cbTimeFrom.Checked = true;
                    tbTimeFrom.SetTime(cronDefinition.TimeFrom);    
                }
                
                if (cronDefinition.TimeTo != DateTime.MinValue)
                {
                    cbTimeTo.Checked = true;
                    tbTimeTo.SetTime(cronDefinition.TimeTo);
                }
            }
        }

        /// <summary>
        /// Snapshot of one pending ItemCheck: which list, which item, and the state it is about to
        /// take.
        /// </summary>
        private class CurrentlyCheckedItemState
        {
            public CheckedListBox CheckedListBox { get; set; }
            public int Index { get; set; }

            public CheckState CheckState { get; set; }
        }

        /// <summary>
        /// Builds a new definition from whichever radio button in each group is checked. If no day
        /// radio is checked, the final else saves days-of-week mode. An unticked from or to box
        /// saves DateTime.MinValue, matching how LoadReccurence reads it.
        /// </summary>
        private CronDefinition SaveRecurrence()
        {
            CronDefinition retVal = new CronDefinition();

            retVal.MonthsMode = cbEveryMonth.Checked ? MonthsMode.EveryMonth : MonthsMode.MonthsOfYear;
            if (!cbEveryMonth.Checked)
            {
                // Uses the pending check only when it belongs to this list. Otherwise it reads the
                // checked items directly.
                if (_currentlyCheckedItemState != null && _currentlyCheckedItemState.CheckedListBox == boxMonths)
                    retVal.Months = boxMonths.GetCheckedIndexes(1, _currentlyCheckedItemState.Index, _currentlyCheckedItemState.CheckState);
                else
                    retVal.Months = boxMonths.GetCheckedIndexes(1);
            }

            if (rbEveryDay.Checked)
                retVal.DaysMode = DaysMode.EveryDay;
            else if (rbDayOfMonth.Checked)
            {
                retVal.DaysMode = DaysMode.DaysOfMonth;
                retVal.DaysOfMonth = tbDaysOfMonth.Text;
            }
            else if (rbEveryDays.Checked)
            {
                retVal.DaysMode = DaysMode.EveryPeriod;
                retVal.DaysEvery = (int)udEveryDays.Value;
                retVal.DaysEveryWhat = cbEveryDays.SelectedIndex + 1;
            }
            else
            {
                retVal.DaysMode = DaysMode.DaysOfWeek;
                if (_currentlyCheckedItemState != null && _currentlyCheckedItemState.CheckedListBox == boxDays)
                    retVal.DaysOfWeek = boxDays.GetCheckedIndexes(1, _currentlyCheckedItemState.Index, _currentlyCheckedItemState.CheckState);
                else
                    retVal.DaysOfWeek = boxDays.GetCheckedIndexes(1);
            }

            retVal.TimeMode = rbTimeOnceADay.Checked ? TimeMode.OncePerDay : TimeMode.RepeatEvery;
            if (rbTimeOnceADay.Checked)
                retVal.OncePerDay = tbTimeOnceADay.GetTime();
            else
            {
                retVal.RepeatEvery = (int)udTimeRepeatEvery.Value;
                retVal.RepeatEveryWhat = cbTimeRepeatEveryWhat.SelectedIndex == 0 ? RepeatEveryMode.Minutes : RepeatEveryMode.Hours;
                retVal.TimeFrom = cbTimeFrom.Checked ? tbTimeFrom.GetTime() : DateTime.MinValue;
                retVal.TimeTo = cbTimeTo.Checked ? tbTimeTo.GetTime() : DateTime.MinValue;
            }

            return retVal;
        }

        /// <summary>
        /// With no selected node, the task's existing TimeZone is kept unchanged.
        /// </summary>
        private void SaveTimeZone()
        {
            ITreeNodeExt2 node = this.lvTimeZones.UsedDocument.GetSelection().FirstOrDefault() as ITreeNodeExt2;
            if (node != null)
                this.ScheduledTask.TimeZone = node.UserData as TimeZoneInfo;
        }

        /// <summary>
        /// Finds the node whose stored TimeZoneInfo equals the task's zone and selects it. With no
        /// match, the combo text is blanked. The offset label is then refreshed either way.
        /// </summary>
        private void LoadTimeZone()
        {
            this.lvTimeZones.UsedDocument.SelectNode(-1);
            var node = this.lvTimeZones.UsedDocument.RootNode.GetChilds(false).Cast<ITreeNode>().FirstOrDefault(n => (n.UserData as TimeZoneInfo) == this.ScheduledTask.TimeZone);
            if (node != null)
                this.lvTimeZones.UsedDocument.SelectNode(node.ID, true, 0);
            else
                this.lvTimeZones.Text = string.Empty;

            this.UpdateTimeZoneInfo();
        }

        /// <summary>
        /// The offset is read from ScheduledTask.TimeZone, not from the selected node, and uses
        /// BaseUtcOffset, so daylight saving is ignored. Example: task +05:30 and local +01:00 give
        /// 4:30, shown as "+04" and "30". A difference of -3:30 gives "-03" and "-30", because both
        /// parts carry the sign. Zero shows "00" with no plus.
        /// </summary>
        private void UpdateTimeZoneInfo()
        {
            if (this.lvTimeZones.UsedDocument.GetSelection().Count <= 0)
                this.txTimeShift.Text = string.Empty;
            else
            {
                var hour = (ScheduledTask.TimeZone.BaseUtcOffset - TimeZoneInfo.Local.BaseUtcOffset).Hours;
                this.txTimeShift.Text = string.Format(Strings.LocalTimeOffset, hour > 0 ? "+" + hour.ToString("D2") : hour.ToString("D2"), CultureInfo.CurrentUICulture.DateTimeFormat.TimeSeparator, (ScheduledTask.TimeZone.BaseUtcOffset - TimeZoneInfo.Local.BaseUtcOffset).Minutes.ToString("D2"));
            }
        }

        /// <summary>
        /// The '.' character is dropped before the switch because its code equals Keys.Delete and
        /// would otherwise be let through. Backspace and Tab pass. Apart from those, only digits
        /// and commas are kept; setting KeyChar to '\0' discards the key. Pasted text is not
        /// filtered here, which is why ValidateContent still parses the text.
        /// </summary>
        private void OnDaysOfMonthKeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '.')
            {
                e.KeyChar = '\0';
                return;
            }

            switch ((Keys)e.KeyChar)
            {
                case Keys.Back:
                case Keys.Tab:
                case Keys.Delete:
                    break;
                default:
                    if (Char.IsDigit(e.KeyChar) || e.KeyChar == ',')
                        break;
                    e.KeyChar = '\0';
                    break;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out all child controls, taking captions, positions and list texts from
        /// the class resources. Item order carries meaning: cbTimeRepeatEveryWhat index 0 is read
        /// as minutes, cbEveryDays indexes map to DaysEveryWhat minus one, and udEveryDays is
        /// limited to 1 to 4.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TimeControl));
            this.tbStartTime = new System.Windows.Forms.MaskedTextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.udTimeRepeatEvery = new System.Windows.Forms.NumericUpDown();
            this.tbTimeOnceADay = new System.Windows.Forms.MaskedTextBox();
            this.rbTimeOnceADay = new System.Windows.Forms.RadioButton();
            this.rbTimeRepeatEvery = new System.Windows.Forms.RadioButton();
            this.tbTimeTo = new System.Windows.Forms.MaskedTextBox();
            this.cbTimeTo = new System.Windows.Forms.CheckBox();
            this.cbTimeRepeatEveryWhat = new System.Windows.Forms.ComboBox();
            this.tbTimeFrom = new System.Windows.Forms.MaskedTextBox();
            this.cbTimeFrom = new System.Windows.Forms.CheckBox();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.tbDaysOfMonth = new System.Windows.Forms.TextBox();
            this.boxDays = new System.Windows.Forms.CheckedListBox();
            this.rbEveryDay = new System.Windows.Forms.RadioButton();
            this.rbDayOfMonth = new System.Windows.Forms.RadioButton();
            this.rbEveryDays = new System.Windows.Forms.RadioButton();
            this.rbDaysOfWeek = new System.Windows.Forms.RadioButton();
            this.udEveryDays = new System.Windows.Forms.NumericUpDown();
            this.cbEveryDays = new System.Windows.Forms.ComboBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.boxMonths = new System.Windows.Forms.CheckedListBox();
            this.cbEveryMonth = new System.Windows.Forms.CheckBox();
            this.rbEndNever = new System.Windows.Forms.RadioButton();
            this.rbEndOn = new System.Windows.Forms.RadioButton();
            this.tbEndTime = new System.Windows.Forms.MaskedTextBox();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.lvTimeZones = new QuaneRaControls.ListViewCombo();
            this.txTimeShift = new System.Windows.Forms.Label();
            this.groupBox5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTimeRepeatEvery)).BeginInit();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udEveryDays)).BeginInit();
            this.groupBox3.SuspendLayout();
            this.groupBox6.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tbStartTime
            // 
            resources.ApplyResources(this.tbStartTime, "tbStartTime");
            this.tbStartTime.Name = "tbStartTime";
            this.tbStartTime.ValidatingType = typeof(System.DateTime);
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.udTimeRepeatEvery);
            this.groupBox5.Controls.Add(this.tbTimeOnceADay);
            this.groupBox5.Controls.Add(this.rbTimeOnceADay);
            this.groupBox5.Controls.Add(this.rbTimeRepeatEvery);
            this.groupBox5.Controls.Add(this.tbTimeTo);
            this.groupBox5.Controls.Add(this.cbTimeTo);
            this.groupBox5.Controls.Add(this.cbTimeRepeatEveryWhat);
            this.groupBox5.Controls.Add(this.tbTimeFrom);
            this.groupBox5.Controls.Add(this.cbTimeFrom);
            resources.ApplyResources(this.groupBox5, "groupBox5");
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.TabStop = false;
            // 
            // udTimeRepeatEvery
            // 
            resources.ApplyResources(this.udTimeRepeatEvery, "udTimeRepeatEvery");
            this.udTimeRepeatEvery.Name = "udTimeRepeatEvery";
            // 
            // tbTimeOnceADay
            // 
            resources.ApplyResources(this.tbTimeOnceADay, "tbTimeOnceADay");
            this.tbTimeOnceADay.Name = "tbTimeOnceADay";
            this.tbTimeOnceADay.ValidatingType = typeof(System.DateTime);
            // 
            // rbTimeOnceADay
            // 
            resources.ApplyResources(this.rbTimeOnceADay, "rbTimeOnceADay");
            this.rbTimeOnceADay.Name = "rbTimeOnceADay";
            this.rbTimeOnceADay.TabStop = true;
            this.rbTimeOnceADay.UseVisualStyleBackColor = true;
            this.rbTimeOnceADay.CheckedChanged += new System.EventHandler(this.OnTimeRadioChanged);
            // 
            // rbTimeRepeatEvery
            // 
            resources.ApplyResources(this.rbTimeRepeatEvery, "rbTimeRepeatEvery");
            this.rbTimeRepeatEvery.Name = "rbTimeRepeatEvery";
            this.rbTimeRepeatEvery.TabStop = true;
            this.rbTimeRepeatEvery.UseVisualStyleBackColor = true;
            this.rbTimeRepeatEvery.CheckedChanged += new System.EventHandler(this.OnTimeRadioChanged);
            // 
            // tbTimeTo
            // 
            resources.ApplyResources(this.tbTimeTo, "tbTimeTo");
            this.tbTimeTo.Name = "tbTimeTo";
            this.tbTimeTo.ValidatingType = typeof(System.DateTime);
            // 
            // cbTimeTo
            // 
            resources.ApplyResources(this.cbTimeTo, "cbTimeTo");
            this.cbTimeTo.Name = "cbTimeTo";
            this.cbTimeTo.UseVisualStyleBackColor = true;
            this.cbTimeTo.CheckedChanged += new System.EventHandler(this.OnTimeRadioChanged);
            // 
            // cbTimeRepeatEveryWhat
            // 
            this.cbTimeRepeatEveryWhat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbTimeRepeatEveryWhat.FormattingEnabled = true;
            this.cbTimeRepeatEveryWhat.Items.AddRange(new object[] {
            resources.GetString("cbTimeRepeatEveryWhat.Items"),
            resources.GetString("cbTimeRepeatEveryWhat.Items1")});
            resources.ApplyResources(this.cbTimeRepeatEveryWhat, "cbTimeRepeatEveryWhat");
            this.cbTimeRepeatEveryWhat.Name = "cbTimeRepeatEveryWhat";
            this.cbTimeRepeatEveryWhat.SelectedIndexChanged += new System.EventHandler(this.OnRepeatEveryWhatChanged);
            // 
            // tbTimeFrom
            // 
            resources.ApplyResources(this.tbTimeFrom, "tbTimeFrom");
            this.tbTimeFrom.Name = "tbTimeFrom";
            this.tbTimeFrom.ValidatingType = typeof(System.DateTime);
            this.tbTimeFrom.Leave += new System.EventHandler(this.OnFromTimeLeave);
            // 
            // cbTimeFrom
            // 
            resources.ApplyResources(this.cbTimeFrom, "cbTimeFrom");
            this.cbTimeFrom.Name = "cbTimeFrom";
            this.cbTimeFrom.UseVisualStyleBackColor = true;
            this.cbTimeFrom.CheckedChanged += new System.EventHandler(this.OnTimeRadioChanged);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.tbDaysOfMonth);
            this.groupBox4.Controls.Add(this.boxDays);
            this.groupBox4.Controls.Add(this.rbEveryDay);
            this.groupBox4.Controls.Add(this.rbDayOfMonth);
            this.groupBox4.Controls.Add(this.rbEveryDays);
            this.groupBox4.Controls.Add(this.rbDaysOfWeek);
            this.groupBox4.Controls.Add(this.udEveryDays);
            this.groupBox4.Controls.Add(this.cbEveryDays);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // tbDaysOfMonth
            // 
            resources.ApplyResources(this.tbDaysOfMonth, "tbDaysOfMonth");
            this.tbDaysOfMonth.Name = "tbDaysOfMonth";
            this.tbDaysOfMonth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OnDaysOfMonthKeyPress);
            // 
            // boxDays
            // 
            this.boxDays.BackColor = System.Drawing.SystemColors.Control;
            this.boxDays.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.boxDays.CheckOnClick = true;
            this.boxDays.FormattingEnabled = true;
            this.boxDays.Items.AddRange(new object[] {
            resources.GetString("boxDays.Items"),
            resources.GetString("boxDays.Items1"),
            resources.GetString("boxDays.Items2"),
            resources.GetString("boxDays.Items3"),
            resources.GetString("boxDays.Items4"),
            resources.GetString("boxDays.Items5"),
            resources.GetString("boxDays.Items6")});
            resources.ApplyResources(this.boxDays, "boxDays");
            this.boxDays.Name = "boxDays";
            // 
            // rbEveryDay
            // 
            resources.ApplyResources(this.rbEveryDay, "rbEveryDay");
            this.rbEveryDay.Name = "rbEveryDay";
            this.rbEveryDay.TabStop = true;
            this.rbEveryDay.UseVisualStyleBackColor = true;
            this.rbEveryDay.CheckedChanged += new System.EventHandler(this.OnDaysRadioChanged);
            // 
            // rbDayOfMonth
            // 
            resources.ApplyResources(this.rbDayOfMonth, "rbDayOfMonth");
            this.rbDayOfMonth.Name = "rbDayOfMonth";
            this.rbDayOfMonth.TabStop = true;
            this.rbDayOfMonth.UseVisualStyleBackColor = true;
            this.rbDayOfMonth.CheckedChanged += new System.EventHandler(this.OnDaysRadioChanged);
            // 
            // rbEveryDays
            // 
            resources.ApplyResources(this.rbEveryDays, "rbEveryDays");
            this.rbEveryDays.Name = "rbEveryDays";
            this.rbEveryDays.TabStop = true;
            this.rbEveryDays.UseVisualStyleBackColor = true;
            this.rbEveryDays.CheckedChanged += new System.EventHandler(this.OnDaysRadioChanged);
            // 
            // rbDaysOfWeek
            // 
            resources.ApplyResources(this.rbDaysOfWeek, "rbDaysOfWeek");
            this.rbDaysOfWeek.Name = "rbDaysOfWeek";
            this.rbDaysOfWeek.TabStop = true;
            this.rbDaysOfWeek.UseVisualStyleBackColor = true;
            this.rbDaysOfWeek.CheckedChanged += new System.EventHandler(this.OnDaysRadioChanged);
            // 
            // udEveryDays
            // 
            resources.ApplyResources(this.udEveryDays, "udEveryDays");
            this.udEveryDays.Maximum = new decimal(new int[] {
            4,
            0,
            0,
            0});
            this.udEveryDays.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.udEveryDays.Name = "udEveryDays";
            this.udEveryDays.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            // 
            // cbEveryDays
            // 
            this.cbEveryDays.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbEveryDays.FormattingEnabled = true;
            this.cbEveryDays.Items.AddRange(new object[] {
            resources.GetString("cbEveryDays.Items"),
            resources.GetString("cbEveryDays.Items1"),
            resources.GetString("cbEveryDays.Items2"),
            resources.GetString("cbEveryDays.Items3"),
            resources.GetString("cbEveryDays.Items4"),
            resources.GetString("cbEveryDays.Items5"),
            resources.GetString("cbEveryDays.Items6")});
            resources.ApplyResources(this.cbEveryDays, "cbEveryDays");
            this.cbEveryDays.Name = "cbEveryDays";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.boxMonths);
            this.groupBox3.Controls.Add(this.cbEveryMonth);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // boxMonths
            // 
            this.boxMonths.BackColor = System.Drawing.SystemColors.Control;
            this.boxMonths.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.boxMonths.CheckOnClick = true;
            this.boxMonths.FormattingEnabled = true;
            this.boxMonths.Items.AddRange(new object[] {
            resources.GetString("boxMonths.Items"),
            resources.GetString("boxMonths.Items1"),
            resources.GetString("boxMonths.Items2"),
            resources.GetString("boxMonths.Items3"),
            resources.GetString("boxMonths.Items4"),
            resources.GetString("boxMonths.Items5"),
            resources.GetString("boxMonths.Items6"),
            resources.GetString("boxMonths.Items7"),
            resources.GetString("boxMonths.Items8"),
            resources.GetString("boxMonths.Items9"),
            resources.GetString("boxMonths.Items10"),
            resources.GetString("boxMonths.Items11")});
            resources.ApplyResources(this.boxMonths, "boxMonths");
            this.boxMonths.Name = "boxMonths";
            // 
            // cbEveryMonth
            // 
            resources.ApplyResources(this.cbEveryMonth, "cbEveryMonth");
            this.cbEveryMonth.Name = "cbEveryMonth";
            this.cbEveryMonth.UseVisualStyleBackColor = true;
            this.cbEveryMonth.CheckedChanged += new System.EventHandler(this.OnEveryMonthChecked);
            // 
            // rbEndNever
            // 
            resources.ApplyResources(this.rbEndNever, "rbEndNever");
            this.rbEndNever.Name = "rbEndNever";
            this.rbEndNever.TabStop = true;
            this.rbEndNever.UseVisualStyleBackColor = true;
            this.rbEndNever.CheckedChanged += new System.EventHandler(this.OnEndCheckedChanged);
            // 
            // rbEndOn
            // 
            resources.ApplyResources(this.rbEndOn, "rbEndOn");
            this.rbEndOn.Name = "rbEndOn";
            this.rbEndOn.TabStop = true;
            this.rbEndOn.UseVisualStyleBackColor = true;
            this.rbEndOn.CheckedChanged += new System.EventHandler(this.OnEndCheckedChanged);
            // 
            // tbEndTime
            // 
            resources.ApplyResources(this.tbEndTime, "tbEndTime");
            this.tbEndTime.Name = "tbEndTime";
            this.tbEndTime.ValidatingType = typeof(System.DateTime);
            // 
            // groupBox6
            // 
            this.groupBox6.Controls.Add(this.tbStartTime);
            resources.ApplyResources(this.groupBox6, "groupBox6");
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.TabStop = false;
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.tbEndTime);
            this.groupBox7.Controls.Add(this.rbEndNever);
            this.groupBox7.Controls.Add(this.rbEndOn);
            resources.ApplyResources(this.groupBox7, "groupBox7");
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.TabStop = false;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // lvTimeZones
            // 
            this.lvTimeZones.DropDownSize = new System.Drawing.Size(423, 0);
            this.lvTimeZones.Indent = 0;
            resources.ApplyResources(this.lvTimeZones, "lvTimeZones");
            this.lvTimeZones.Name = "lvTimeZones";
            this.lvTimeZones.ShowNodeIcon = false;
            // 
            // txTimeShift
            // 
            resources.ApplyResources(this.txTimeShift, "txTimeShift");
            this.txTimeShift.Name = "txTimeShift";
            // 
            // TimeControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.Controls.Add(this.txTimeShift);
            this.Controls.Add(this.lvTimeZones);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.groupBox6);
            this.Controls.Add(this.groupBox3);
            this.Controls.Add(this.groupBox7);
            this.Name = "TimeControl";
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udTimeRepeatEvery)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.udEveryDays)).EndInit();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox6.ResumeLayout(false);
            this.groupBox6.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
