/*
 * Lists the cube allocation modes. AnalysisServicesSpreading.Execute turns each one into a USE_
 * clause of UPDATE CUBE, and NoAllocation adds none.
 */
namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Cell update method.
    /// </summary>
    public enum CellUpdateMethod
    {
        NoAllocation,
        EqualAllocation,
        EqualIncrement,
        WeightedAllocation,
        WeightedIncrement,
    }

}
