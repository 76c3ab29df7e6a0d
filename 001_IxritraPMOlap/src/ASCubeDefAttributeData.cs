/*
 * Extends the cube definition attribute data with a database dimension ID, stored in a plain
 * read-write property.
 */
using System.Data.SqlClient;
using Ixritra.PM.Olap;
using Microsoft.AnalysisServices;
using Microsoft.AnalysisServices.AdomdClient;

namespace Ixritra.PM.Olap
{
    internal class ASCubeDefAttributeData : CubeDefAttributeData
    {
        #region Properties
        /// <summary>
        /// Database DimensionID
        /// </summary>
        public int DimensionID { get { return _dimensionID; } set { _dimensionID = value; } }

        #endregion

        #region Fields

        /// <summary>
        /// Starts at -1 until a caller assigns a dimension ID.
        /// </summary>
        private int _dimensionID = -1;

        #endregion
    }
}
