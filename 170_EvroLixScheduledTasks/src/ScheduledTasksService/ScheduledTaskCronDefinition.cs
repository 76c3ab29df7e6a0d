#pragma warning disable 1591

using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;

namespace EvroLix.ScheduledTasks.ScheduledTasksService {
    
    
    /// <summary>
    /// There are no comments for ScheduledTasksService.ScheduledTaskCronDefinition in the schema.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="ScheduledTaskCronDefinition", Namespace="http://schemas.datacontract.org/2004/07/EvroLix.WSDataProvider.Schedules")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    public class ScheduledTaskCronDefinition : object, System.ComponentModel.INotifyDataErrorInfo, System.ComponentModel.INotifyPropertyChanged {
        
        private EvroLix.ScheduledTasks.Validators.ScheduledTaskCronDefinitionValidator _validator;
        
        private bool _isDirty;
        
        private System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> ErrorsChangedEventHandler;
        
        private int DaysEveryField;
        
        private int DaysEveryWhatField;
        
        private DaysMode DaysModeField;
        
        private string DaysOfMonthField;
        
        private string DaysOfWeekField;
        
        private string MonthsField;
        
        private MonthsMode MonthsModeField;
        
        private System.DateTime OncePerDayField;
        
        private int RepeatEveryField;
        
        private RepeatEveryMode RepeatEveryWhatField;
        
        private System.DateTime TimeFromField;
        
        private TimeMode TimeModeField;
        
        private System.DateTime TimeToField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEventHandler;
        
        public ScheduledTaskCronDefinition() {
            this.Initialize();
            this.RepeatEveryListItem = RepeatEveryList.OneHour;
            this.TimeMode = TimeMode.OncePerDay;
            this.TimeFrom = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 9, 0, 0);
            this.TimeTo = TimeFrom.AddHours(8);
            this.DaysEveryItem = DaysEnum.All;
            this.DaysMode = DaysMode.EveryDay;
            this.MonthsMode = MonthsMode.EveryMonth;
            this.OncePerDay = new DateTime(DateTime.Today.Year, DateTime.Today.Month, DateTime.Today.Day, 9, 0, 0);



