/*
 * Supplies the three fixed cell property name strings through static read-only getters, so callers
 * share one spelling of each name.
 */
namespace EltaNor.DatabaseInterfaces
{
    public class CellPropertyNames
    {
        #region Constants

        /// <summary>
        /// Kept private static readonly so the text can only be read, never reassigned, from
        /// outside.
        /// </summary>
        private static readonly string PROP_NAME_NOTE = "NOTE";
        private static readonly string PROP_NAME_FORMATTED_VALUE = "FORMATTED_VALUE";
        private static readonly string PROP_NAME_VALUE = "VALUE";

        #endregion

        #region Properties

        public static string Note
        {
            get { return PROP_NAME_NOTE; }
        }

        public static string FormattedValue
        {
            get { return PROP_NAME_FORMATTED_VALUE; }
        }

        public static string Value
        {
            get { return PROP_NAME_VALUE; }
        }

        #endregion
    }
}
