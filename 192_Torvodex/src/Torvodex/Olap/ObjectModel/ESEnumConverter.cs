/*
 * Translates Dorveren.Reporting.DataProvider enums into this namespace's ExportServiceDataType and
 * ParameterCondition values through two stateless static switch methods. Most mappings pair one
 * source member with one target member, but CURRENCY and DOUBLE both become Decimal, and Set
 * becomes Hierarchy. Any source value without a case falls to Unknown rather than throwing, so
 * callers must be ready to receive Unknown from either method. Neither method keeps state, so they
 * can be called in any order.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Convert enum Dorveren.DataProvider.DataType to enum ExportServiceDataType.
    /// </summary>
    internal class ESEnumConverter
    {
        /// <summary>
        /// The mapping is many-to-one, so it cannot be inverted: a Decimal result may have come
        /// from either CURRENCY or DOUBLE.
        /// </summary>
        public static ExportServiceDataType ConvertDataType(global::Dorveren.Reporting.DataProvider.DataType type)
        {
            switch (type)
            {
                case global::Dorveren.Reporting.DataProvider.DataType.BINARY:
                    return ExportServiceDataType.Binary;
                case global::Dorveren.Reporting.DataProvider.DataType.BOOLEAN:
                    return ExportServiceDataType.Boolean;
                case global::Dorveren.Reporting.DataProvider.DataType.DATETIME:
                    return ExportServiceDataType.Datetime;

                // Currency and double values share the Decimal export type, so the currency
                // distinction does not survive this conversion.
                case global::Dorveren.Reporting.DataProvider.DataType.CURRENCY:
                case global::Dorveren.Reporting.DataProvider.DataType.DOUBLE:
                    return ExportServiceDataType.Decimal;

                case global::Dorveren.Reporting.DataProvider.DataType.INTEGER:
                    return ExportServiceDataType.Integer;

                // A set-typed value is exported as a hierarchy.
                case global::Dorveren.Reporting.DataProvider.DataType.Set:
                    return ExportServiceDataType.Hierarchy;

                case global::Dorveren.Reporting.DataProvider.DataType.STRING:
                    return ExportServiceDataType.Text;

                // For example, a DataType member that has no case above returns Unknown, so no
                // input makes this method fail.
                default:
                    return ExportServiceDataType.Unknown;
            }
        }

        /// <summary>
        /// Each listed condition maps to exactly one target member. Pairs are matched by name,
        /// except that Eq becomes Equal, Ne becomes NotEqual, and NotInclusive is spelled
        /// NonInclusive on the target side.
        /// </summary>
        public static ParameterCondition ConvertCondition(global::Dorveren.Reporting.DataProvider.ParameterCondition type)
        {
            switch (type)
            {
                case global::Dorveren.Reporting.DataProvider.ParameterCondition.Eq:
                    return ParameterCondition.Equal;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.Ne:
                    return ParameterCondition.NotEqual;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.IsNull:
                    return ParameterCondition.IsNull;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.IsNotNull:
                    return ParameterCondition.IsNotNull;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.IsTrue:
                    return ParameterCondition.IsTrue;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.LessThan:
                    return ParameterCondition.LessThan;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.LessThanOrEqual:
                    return ParameterCondition.LessThanOrEqual;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.GreaterThan:
                    return ParameterCondition.GreaterThan;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.GreaterThanOrEqual:
                    return ParameterCondition.GreaterThanOrEqual;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.Between:
                    return ParameterCondition.Between;

                // The inclusive and not-inclusive forms of Between and NotBetween map to four
                // distinct targets, so that distinction survives the conversion.
                case global::Dorveren.Reporting.DataProvider.ParameterCondition.BetweenNotInclusive:
                    return ParameterCondition.BetweenNonInclusive;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.NotBetweenNotInclusive:
                    return ParameterCondition.NotBetweenNonInclusive;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.NotBetween:
                    return ParameterCondition.NotBetween;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.InList:
                    return ParameterCondition.InList;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.NotInList:
                    return ParameterCondition.NotInList;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.Like:
                    return ParameterCondition.Like;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.StartsWith:
                    return ParameterCondition.StartsWith;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.EndsWith:
                    return ParameterCondition.EndsWith;

                case global::Dorveren.Reporting.DataProvider.ParameterCondition.Includes:
                    return ParameterCondition.Includes;

                // Any condition not listed above becomes Unknown instead of throwing.
                default:
                    return ParameterCondition.Unknown;
            }
        }
    }
}
