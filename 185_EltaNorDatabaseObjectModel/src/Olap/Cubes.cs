/*
 * Keeps cubes keyed by unique name and exposes them through ICubes, whose enumeration yields only
 * the cube values rather than key/value pairs.
 */
using System.Collections;
using System.Collections.Generic;
using EltaNor.Common.Extenders;

namespace EltaNor.DatabaseObjectModel.Olap
{
    class Cubes : Dictionary<string, Cube>, ICubes
    {
        IEnumerator IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        IEnumerator<ICube>IEnumerable<ICube>.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        /// <summary>
        /// Read-only indexer that hides the dictionary's own indexer and looks the name up through
        /// the Get extension.
        /// </summary>
        public ICube this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }
    }
}
