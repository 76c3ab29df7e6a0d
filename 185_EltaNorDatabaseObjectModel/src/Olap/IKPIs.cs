using System.Collections;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// KPIs of a cube; enumerating yields IKPI objects.
    /// </summary>
    public interface IKPIs : ICollection
    {
    }
}
