/*
 * Lists the dimension kinds. Values count up from 0, except that Quantitative is fixed at 5, so no
 * member has 4 and the members after Quantitative continue from 6.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Dimension type.
    /// </summary>
    public enum DimensionType
    {
        Unknown,
        Time,
        Measure,
        Other,
        Quantitative = 5,
        Accounts,
        Customers,
        Products,
        Scenarion,
        Utility,
        Currency,
        Rates,
        Channel,
        Promotion,
        Organization,
        BillOfMaterials,
        Geography
    }
}
