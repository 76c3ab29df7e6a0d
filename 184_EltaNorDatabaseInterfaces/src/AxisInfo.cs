/*
 * Describes one result axis: its number, counts of dimensions and coordinates, per-dimension
 * column counts and dimension names, all set once in the constructor. The static helper multiplies
 * coordinate counts across axes to size the full cell grid.
 */
namespace EltaNor.DatabaseInterfaces
{
    #region Using Statements

    using System.Collections.Generic;

    #endregion

    public class AxisInfo
    {
        #region Properties
        
        public int AxisNumber{ get; private set;}

        public int DimensionCount { get; private set;}

        public int CoordinateCount { get; private set;}

        public List<int> ColumnCounts { get; private set;}

        public List<string> DimensionNames { get; private set;}

        #endregion

        #region Constructors

        public AxisInfo(int axisNumber, int dimensionCount, int coordinateCount, List<int> columnCounts, List<string> dimensionNames)
        {
            AxisNumber = axisNumber;
            DimensionCount = dimensionCount;
            CoordinateCount = coordinateCount;
            ColumnCounts = columnCounts;
            DimensionNames = dimensionNames;
        }

        #endregion

        #region Methods 
        
        /// <summary>
        /// Returns 0 for an empty list, otherwise the product of every axis's CoordinateCount, for
        /// example 3 and 4 give 12; any axis with zero coordinates makes the total 0, and the
        /// checked multiply throws OverflowException instead of wrapping.
        /// </summary>
        public static int GetTotalCoordinates(List<AxisInfo> axes)
        {
            if (axes.Count == 0)
                return 0;
            int totalCoordinates = 1;
            foreach (AxisInfo axis in axes)
            {
                totalCoordinates = checked(totalCoordinates * axis.CoordinateCount);
            }
            return totalCoordinates;
        }

        #endregion
    }
}
