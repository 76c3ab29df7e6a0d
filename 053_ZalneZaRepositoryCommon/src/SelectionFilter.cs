using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;

// ReSharper disable CheckNamespace
namespace ZalneZa.Repository.Common
{
    /// <summary>
    /// Represents a query filter.
    /// </summary>
    public sealed class SelectionFilter
    {
        private const string DotNetDateFormat = "yyyy-MM-dd HH:mm:ss";
        private const string AndOperator = " AND ";
        private const string OrOperator = " OR ";

        /// <summary>
        /// Holds the SQL WHERE text built so far; And/Or append to it in place, so each builder is
        /// mutable and chained calls return the same instance.
        /// </summary>
        private readonly StringBuilder _filter = new StringBuilder();

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilter" /> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <param name="value">The value.</param>
        /// <returns>Instance of SelectionFilter</returns>
        public SelectionFilter(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            AppendCompareValueClause(property, compareLogic, value);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilter" /> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        public SelectionFilter(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            AppendCompareNullClause(property, compareLogic);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilter" /> class.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <param name="values">The list of values.</param>
        public SelectionFilter(PropertyDescriptor property, ListCompareLogic compareLogic, IEnumerable<object> values)
        {
            AppendListClause(property, compareLogic, values);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectionFilter"/> class.
        /// </summary>
        /// <param name="filter">The filter.</param>
        public SelectionFilter(SelectionFilter filter)
        {
            AppendFilterInBrackets(filter);
        }

        /// <summary>
        /// Adds the specified <see cref="SelectionFilter" /> to the existing <see cref="SelectionFilter" /> with <see cref="ZalneZa.Repository.Common.SelectionFilter+AndOperator">and</see>
        /// operator.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter And(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            // Operators are appended without brackets, so mixed And/Or chains follow SQL
            // precedence: a.Or(b).And(c) means a OR (b AND c). Group with the SelectionFilter
            // overloads to change that.
            _filter.Append(AndOperator);
            AppendCompareValueClause(property, compareLogic, value);
            return this;
        }

        /// <summary>
        /// Ands the specified property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter And(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            _filter.Append(AndOperator);
            AppendCompareNullClause(property, compareLogic);
            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="SelectionFilter" /> to the existing <see cref="SelectionFilter" /> with <see cref="ZalneZa.Repository.Common.SelectionFilter+AndOperator">and</see>
        /// operator.
        /// </summary>
        /// <param name="filter">The <see cref="SelectionFilter" />.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter And(SelectionFilter filter)
        {
            _filter.Append(AndOperator);
            AppendFilterInBrackets(filter);

            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="SelectionFilter" /> to the existing <see cref="SelectionFilter" /> with <see cref="OrOperator">or</see>
        /// operator.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <param name="value">The value.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter Or(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            _filter.Append(OrOperator);
            AppendCompareValueClause(property, compareLogic, value);

            return this;
        }

        /// <summary>
        /// Ors the specified property.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="compareLogic">The compare logic.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter Or(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            _filter.Append(OrOperator);
            AppendCompareNullClause(property, compareLogic);

            return this;
        }

        /// <summary>
        /// Adds the specified <see cref="SelectionFilter" /> to the existing <see cref="SelectionFilter" /> with <see cref="OrOperator">or</see>
        /// operator.
        /// </summary>
        /// <param name="filter">The <see cref="SelectionFilter" />.</param>
        /// <returns>
        /// Instance of <see cref="SelectionFilter" />
        /// </returns>
        public SelectionFilter Or(SelectionFilter filter)
        {
            _filter.Append(OrOperator);
            AppendFilterInBrackets(filter);

            return this;
        }

        /// <summary>
        /// Ands the in.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="values">The values.</param>
        /// <returns>Instance of <see cref="SelectionFilter" /></returns>
        public SelectionFilter AndIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(AndOperator);
            AppendListClause(property, ListCompareLogic.In, values);

            return this;
        }

        /// <summary>
        /// Ands the not in.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="values">The values.</param>
        /// <returns>Instance of <see cref="SelectionFilter" /></returns>
        public SelectionFilter AndNotIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(AndOperator);
            AppendListClause(property, ListCompareLogic.NotIn, values);

