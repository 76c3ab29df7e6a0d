using System.Linq;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;

namespace Torvodex.Olap.XmlaDriver
{
    /// <summary>
    /// Data reader over the tuple rows of one axis of an XMLA result.
    /// </summary>
    public class XmlaServantDataReader : IODBODataReader
    {
        /// <summary>
        /// Bit 16 (0x10000). GetItem ORs it into the DISPLAY_INFO value of a member whose following
        /// row is its child, and the lower bits are kept.
        /// </summary>
        private const int DISPLAY_INFO_HIDDEN_FLAG = 65536;

        DatabaseDescriptor m_descriptor;
        int m_columnsCount;
        bool m_isClosed;
        int m_axis;
        /// <summary>
        /// Index of the row after the one the enumerator is on. Read sets it to 1 on the first row,
        /// so GetItem can look at the following row through this index.
        /// </summary>
        int m_currentRow;
        ArrayList m_recordResult;
        IEnumerator m_enumerator;
        DataTable m_dataTable;
        int m_rowsObtained;

        /// <summary>
        /// Column ordinals found by name in the constructor. -1 means the column is absent or the
        /// provider is not MSAS, and it turns the DISPLAY_INFO adjustment off.
        /// </summary>
        private int m_DISPLAY_INFO = -1;
        private int m_PARENT_UNIQUE_NAME = -1;
        private int m_MEMBER_UNIQUE_NAME = -1;
        /// <summary>
        /// Creates a reader over the parsed tuple rows.
        /// </summary>
        /// <param name="records"></param>
        /// <param name="dataTableIn"></param>
        /// <param name="descriptor"></param>
        public XmlaServantDataReader(ArrayList records, DataTable  dataTableIn, DatabaseDescriptor descriptor)
        {
            try
            {
                m_descriptor = descriptor;
                
                m_recordResult = records;
                m_enumerator = m_recordResult.GetEnumerator();
                // Do not call extra functions in Read() method, because it slows down whole system performance.
                // We must cache row count instead.
                m_rowsObtained = records.Count;
                m_dataTable = dataTableIn;
                // Get the column count of the tuple
                if (m_rowsObtained > 0)
                {
                    // The column count comes from the first row only, so every row is taken to
                    // have the same width. With no rows it stays 0.
                    ArrayList temp = (ArrayList)records[0];
                    m_columnsCount = temp.Count;
                    m_DISPLAY_INFO = -1;
                    if (m_descriptor.Provider == ProviderType.MSAS)
                    {
                        // Scanning from the last column down, a later match overwrites an earlier
                        // one, so the lowest-indexed column containing each name wins. Contains
                        // also matches names that carry a prefix.
                        for (int x = m_dataTable.Columns.Count - 1; x >= 0; x--)
                        {
                            if (m_dataTable.Columns[x].ColumnName.Contains("DISPLAY_INFO"))
                            {
                                m_DISPLAY_INFO = x;
                            }
                            else if (m_dataTable.Columns[x].ColumnName.Contains("PARENT_UNIQUE_NAME"))
                            {
                                m_PARENT_UNIQUE_NAME = x;
                            }
                            else if (m_dataTable.Columns[x].ColumnName.Contains("MEMBER_UNIQUE_NAME"))
                            {
                                m_MEMBER_UNIQUE_NAME = x;
                            }
                        }
                    }
                }
            }
            catch (NullReferenceException)
            {
                return;
            }
        }

        ~XmlaServantDataReader()
        {
            Dispose(false);
        }
        /// <summary>
        /// Get the column count in the recordResults arraylist list
        /// </summary>
        /// <returns>Returns the number of columns available in the data results....
        /// i.e. will return 0 if there are no columns available.
        /// </returns>
        public int GetColumnsCount()
        {
            
            // The slicer axis (-1) is exposed as one wide row of all tuples, so 3 rows of 4
            // columns give 12 columns.
            if (m_axis == -1)
            {
                return m_columnsCount * m_recordResult.Count;
            }

            return m_columnsCount;
        }

        
      
        /// <summary>
        /// Gets or sets the Axis information associated with the data reader.
        /// </summary>
        public int Axis
        {
            get
            {
                return m_axis;
            }
            set
            {
                m_axis = value;
            }
        }

        /// <summary>
        /// Queries the dataset for the currentvalue wrt to the columnIndex
        /// </summary>
        /// <param name="columnIndex"></param>
        /// <returns></returns>
        public object GetItem(int columnIndex)
        {
            if (columnIndex < 0)
            {
                return null;
            }
            object retValue = null;
            ArrayList retValueCol = null;
            
            // Before the first Read, Current throws, and the catch advances the enumerator once
            // without changing m_currentRow. Past the last row the retry throws again and the
            // exception propagates.
            try
            {
                //Current is a property defined for the IEnumerator
                retValueCol = (ArrayList)(m_enumerator.Current);
            }
            catch (InvalidOperationException)
            {
                // If the Enumerator is not set at the correct position, Current can throw.
                // Move to the next position and try again.
                if (m_enumerator != null)
                {
                    //Take the next case and see if the Current still fails
                    m_enumerator.MoveNext();
                    retValueCol = (ArrayList)(m_enumerator.Current);
                }
                else
                {
                    throw;
                }
            }

            if (columnIndex < retValueCol.Count) // Columnset across the same row
            {
                retValue = retValueCol[columnIndex];
            }
            else
            {
                // An index past one row's width addresses the flattened slicer row. With a width
                // of 4, index 9 reads row 2, column 1.
                retValueCol = (ArrayList)m_recordResult[columnIndex/(retValueCol.Count)];
                retValue = retValueCol[columnIndex % (retValueCol.Count)];
            }

