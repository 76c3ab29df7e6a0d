/*
 * Builds six-field cron expressions, seconds first, from a schedule of months, days and times, and
 * stores that schedule as XML through the XmlSetting base. GetCron takes the month and day fields
 * from the mode properties. For a single daily time it emits one line. For a repeating time it
 * steps from TimeFrom to TimeTo to list every occurrence, groups them by hour, merges groups that
 * have equal minute lists, and renders one expression per group. Load and Save must use the same
 * element layout, and the base Reload runs LoadDefaults before every load.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using System.Xml.Serialization;
using QuateTo.Tools.Xml;

namespace EltaNor.Common
{
    [DataContract]
    public sealed class CronDefinition : XmlSetting
    {
        /// <summary>
        /// Calls LoadDefaults itself because this path does not go through the base Reload.
        /// </summary>
        public CronDefinition()
        {
            LoadDefaults();
        }

        /// <summary>
        /// The base constructor runs Reload, which calls this class's LoadDefaults and Load
        /// overrides before this body runs, so nothing more is needed here.
        /// </summary>
        public CronDefinition(string xml): base(xml)
        {
        }

        #region Values
        [DataMember]
        public MonthsMode MonthsMode { get; set; }

        [DataMember]
        public string Months { get; set; }

        [DataMember]
        public DaysMode DaysMode { get; set; }

        [DataMember]
        public string DaysOfMonth { get; set; }

        /// <summary>
        /// DaysEvery and DaysEveryWhat are used only in EveryPeriod day mode. DaysEveryWhat is the
        /// weekday number (0 to 7) and DaysEvery is written after '#', so 1 and 2 give "MON#2".
        /// </summary>
        [DataMember]
        public int DaysEvery { get; set; }

        [DataMember]
        public int DaysEveryWhat { get; set; }

        [DataMember]
        public string DaysOfWeek { get; set; }

        [DataMember]
        public TimeMode TimeMode { get; set; }

        /// <summary>
        /// Only the hour and minute are used, for TimeMode.OncePerDay; the date part is ignored.
        /// </summary>
        [DataMember]
        public DateTime OncePerDay { get; set; }

        /// <summary>
        /// Step size in minutes or hours, depending on RepeatEveryWhat; it is also the '/step' part
        /// of the generated fields.
        /// </summary>
        [DataMember]
        public int RepeatEvery { get; set; }

        [DataMember]
        public RepeatEveryMode RepeatEveryWhat { get; set; }

        /// <summary>
        /// DateTime.MinValue means unset: GetOccurences then starts at 00:00 and ends at 23:59.
        /// </summary>
        [DataMember]
        public DateTime TimeFrom { get; set; }

        [DataMember]
        public DateTime TimeTo { get; set; }
        #endregion

        static string GetDayOfWeekConstant(int num)
        {
            // 0 or 7 => SUN
            // 1 => MON
            // 2 => TUE
            // 3 => WED
            // 4 => THU
            // 5 => FRI
            // 6 => SAT
            switch (num)
            {
                case 0:
                case 7:
                    return "SUN";
                case 1:
                    return "MON";
                case 2:
                    return "TUE";
                case 3:
                    return "WED";
                case 4:
                    return "THU";
                case 5:
                    return "FRI";
                case 6:
                    return "SAT";
                default:
                    // Any number outside 0 to 7 throws, and the exception reaches the caller of
                    // GetCron in EveryPeriod and DaysOfWeek modes.
                    throw new ArgumentException();
            }
        }

        /// <summary>
        /// Turns a comma-separated list into day names. Numeric items become names, other items are
        /// copied unchanged and empty items are dropped, so "1,,3,FRI" gives "MON,WED,FRI"; null or
        /// empty input gives an empty string.
        /// </summary>
        static string GetDayOfWeekConstant(string val)
        {
            StringBuilder days = new StringBuilder();
            if (!string.IsNullOrEmpty(val))
            {
                string[] parts = val.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                int num;
                foreach (var number in parts)
                {
                    if (days.Length > 0)
                        days.Append(",");
                    days.Append(int.TryParse(number, out num) ? GetDayOfWeekConstant(num) : number);
                }
            }
            return days.ToString();
        }

        /// <summary>
        /// The times for one cron line: the hours that share the same minute list.
        /// </summary>
        class Range
        {
            public List<int> Hours { get; set; }
            public List<int> Minutes { get; set; }
        }
        /// <summary>
        /// A point in the day that can pass hour 23 while stepping; IsLesserThan then reports it as
        /// past the end, because the end hour never exceeds 23.
        /// </summary>
        class Occurence
        {
            public int Hour { get; set; }
            public int Minute { get; set; }
            public bool AddMinutes(int value, Occurence last)
            {
                // Carries whole hours out of the minute sum. For example, minute 50 plus 15 gives
                // 65, so the hour rises by 1 and the minute becomes 5.
                if (Minute + value > 59)
                {
                    Hour += (Minute + value) / 60;
                    Minute = (Minute + value) % 60;
                }
                else
                    Minute += value;
                return IsLesserThan(last);
            }
            public bool AddHours(int hours, Occurence last)
            {
                Hour += hours;
                return IsLesserThan(last);
            }
            /// <summary>
            /// True when this time is at or before last, so an occurrence exactly at the end time
            /// is still kept.
            /// </summary>
            bool IsLesserThan(Occurence last)
            {
                if (Hour > last.Hour) return false;
                return Hour != last.Hour || Minute <= last.Minute;
            }
        }

        public IEnumerable<string> GetCron()
        {
            List<string> result = new List<string>();
            // In the other month mode, Months is copied as written.
            string months = MonthsMode == MonthsMode.EveryMonth ? "*" : Months;
            string daysOfMonth;
            string daysOfWeek;
            switch (DaysMode)
            {
                case DaysMode.EveryDay:
                    daysOfMonth = "*";
                    daysOfWeek = "?";
                    break;
                case DaysMode.DaysOfMonth:
                    daysOfMonth = DaysOfMonth;
                    daysOfWeek = "?";
                    break;
                case DaysMode.EveryPeriod:
                    daysOfMonth = "?";
                    // For example, DaysEveryWhat 1 and DaysEvery 2 give "MON#2"; the day-of-month
                    // field is "?" because the two day fields are never both set.
                    daysOfWeek = string.Format("{0}#{1}", GetDayOfWeekConstant(DaysEveryWhat), DaysEvery);
                    break;
                case DaysMode.DaysOfWeek:
                    daysOfMonth = "?";
                    daysOfWeek = GetDayOfWeekConstant(DaysOfWeek);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            switch (TimeMode)
            {
                case TimeMode.OncePerDay:
                    // Seconds are fixed at 0 and only the hour and minute of OncePerDay are used,
                    // so 07:30 with every day and every month gives "0 30 7 * * ?".
                    result.Add(string.Format("0 {0} {1} {2} {3} {4}", OncePerDay.Minute, OncePerDay.Hour, daysOfMonth, months, daysOfWeek));
                    break;
                case TimeMode.RepeatEvery:
                    IEnumerable<Occurence> occurences = GetOccurences();
                    List<Range> ranges = CreateRanges(occurences);
                    CompactRanges(ranges);
                    // Emits one expression per range after merging. For example, every 30 minutes
                    // from 08:00 to 10:30 merges into hours 8, 9 and 10 with minutes 0 and 30, and
                    // gives "0 0/30 8-10 * * ?".
                    foreach (var range in ranges)
                        switch (RepeatEveryWhat)
                        {
                            case RepeatEveryMode.Minutes:
                                result.Add(string.Format("0 {0} {1} {2} {3} {4}", GetTime(range.Minutes, 59), CompactValues(range.Hours), daysOfMonth, months, daysOfWeek));
                                break;
                            case RepeatEveryMode.Hours:
                                // In hour mode every occurrence keeps the start minute, so all
                                // ranges merge into one. For example, every 2 hours from 08:15 to
                                // 13:00 gives hours 8, 10 and 12 and the line "0 15 8-12/2 * * ?".
                                result.Add(string.Format("0 {0} {1} {2} {3} {4}",CompactValues(range.Minutes), GetTime(range.Hours, 23), daysOfMonth, months, daysOfWeek));
                                break;
                            default:
                                throw new ArgumentOutOfRangeException();
                        }
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
            return result;
        }

        #region XML Load/Save
        /// <summary>
        /// DateTime.MinValue in the time fields is the unset marker read by GetOccurences; with
        /// these values GetCron gives "0 0 0 * * ?".
        /// </summary>
        protected override void LoadDefaults()
        {
            MonthsMode = MonthsMode.EveryMonth;
            Months = "";
            DaysMode = DaysMode.EveryDay;
            DaysOfMonth = "";
            DaysEvery = 0;
            DaysEveryWhat = 0;
            DaysOfWeek = "";
            TimeMode = TimeMode.OncePerDay;
            OncePerDay = DateTime.MinValue;
            RepeatEvery = 0;
            RepeatEveryWhat = RepeatEveryMode.Minutes;
            TimeFrom = DateTime.MinValue;
            TimeTo = DateTime.MinValue;
        }

        protected override bool Load(XmlLoader loader)
        {
            // Each of the three sections must exist or the load returns false; the base Reload
            // then applies the defaults again.
            if (!loader.SelectElement("Months")) return false;
            loader.ReadElement<string>(value => Months = value);
            // Save writes the Months text as element content with Mode as an attribute, and this
            // reads that same layout back.
            loader.ReadAttribute<MonthsMode>("Mode", value => MonthsMode = value);
            loader.UnselectElement();
            
            if (!loader.SelectElement("Days")) return false;
            loader.ReadAttribute<DaysMode>("Mode", value => DaysMode = value);
            loader.ReadElement<string>("DaysOfMonth", value => DaysOfMonth = value);
            loader.ReadElement<int>("DaysEvery", value => DaysEvery = value);
            loader.ReadElement<int>("DaysEveryWhat", value => DaysEveryWhat = value);
            loader.ReadElement<string>("DaysOfWeek", value => DaysOfWeek = value);
            loader.UnselectElement();

            if (!loader.SelectElement("Time")) return false;
            loader.ReadAttribute<TimeMode>("Mode", value => TimeMode = value);
            loader.ReadElement<DateTime>("OncePerDay", value => OncePerDay = value);
            loader.ReadElement<int>("RepeatEvery", value => RepeatEvery = value);
            loader.ReadElement<RepeatEveryMode>("RepeatEveryWhat", value => RepeatEveryWhat = value);

            loader.ReadElement<DateTime>("TimeFrom", value => TimeFrom = value);
            loader.ReadElement<DateTime>("TimeTo", value => TimeTo = value); 
            loader.UnselectElement();

            
            return true;
        }

        protected override void Save(XmlBuilder builder)
        {
            // Enums are written as their integer values and read back as enum types in Load, so
            // the element names here must match those in Load.
            builder.AddElement("Months", "Mode", Months, (int) MonthsMode);
            
            builder.BeginElement("Days", "Mode", (int) DaysMode);
            builder.AddElement("DaysOfMonth", DaysOfMonth);
            builder.AddElement("DaysEvery", DaysEvery);
            builder.AddElement("DaysEveryWhat", DaysEveryWhat);
            builder.AddElement("DaysOfWeek", DaysOfWeek);
            builder.EndElement();

            builder.BeginElement("Time", "Mode", (int) TimeMode);
            builder.AddElement("OncePerDay", OncePerDay);
            builder.AddElement("RepeatEvery", RepeatEvery);
            builder.AddElement("RepeatEveryWhat", (int)RepeatEveryWhat);
            builder.AddElement("TimeFrom", TimeFrom);
            builder.AddElement("TimeTo", TimeTo);

            builder.EndElement();
        }
        #endregion

        /// <summary>
        /// Folds each range into the one before it when both have the same minute list, appending
        /// its hours. The index does not advance after a merge, so a run of equal neighbours all
        /// fold into the first; only neighbouring ranges are compared.
        /// </summary>
        static void CompactRanges(IList<Range> ranges)
        {
            int i = 1;
            while (i < ranges.Count)
            {
                if (CompareNumbers(ranges[i - 1].Minutes, ranges[i].Minutes) == 0)
                {
                    ranges[i - 1].Hours.AddRange(ranges[i].Hours);
                    ranges.RemoveAt(i);
                }
                else
                    i++;
            }
        }
            
        /// <summary>
        /// Starts a new range whenever the hour changes and otherwise adds the minute to the
        /// current range, so each range holds exactly one hour when created. For example, 08:00,
        /// 08:45 and 09:30 give {8: 0,45} and {9: 30}.
        /// </summary>
        static List<Range> CreateRanges(IEnumerable<Occurence> occurences)
        {
            List<Range> ranges = new List<Range>();
            foreach(var occurence in occurences)
            {
                if (ranges.Count == 0)
                {
                    ranges.Add(new Range());
                    ranges.Last().Hours = new List<int> {occurence.Hour};
                    ranges.Last().Minutes = new List<int> {occurence.Minute};
                }
                else
                {
                    if (ranges.Last().Hours.First() == occurence.Hour)
                        ranges.Last().Minutes.Add(occurence.Minute);
                    else
                    {
                        ranges.Add(new Range());
                        ranges.Last().Hours = new List<int> {occurence.Hour};
                        ranges.Last().Minutes = new List<int> {occurence.Minute};
                    }
                }
            }
            return ranges;
        }

        /// <summary>
        /// The start time is always the first occurrence. Each next one is a copy of the previous
        /// one stepped by RepeatEvery, and it is added only while it is at or before the end. For
        /// example, 08:00 to 10:00 every 45 minutes gives 08:00, 08:45 and 09:30, then stops at
        /// 10:15.
        /// </summary>
        IEnumerable<Occurence> GetOccurences()
        {
            List<Occurence> occurences = new List<Occurence>
                                                 {
                                                     new Occurence
                                                         {
                                                             Hour = TimeFrom == DateTime.MinValue ? 0 : TimeFrom.Hour,
                                                             Minute = TimeFrom == DateTime.MinValue ? 0 : TimeFrom.Minute
                                                         }
                                                 };
            Occurence last = new Occurence
                                 {
                                     Hour = TimeTo == DateTime.MinValue ? 23 : TimeTo.Hour,
                                     Minute = TimeTo == DateTime.MinValue ? 59 : TimeTo.Minute
                                 };
            bool finished;
            do
            {
                finished = false;
                // Works on a copy so that stepping does not change the stored previous occurrence.
                Occurence next = new Occurence {Hour = occurences.Last().Hour, Minute = occurences.Last().Minute};
                switch (RepeatEveryWhat)
                {
                    case RepeatEveryMode.Minutes:
                        if (!next.AddMinutes(RepeatEvery, last))
                            finished = true;
                        break;
                    case RepeatEveryMode.Hours:
                        if (!next.AddHours(RepeatEvery, last))
                            finished = true;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }
                if (finished)
                    break;
                occurences.Add(next);
            } while (true);
            return occurences;
        }

        /// <summary>
        /// Renders evenly stepped values as one cron field, with max at 59 for minutes or 23 for
        /// hours. A single value is written as is. If one more step would still fit within max, the
        /// list is bounded: 10, 20, 30, 40 every 10 gives "10-40/10". Otherwise it runs to the end
        /// of the field: 0, 45 every 45 gives "0/45", and a start of 0 with step 1 gives "*".
        /// </summary>
        string GetTime(ICollection<int> data, int max)
        {
            if (data.Count == 1)
                return data.First().ToString(CultureInfo.InvariantCulture);
            else if (data.Last() + RepeatEvery <= max)
                return string.Format("{0}-{1}/{2}", data.First(), data.Last(), RepeatEvery);
            else if (data.First() == 0 && RepeatEvery == 1)
                return "*";
            else
                return string.Format("{0}/{1}", data.First(), RepeatEvery);
        }

        /// <summary>
        /// Joins values so that runs of consecutive numbers collapse to a span; 1,2,3,5,7,8 gives
        /// "1-3,5,7-8" and empty input gives an empty string. previous starts at Int32.MaxValue,
        /// which wraps to MinValue under unchecked arithmetic when 1 is added, so the first value
        /// always starts a new item.
        /// </summary>
        static string CompactValues(IEnumerable<int> values)
        {
            StringBuilder builder = new StringBuilder();
            int previous = Int32.MaxValue;
            bool range = false;
            foreach(int current in values)
            {
                if (previous + 1 == current)
                {
                    range = true;
                    previous = current;
                }
                else
                {
                    if (range)
                    {
                        builder.Append('-');
                        builder.Append(previous);
                        range = false;
                    }
                    if (builder.Length > 0)
                        builder.Append(',');
                    builder.Append(current);
                    previous = current;
                }
            }
            if (range)
            {
                builder.Append('-');
                builder.Append(previous);                
            }
            return builder.ToString();
        }

        //returns negative integer if first is "lesser", 0 if is "equal", positive integer if first is "bigger"
        static int CompareNumbers(IList<int> first, IList<int> second)
        {            
            // Only whether the result is zero matters, to CompactRanges, and the lists it passes
            // come from CreateRanges, so they are not null.
            if (first == null && second == null)
                return 0;
            if (first == null)
                return -1;
            if (second == null)
                return 0;
            if (first.Count != second.Count)
                return first.Count - second.Count;
            
            for (int i = 0; i < first.Count; i++)
                if (first[i] != second[i])
                    return first[i] - second[i];
            return 0;
        }
    }
}
