/*
 * Holds a virtual cube's name and its lists of role, dimension and measure descriptions, exposed
 * as settable properties with no further logic.
 */
using System.Collections.Generic;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Contains the information about the virtual cube
    /// </summary>
    class VirtualCubeInfo
    {
        private string _name;
        /// <summary>
        /// The lists start empty rather than null, but each setter accepts any list, null included.
        /// </summary>
        private List<CubeRoleInfo> _cubeRoleInfoList = new List<CubeRoleInfo>();
        private List<DimensionInfo> _dimensionInfoList = new List<DimensionInfo>();
        private List<MeasureInfo> _measureInfoList = new List<MeasureInfo>();

        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public List<CubeRoleInfo> CubeRoleInfoList
        {
            get { return _cubeRoleInfoList; }
            set { _cubeRoleInfoList = value; }
        }
        public List<DimensionInfo> DimensionInfoList
        {
            get { return _dimensionInfoList; }
            set { _dimensionInfoList = value; }
        }
        public List<MeasureInfo> MeasureInfoList
        {
            get { return _measureInfoList; }
            set { _measureInfoList = value; }
        }
    }
}
