using System.Collections.Generic;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Result set axis.
    /// </summary>
    public interface IAxis : System.IDisposable
    {
        /// <summary>
        /// Gets axis ordinal within result set.
        /// </summary>
        int Ordinal { get; }

        /// <summary>
        /// Gets number of dimensions.
        /// </summary>
        int DimensionCount { get; }

        /// <summary>
        /// Gets dimension names.
        /// </summary>
        List<string> DimensionNames { get; }

        /// <summary>
        /// Tuples along this axis.
        /// </summary>
        ITupleDataReader Tuples { get; }

        /// <summary>
        /// Reader over the tuples already cached for this axis.
        /// </summary>
        ITupleDataReader CachedTupleDataReader { get; }

        /// <summary>
        /// Number of positions on the axis.
        /// </summary>
        int Coordinates { get; }

        /// <summary>
        /// Merges the levels of the given dimension into a single flat list.
        /// </summary>
        void FlattenDimension(int dimensionIndex);
    }
}
