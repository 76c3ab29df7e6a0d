/*
 * Holds the user's choice of which log IDs to show: a typed custom filter of IDs and ranges, plus
 * four named predefined ranges with checkboxes. ApplyFilter turns the current settings into the
 * active ID and range lists, and IsNotFilteredOut tests only those active lists. Changes to the
 * text, flags or checkboxes therefore take effect only after a successful ApplyFilter. When both
 * active lists are empty, every ID passes.
 */
using System.Collections.Generic;
using System.Linq;

namespace SolviTix.Repository.LogAnalyzer
{
    /// <summary>
    /// Represents filter for the log identifiers (any ID's, Ranges (1 - N) and specific ID).
    /// </summary>
    public class LogIdFilter
    {
        private const string PredefinedReportingRangeCaption = "Reporting";
        private const string PredefinedOfficeRangeCaption = "Office Plus";
        private const string PredefinedAppStudioRangeCaption = "Application Studio";
        private const string PredefinedWebServiceRangeCaption = "WebServices";

        public string CustomFilter { get; set; }
        public bool CustomFilterEnabled { get; set; }
        public bool PredefinedRangesEnabled { get; set; }

        private List<CheckedFilterRange> _predefinedRanges;
        private IList<int> _ids;
        private List<FilterRange> _ranges;

        public LogIdFilter()
        {
            // With both sources off, ApplyFilter produces empty lists, which IsSelectAll treats as
            // showing every ID.
            PredefinedRangesEnabled = false; // Select all
            CustomFilterEnabled = false;
            CustomFilter = string.Empty;
            _predefinedRanges = new List<CheckedFilterRange>();
            // List position is the index used by IsRangeChecked, SetRangeCheck and
            // GetPredefinedCaptions; for example, index 2 is Application Studio, 50000 to 54999
            // inclusive.
            _predefinedRanges.Add(new CheckedFilterRange(PredefinedReportingRangeCaption, 30000, 39999));
            _predefinedRanges.Add(new CheckedFilterRange(PredefinedOfficeRangeCaption, 40000, 49999));
            _predefinedRanges.Add(new CheckedFilterRange(PredefinedAppStudioRangeCaption, 50000, 54999));
            _predefinedRanges.Add(new CheckedFilterRange(PredefinedWebServiceRangeCaption, 55000, 59999));
            _ids = new List<int>();
            _ranges = new List<FilterRange>();
        }


        /// <summary>
        /// Modifies current filters according to the checked options.
        /// </summary>
        public bool ApplyFilter()
        {
            // The result is built in fresh lists, so a failed parse leaves the previously active
            // filter untouched.
            var ids = new List<int>();
            var ranges = new List<FilterRange>();
            if (CustomFilterEnabled && !ParseCustomFilter(ids, ranges))
            {
                return false;
            }
            if (PredefinedRangesEnabled)
            {
                // Unchecked ranges are skipped. If no range is checked and the custom filter adds
                // nothing, both lists end up empty and all IDs show.
                ranges.AddRange(from range in _predefinedRanges
                                where range.Checked
                                select range);
            }
            _ids = ids;
            _ranges = ranges;
            return true;
        }

        /// <summary>
        /// Checks that the specified log ID satisfies the filter conditions.
        /// </summary>
        public bool IsNotFilteredOut(int value)
        {
            // Select-all is tested first. Otherwise a value passes if it lies in any active range
            // or equals a listed ID.
            return IsSelectAll() || _ranges.Any(range => range.IsInRange(value)) || _ids.Contains(value);
        }

        /// <summary>
        /// Returns <code>true</code> if the specified predefined range is checked.
        /// </summary>
        public bool IsRangeChecked(int index)
        {
            // The index is not checked here; an index outside 0 to 3 makes the List indexer throw
            // ArgumentOutOfRangeException.
            return _predefinedRanges[index].Checked;
        }

        /// <summary>
        /// Modifies the state of the specified checkbox.
        /// </summary>
        public void SetRangeCheck(int index, bool value)
        {
            _predefinedRanges[index].Checked = value;
        }

        /// <summary>
        /// Returns array of captions for the predefined filter ranges.
        /// </summary>
        public string[] GetPredefinedCaptions()
        {
            var captions = new string[_predefinedRanges.Count];
            for (int i = 0; i < _predefinedRanges.Count; i++)
            {
                captions[i] = _predefinedRanges[i].ToString();
            }
            return captions;
        }

        /// <summary>
        /// Tries to parse the custom filter in to some set of ID and ranges.
        /// </summary>
        private bool ParseCustomFilter(List<int> ids, List<FilterRange> ranges)
        {
            // The syntax is comma-separated tokens, each one integer or two integers joined by
            // '-'. For example, "100, 200-300" yields ids [100] and one range 200 to 300, because
            // int.TryParse accepts surrounding spaces.
            var tokens = CustomFilter.Split(',');
            foreach (var token in tokens)
            {
                if (string.IsNullOrWhiteSpace(token))
                {
                    // Blank tokens, such as the one after a trailing comma in "5,", are ignored
                    // rather than rejected.
                    continue;
                }
                // A negative number such as "-5" splits into "" and "5", so it reaches the
                // two-part case and fails there.
                var rangeTokens = token.Split('-');
                switch (rangeTokens.Length)
                {
                    case 1:
                        int value;
                        if (int.TryParse(rangeTokens[0], out value))
                        {
                            ids.Add(value);
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    case 2:
                        int value1;
                        int value2;
                        // Bounds are not reordered, so "300-200" adds a range that IsInRange never
                        // matches.
                        if (int.TryParse(rangeTokens[0], out value1) && int.TryParse(rangeTokens[1], out value2))
                        {
                            ranges.Add(new FilterRange(value1, value2));
                        }
                        else
                        {
                            return false;
                        }
                        break;
                    default:
                        // Three or more parts, as in "1-2-3", reject the whole filter.
                        return false;
                }
            }
            return true;
        }

        private bool IsSelectAll()
        {
            return _ranges.Count == 0 && _ids.Count == 0;
        }

        /// <summary>
        /// Implements filter for the range.
        /// </summary>
        public class FilterRange
        {
            protected readonly int StartValue;
            protected readonly int EndValue;

            public FilterRange(int startValue, int endValue)
            {
                StartValue = startValue;
                EndValue = endValue;
            }

            public bool IsInRange(int value)
            {
                // Both bounds are inclusive, so 30000 and 39999 both fall in the Reporting range.
                return value >= StartValue && value <= EndValue;
            }
        }

        /// <summary>
        /// Decorates the filter range with checkbox state and caption to be used
        /// as an option item.
        /// </summary>
        public class CheckedFilterRange : FilterRange
        {
            private readonly string _caption;

            public bool Checked { get; set; }

            public CheckedFilterRange(string caption, int startValue, int endValue) :
                base(startValue, endValue)
            {
                _caption = caption;
                Checked = false;
            }

            public override string ToString()
            {
                // Produces option text such as "Reporting (30000 - 39999)".
                return string.Format("{0} ({1} - {2})", _caption, StartValue, EndValue);
            }
        }
    }
}
