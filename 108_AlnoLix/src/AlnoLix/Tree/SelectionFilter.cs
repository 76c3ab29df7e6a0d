/*
 * Builds SQL condition text from filter objects through ToString. SelectionFilter compares one
 * property with one value using a CompareLogic operator. SelectionFilterIN and
 * SelectionFilterNotIN test a property against a comma-separated list, and SelectionOpenBracket
 * writes only an opening parenthesis. Property names follow DataObjectBase.WC_PREFIX. Values
 * become literals: NULL, '1' or '0' for Booleans, N'...' with doubled quotes for text, and quoted
 * upper-case Guids. SelectionFilter writes dates through a static converter pattern that is shared
 * by all instances, while the IN filters always quote the fixed date pattern.
 */
using System;
using System.Globalization;
using System.Text;

namespace AlnoLix.Tree
{
    /// <summary>
    /// Define a filter to be used with a DataObjectBase.
    /// </summary>
    public abstract class SelectionFilterBase
    {
        /// <summary>
        /// The base holds no state and only serves as the common type of the filters.
        /// </summary>
        protected SelectionFilterBase()
        {
        }
    }

    /// <summary>
    /// Define a filter to be used with a DataObjectBase.
    /// </summary>
    public class SelectionFilter : SelectionFilterBase
    {
        String m_PropertyName = String.Empty;
        CompareLogic m_CompareLogic = CompareLogic.Unknown;
        /// <summary>
        /// May hold a DateTime that the constructor parsed from a string.
        /// </summary>
        Object m_Value;

        public SelectionFilter(String propertyName, CompareLogic compareLogic, Object value)
        {
            m_PropertyName = propertyName;            
            m_CompareLogic = compareLogic;

            // When the text does not match the pattern exactly, ParseExact throws and the empty
            // catch keeps the original string. Example: "2020-01-01" stays a string because it has
            // no time part.
            try
            {
                // A string in dotNetDateFormat is stored as a DateTime, so "2020-01-01 00:00:00" is
                // compared as a date, not as text; other strings stay as they are.
                if (value is String)
                    value = DateTime.ParseExact((String)value, dotNetDateFormat, CultureInfo.InvariantCulture);
            }
            catch 
            { 
                ; 
            }

            m_Value = value;
        }

        /// <summary>
        /// The name of the property.
        /// </summary>
        public String PropertyName
        {
            get
            {
                return m_PropertyName;
            }
        }

        /// <summary>
        /// Type of compare.
        /// </summary>
        public CompareLogic CompareLogic
        {
            get
            {
                return m_CompareLogic;
            }
        }

        /// <summary>
        /// The value of the property.
        /// </summary>
        public Object Value
        {
            get
            {
                return m_Value;
            }
        }

        /// <summary>
        /// The same pattern parses incoming strings and writes date literals, always with the
        /// invariant culture.
        /// </summary>
        internal const String dotNetDateFormat = @"yyyy-MM-dd HH:mm:ss";
        /// <summary>
        /// A composite format where {0} receives the date text and {1} receives databaseDateFormat.
        /// The initial value only quotes the date and ignores {1}.
        /// </summary>
        private static String databaseDateConverter = @"'{0}'";
        private static String databaseDateFormat = String.Empty;

        /// <summary>
        /// Static and process-wide: the new pair applies to every SelectionFilter rendered
        /// afterwards, but not to the IN filters. Example: a converter FN('{0}','{1}') with format
        /// F turns a date into FN('2020-01-01 00:00:00','F').
        /// </summary>
        internal static void SetDatabaseDateConverter(String dbDateConverter, String dbDateFormat)
        {
            databaseDateConverter = dbDateConverter;
            databaseDateFormat = dbDateFormat;
        }

