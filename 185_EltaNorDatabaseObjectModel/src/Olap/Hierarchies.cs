/*
 * Stores hierarchies keyed by unique name and exposes them as IHierarchies, with lookups going
 * through the Get extension.
 */
using System;
using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    using EltaNor.Common.Extenders;

    internal class Hierarchies : Dictionary<String,IHierarchy>, IHierarchies
    {
        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return Values.GetEnumerator(); ;
        }

        #endregion

        #region IEnumerable<IHierarchy> Members

        /// <summary>
        /// Hides the Dictionary enumerator, so foreach over a Hierarchies variable yields the
        /// hierarchies themselves rather than key/value pairs.
        /// </summary>
        public new System.Collections.Generic.IEnumerator<IHierarchyBase> GetEnumerator()
        {
            return Values.GetEnumerator();
        }

        #endregion

        #region IHierarchies Members

        IHierarchyBase IHierarchies.this[string uniqueName]
        {
            get { return this.Get(uniqueName); }
        }

        #endregion
    }
}
