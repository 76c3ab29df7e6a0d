/*
 * Holds the logging section of the configuration and the ID filter values it uses. Log owns one
 * Sinks and one Filters object, copies them deeply, and writes or reads them inside a "Log" XML
 * element, always in the same order. ID keeps a single log object ID or an inclusive range, checks
 * the bounds in its property setters, and turns text such as "*", "7" or "10-20" into bounds and
 * back. InRange then tests a log object's ID against those bounds.
 */
using System;
using System.Linq;

using ZalneZa.Common.Xml;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using AlnoLix.Tools.SSO.Exceptions;

namespace AlnoLix.Tools.Configuration
{
    public class Log
    {
        /// <summary>
        /// Both children exist from the start, so Load can fill them in place and a missing "Log"
        /// element leaves the empty defaults.
        /// </summary>
        public Log()
        {
            Sinks = new Sinks();
            Filters = new Filters();
        }

        public Sinks Sinks { get; private set; }
        public Filters Filters { get; private set; }

        #region Internal Methods

        internal Log DeepCopy()
        {
            return new Log() { Sinks = Sinks.DeepCopy(), Filters = Filters.DeepCopy() };
        }
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("Log");
            Sinks.Save(builder);
            Filters.Save(builder);
            builder.EndElement();
        }
        /// <summary>
        /// Sinks must be read before Filters because Save writes them in that order.
        /// </summary>
        internal void Load(XmlLoader loader)
        {
            if (loader.SelectElement("Log"))
            {
                Sinks.Load(loader);
                Filters.Load(loader);
                loader.UnselectElement();
            }
        }

        #endregion //Internal Methods
    }

    /// <summary>
    /// An ID value where To of 0 means a single ID equal to From, and a nonzero To means the
    /// inclusive range From..To.
    /// </summary>
    public class ID
    {
        #region c'tors

        /// <summary>
        /// c'tor created by XML. Not to be used externally
        /// </summary>
        internal ID()
        {
        }
        public ID(int from, int to)
        {
            From = from;
            To = to;
        }
        public ID(int from)
        {
            From = from;
            To = 0;
        }

        #endregion //c'tors
      
        #region Public Properties

        public int From
        {
            get { return _from; }
            set
            {
                // Rejects negative values and a From above a nonzero To, so a range can never be
                // reversed.
                if (value < 0 || (_to > 0 && value > _to))
                {
                    // The value is an invalid ID value
                    throw new DWCoreToolsConfigurationBadLogFilterValueException();
                }
                _from = value;
            }
        }
        public int To
        {
            get { return _to; }
            set
            {
                // Rejects negative values and a nonzero To below a nonzero From. A To of 0 is
                // always allowed because it turns the value back into a single ID.
                if (value < 0 || (_from > 0 && value != 0 && value < _from))
                {
                    // The value is an invalid ID value
                    throw new DWCoreToolsConfigurationBadLogFilterValueException();
                }
                _to = value;
            }
        }

        public string DisplayValue
        {
            get
            {
                // "*" is shown only for the 0..Int32.MaxValue range that TryParse builds. A range
                // whose bounds are equal, such as 5-5, is shown as "5".
                if (_from == 0 && _to >= Int32.MaxValue)
                {
                    return "*";
                }
                else if (_to > 0 && _from != _to)
                {
                    return String.Format("{0}-{1}", _from, _to);
                }
                return _from.ToString();
            }
            set
            {
                int from = 0, to = 0;
                TryParse(value.Trim(), ref from, ref to);
                // Clears To first so the From setter does not compare the new From against the old
                // To. For example, going from "1-3" to "8" would otherwise fail because 8 > 3.
                _to = 0;
                From = from;
                To = to;
            }
        }
        
        #endregion // Public Properties

        #region Public Methods

        /// <summary>
        /// With "*" (0..Int32.MaxValue), every non-negative ID matches. With a single ID, only an
        /// exact match counts.
        /// </summary>
        public bool InRange(ILogObject logObject)
        {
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

        #endregion // Public Methods

        #region Internal Methods

        internal ID DeepCopy()
        {
            return new ID(_from, _to);
        }
        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement("ID");
            builder.AddElement<int>("From", From);
            builder.AddElement<int>("To", To);
            builder.EndElement();
        }
        /// <summary>
        /// Reads straight into the fields and skips the setter checks. For CustomVersion 2 or lower
        /// it returns false unless From &lt;= To, so a single ID stored with To 0 and From above 0
        /// also returns false there.
        /// </summary>
        internal bool Load(XmlLoader loader)
        {
            loader.ReadElement<int>("From", out _from);
            loader.ReadElement<int>("To", out _to);

            return (loader.CustomVersion > 2 || _from <= _to);
        }

        /// <summary>
        /// Accepts "*", a text that holds exactly one run of digits, or one "digits-digits" range.
        /// Any conversion failure is wrapped in the overflow exception, and every other shape
        /// throws the invalid-ID exception.
        /// </summary>
        internal static void TryParse(string id, ref int from, ref int to)
        {
            if (id == "*")
            {
                from = 0; to = Int32.MaxValue;
                return;
            }

            System.Text.RegularExpressions.MatchCollection o = System.Text.RegularExpressions.Regex.Matches(id, "[0-9]+");

            if (o.Count == 1)
            {
                try
                {
                    // Converts the whole text, not only the matched digits. "12" gives from 12 and
                    // to 0, while a text with any other characters fails to convert and is
                    // reported as overflow.
                    from = System.Convert.ToInt32(id);
                    to = 0;
                    return;
                }
                catch (System.Exception e)
                {
                    throw new DWCoreToolsConfigurationFilterIDOverflowException(e);
                }
            }
            else
            {
                o = System.Text.RegularExpressions.Regex.Matches(id, "[0-9]+\\-[0-9]+");
                if (o.Count == 1)
                {
                    try
                    {
                        from = System.Convert.ToInt32(o[0].Value.Substring(0, o[0].Value.IndexOf("-")));
                    }
                    catch (System.Exception e)
                    {
                        throw new DWCoreToolsConfigurationFilterIDOverflowException(e);
                    }

                    try
                    {
                        to = System.Convert.ToInt32(o[0].Value.Substring(o[0].Value.IndexOf("-") + 1));
                    }
                    catch (System.Exception e)
                    {
                        throw new DWCoreToolsConfigurationFilterIDOverflowException(e);
                    }
                    // Throws if the range is invalid
                    new ID(from, to);
                    return;
                }
            }
            throw new DWCoreToolsConfigurationFilterIDInvalidException(id);
        }

        #endregion // Internal Methods

        private int _from;
        private int _to;
    }
}
