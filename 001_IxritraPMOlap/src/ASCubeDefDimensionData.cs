namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Adds the functionality of needing ID under CubeDefDimensionData class.
    /// It also provides the functionality of holding information about dimesion change
    /// </summary>
    public class ASCubeDefDimensionData: CubeDefDimensionData
    {
        /// <summary>
        /// ID is -1 until it is set.
        /// </summary>
        private int _id = -1;
        private DimensionState _dimensionChanges;

        public int ID
        {
            get { return _id; }
            set { _id = value; }
        }
        public DimensionState DimensionChanges
        {
            get { return _dimensionChanges; }
            set { _dimensionChanges = value; }
        }
    }
}
