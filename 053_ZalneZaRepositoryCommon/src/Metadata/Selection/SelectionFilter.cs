using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Common.Metadata.Selection
{
    /// <summary>
    /// Represents helper class for building repository filters.
    /// </summary>
    /// <remarks>Class instance is provides convenient way for building
    /// filters that are used by Call method. Every instance derives
    /// singleton boolean value. Each property value expression needs
    /// to be surrounded by apostrophes because some operations
    /// may be performed by database engine that requires this
    /// form to convert values to other data format.
    /// For ensuring that SQL filter will be safe all single apostrophes
    /// in all values are doubled.<br />Due performance is critical when
    /// Call and other methods are invoked that uses selection,
    /// class represents lazy evaluator and information in filter
    /// are collected into internal string builder and resolved when
    /// string is requested (e.g. when passed to Call).</remarks>
    [DataContract]
    public sealed class SelectionFilter
    {
        /// <summary>Used date time format string.</summary>
        private const string DotNetDateFormat = "yyyy-MM-dd HH:mm:ss";

        /// <summary>AND operator for SQL.</summary>
        private const string AndOperator = " AND ";

        /// <summary>OR operator for SQL.</summary>
        private const string OrOperator = " OR ";

        /// <summary>Containing resolved filter.</summary>
        [DataMember]
        private StringBuilder _filter = new StringBuilder();

        /// <summary>Determines whether full identifiers should be used</summary>
        [DataMember]
        private bool _useFullIdentifiers;

        /// <summary>
        /// Creates instance of the selection filter with one base comparison.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="value">Value on right side in compare expression.</param>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>value</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter(PropertyDescriptor property, CompareLogic compareLogic, object value)
            : this(false)
        {
            // Each public constructor writes exactly one clause, so the following Add, And and Or
            // calls can always prefix their operator without a leading-operator check.
            AppendCompareValueClause(property, compareLogic, value);
        }

        /// <summary>
        /// Creates instance of the selection filter with one base null checking.
        /// </summary>
        /// <param name="property">Property to be null check made upon.</param>
        /// <param name="compareLogic">Null checking logic.</param>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.
        /// <br />-or-<br />Property data type is not supported.</exception>
        public SelectionFilter(PropertyDescriptor property, NullCompareLogic compareLogic)
            : this(false)
        {
            AppendCompareNullClause(property, compareLogic);
        }

        /// <summary>
        /// Creates instance of the selection filter with one base list containment checking.
        /// </summary>
        /// <param name="property">Property to be used in list checking.</param>
        /// <param name="compareLogic">Base compare (eg. IN).</param>
        /// <param name="values">List of values (ie. (1, 2, 5, 9, 10)).</param>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.<br />-or-<br />
        ///                                          <em>values</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter(PropertyDescriptor property, ListCompareLogic compareLogic, IEnumerable<object> values)
            : this(false)
        {
            // An empty values sequence still produces "IN ()" with nothing inside the brackets.
            AppendListClause(property, compareLogic, values);
        }

        /// <summary>
        /// Creates instance of the selection filter with one base filter in brackets.
        /// </summary>
        /// <param name="filter">Base filter put to brackets.</param>
        /// <exception cref="ArgumentNullException"><em>filter</em> parameter is null.</exception>
        public SelectionFilter(SelectionFilter filter)
            : this(false)
        {
            // The inner filter is read as text at this moment; later changes to it are not
            // reflected in this filter.
            AppendFilterInBrackets(filter);
        }

        /// <summary>
        /// Creates instance of the selection filter with one base comparison.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="secondProperty">Property on right side in compare expression.</param>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>secondProperty</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.</exception>
        public SelectionFilter(PropertyDescriptor property, CompareLogic compareLogic, PropertyDescriptor secondProperty)
            : this(true)
        {
            // Only comparisons between two properties switch to full identifiers, so the generated
            // text names the column of each side unambiguously; every other clause added later to
            // this filter also uses full identifiers.
            AppendComparePropertyClause(property, compareLogic, secondProperty);
        }

        /// <summary>Constructor.</summary>
        /// <param name="useFullIdentifiers">Determines whether full identifiers should be used.</param>
        private SelectionFilter(bool useFullIdentifiers)
        {
            // Set once at construction and serialized with the filter, so every clause appended
            // later uses the same identifier form.
            _useFullIdentifiers = useFullIdentifiers;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and given value.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="value">Value on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>value</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter Add(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            // Add behaves exactly like And; both combine with the AND operator.
            _filter.Append(AndOperator);
            AppendCompareValueClause(property, compareLogic, value);
            return this;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and value of second property.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="secondProperty">Property on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>secondProperty</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.</exception>
        public SelectionFilter Add(PropertyDescriptor property, CompareLogic compareLogic, PropertyDescriptor secondProperty)
        {
            _filter.Append(AndOperator);
            AppendComparePropertyClause(property, compareLogic, secondProperty);
            return this;
        }

        /// <summary>
        /// Add new null checking with property.
        /// </summary>
        /// <param name="property">Property to be null checked upon.</param>
        /// <param name="compareLogic">Null checking logic.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.</exception>
        public SelectionFilter Add(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            _filter.Append(AndOperator);
            AppendCompareNullClause(property, compareLogic);
            return this;
        }

        /// <summary>
        /// Add new expression inside brackets.
        /// </summary>
        /// <param name="filter">Other filter to be put into brackets.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>filter</em> parameter is null.</exception>
        public SelectionFilter Add(SelectionFilter filter)
        {
            // The operator is appended before argument validation, so a null argument throws after
            // the filter text has already been extended with a trailing operator.
            _filter.Append(AndOperator);
            AppendFilterInBrackets(filter);
            return this;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and given value using logical and.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="value">Value on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>value</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter And(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            _filter.Append(AndOperator);
            AppendCompareValueClause(property, compareLogic, value);
            return this;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and value of second property
        /// using logical and.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="secondProperty">Property on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>secondProperty</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.</exception>
        public SelectionFilter And(PropertyDescriptor property, CompareLogic compareLogic, PropertyDescriptor secondProperty)
        {
            _filter.Append(AndOperator);
            AppendComparePropertyClause(property, compareLogic, secondProperty);
            return this;
        }

        /// <summary>
        /// Add new null checking with property using logical and.
        /// </summary>
        /// <param name="property">Property to be null checked upon.</param>
        /// <param name="compareLogic">Null checking logic.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.</exception>
        public SelectionFilter And(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            _filter.Append(AndOperator);
            AppendCompareNullClause(property, compareLogic);
            return this;
        }

        /// <summary>
        /// Add new expression inside brackets using logical and.
        /// </summary>
        /// <param name="filter">Other filter to be put into brackets.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>filter</em> parameter is null.</exception>
        public SelectionFilter And(SelectionFilter filter)
        {
            _filter.Append(AndOperator);
            AppendFilterInBrackets(filter);
            return this;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and given value using logical or.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="value">Value on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>value</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter Or(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            // Clauses are written without brackets, so AND binds tighter than OR when the database
            // evaluates the text; wrap a filter with the SelectionFilter overloads to group OR
            // parts explicitly.
            _filter.Append(OrOperator);
            AppendCompareValueClause(property, compareLogic, value);
            return this;
        }

        /// <summary>
        /// Add new comparison expression between value of some property and value of second property
        /// using logical or.
        /// </summary>
        /// <param name="property">Property on left side in compare expression.</param>
        /// <param name="compareLogic">Comparison logic to be resolved between values.</param>
        /// <param name="secondProperty">Property on right side in compare expression.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>compareLogic</em> parameter is null.
        ///                                          <br />-or-<br />
        ///                                          <em>secondProperty</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.</exception>
        public SelectionFilter Or(PropertyDescriptor property, CompareLogic compareLogic, PropertyDescriptor secondProperty)
        {
            _filter.Append(OrOperator);
            AppendComparePropertyClause(property, compareLogic, secondProperty);
            return this;
        }

        /// <summary>
        /// Add new null checking with property using logical or.
        /// </summary>
        /// <param name="property">Property to be null checked upon.</param>
        /// <param name="compareLogic">Null checking logic.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.</exception>
        public SelectionFilter Or(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            _filter.Append(OrOperator);
            AppendCompareNullClause(property, compareLogic);
            return this;
        }

        /// <summary>
        /// Add new expression inside brackets using logical or.
        /// </summary>
        /// <param name="filter">Other filter to be put into brackets.</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>filter</em> parameter is null.</exception>
        public SelectionFilter Or(SelectionFilter filter)
        {
            _filter.Append(OrOperator);
            AppendFilterInBrackets(filter);
            return this;
        }

        /// <summary>
        /// Adds new list containment checking with logical and.
        /// </summary>
        /// <param name="property">Property to be used in list checking.</param>
        /// <param name="values">List of values (ie. (1, 2, 5, 9, 10)).</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>values</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter AndIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(AndOperator);
            AppendListClause(property, ListCompareLogic.In, values);
            return this;
        }

        /// <summary>
        /// Adds new list containment checking with logical and.
        /// </summary>
        /// <param name="property">Property to be used in list checking.</param>
        /// <param name="values">List of values (ie. (1, 2, 5, 9, 10)).</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>values</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter AndNotIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(AndOperator);
            AppendListClause(property, ListCompareLogic.NotIn, values);
            return this;
        }

        /// <summary>
        /// Adds new list containment checking with logical or.
        /// </summary>
        /// <param name="property">Property to be used in list checking.</param>
        /// <param name="values">List of values (ie. (1, 2, 5, 9, 10)).</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>values</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter OrIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(OrOperator);
            AppendListClause(property, ListCompareLogic.In, values);
            return this;
        }

        /// <summary>
        /// Adds new list containment checking with logical or.
        /// </summary>
        /// <param name="property">Property to be used in list checking.</param>
        /// <param name="values">List of values (ie. (1, 2, 5, 9, 10)).</param>
        /// <returns>Instance of current object.</returns>
        /// <exception cref="ArgumentNullException"><em>property</em> parameter is null.<br />-or-<br />
        ///                                          <em>values</em> parameter is null.</exception>
        /// <exception cref="RepositoryException">Expression can't be resolved in SQL.<br />-or-<br />
        ///                                       Property data type is not supported.</exception>
        public SelectionFilter OrNotIn(PropertyDescriptor property, IEnumerable<object> values)
        {
            _filter.Append(OrOperator);
            AppendListClause(property, ListCompareLogic.NotIn, values);
            return this;
        }

        /// <summary>
        /// Returns resolved filter.
        /// </summary>
        /// <returns>Text of resolved filter.</returns>
        public override string ToString()
        {
            // The filter is only resolved here, by reading the accumulated text.
            return _filter.ToString();
        }

        /// <summary>
        /// Writes "identifier operator value"; a null value is rejected here even though
        /// ValueToString has a NULL branch, so null checks must use the NullCompareLogic overloads.
        /// </summary>
        private void AppendCompareValueClause(PropertyDescriptor property, CompareLogic compareLogic, object value)
        {
            ArgumentValidator.IsNotNull("property", property);
            ArgumentValidator.IsNotNull("value", value);

            // Example: with Identifier "NAME", Equal and the string "O'Brien" this writes NAME =
            // N'O''Brien'.
            _filter.Append(_useFullIdentifiers ? property.FullIdentifier : property.Identifier);
            _filter.Append(CompareLogicAsString(compareLogic));
            _filter.Append(ValueToString(value));
        }

        private void AppendComparePropertyClause(PropertyDescriptor property, CompareLogic compareLogic, PropertyDescriptor secondProperty)
        {
            ArgumentValidator.IsNotNull("property", property);
            ArgumentValidator.IsNotNull("secondProperty", secondProperty);

            _filter.Append(_useFullIdentifiers ? property.FullIdentifier : property.Identifier);
            _filter.Append(CompareLogicAsString(compareLogic));
            _filter.Append(_useFullIdentifiers ? secondProperty.FullIdentifier : secondProperty.Identifier);
        }

        private void AppendCompareNullClause(PropertyDescriptor property, NullCompareLogic compareLogic)
        {
            ArgumentValidator.IsNotNull("property", property);

            _filter.Append(_useFullIdentifiers ? property.FullIdentifier : property.Identifier);
            // Any value other than IsNotNull, including an undefined enum value, produces IS NULL.
            _filter.Append(compareLogic == NullCompareLogic.IsNotNull ? " IS NOT NULL" : " IS NULL");
        }

        private void AppendFilterInBrackets(SelectionFilter filter)
        {
            ArgumentValidator.IsNotNull("filter", filter);

            // The other filter's text is embedded verbatim inside brackets; its values were
            // already escaped when it was built.
            _filter.AppendFormat("({0})", filter);
        }

        private void AppendListClause(PropertyDescriptor property, ListCompareLogic compareLogic, IEnumerable<object> values)
        {
            ArgumentValidator.IsNotNull("property", property);
            ArgumentValidator.IsNotNull("values", values);

            _filter.Append(_useFullIdentifiers ? property.FullIdentifier : property.Identifier);
            _filter.Append(compareLogic == ListCompareLogic.In ? " IN " : " NOT IN ");
            // Example: values 1, 2 and "a" give (1,2,N'a'); each item is formatted the same way as
            // a single compared value.
            _filter.AppendFormat("({0})", string.Join(",", values.Select(ValueToString)));
        }

        /// <summary>
        /// Operators include surrounding spaces so appended parts never run into each other; an
        /// undefined enum value throws RepositoryException.
        /// </summary>
        private string CompareLogicAsString(CompareLogic value)
        {
            switch (value)
            {
                case CompareLogic.Less:
                    return " < ";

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
                    throw new RepositoryException(GetType(), "Cannot create selection clause. Unknown compare operator.");
            }
        }

        private string ValueToString(object value)
        {
            // Reached only through list values, since single compared values are checked for null
            // before this call.
            if (value == null)
            {
                return "NULL";
            }
            if (value is bool)
            {
                // Booleans are written as quoted '1' or '0' so the database engine converts the
                // text to its own bit representation.
                return ((bool)value) ? "'1'" : "'0'";
            }
            if (value is string || value is char)
            {
                // Strings and chars become Unicode literals with every apostrophe doubled, which
                // keeps the value from closing the literal early.
                return "N'" + FixStringQuotations(value.ToString()) + "'";
            }
            if (value is DateTime)
            {
                // Dates use the fixed format given above and are written with surrounding
                // apostrophes, for example '2020-01-31 13:05:00'.
                return "'" + ((DateTime)value).ToString(DotNetDateFormat, CultureInfo.InvariantCulture) + "'";
            }
            if (value is Guid)
            {
                // Guids are quoted and upper-cased so their text matches one consistent form.
                return "'" + value.ToString().ToUpper() + "'";
            }
            if (value is ObjectId)
            {
                return "'" + value + "'";
            }
            // Other types, such as numbers, are written unquoted using their default ToString,
            // formatted with the invariant culture.
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Fixes string quotation (SQL single apostrophe).
        /// </summary>
        /// <param name="input">Input to be fixed.</param>
        /// <returns>Fixed string.</returns>
        private string FixStringQuotations(string input)
        {
            // Doubling is the SQL escape for an apostrophe inside a literal, for example it's
            // becomes it''s.
            return input.Replace("'", "''");
        }
    }

    public static class DataLoadingTypeExtender
    {
        /// <summary>
        /// Extension method of DataLoadingType that determine if the DataLoadingType
        /// contains data to be loaded.
        /// </summary>
        /// <param name="loadingType">Current DataLoadingType</param>
        /// <returns>True if the DataLoadingType contains DataLoadingType.NotLazyOnly or DataLoadingType.Both</returns>
        public static bool ContainsNonLazyData(this DataLoadingType loadingType)
        {
            // True for Both and NotLazyOnly only; LazyOnly and any other value give false.
            return loadingType == DataLoadingType.Both || loadingType == DataLoadingType.NotLazyOnly;
        }

        /// <summary>
        /// Extension method of DataLoadingType that determine if the DataLoadingType
        /// contains lazy data to be loaded.
        /// </summary>
        /// <param name="loadingType">Current DataLoadingType</param>
        /// <returns>True if the DataLoadingType contains DataLoadingType.LazyOnly or DataLoadingType.Both</returns>
        public static bool ContainsLazyData(this DataLoadingType loadingType)
        {
            // True for Both and LazyOnly only.
            return loadingType == DataLoadingType.Both || loadingType == DataLoadingType.LazyOnly;
        }
    }
}
