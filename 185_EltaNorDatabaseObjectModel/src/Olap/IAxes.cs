using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Axes of a result data set, in the order the data set gives them.
    /// </summary>
    public interface IAxes : IEnumerable<IAxis>
    {
        int Count { get; }
    }

    internal class Axes : List<IAxis>, IAxes
    {
    }
}
