using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Levels of a hierarchy, enumerable and indexed by unique name.
    /// </summary>
    public interface ILevels : IEnumerable<ILevel>
    {
        ILevel this[string uniqueName]
        {
            get;
        }
    }
}
