/*
 * Cubes of a database, enumerable and indexed by their unique name.
 */
using System.Collections.Generic;
using AlnoLix.Tools;

namespace EltaNor.DatabaseObjectModel.Olap
{
    public interface ICubes:IEnumerable<ICube>
    {
        ICube this[string uniqueName]
        {
            get;
        }
    }
}