            this.IsDirty = true;
        }
        
        [System.Runtime.Serialization.OnDeserializedAttribute()]
        public void OnDeserialized(System.Runtime.Serialization.StreamingContext c) {
            EvroLix.ScheduledTasks.Common.Helpers.Log.Info("Entered ScheduledTaskCronDefinition.OnDeserialized");
            this.Initialize();
        }
        
        private void Initialize() {
            this._validator = new EvroLix.ScheduledTasks.Validators.ScheduledTaskCronDefinitionValidator();
            this._validator.ErrorsChanged += (s, e) => 
            {
                if(ErrorsChangedEventHandler != null)
                {
                    ErrorsChangedEventHandler(this, new DataErrorsChangedEventArgs(e.PropertyName));
                }
            };

            this.PropertyChanged +=  (s, e) => 
            {
                if (0 != string.Compare(e.PropertyName, "IsDirty") && !this.IsDirty)
                {
                    this.IsDirty = true;
                }
            };
        }

        public bool IsDirty
        {
            get
            {
                return _isDirty;
            }
            protected set
            {
                _isDirty = value;
                this.RaisePropertyChanged("IsDirty");
            }
        }

        public void ResetDirtyFlag()
        {
            _isDirty = false;
        }

        #region Data binding proies
        public DateTime? OncePerDayProxy
        {
            get
            {
                return OncePerDay;
            }

            set
            {
                if (this.ValidateOncePerDayProxy(value))
                {
                    this.OncePerDay = Convert.ToDateTime(value);
                }

                if (!this.IsTimeModeOnceADay)
                {
                    this.IsTimeModeOnceADay = true;
                }
            }
        }

        public string DaysOfMonthProxy
        {
            get
            {
                return DaysOfMonth;
            }

            set
            {
                if (this.ValidateDaysOfMonthProxy(value))
                {
                    this.DaysOfMonth = value;

                    if (!this.IsDaysModeDaysOfMonth)
                    {
                        this.IsDaysModeDaysOfMonth = true; 
                    }
                }
            }
        }

        public DateTime? TimeFromProxy
        {
            get
            {
                return TimeFrom;
            }

            set
            {

                if (this.ValidateTimeFrom(value))
                {
                    this.TimeFrom = Convert.ToDateTime(value);
                }

                if (!this.IsTimeModeRepeatEvery)
                {
                    this.IsTimeModeRepeatEvery = true;
                }

                if (!this.IsTimeFromUsed)
                {
                    this.IsTimeFromUsed = true;
                }

                RaisePropertyChanged("TimeFromProxy");
            }
        }

        public DateTime? TimeToProxy
        {
            get
            {
                return TimeTo;
            }

            set
            {
                if (this.ValidateTimeTo(value))
                {
                    this.TimeTo = Convert.ToDateTime(value);
                }

                if (!this.IsTimeModeRepeatEvery)
                {
                    this.IsTimeModeRepeatEvery = true;
                }

                if (!this.IsTimeToUsed)
                {
                    this.IsTimeToUsed = true;
                }

                RaisePropertyChanged("TimeToProxy");
            }
        }

        public bool IsTimeFromUsed
        {
            get
            {
                return this.TimeFrom != DateTime.MinValue;
            }

            set
            {
                if (!value)
                {
                    this.TimeFrom = DateTime.MinValue;
                }
                else
                {
                    this.TimeFrom = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
                }

                RaisePropertyChanged("TimeFromProxy");
                RaisePropertyChanged("IsTimeFromUsed"); 
            }
        }

        public bool IsTimeToUsed
        {
            get
            {
                return this.TimeTo != DateTime.MinValue;
            }

            set
            {
                if (!value)
                {
                    this.TimeTo = DateTime.MinValue;
                }
                else
                {
                    this.TimeTo = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 17, 0, 0);
                }

                RaisePropertyChanged("TimeToProxy");
                RaisePropertyChanged("IsTimeToUsed");
            }
        }

        public bool IsTimeModeOnceADay
        {
            get
            {
                return this.TimeMode == TimeMode.OncePerDay;
            }

            set
            {
                if (value)
                {
                    this.TimeMode = TimeMode.OncePerDay;
                    this.RaisePropertyChanged("IsTimeModeOnceADay");
                }
            }
        }

        public bool IsTimeModeRepeatEvery
        {
            get
            {
                return this.TimeMode == TimeMode.RepeatEvery;
            }

            set
            {
                if (value)
                {
                    this.TimeMode = TimeMode.RepeatEvery;
                    this.RaisePropertyChanged("IsTimeModeRepeatEvery");
                }
            }
        }

        public bool IsWorkdays
        {
            get
            {
                var val = this.GetDaysEnumFromString(this.DaysOfWeek);
                return (val & DaysEnum.Workdays) == DaysEnum.Workdays;
            }

            set
            {
                if (value)
                {
                    this.DaysOfWeek = GetStringFromDaysOfEnum(DaysEnum.Workdays);
                }
            }
        }

        public RepeatEveryList RepeatEveryListItem
        {
            get
            {

                var repeat = this.RepeatEveryWhat == RepeatEveryMode.Hours ? RepeatEvery * 60 : RepeatEvery;

                // special case, 
                if (repeat == 0) 
                {
                    return RepeatEveryList.OneHour;
                }

                // If it's not found, fall back to the first lesser option
                var values = EvroLix.ScheduledTasks.Common.Helpers.EnumAdapter.GetValues<RepeatEveryList>().Cast<int>();
                var foundValues = values.Where(value => value == repeat).ToList();
                int? foundValue = null;

                if (foundValues.Count == 0)
                {
                    var lesserValues = values.Where(repeatValue => repeatValue <= repeat);
                    if (!lesserValues.Any())
                    {
                        var greaterValues = values.Where(repeatValue => repeatValue >= repeat);
                        foundValue = greaterValues.First();
                    }
                    else
                    {
                        foundValue = lesserValues.First();
                    }

                    if (foundValue == null)
                    {
                        return RepeatEveryList.OneHour;
                    }
                }
                else
                {
                    foundValue = foundValues[0];
                }


                return (RepeatEveryList)Enum.Parse(typeof(RepeatEveryList), Enum.GetName(typeof(RepeatEveryList), foundValue), true);
            }

            set
            {
                var repeat = (int)value;
                if (!this.IsTimeModeRepeatEvery)
                {
                    this.IsTimeModeRepeatEvery = true;
                }

                if (repeat > 59)
                {
                    this.RepeatEvery = repeat / 60;
                    this.RepeatEveryWhat = RepeatEveryMode.Hours;
                }
                else
                {
                    this.RepeatEveryWhat = RepeatEveryMode.Minutes;
                    this.RepeatEvery = repeat;
                }
            }
        }

        private DaysEnum GetDaysEnumFromString(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return DaysEnum.None; 
            }

            var retVal = DaysEnum.None; 
            var splitStrings = value.Split(',');
            foreach (var day in splitStrings)
            {
                switch (day) 
                {
                    case "1":
                        retVal = retVal | DaysEnum.Monday;
                        break; 
                    case "2":
                        retVal = retVal | DaysEnum.Tuesday;
                        break;
                    case "3":
                        retVal = retVal | DaysEnum.Wednesday;
                        break;
                    case "4":
                        retVal = retVal | DaysEnum.Thursday;
                        break;
                    case "5":
                        retVal = retVal | DaysEnum.Friday;
                        break;
                    case "6":
                        retVal = retVal | DaysEnum.Saturday;
                        break;
                    case "0":
                    case "7":
                        retVal = retVal | DaysEnum.Sunday;
                        break;
                }
            }

            if (retVal != DaysEnum.None)
            {
                retVal = retVal & DaysEnum.All;
            }

            return retVal; 
        }

        private string GetStringFromDaysOfEnum(DaysEnum value)
        {
            if (value == DaysEnum.None)
            {
                return string.Empty; 
            }

            var builder = new StringBuilder();
            
            if ((value & DaysEnum.Monday) == DaysEnum.Monday)
            {
                builder.Append("1,");
            }
            if ((value & DaysEnum.Tuesday) == DaysEnum.Tuesday)
            {
                builder.Append("2,");
            }
            if ((value & DaysEnum.Wednesday) == DaysEnum.Wednesday)
            {
                builder.Append("3,");
            }
            if ((value & DaysEnum.Thursday) == DaysEnum.Thursday)
            {
                builder.Append("4,");
            }
            if ((value & DaysEnum.Friday) == DaysEnum.Friday)
            {
                builder.Append("5,");
            }
            if ((value & DaysEnum.Saturday) == DaysEnum.Saturday)
            {
                builder.Append("6,");
            }
            if ((value & DaysEnum.Sunday) == DaysEnum.Sunday)
            {
                builder.Append("7,");
            }

            return builder.ToString();
        }

        public DaysEnum DaysOfWeekEnum
        {
            get
            {
                var val = GetDaysEnumFromString(this.DaysOfWeek);
                return val; 
            }

            set
            {
                this.DaysOfWeek = this.GetStringFromDaysOfEnum(value);
                if (this.DaysMode != DaysMode.DaysOfWeek)
                {
                    this.IsDaysModeDaysOfWeek = true;
                }
            }
        }

        private bool HasDay(DaysEnum value)
        {
            return (DaysOfWeekEnum & value) == value;
        }

        private void AddDay(DaysEnum value)
        {
            DaysOfWeekEnum = DaysOfWeekEnum | value;
            this.ValidateDaysOfWeek(); 
            this.RaisePropertyChangedForDaysOfWeekFields();
        }

        /// <summary>
        /// Removes the day. 
        /// </summary>
        /// <param name="value">The value.</param>
        private void RemoveDay(DaysEnum value)
        {
            DaysOfWeekEnum = (DaysEnum)((int)DaysOfWeekEnum & (0xFE - (int)value));
            this.ValidateDaysOfWeek(); 
            this.RaisePropertyChangedForDaysOfWeekFields();
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> has days.
        /// </summary>
        /// <value>
        /// <c>true</c> if it has days, otherwise <c>false</c>.
        /// </value>
        public bool HasDays
        {
            get
            {
                return this.HasDaysOfWeekFriday
                    || this.HasDaysOfWeekMonday
                    || this.HasDaysOfWeekSaturday
                    || this.HasDaysOfWeekSunday
                    || this.HasDaysOfWeekThursday
                    || this.HasDaysOfWeekTuesday
                    || this.HasDaysOfWeekWednesday;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is monday.
        /// </summary>
        /// <value><c>true</c> if monday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekMonday
        {
            get
            {
                return this.HasDay(DaysEnum.Monday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Monday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Monday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is tuesday.
        /// </summary>
        /// <value><c>true</c> if tuesday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekTuesday
        {
            get
            {
                return this.HasDay(DaysEnum.Tuesday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Tuesday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Tuesday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is wednesday.
        /// </summary>
        /// <value><c>true</c> if wednesday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekWednesday
        {
            get
            {
                return this.HasDay(DaysEnum.Wednesday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Wednesday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Wednesday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is thursday.
        /// </summary>
        /// <value><c>true</c> if thursday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekThursday
        {
            get
            {
                return this.HasDay(DaysEnum.Thursday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Thursday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Thursday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is friday.
        /// </summary>
        /// <value><c>true</c> if friday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekFriday
        {
            get
            {
                return this.HasDay(DaysEnum.Friday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Friday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Friday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is saturday.
        /// </summary>
        /// <value><c>true</c> if saturday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekSaturday
        {
            get
            {
                return this.HasDay(DaysEnum.Saturday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Saturday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Saturday);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is sunday.
        /// </summary>
        /// <value><c>true</c> if sunday; otherwise, <c>false</c>.</value>
        public bool HasDaysOfWeekSunday
        {
            get
            {
                return this.HasDay(DaysEnum.Sunday);
            }

            set
            {
                if (value)
                {
                    this.AddDay(DaysEnum.Sunday);
                }
                else
                {
                    this.RemoveDay(DaysEnum.Sunday);
                }
            }
        }

        public int DaysEveryProxy
        {
            get
            {
                return this.DaysEvery;
            }

            set
            {
                this.DaysEvery = value;
                if (!this.IsDaysModeEveryPeriod)
                {
                    this.IsDaysModeEveryPeriod = true;
                }
            }
        }

        public DaysEnum DaysEveryItem
        {
            get
            {
                return GetDaysEnumFromString(this.DaysEveryWhat + ",");
            }

            set
            {
                var val = this.GetStringFromDaysOfEnum(value);
                if (string.IsNullOrEmpty(val))
                {
                    this.DaysEveryWhat = 0; 
                    return;
                }

                // ValueName for this is the day; so find the first letter from the string, and then convert it to an integer. 
                val = val.Substring(0, 1);

                this.DaysEveryWhat = Convert.ToInt32(val);

                if (!this.IsDaysModeEveryPeriod)
                {
                    this.IsDaysModeEveryPeriod = true;
                }
            }
        }

        public bool IsMonthsModeEveryMonth
        {
            get
            {
                return this.MonthsMode == EvroLix.ScheduledTasks.ScheduledTasksService.MonthsMode.EveryMonth; 
            }

            set
            {
                if (value)
                {
                    this.MonthsMode = EvroLix.ScheduledTasks.ScheduledTasksService.MonthsMode.EveryMonth;
                }
                else
                {
                    this.MonthsMode = EvroLix.ScheduledTasks.ScheduledTasksService.MonthsMode.MonthsOfYear; 
                }

                this.RaisePropertyChanged("HasMonthsApril");
                this.RaisePropertyChanged("HasMonthsAugust");
                this.RaisePropertyChanged("HasMonthsDecember");
                this.RaisePropertyChanged("HasMonthsFebruary");
                this.RaisePropertyChanged("HasMonthsJanuary");
                this.RaisePropertyChanged("HasMonthsJuly");
                this.RaisePropertyChanged("HasMonthsJune");
                this.RaisePropertyChanged("HasMonthsMarch");
                this.RaisePropertyChanged("HasMonthsMay");
                this.RaisePropertyChanged("HasMonthsNovember");
                this.RaisePropertyChanged("HasMonthsOctober");
                this.RaisePropertyChanged("HasMonthsSeptember");

                this.ValidateMonthsOfYear(); 
            }
        }

        public MonthsEnum MonthsEnum
        {
            get
            {
                if (string.IsNullOrEmpty(this.Months))
                {
                    return MonthsEnum.None; 
                }

                var retVal = MonthsEnum.None; 
                var splitStrings = this.Months.Split(',');
                foreach (var month in splitStrings)
                {
                    switch (month) 
                    {
                        case "1":
                            retVal = retVal | MonthsEnum.January;
                            break; 
                        case "2":
                            retVal = retVal | MonthsEnum.February;
                            break;
                        case "3":
                            retVal = retVal | MonthsEnum.March;
                            break;
                        case "4":
                            retVal = retVal | MonthsEnum.April;
                            break;
                        case "5":
                            retVal = retVal | MonthsEnum.May;
                            break;
                        case "6":
                            retVal = retVal | MonthsEnum.June;
                            break;
                        case "7":
                            retVal = retVal | MonthsEnum.July;
                            break;
                        case "8":
                            retVal = retVal | MonthsEnum.August;
                            break;
                        case "9":
                            retVal = retVal | MonthsEnum.September;
                            break;
                        case "10":
                            retVal = retVal | MonthsEnum.October;
                            break;
                        case "11":
                            retVal = retVal | MonthsEnum.November;
                            break;
                        case "12":
                            retVal = retVal | MonthsEnum.December;
                            break;
                    }
                }

                if (retVal != MonthsEnum.None)
                {
                    retVal = retVal & MonthsEnum.All;
                }

                return retVal; 
            }

            set
            {
                if (value == MonthsEnum.None)
                {
                    this.Months = string.Empty; 
                    return;
                }

                StringBuilder builder = new StringBuilder(); 
                if ((value & MonthsEnum.January) == MonthsEnum.January)
                {
                    builder.Append("1,");
                }
                if ((value & MonthsEnum.February) == MonthsEnum.February)
                {
                    builder.Append("2,");
                }
                if ((value & MonthsEnum.March) == MonthsEnum.March)
                {
                    builder.Append("3,");
                }
                if ((value & MonthsEnum.April) == MonthsEnum.April)
                {
                    builder.Append("4,");
                }
                if ((value & MonthsEnum.May) == MonthsEnum.May)
                {
                    builder.Append("5,");
                }
                if ((value & MonthsEnum.June) == MonthsEnum.June)
                {
                    builder.Append("6,");
                }
                if ((value & MonthsEnum.July) == MonthsEnum.July)
                {
                    builder.Append("7,");
                }
                if ((value & MonthsEnum.August) == MonthsEnum.August)
                {
                    builder.Append("8,");
                }
                if ((value & MonthsEnum.September) == MonthsEnum.September)
                {
                    builder.Append("9,");
                }
                if ((value & MonthsEnum.October) == MonthsEnum.October)
                {
                    builder.Append("10,");
                }
                if ((value & MonthsEnum.November) == MonthsEnum.November)
                {
                    builder.Append("11,");
                }
                if ((value & MonthsEnum.December) == MonthsEnum.December)
                {
                    builder.Append("12,");
                }

                this.Months = builder.ToString(); 
            }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> has months.
        /// </summary>
        /// <value>
        /// <c>true</c> if it has months, otherwise <c>false</c>.
        /// </value>
        public bool HasMonths
        {
            get
            {
                return this.HasMonthsApril 
                    || this.HasMonthsAugust 
                    || this.HasMonthsDecember 
                    || this.HasMonthsFebruary 
                    || this.HasMonthsJanuary 
                    || this.HasMonthsJuly 
                    || this.HasMonthsJune 
                    || this.HasMonthsMarch 
                    || this.HasMonthsMay 
                    || this.HasMonthsNovember 
                    || this.HasMonthsOctober 
                    || this.HasMonthsSeptember;
            }
        }

        /// <summary>
        /// Determines whether the specified value has month.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>
        /// 	<c>true</c> if the specified value has month; otherwise, <c>false</c>.
        /// </returns>
        private bool HasMonth(MonthsEnum value)
        {
            return (this.MonthsEnum & value) == value;
        }

        /// <summary>
        /// Adds the month.
        /// </summary>
        /// <param name="value">The value.</param>
        private void AddMonth(MonthsEnum value)
        {
            MonthsEnum = MonthsEnum | value;
            if (this.IsMonthsModeEveryMonth)
            {
                this.IsMonthsModeEveryMonth = false;
                this.RaisePropertyChanged("IsMonthsModeEveryMonth");
            }

            this.ValidateMonthsOfYear(); 
        }

        /// <summary>
        /// Removes the month.
        /// </summary>
        /// <param name="value">The value.</param>
        private void RemoveMonth(MonthsEnum value)
        {
            MonthsEnum = (MonthsEnum)((int)MonthsEnum & (0x1FFE - (int)value));

            if (this.IsMonthsModeEveryMonth)
            {
                this.IsMonthsModeEveryMonth = false;
                this.RaisePropertyChanged("IsMonthsModeEveryMonth");
            }

            this.ValidateMonthsOfYear(); 
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is January.
        /// </summary>
        /// <value><c>true</c> if has January; otherwise, <c>false</c>.</value>
        public bool HasMonthsJanuary
        {
            get
            {
                return this.HasMonth(MonthsEnum.January);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.January);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.January);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is February.
        /// </summary>
        /// <value><c>true</c> if has February; otherwise, <c>false</c>.</value>
        public bool HasMonthsFebruary
        {
            get
            {
                return this.HasMonth(MonthsEnum.February);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.February);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.February);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is March.
        /// </summary>
        /// <value><c>true</c> if has March; otherwise, <c>false</c>.</value>
        public bool HasMonthsMarch
        {
            get
            {
                return this.HasMonth(MonthsEnum.March);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.March);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.March);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is April.
        /// </summary>
        /// <value><c>true</c> if has April; otherwise, <c>false</c>.</value>
        public bool HasMonthsApril
        {
            get
            {
                return this.HasMonth(MonthsEnum.April);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.April);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.April);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is May.
        /// </summary>
        /// <value><c>true</c> if has May; otherwise, <c>false</c>.</value>
        public bool HasMonthsMay
        {
            get
            {
                return this.HasMonth(MonthsEnum.May);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.May);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.May);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is June.
        /// </summary>
        /// <value><c>true</c> if has June; otherwise, <c>false</c>.</value>
        public bool HasMonthsJune
        {
            get
            {
                return this.HasMonth(MonthsEnum.June);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.June);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.June);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is July.
        /// </summary>
        /// <value><c>true</c> if has July; otherwise, <c>false</c>.</value>
        public bool HasMonthsJuly
        {
            get
            {
                return this.HasMonth(MonthsEnum.July);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.July);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.July);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is August.
        /// </summary>
        /// <value><c>true</c> if has August; otherwise, <c>false</c>.</value>
        public bool HasMonthsAugust
        {
            get
            {
                return this.HasMonth(MonthsEnum.August);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.August);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.August);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is September.
        /// </summary>
        /// <value><c>true</c> if has September; otherwise, <c>false</c>.</value>
        public bool HasMonthsSeptember
        {
            get
            {
                return this.HasMonth(MonthsEnum.September);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.September);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.September);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is October.
        /// </summary>
        /// <value><c>true</c> if has October; otherwise, <c>false</c>.</value>
        public bool HasMonthsOctober
        {
            get
            {
                return this.HasMonth(MonthsEnum.October);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.October);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.October);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is November.
        /// </summary>
        /// <value><c>true</c> if has November; otherwise, <c>false</c>.</value>
        public bool HasMonthsNovember
        {
            get
            {
                return this.HasMonth(MonthsEnum.November);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.November);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.November);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this <see cref="ScheduledTaskCronDefinition"/> is December.
        /// </summary>
        /// <value><c>true</c> if has December; otherwise, <c>false</c>.</value>
        public bool HasMonthsDecember
        {
            get
            {
                return this.HasMonth(MonthsEnum.December);
            }

            set
            {
                if (value)
                {
                    this.AddMonth(MonthsEnum.December);
                }
                else
                {
                    this.RemoveMonth(MonthsEnum.December);
                }
            }
        }

        public Visibility ShowNoDaySelectedError
        {
            get
            {
                if (!this.HasDays && this.IsDaysModeDaysOfWeek)
                {
                    return Visibility.Visible; 
                }

                return Visibility.Collapsed;
            }
        }

        public Visibility ShowNoMonthSelectedError
        {
            get
            {
                if (!this.HasMonths && !this.IsMonthsModeEveryMonth)
                {
                    return Visibility.Visible; 
                }

                return Visibility.Collapsed;
            }
        }

        public bool IsDaysModeEveryDay
        {
            get
            {
                return this.DaysModeProxy == DaysMode.EveryDay; 
            }

            set
            {
                if (value)
                {
                    this.DaysModeProxy = DaysMode.EveryDay;
                    this.RaisePropertyChanged("IsDaysModeEveryDay");
                }
            }
        }

        public bool IsDaysModeEveryPeriod
        {
            get
            {
                return this.DaysModeProxy == DaysMode.EveryPeriod;
            }

            set
            {
                if (value)
                {
                    this.DaysModeProxy = DaysMode.EveryPeriod; 
                    this.RaisePropertyChanged("IsDaysModeEveryPeriod");
                }
            }
        }

        public bool IsDaysModeDaysOfWeek
        {
            get
            {
                return this.DaysModeProxy == DaysMode.DaysOfWeek;
            }

            set
            {
                if (value)
                {
                    this.DaysModeProxy = DaysMode.DaysOfWeek;
                    this.RaisePropertyChanged("IsDaysModeDaysOfWeek");
                    ValidateDaysOfWeek();
                }
            }
        }

        private void RaisePropertyChangedForDaysOfWeekFields()
        {
            this.RaisePropertyChanged("IsDaysModeDaysOfWeek");
            this.RaisePropertyChanged("HasDaysOfWeekMonday");
            this.RaisePropertyChanged("HasDaysOfWeekTuesday");
            this.RaisePropertyChanged("HasDaysOfWeekWednesday");
            this.RaisePropertyChanged("HasDaysOfWeekThursday");
            this.RaisePropertyChanged("HasDaysOfWeekFriday");
            this.RaisePropertyChanged("HasDaysOfWeekSaturday");
            this.RaisePropertyChanged("HasDaysOfWeekSunday");
        }

        public bool IsDaysModeDaysOfMonth
        {
            get
            {
                return this.DaysModeProxy == DaysMode.DaysOfMonth;
            }

            set
            {
                if (value)
                {
                    this.DaysModeProxy = DaysMode.DaysOfMonth;
                    this.RaisePropertyChanged("IsDaysModeDaysOfMonth");
                }
            }
        }

        public DaysMode DaysModeProxy
        {
            get
            {
                return this.DaysMode;
            }

            set 
            {
                this.DaysMode = value;
                this.ValidateDaysOfWeek(); 
            }
        }
        #endregion

        #region INotifyDataInfo members

        /// <summary>
        /// Occurs when the validation errors have changed for a property or for the entire entity.
        /// </summary>
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged
        {
            add
            {
                System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> eventHandler = ErrorsChangedEventHandler;
                System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> value2 = (System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs>)System.Delegate.Combine(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs>>(ref ErrorsChangedEventHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }

            remove
            {
                System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> eventHandler = ErrorsChangedEventHandler;
                System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> eventHandler2;
                do
                {
                    eventHandler2 = eventHandler;
                    System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs> value2 = (System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs>)System.Delegate.Remove(eventHandler2, value);
                    eventHandler = System.Threading.Interlocked.CompareExchange<System.EventHandler<System.ComponentModel.DataErrorsChangedEventArgs>>(ref ErrorsChangedEventHandler, value2, eventHandler2);
                }
                while ((object)eventHandler != (object)eventHandler2);
            }
        }

        public System.Collections.IEnumerable GetErrors(string propertyName)
        {
            return _validator.GetErrors(propertyName);
        }

        public bool HasErrors
        {
            get
            {
                return _validator.HasErrors;
            }
        }
        #endregion

        #region Validation
        /// <summary>
        /// Validates the days of month.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateDaysOfMonthProxy(string value)
        {
            var isValid = _validator.Required("DaysOfMonthProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_DAYSOFMONTH, value);
            if (!isValid)
            {
                return false;
            }

            return _validator.ValidateDaysPerMonth("DaysOfMonthProxy", value);
        }

        /// <summary>
        /// Validates the once per day.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateOncePerDayProxy(DateTime? value)
        {
            return _validator.Required("OncePerDayProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_ONCEPERDAY, value);
        }

        /// <summary>
        /// Validates the months of year.
        /// </summary>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateMonthsOfYear()
        {
            RaisePropertyChanged("ShowNoMonthSelectedError");
            return _validator.Required("ShowNoMonthSelectedError", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_MONTHSOFYEAR, !HasMonths);
        }

        /// <summary>
        /// Validates the days of week.
        /// </summary>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateDaysOfWeek()
        {
            RaisePropertyChanged("ShowNoDaySelectedError");
            return _validator.Required("ShowNoDaySelectedError", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_DAYSOFWEEK, !HasDays);
        }

        /// <summary>
        /// Validates the time from.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateTimeFrom(DateTime? value)
        {
            if (!IsTimeFromUsed)
            {
                return true; 
            }
            return _validator.Required("TimeFromProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_TIMEFROM, value);
        }

        /// <summary>
        /// Validates the time to.
        /// </summary>
        /// <param name="value">The value.</param>
        /// <returns>Returns true if successfull; otherwise false.</returns>
        private bool ValidateTimeTo(DateTime? value)
        {
            if (!IsTimeToUsed)
            {
                return true; 
            }
            return _validator.Required("TimeToProxy", EvroLix.ScheduledTasks.Resources.ScheduledTasksEditorStrings.VALIDATION_REQUIRED_TIMETO, value);
        }

        public bool Validate()
        {
            _validator.Clear();
            bool retVal = true;
            if (this.IsDaysModeDaysOfWeek)
            {
                retVal &= ValidateDaysOfWeek();
            }
            else if (this.IsDaysModeDaysOfMonth)
            {
                retVal &= ValidateDaysOfMonthProxy(DaysOfMonthProxy); 
            }

            if (!this.IsMonthsModeEveryMonth)
            {
                retVal &= ValidateMonthsOfYear(); 
            }

            if (this.IsTimeModeOnceADay)
            {
                retVal &= ValidateOncePerDayProxy(OncePerDayProxy);
            }

            return retVal;
        }
        #endregion

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysEvery {
            get {
                return this.DaysEveryField;
            }
            set {
                if ((this.DaysEveryField.Equals(value) != true)) {
                    this.DaysEveryField = value;
                    this.RaisePropertyChanged("DaysEvery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DaysEveryWhat {
            get {
                return this.DaysEveryWhatField;
            }
            set {
                if ((this.DaysEveryWhatField.Equals(value) != true)) {
                    this.DaysEveryWhatField = value;
                    this.RaisePropertyChanged("DaysEveryWhat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.DaysMode DaysMode {
            get {
                return this.DaysModeField;
            }
            set {
                if ((this.DaysModeField.Equals(value) != true)) {
                    this.DaysModeField = value;
                    this.RaisePropertyChanged("DaysMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DaysOfMonth {
            get {
                return this.DaysOfMonthField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysOfMonthField, value) != true)) {
                    this.DaysOfMonthField = value;
                    this.RaisePropertyChanged("DaysOfMonth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DaysOfWeek {
            get {
                return this.DaysOfWeekField;
            }
            set {
                if ((object.ReferenceEquals(this.DaysOfWeekField, value) != true)) {
                    this.DaysOfWeekField = value;
                    this.RaisePropertyChanged("DaysOfWeek");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Months {
            get {
                return this.MonthsField;
            }
            set {
                if ((object.ReferenceEquals(this.MonthsField, value) != true)) {
                    this.MonthsField = value;
                    this.RaisePropertyChanged("Months");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.MonthsMode MonthsMode {
            get {
                return this.MonthsModeField;
            }
            set {
                if ((this.MonthsModeField.Equals(value) != true)) {
                    this.MonthsModeField = value;
                    this.RaisePropertyChanged("MonthsMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime OncePerDay {
            get {
                return this.OncePerDayField;
            }
            set {
                if ((this.OncePerDayField.Equals(value) != true)) {
                    this.OncePerDayField = value;
                    this.RaisePropertyChanged("OncePerDay");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RepeatEvery {
            get {
                return this.RepeatEveryField;
            }
            set {
                if ((this.RepeatEveryField.Equals(value) != true)) {
                    this.RepeatEveryField = value;
                    this.RaisePropertyChanged("RepeatEvery");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.RepeatEveryMode RepeatEveryWhat {
            get {
                return this.RepeatEveryWhatField;
            }
            set {
                if ((this.RepeatEveryWhatField.Equals(value) != true)) {
                    this.RepeatEveryWhatField = value;
                    this.RaisePropertyChanged("RepeatEveryWhat");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeFrom {
            get {
                return this.TimeFromField;
            }
            set {
                if ((this.TimeFromField.Equals(value) != true)) {
                    this.TimeFromField = value;
                    this.RaisePropertyChanged("TimeFrom");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public EvroLix.ScheduledTasks.ScheduledTasksService.TimeMode TimeMode {
            get {
                return this.TimeModeField;
            }
            set {
                if ((this.TimeModeField.Equals(value) != true)) {
                    this.TimeModeField = value;
                    this.RaisePropertyChanged("TimeMode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime TimeTo {
            get {
                return this.TimeToField;
            }
            set {
                if ((this.TimeToField.Equals(value) != true)) {
                    this.TimeToField = value;
                    this.RaisePropertyChanged("TimeTo");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler eventHandler = this.PropertyChangedEventHandler;
                System.ComponentModel.PropertyChangedEventHandler eventHandler2;
                do {
                    eventHandler2 = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventHandler2, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEventHandler, value2, eventHandler2);
                }
                    while (((object)eventHandler != (object)eventHandler2));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler eventHandler = this.PropertyChangedEventHandler;
                System.ComponentModel.PropertyChangedEventHandler eventHandler2;
                do {
                    eventHandler2 = eventHandler;
                    System.ComponentModel.PropertyChangedEventHandler value2 = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventHandler2, value)));
                    eventHandler = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEventHandler, value2, eventHandler2);
                }
                    while (((object)eventHandler != (object)eventHandler2));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            if ((this.PropertyChangedEventHandler != null)) {
                this.PropertyChangedEventHandler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}

#pragma warning restore 1591
