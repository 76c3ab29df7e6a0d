using System;
using System.Text.RegularExpressions;
using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Configuration
{
    /// <summary>
    /// Single ID or range of IDs used for filtering.
    /// </summary>
    public class ID
    {
        #region Fields

        private int _from;
        private int _to;

        #endregion
        #region Properties

        /// <summary>
        /// Gets or sets the low mark from the ID range.
        /// </summary>
        public int From
        {
            get { return _from; }
            set
            {
                // A To of 0 means "single ID", so From is only checked against To when To is set.
                if (value < 0 || (_to > 0 && value > _to))
                {
                    ConfigurationExceptionThrower.BadLogFilterValue(GetType());
                }
                _from = value;
            }
        }

        /// <summary>
        /// Gets or sets the high mark from the ID range.
        /// </summary>
        public int To
        {
            get { return _to; }
            set
            {
                // 0 is always allowed because it turns the entry back into a single ID equal to
                // From.
                if (value < 0 || (_from > 0 && value != 0 && value < _from))
                {
                    ConfigurationExceptionThrower.BadLogFilterValue(GetType());
                }
                _to = value;
            }
        }

        /// <summary>
        /// Gets or sets the display value for the ID range.
        /// </summary>
        public string DisplayValue
        {
            get
            {
                // 0 to int.MaxValue is the wildcard written as "*" by TryParse.
                if (_from == 0 && _to == int.MaxValue)
                {
                    return "*";
                }
                // A range whose ends are equal shows as one number, e.g. 5-5 shows as "5".
                if (_to > 0 && _from != _to)
                {
                    return string.Format("{0}-{1}", _from, _to);
                }
                return _from.ToString();
            }
            set
            {
                int usedFrom = 0;
                int usedTo = 0;
                // From is set before To; setting To first could reject a valid range against the
                // previous From.
                TryParse(value.Trim(), ref usedFrom, ref usedTo);
                _to = 0;
                From = usedFrom;
                To = usedTo;
            }
        }

        #endregion
        #region Ctor

        internal ID()
        {
        }

        /// <summary>
        /// Created ID(s) with specified values.
        /// </summary>
        /// <param name="from">Low mark from the ID range.</param>
        /// <param name="to">High mark from the ID range.</param>
        public ID(int from, int to)
        {
            From = from;
            To = to;
        }

        /// <summary>
        /// Created single ID with the specified value.
        /// </summary>
        /// <param name="from">ID value.</param>
        public ID(int from)
        {
            From = from;
            To = 0;
        }

        #endregion
        #region Public methods

        /// <summary>
        /// Determines whether the ID is in range for a given log object.
        /// </summary>
        /// <param name="logObject">Log object.</param>
        /// <returns>True - if the ID is in range, False otherwise.</returns>
        public bool InRange(ILogObject logObject)
        {
            // To of 0 means a single ID that must equal From exactly; otherwise both ends are
            // inclusive, e.g. 10-20 matches 10 and 20.
            if (_to == 0)
            {
                if (logObject.ID == _from)
                {
                    return true;
                }
            }
            else
            {
                if (logObject.ID >= _from && logObject.ID <= _to)
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
        #region Internal methods

        internal ID DeepCopy()
        {
            return new ID(_from, _to);
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("ID");
            builder.AddElement("From", From);
            builder.AddElement("To", To);
            builder.EndElement();
        }

        internal bool Load(XmlLoader loader)
        {
            // Reads into the fields directly, skipping the From/To setter checks.
            loader.ReadElement("From", out _from);
            loader.ReadElement("To", out _to);
            // For loader CustomVersion 2 or lower, entries with From above To are dropped; in
            // later versions they are kept as stored.
            if (loader.CustomVersion <= 2 && _from > _to)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Accepts "*", a single number such as "42" (From 42, To 0) or one "a-b" range; anything
        /// else raises FilterIdInvalid. Overflow raises FilterIdOverflow.
        /// </summary>
        internal static void TryParse(string id, ref int from, ref int to)
        {
            if (id == "*")
            {
                from = 0;
                to = int.MaxValue;
                return;
            }

            var matches = Regex.Matches(id, @"[0-9]+");
            if (matches.Count == 1)
            {
                try
                {
                    // The whole string is converted, not just the match, so text with one number
                    // plus other characters fails here instead of being parsed.
                    from = Convert.ToInt32(id);
                    to = 0;
                    return;
                }
                catch (Exception e)
                {
                    ConfigurationExceptionThrower.FilterIdOverflow(typeof(ID), e);
                }
            }

            // Only one "a-b" pair is accepted; "1-2-3" still yields one match and takes its first
            // pair.
            matches = Regex.Matches(id, @"[0-9]+\-[0-9]+");
            if (matches.Count == 1)
            {
                try
                {
                    from = Convert.ToInt32(matches[0].Value.Substring(0, matches[0].Value.IndexOf("-")));
                }
                catch (Exception e)
                {
                    ConfigurationExceptionThrower.FilterIdOverflow(typeof(ID), e);
                }

                try
                {
                    to = Convert.ToInt32(matches[0].Value.Substring(matches[0].Value.IndexOf("-") + 1));
                }
                catch (Exception e)
                {
                    ConfigurationExceptionThrower.FilterIdOverflow(typeof(ID), e);
                }

                new ID(from, to);
            }
            else
            {
                ConfigurationExceptionThrower.FilterIdInvalid(typeof(ID), id);
            }
        }

        #endregion
    }
}
