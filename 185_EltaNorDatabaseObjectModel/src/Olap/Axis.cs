/*
 * Axis copies the metadata of one axis from an AxisInfo when it is constructed and exposes it
 * through read-only properties. It reaches tuple data through the DataSetEx it was built with.
 * Tuples asks the data set for a new reader on every access. CachedTupleDataReader creates one
 * reader on first access, marks it cached and keeps it until Dispose closes it. A separate list
 * records which dimension indexes have been flattened, and IsFlattened checks that list.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DatabaseObjectModel.Olap
{
    internal class Axis : IAxis
    {
        protected int m_iDimensionCount;
        protected int m_iOrdinal;
        protected int m_iCoordinates;
        protected List<string> m_listDimensionNames;
        protected List<int> m_listDimColumnCounts;

        protected DataSetEx m_dataSet;

        protected bool m_fDisposed;

        private ITupleDataReader m_cachedTupleDataReader;

        public Axis(DataSetEx dataSet, AxisInfo axisInfo)
        {
            m_dataSet = dataSet;
            m_iOrdinal = axisInfo.AxisNumber;
            m_iCoordinates = axisInfo.CoordinateCount;
            m_iDimensionCount = axisInfo.DimensionCount;
            // Both lists are held by reference from axisInfo, so changes made through either
            // object are visible to the other.
            m_listDimensionNames = axisInfo.DimensionNames;
            m_listDimColumnCounts = axisInfo.ColumnCounts;
            m_fDisposed = false;
            // The value only sets the capacity; the list starts empty, so no dimension counts as
            // flattened until FlattenDimension is called.
            m_flattenedDimensions = new List<int>(m_iDimensionCount);
        }
        /// <summary>
        /// Releases the cached tuple reader.
        /// </summary>    
        public void Dispose()
        {
            Dispose (true);
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// Dispose the underlying data reader objects.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            if (!m_fDisposed)
            {
               // The flag is set before the reader is closed, so a second Dispose call does
               // nothing.
               m_fDisposed = true;
                if ( disposing )
                {
                   if( m_cachedTupleDataReader != null )
                   {
                       m_cachedTupleDataReader.CloseCachedReader();
                       m_cachedTupleDataReader = null;
                   }
                }
            }
        }
        /// <summary>
        /// List of dimension names.
        /// </summary>
        public List<string> DimensionNames
        {
            get {return m_listDimensionNames;}
        }
        /// <summary>
        /// DimensionCount
        /// </summary>
        public int DimensionCount
        {
            get{ return m_iDimensionCount; }
        }
        /// <summary>
        /// AxisNumber
        /// </summary>
        public int Ordinal
        {
            get{ return m_iOrdinal; }
        }
        /// <summary>
        /// Coordinates
        /// </summary>
        public int Coordinates
        {
            get{ return m_iCoordinates; }
        }
        /// <summary>
        /// Returns Tuples for this axis.
        /// </summary>
        public ITupleDataReader Tuples
        {
            // Every read of this property returns a new reader from the data set; use
            // CachedTupleDataReader to share one reader.
            get{ return m_dataSet.GetTupleDataReader(this);}
        }

        public int GetColumnCountforDimension( int i )
        {
            // The index is into the column counts taken from axisInfo; an index outside that list
            // throws ArgumentOutOfRangeException.
            return m_listDimColumnCounts[ i ];
        }

        public ITupleDataReader CachedTupleDataReader
        {
         get {
            // The reader is created lazily, so an axis that never asks for it never opens one.
            if( m_cachedTupleDataReader == null )
            {
               m_cachedTupleDataReader = m_dataSet.GetTupleDataReader( this );
               m_cachedTupleDataReader.IsCached = true;
            }
            return m_cachedTupleDataReader;
         }
      }

      private IList<int> m_flattenedDimensions;

      public void FlattenDimension(int dimensionIndex)
      {
         // Duplicates are not rejected, but IsFlattened only tests membership, so adding the same
         // index twice has no further effect.
         m_flattenedDimensions.Add(dimensionIndex);
      }

      internal bool IsFlattened(int dimensionIndex)
      {
         return m_flattenedDimensions.Contains(dimensionIndex);
      }

   } // end of Axis class
}
