/*
 * Presents a dimension's named sets as ISet objects: the OlapObjects base pulls the raw named sets
 * from the dimension's database object through GetInnerCollection and wraps each one with
 * GetWrapper.
 */
using System.Collections.Generic;
using DatabaseOlap = EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class DimensionSets : OlapObjects<Dimension, ISet, DatabaseOlap.INamedSet>, ISets
    {
        public DimensionSets(Dimension dimension)
            : base(dimension)
        {
        }


        #region OlapObjects<> members
        protected override IEnumerable<DatabaseOlap.INamedSet> GetInnerCollection()
        {
            return parent.DbObject.NamedSets;
        }


        protected override ISet GetWrapper(Dimension parent, DatabaseOlap.INamedSet inner)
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
