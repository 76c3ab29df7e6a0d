/*
 * Presents a hierarchy's named sets as ISet objects: the OlapObjects base reads the raw named sets
 * from the hierarchy's database object and wraps each through GetWrapper.
 */
using System.Collections.Generic;
using BIS = EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class HierarchySets : OlapObjects<Hierarchy, ISet, BIS.INamedSet>, ISets
    {
        public HierarchySets(Hierarchy hierarchy)
            : base(hierarchy)
        {
        }
        #region OlapObjects<> members
        protected override IEnumerable<BIS.INamedSet> GetInnerCollection()
        {
            return parent.DbObject.NamedSets;
        }

        protected override ISet GetWrapper(Hierarchy parent, BIS.INamedSet inner)
        {
            return new Set(parent, inner);
        }

        /// <summary>
        /// Explicit interface member forwarding to the base count.
        /// </summary>
        int IOlapObjects<ISet>.Count
        {
            get
            {
                return base.Count;
            }
        }
        #endregion
    }
}
