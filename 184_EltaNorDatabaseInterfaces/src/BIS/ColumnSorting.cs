/*
 * Sort directions for a column; None, the zero value, is the default of the enum.
 */
namespace EltaNor.DatabaseInterfaces.BIS
{
#pragma warning disable 1591
    public enum ColumnSorting
    {
        None = 0,

        Ascending,

        Descending
    }
#pragma warning restore 1591
}
