/*
 * Supplies a cube's dimension collections as wrapper objects. Dimensions overrides
 * GetInnerCollection, which picks the source database-model dimensions, and GetWrapper, which
 * wraps each one in a Dimension tied to the cube. Measures and UnassignedDimensions reuse that
 * wrapping and change only the source: the cube's measure dimensions, or the unassigned dimensions
 * of an Alea native database.
 */
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel.AleaNative;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal class Dimensions : OlapObjects<Cube, IDimension, EltaNor.DatabaseObjectModel.Olap.IDimension>, IDimensions
    {
        public Dimensions(Cube cube)
            : base(cube)
        {
        }

        protected override IEnumerable<EltaNor.DatabaseObjectModel.Olap.IDimension> GetInnerCollection()
        {
            return parent.DbObject.Dimensions;
        }

        protected override IDimension GetWrapper(Cube parent, EltaNor.DatabaseObjectModel.Olap.IDimension inner)
        {
            return new Dimension(parent, inner);
        }

        #region IOlapObjects<IDimension> Members

        /// <summary>
        /// Explicit implementation that returns the base count to callers using IOlapObjects.
        /// </summary>
        int IOlapObjects<IDimension>.Count
        {
            get { return base.Count;  }
        }

        #endregion
    }

    internal sealed class Measures : Dimensions
    {
        public Measures(Cube cube)
            : base(cube)
        {
        }

        protected override IEnumerable<EltaNor.DatabaseObjectModel.Olap.IDimension> GetInnerCollection()
        {
            return parent.DbObject.MeasureDimensions;
        }
    }

    internal sealed class UnassignedDimensions : Dimensions
    {
        public UnassignedDimensions(Cube cube)
            : base(cube)
        {
        }

        protected override IEnumerable<EltaNor.DatabaseObjectModel.Olap.IDimension> GetInnerCollection()
        {
            IAleaNativeDatabase database = parent.ParentEx.Database as IAleaNativeDatabase;
            if (database != null)
                return database.UnassignedDimensions;
            // Returns null, not an empty sequence, when the parent's database is not an
            // IAleaNativeDatabase.
            return null;
        }
    }
}