            if (columnIndex == m_DISPLAY_INFO && m_descriptor.Provider == ProviderType.MSAS)
            {
                try
                {
                    // Flag the member when the following row is one of its children
                    if (m_currentRow < m_recordResult.Count && m_PARENT_UNIQUE_NAME >= 0 && m_MEMBER_UNIQUE_NAME >= 0)
                    {
                        object memberUniqueName = retValueCol[m_MEMBER_UNIQUE_NAME];
                        retValueCol = (ArrayList)m_recordResult[m_currentRow];
                        object nextParentUniqueName = retValueCol[m_PARENT_UNIQUE_NAME];
                        if (nextParentUniqueName != null && memberUniqueName.ToString().CompareTo(nextParentUniqueName.ToString()) == 0)
                        {
                            // A value that does not parse, or a null member name, ends up in the
                            // catch and the original value is returned. A flagged value comes back
                            // as a string.
                            int displayInfo = int.Parse(retValue.ToString());
                            displayInfo = DISPLAY_INFO_HIDDEN_FLAG | displayInfo;
                            return displayInfo.ToString();
                        }
                    }
                }
                catch (Exception)
                {
                    // Keep the original value when the display info cannot be adjusted.
                }
            }
            return retValue;
        }

        /// <summary>
        /// Gets the row based on the current pointer
        /// </summary>
        /// <returns></returns>
        public DataRow GetRow()
        {
            int columnCounts = GetColumnsCount();
            if (columnCounts > 0)
            {

                // NewRow gives a detached row with the table's schema, and the row is not added to
                // the table.
                DataRow readerRow = m_dataTable.NewRow();
                object[] items = new object[columnCounts];
                for (int x = 0; x < columnCounts; ++x)
                {
                    items[x] = GetItem(x);
                }
                readerRow.ItemArray = items;
                return readerRow;
            }
            else 
                return null;
        }

        /// <summary>
        /// Count of columns in the dataset.
        /// 
        /// </summary>
        /// <value></value>
        /// 
        public int ColumnCount
        {
            get { return GetColumnsCount(); }
        }
        /// <summary>
        /// gets the collection of Columns within table. 
        /// 
        /// </summary>
        public IEnumerable<string> Columns
        {
            get { return m_dataTable.Columns.Cast<DataColumn>().Select(x => x.ColumnName); }
        }
        /// <summary>
        /// Gets the schema associated with the query cube
        /// 
        /// </summary>
        /// <returns></returns>
        public DataTable GetSchemaTable()
        {
            return m_dataTable;
        }
        /// <summary>
        /// Indicates if the iDataReader has been closed and set to null
        /// 
        /// </summary>
        /// <value></value>
        public bool IsClosed
        {
            get
            {
                return m_isClosed;
            }
        }
        /// <summary>
        /// Move to the next row in the dataset
        /// 
        /// </summary>
        /// <returns></returns>
        public bool Read()
        {
            bool retValue = false;
            if (!m_isClosed)
            {
                if (m_rowsObtained == 0)
                {
                    retValue = false; // No rows to traverse
                }
                else
                {
                    // Validate that we have not run out of rows already
                    if (m_currentRow < m_rowsObtained)
                    {
                        retValue = NextRow();
                    }
                }   
            }
            return retValue;
        }
        /// <summary>
        /// Moves to the next level of row in the dataset
        /// </summary>
        /// <param name="shift"></param>
        /// <returns></returns>
        public bool Read(int shift)
        {
            // Restarts enumeration at row shift, which must be 0 to Count or
            // ArgumentOutOfRangeException is thrown. Read then moves onto that row and leaves
            // m_currentRow at shift + 1.
            m_enumerator = m_recordResult.GetEnumerator(shift, m_recordResult.Count - shift);
            m_currentRow = shift;
            return Read();
        }

        /// <summary>
        /// Move to the next row in the dataset
        /// </summary>
        /// <returns></returns>
        protected bool NextRow()
        {
            bool retValue = false;
            try
            {
                m_enumerator.MoveNext();   
                ++m_currentRow;
                retValue = true;
            }
            catch (Exception)
            {
                throw;
            }
            return retValue;
        }

        /// <summary>
        /// Get the ordinal value associated with a column
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetColumnIndex(string name)
        {
            // Tries the exact name first, then the first column whose name contains the given
            // text. Returns -1 when neither matches.
            int columnIndex = m_dataTable.Columns.IndexOf(name);
            if (columnIndex == -1)
            {
                for (int i = 0; i < m_dataTable.Columns.Count; i++)
                {
                    if (m_dataTable.Columns[i].ColumnName.Contains(name))
                    {
                        columnIndex = i;
                        break;
                    }
                }
            }
            return columnIndex;
        }
        /// <summary>
        /// Close the dataset
        /// </summary>
        public void Close()
        {
            Dispose();
        }
        /// <summary>
        /// Dispose and clean up the dataset
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }


        private void Dispose(bool disposing)
        {
            // Repeat calls do nothing, and the finalizer path has nothing to release.
            // m_rowsObtained is kept, but Read checks m_isClosed first.
            if (disposing && !m_isClosed)
            {
                m_enumerator = null;
                m_recordResult = null;
                m_dataTable = null;
                m_isClosed = true;
            }
        }

    } // end class XmlaServantDataReader
}
