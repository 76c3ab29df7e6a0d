using System;
using System.Xml;

namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Result of an MDX query as axes plus cells; it is disposable and should be closed or disposed
    /// once read.
    /// </summary>
    public interface IDataSet : IDisposable
    {
        /// <summary>
        /// All axes of the result; AxesCount gives their number.
        /// </summary>
        IAxes Axes 
        {
            get;
        }

        int AxesCount 
        { 
            get; 
        }
        
        /// <summary>
        /// Reader over the cells of this result; CachedCellDataReader is the memory-shared cached
        /// variant.
        /// </summary>
        ICellDataReader CellDataReader
        { 
            get;
        }

        ICellDataReader CachedCellDataReader { get;}
        /// <summary>
        /// Serializes and compresses data returned by this DataSet to specified XmlWriter.
        /// </summary>
        /// <param name="writer">XmlWriter to serialize date to</param>
        /// <exception cref="System.Xml.XmlException">Occurs when serialization error was found</exception>
        void Serialize(XmlWriter writer);
        /// <summary>
        /// Releases the result and its readers.
        /// </summary>
        void Close();
        /// <summary>
        /// Shortcuts to the column, row and slicer axes; getAxis returns any axis by index.
        /// </summary>
        IAxis ColumnAxis
        {
            get;
        }
        IAxis RowAxis 
        { 
            get; 
        }
        IAxis SlicerAxis 
        { 
            get;
        }
        IAxis getAxis(int i);
    }
}
