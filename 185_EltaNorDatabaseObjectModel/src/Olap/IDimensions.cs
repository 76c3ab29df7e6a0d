/*
 * Enumerable dimensions looked up by unique name; measures use this type too.
 */
using System.Collections.Generic;
using AlnoLix.Tools;

namespace EltaNor.DatabaseObjectModel.Olap
{
    public interface IDimensions : IEnumerable<IDimension>
    {
        IDimension this[string uniqueName]
        {
            get;
        }
    }
}
