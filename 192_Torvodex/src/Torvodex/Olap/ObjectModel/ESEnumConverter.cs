using System;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Convert enum Dorveren.DataProvider.DataType to enum ExportServiceDataType.
    /// </summary>
    internal class ESEnumConverter
    {
        /// <summary>
        /// Any data-provider type not listed below falls through to Unknown instead of throwing, so
        /// callers must handle Unknown as a normal result.
        /// </summary>
        public static ExportServiceDataType ConvertDataType(Dorveren.Reporting.DataProvider.DataType type)
        {
            switch (type)
            {
                case Dorveren.Reporting.DataProvider.DataType.BINARY:
                    return ExportServiceDataType.Binary;
                case Dorveren.Reporting.DataProvider.DataType.BOOLEAN:
                    return ExportServiceDataType.Boolean;
                case Dorveren.Reporting.DataProvider.DataType.DATETIME:
                    return ExportServiceDataType.Datetime;

                // CURRENCY and DOUBLE both become Decimal, so the export side cannot tell a
                // currency column from a plain floating-point one.
                case Dorveren.Reporting.DataProvider.DataType.CURRENCY:
                case Dorveren.Reporting.DataProvider.DataType.DOUBLE:
                    return ExportServiceDataType.Decimal;

                case Dorveren.Reporting.DataProvider.DataType.INTEGER:
                    return ExportServiceDataType.Integer;

                // Set is the only provider type that maps to Hierarchy; every other type maps to a
                // scalar kind.
                case Dorveren.Reporting.DataProvider.DataType.Set:
                    return ExportServiceDataType.Hierarchy;

                case Dorveren.Reporting.DataProvider.DataType.STRING:
                    return ExportServiceDataType.Text;

                default:
                    return ExportServiceDataType.Unknown;
            }
        }

        /// <summary>
        /// Conditions map one to one by meaning. Any condition not listed gives Unknown rather than
        /// an exception, so an unsupported filter reaches the caller as Unknown.
        /// </summary>
        public static ParameterCondition ConvertCondition(Dorveren.Reporting.DataProvider.ParameterCondition type)
        {
            switch (type)
            {
                case Dorveren.Reporting.DataProvider.ParameterCondition.Eq:
                    return ParameterCondition.Equal;

                case Dorveren.Reporting.DataProvider.ParameterCondition.Ne:
                    return ParameterCondition.NotEqual;

                case Dorveren.Reporting.DataProvider.ParameterCondition.IsNull:
                    return ParameterCondition.IsNull;

                case Dorveren.Reporting.DataProvider.ParameterCondition.IsNotNull:
                    return ParameterCondition.IsNotNull;

                case Dorveren.Reporting.DataProvider.ParameterCondition.IsTrue:
                    return ParameterCondition.IsTrue;

                case Dorveren.Reporting.DataProvider.ParameterCondition.LessThan:
                    return ParameterCondition.LessThan;

                case Dorveren.Reporting.DataProvider.ParameterCondition.LessThanOrEqual:
                    return ParameterCondition.LessThanOrEqual;

                case Dorveren.Reporting.DataProvider.ParameterCondition.GreaterThan:
                    return ParameterCondition.GreaterThan;

                case Dorveren.Reporting.DataProvider.ParameterCondition.GreaterThanOrEqual:
                    return ParameterCondition.GreaterThanOrEqual;

                case Dorveren.Reporting.DataProvider.ParameterCondition.Between:
                    return ParameterCondition.Between;

                // The provider's "NotInclusive" names become "NonInclusive" on the export side;
                // the two NotBetween cases below follow the same rule.
                case Dorveren.Reporting.DataProvider.ParameterCondition.BetweenNotInclusive:
                    return ParameterCondition.BetweenNonInclusive;

                case Dorveren.Reporting.DataProvider.ParameterCondition.NotBetweenNotInclusive:
                    return ParameterCondition.NotBetweenNonInclusive;

                case Dorveren.Reporting.DataProvider.ParameterCondition.NotBetween:
                    return ParameterCondition.NotBetween;

                case Dorveren.Reporting.DataProvider.ParameterCondition.InList:
                    return ParameterCondition.InList;

                case Dorveren.Reporting.DataProvider.ParameterCondition.NotInList:
                    return ParameterCondition.NotInList;

                case Dorveren.Reporting.DataProvider.ParameterCondition.Like:
                    return ParameterCondition.Like;

                case Dorveren.Reporting.DataProvider.ParameterCondition.StartsWith:
                    return ParameterCondition.StartsWith;

                case Dorveren.Reporting.DataProvider.ParameterCondition.EndsWith:
                    return ParameterCondition.EndsWith;

                case Dorveren.Reporting.DataProvider.ParameterCondition.Includes:
                    return ParameterCondition.Includes;

                default:
                    return ParameterCondition.Unknown;
            }
        }
    }
}
