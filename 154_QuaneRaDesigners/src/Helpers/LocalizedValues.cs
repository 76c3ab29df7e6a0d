using System;
using System.Globalization;
using System.Threading;

namespace QuaneRa.Designers.Helpers
{
    /// <summary>
    /// Provides support to convert values cross-cultures
    /// </summary>
    internal class LocalizedValues
    {
        /// <summary>
        /// Both cultures are captured once, on first use of the class, from the thread that makes
        /// that use. Later culture changes are not seen.
        /// </summary>
        static LocalizedValues()
        {
            NeutralCulture = new CultureInfo("en-US");
            CurrentCulture = Thread.CurrentThread.CurrentCulture;
        }

        /// <summary>
        /// Culture 'en-US'
        /// </summary>
        public static CultureInfo NeutralCulture { get; private set; }

        /// <summary>
        /// Culture of the current user
        /// </summary>
        public static CultureInfo CurrentCulture { get; private set; }

        /// <summary>
        /// Convert persistent double value to a value for current user
        /// </summary>
        public static string MakeLocalizedDouble(string persistent)
        {
            double result;
            // Text that does not parse is returned unchanged. Example: "1234.5" becomes "1234,5"
            // for a de-DE user, and no group separators are written.
            return double.TryParse(persistent, NumberStyles.Float, NeutralCulture, out result)
                ? result.ToString(CurrentCulture.NumberFormat)
                : persistent;
        }

        /// <summary>
        /// Convert double value for current user to persistent presentation ('en-US' format)
        /// </summary>
        public static string MakePersistentDouble(string localized)
        {
            double result;
            return double.TryParse(localized, NumberStyles.Float, CurrentCulture, out result)
                ? result.ToString(NeutralCulture.NumberFormat)
                : localized;
        }

        /// <summary>
        /// Convert persistent decimal value to a value for current user
        /// </summary>
        public static string MakeLocalizedDecimal(string persistent)
        {
            decimal result;
            // NumberStyles.Number also accepts group separators, so "1,234.50" parses. Decimal
            // keeps the scale, giving "1234,50" for de-DE.
            return decimal.TryParse(persistent, NumberStyles.Number, NeutralCulture, out result)
                ? result.ToString(CurrentCulture.NumberFormat)
                : persistent;
        }

        /// <summary>
        /// Convert decimal value for current user to persistent presentation ('en-US' format)
        /// </summary>
        public static string MakePersistentDecimal(string localized)
        {
            decimal result;
            return decimal.TryParse(localized, NumberStyles.Number, CurrentCulture, out result)
                ? result.ToString(NeutralCulture.NumberFormat)
                : localized;
        }

        /// <summary>
        /// Convert persistent date value to a value for current user
        /// </summary>
        public static string MakeLocalizedDate(string persistent)
        {
            DateTime result;
            // The "d" short date pattern drops any time of day.
            return System.DateTime.TryParse(persistent, NeutralCulture, DateTimeStyles.None, out result)
                ? result.ToString("d", CurrentCulture)
                : persistent;
        }

        /// <summary>
        /// Convert date value for current user to persistent presentation ('en-US' format)
        /// </summary>
        public static string MakePersistentDate(string localized)
        {
            DateTime result;
            // Stored in the en-US short date pattern, month first.
            return System.DateTime.TryParse(localized, CurrentCulture, DateTimeStyles.None, out result)
                ? result.ToString("d", NeutralCulture.DateTimeFormat)
                : localized;
        }

        /// <summary>
        /// Convert persistent boolean value to a value for current user
        /// </summary>
        public static string MakeLocalizedBoolean(string persistent)
        {
            bool result;
            // Boolean parsing ignores culture and case. ToString ignores the provider, so the
            // result is always "True" or "False".
            return bool.TryParse(persistent, out result)
                ? result.ToString(CurrentCulture.NumberFormat)
                : persistent;
        }

        /// <summary>
        /// Convert boolean value for current user to persistent presentation ('en-US' format))
        /// </summary>
        public static string MakePersistentBoolean(string localized)
        {
            bool result;
            return bool.TryParse(localized, out result)
                ? result.ToString(NeutralCulture.NumberFormat)
                : localized;
        }
    }
}
