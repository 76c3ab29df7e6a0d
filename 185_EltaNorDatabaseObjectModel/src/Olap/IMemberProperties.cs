using System.Collections;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Member properties of a level or the intrinsic ones of a database; enumerating yields
    /// IMemberProperty objects.
    /// </summary>
    public interface IMemberProperties : ICollection
    {
    }
}
