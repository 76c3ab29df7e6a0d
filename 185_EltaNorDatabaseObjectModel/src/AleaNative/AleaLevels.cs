/*
 * Holds Alea levels keyed by unique name and exposes them as ILevels; both enumerators walk the
 * dictionary's values, so callers see levels rather than key/value pairs.
 */
using System.Collections.Generic;


namespace EltaNor.DatabaseObjectModel.AleaNative
{
    using EltaNor.Common.Extenders;

    class AleaLevels: Dictionary<string, AleaLevel>, Olap.ILevels
    {
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        #endregion

        #region IEnumerable<ILevel> Members

        System.Collections.Generic.IEnumerator<Olap.ILevel> System.Collections.Generic.IEnumerable<Olap.ILevel>.GetEnumerator()
        {
            return Values.GetEnumerator ();
        }

        #endregion

        #region ILevels Members

        /// <summary>
        /// Looks up through the Get extension method rather than the dictionary indexer.
        /// </summary>
        Olap.ILevel Olap.ILevels.this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }

        #endregion
    }
}