            return this;
        }

        /// <summary>
        /// Ors the in.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="values">The values.</param>
        /// <returns>Instance of <see cref="SelectionFilter" /></returns>
        public SelectionFilter OrIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(OrOperator);
            AppendListClause(property, ListCompareLogic.In, values);

            return this;
        }

        /// <summary>
        /// Ors the not in.
        /// </summary>
        /// <param name="property">The property.</param>
        /// <param name="values">The values.</param>
        /// <returns>Instance of <see cref="SelectionFilter" /></returns>
        public SelectionFilter OrNotIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(OrOperator);
            AppendListClause(property, ListCompareLogic.NotIn, values);

            return this;
        }

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        public override string ToString()
        {
            return _filter.ToString();
        }

        private void AppendCompareValueClause(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            ArgumentValidator.IsNotNull("property", property);
            // A null value is rejected here, so "= NULL" can never be produced; use the
            // NullCompareLogic overloads for NULL tests.
            ArgumentValidator.IsNotNull("value", value);

            _filter.Append(property.Identifier);
            _filter.Append(CompareLogicAsString(compareLogic));
            _filter.Append(ValueToString(value));
        }

        private void AppendCompareNullClause(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            ArgumentValidator.IsNotNull("property", property);

            _filter.Append(property.Identifier);
            _filter.Append((compareLogic == NullCompareLogic.IsNotNull) ? " IS NOT NULL" : " IS NULL");
        }

        private void AppendFilterInBrackets(SelectionFilter filter)
        {
            ArgumentValidator.IsNotNull("filter", filter);

            // The nested filter's text is copied at this moment; later changes to it do not affect
            // this filter.
            _filter.AppendFormat("({0})", filter);
        }

        private void AppendListClause(PropertyDescriptor property, ListCompareLogic compareLogic, IEnumerable<object> values)
        {
            ArgumentValidator.IsNotNull("property", property);
            ArgumentValidator.IsNotNull("values", values);

            _filter.Append(property.Identifier);
            _filter.Append((compareLogic == ListCompareLogic.In) ? " IN " : " NOT IN ");
            // An empty list yields "IN ()", which SQL Server and Oracle reject, so callers must
            // pass at least one value. List items may be null and render as NULL.
            _filter.AppendFormat("({0})", string.Join(",", values.Select(ValueToString)));
        }

        private string CompareLogicAsString(CompareLogic value)
        {
            switch (value)
            {
                case CompareLogic.Less:
                    return" < ";
                case CompareLogic.LessOrEqual:
                    return " <= ";
                case CompareLogic.Equal:
                    return " = ";
                case CompareLogic.GreaterOrEqual:
                    return " >= ";
                case CompareLogic.Greater:
                    return " > ";
                case CompareLogic.NotEqual:
                    return " != ";
                case CompareLogic.Like:
                    return " LIKE ";
                case CompareLogic.NotLike:
                    return " NOT LIKE ";
                default:
                    // Reached only for a CompareLogic value outside the defined members, such as a
                    // cast integer.
                    throw new RepositoryException(GetType(), "Cannot create selection clause. Unknown compare operator.");
            }
        }

        private string ValueToString(object value)
        {
            if (value == null)
            {
                return "NULL";
            }

            if (value is bool)
            {
                // Booleans are written as quoted '0'/'1', so the column is compared as text or
                // bit, not as a native boolean.
                return ((bool)value == false) ? "'0'" : "'1'";
            }

            if (value is string || value is char)
            {
                // The N prefix makes the literal Unicode; doubled quotes keep the value inside the
                // literal, e.g. O'Brien becomes N'O''Brien'.
                return "N'" + FixStringQuotations(value.ToString()) + "'";
            }

            if (value is DateTime)
            {
                DateTime dateTimeValue = (DateTime)value;
                // Invariant culture and a fixed 24-hour format keep the literal independent of the
                // thread culture; fractions of a second are dropped, e.g. 2.75s past becomes :02.
                return "'" + dateTimeValue.ToString(DotNetDateFormat, CultureInfo.InvariantCulture) + "'";
            }

            if (value is Guid)
            {
                // Upper-cased so the text matches GUIDs stored in upper case when compared as
                // strings.
                return "'" + value.ToString().ToUpper() + "'";
            }

            if (value is ObjectId)
            {
                return "'" + value + "'";
            }

            // Numbers and other formattable types use the invariant culture, so the decimal
            // separator is always a dot.
            IFormattable formattable = value as IFormattable;
            return (formattable != null) ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        private string FixStringQuotations(string input)
        {
            return input.Replace("'", "''");
        }
    }
}
