using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Named sets of a dimension or hierarchy, enumerable and indexed by unique name.
    /// </summary>
    public interface INamedSets : IEnumerable<INamedSet>
    {
        INamedSet this[string uniqueName]
        {
            get;
        }
    }
}
