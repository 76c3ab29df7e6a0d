/*
 * Holds dimension constants: a shape type taking its members from DimensionInfo.DimensionShape,
 * and the string names of dimension kinds.
 */
namespace Ixritra.PM.Olap.Constants
{
    /// <summary>
    /// Adds no members of its own, so callers reach the inherited shape members through this
    /// namespace.
    /// </summary>
    public class DimensionShape : DimensionInfo.DimensionShape
    {

    }

    /// <summary>
    /// Each constant's value equals its own name, so dimension type strings can be compared against
    /// these fields.
    /// </summary>
    public class DimensionType
    {
        public const string Period = "Period";
        public const string Year = "Year";
        public const string ExchangeRate = "ExchangeRate";
        public const string Schedule = "Schedule";
        public const string Currency = "Currency";
        public const string OrganizationStructure = "OrganizationStructure";
        public const string Version = "Version";
        public const string ExchangeRateSet = "ExchangeRateSet";
        public const string AccumulationMethod = "AccumulationMethod";
        public const string Category = "Category";
        public const string Other = "Other";
        public const string AdjustedState = "AdjustedState";
        public const string Measure = "Measure";
        public const string Scenario = "Scenario";
        public const string PlanObject = "PlanObject";
        public const string Variable = "Variable";
    }
}