        /// <summary>
        /// The the SQL implementation of the filter.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            String filter = String.Empty;
            // Without a property name the result is the empty string.
            if (m_PropertyName.Length > 0)
            {
                filter = DataObjectBase.WC_PREFIX + m_PropertyName;
                             
                String value = String.Empty;

                if (m_Value == null)
                {
                    value = "NULL";
                }
                else if (m_Value is Boolean)
                {
                    value = (((Boolean)m_Value) == true) ? "'1'" : "'0'";
                }
                else if ((m_Value is String || m_Value is char) && m_CompareLogic != CompareLogic.SelectIn)
                {
                    // Quotes inside the text are doubled, so O'Brien becomes N'O''Brien'. With
                    // SelectIn, a string skips this branch and is written unquoted by the final
                    // else. Example: the value "1,2,3" gives in (1,2,3).
                    value = "N'" + m_Value.ToString().Replace("'", "''") + "'";
                }
                else if (m_Value is DateTime)
                {
                    // With the initial converter, a date is written as '2020-01-01 00:00:00'.
                    value = String.Format(databaseDateConverter, ((DateTime)m_Value).ToString(dotNetDateFormat, CultureInfo.InvariantCulture), databaseDateFormat);
                }
                else if (m_Value is Guid)
                {
                    // Guids are written upper-case inside quotes.
                    value = "'" + m_Value.ToString().ToUpper() + "'";
                }
                else
                {
                    // Other types, such as numbers, use their own ToString.
                    value = m_Value.ToString();
                }

                // A null value is written with is or is not, not with an ordinary operator.
                if (m_Value == null)
                {
                    // Equal, LessOrEqual, GreaterOrEqual and Like become "is NULL". Less, Greater,
                    // NotEqual and NotLike become "is not NULL". SelectIn and Unknown leave only
                    // the prefixed name.
                    switch (m_CompareLogic)
                    {
                        case CompareLogic.SelectIn:
                        case CompareLogic.Unknown:
                            break;
                        case CompareLogic.LessOrEqual:
                        case CompareLogic.Equal:
                        case CompareLogic.GreaterOrEqual:
                        case CompareLogic.Like:
                            filter += (" is " + value);
                            break;
                        case CompareLogic.Less:
                        case CompareLogic.Greater:
                        case CompareLogic.NotEqual:
                        case CompareLogic.NotLike:
                            filter += (" is not " + value);
                            break;
                    }
                }
                else
                {
                    // Example: property Age with Greater and 5 gives the prefixed Age followed by
                    // " > 5". Unknown adds nothing.
                    switch (m_CompareLogic)
                    {
                        case CompareLogic.Unknown:
                            break;
                        case CompareLogic.Less:
                            filter += (" < " + value);
                            break;
                        case CompareLogic.LessOrEqual:
                            filter += (" <= " + value);
                            break;
                        case CompareLogic.Equal:
                            filter += (" = " + value);
                            break;
                        case CompareLogic.GreaterOrEqual:
                            filter += (" >= " + value);
                            break;
                        case CompareLogic.Greater:
                            filter += (" > " + value);
                            break;
                        case CompareLogic.NotEqual:
                            filter += (" != " + value);
                            break;
                        case CompareLogic.Like:
                            filter += (" LIKE " + value);
                            break;
                        case CompareLogic.NotLike:
                            filter += (" NOT LIKE " + value);
                            break;
                        case CompareLogic.SelectIn:
                            // The value is put in parentheses as written above, so for strings the
                            // caller supplies the list text.
                            filter += (" in (" + value + ")");
                            break;
                    }
                }
            }
            return filter;
        }
    }

    /// <summary>
    /// Define an IN filter to be used with a DataObjectBase.
    /// </summary>
    public class SelectionFilterIN : SelectionFilterBase
    {
        String m_PropertyName = String.Empty;
        /// <summary>
        /// The array is stored as given, so later changes to it show up in ToString.
        /// </summary>
        Object[] m_Values;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="values">An array of values. If you have a Collection or List, call object.ToArray() to get an array.</param>
        public SelectionFilterIN(String propertyName, Object[] values)
        {
            m_PropertyName = propertyName;
            m_Values = values;
        }

        /// <summary>
        /// Name of the property.
        /// </summary>
        public String PropertyName
        {
            get
            {
                return m_PropertyName;
            }
        }

        /// <summary>
        /// Values to include.
        /// </summary>
        public Object[] Values
        {
            get
            {
                return m_Values;
            }
        }

        /// <summary>
        /// The SQL syntax of the Filter.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Values are formatted as in SelectionFilter, except that strings are always quoted,
            // and they are joined with commas. Example: "a", 3 and null give IN (N'a',3,NULL), and
            // an empty array gives IN ().
            String filter = String.Empty;
            if (m_PropertyName.Length > 0)
            {
                filter = DataObjectBase.WC_PREFIX + m_PropertyName;
                StringBuilder values = new StringBuilder();
                for (int i = 0; i < m_Values.Length; i++)
                {
                    String value = String.Empty;
                    Object obj = m_Values[i];
                    if (obj == null)
                    {
                        value = "NULL";
                    }
                    else if (obj is Boolean)
                    {
                        value = (((Boolean)obj) == true) ? "'1'" : "'0'";
                    }
                    else if (obj is String || obj is Char)
                    {
                        value = "N'" + obj.ToString().Replace("'", "''") + "'";
                    }
                    else if (obj is DateTime)
                    {
                        // Here dates use the same fixed pattern as SelectionFilter, with the
                        // invariant culture.
                        value = "'" + ((DateTime)obj).ToString(SelectionFilter.dotNetDateFormat, CultureInfo.InvariantCulture) + "'";
                    }
                    else if (obj is Guid)
                    {
                        value = "'" + obj.ToString().ToUpper() + "'";
                    }
                    else
                    {
                        value = obj.ToString();
                    }

                    // A comma goes before every value except the first.
                    if (i > 0)
                        values.Append(",");

                    values.Append(value);
                }

                filter += " IN (" + values.ToString() + ")";
            }
            return filter;
        }
    }

    /// <summary>
    /// Define an NOT IN filter to be used with a DataObjectBase.
    /// </summary>
    public class SelectionFilterNotIN : SelectionFilterBase
    {
        String m_PropertyName = String.Empty;
        Object[] m_Values;

        /// <summary>
        /// 
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="values">An array of values. If you have a Collection or List, call object.ToArray() to get an array.</param>
        public SelectionFilterNotIN(String propertyName, Object[] values)
        {
            m_PropertyName = propertyName;
            m_Values = values;
        }

        /// <summary>
        /// Name of the property.
        /// </summary>
        public String PropertyName
        {
            get
            {
                return m_PropertyName;
            }
        }

        /// <summary>
        /// Values to include.
        /// </summary>
        public Object[] Values
        {
            get
            {
                return m_Values;
            }
        }

        /// <summary>
        /// The SQL syntax of the Filter.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            // Uses the same formatting and joining as SelectionFilterIN, with only the keyword
            // changed to NOT IN.
            String filter = String.Empty;
            if (m_PropertyName.Length > 0)
            {
                filter = DataObjectBase.WC_PREFIX + m_PropertyName;
                StringBuilder values = new StringBuilder();
                for (int i = 0; i < m_Values.Length; i++)
                {
                    String value = String.Empty;
                    Object obj = m_Values[i];
                    if (obj == null)
                    {
                        value = "NULL";
                    }
                    else if (obj is Boolean)
                    {
                        value = (((Boolean)obj) == true) ? "'1'" : "'0'";
                    }
                    else if (obj is String || obj is Char)
                    {
                        value = "N'" + obj.ToString().Replace("'", "''") + "'";
                    }
                    else if (obj is DateTime)
                    {
                        // Dates use the fixed pattern in plain quotes, not the converter set by
                        // SetDatabaseDateConverter.
                        value = "'" + ((DateTime)obj).ToString(SelectionFilter.dotNetDateFormat, CultureInfo.InvariantCulture) + "'";
                    }
                    else if (obj is Guid)
                    {
                        value = "'" + obj.ToString().ToUpper() + "'";
                    }
                    else
                    {
                        value = obj.ToString();
                    }

                    if (i > 0)
                        values.Append(",");

                    values.Append(value);
                }

                filter += " NOT IN (" + values.ToString() + ")";
            }
            return filter;
        }
    }

    /// <summary>
    /// An aoberation that ads a left bracket.
    /// </summary>
    public class SelectionOpenBracket : SelectionFilterBase
    {
        /// <summary>
        /// Has no property or value; ToString always returns "(" so a filter list can open a group.
        /// </summary>
        public SelectionOpenBracket()
        {
            ;
        }

        /// <summary>
        /// The SQL syntax of the Filter.
        /// </summary>
        /// <returns></returns>
        public override String ToString()
        {
            return "(";
        }
    }
}
