/*
 * Reads the rows of a tabular result page by page through a native interface block and serves them
 * as column values, whole DataRows and a schema table. The constructor takes one fetched page
 * (rows obtained, row handles, accessor, page size) and allocates the native buffer m_pData. Read
 * and Read(shift) move through the page with NextRow and ask for further pages with NextPage. The
 * absolute position is tracked as m_LastShift plus m_currentRow. GetItem caches converted values,
 * and FreeRowMemory clears the variants held in m_pData.
 */
using System;
using System.Data;
using EltaNor.Common.Exceptions;
using System.Runtime.InteropServices;
using EltaNor.DatabaseInterfaces.ODBO;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using EltaNor.DatabaseInterfaces.CellReading;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.Configuration;
using EltaNor.Common;
using System.Collections.Specialized;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using EltaNor.CachingReaders;

namespace EltaNor.ODBODriver
{
    public partial class ODBODataReader : IODBODataReader
    {
        protected Array m_definedBindings;
        protected Array m_columnTypes;
        protected StringCollection m_columnNames;
        /// <summary>
        /// Rows in the current page; when it is 0, Read returns false at once.
        /// </summary>
        protected int m_rowsObtained;
        protected bool m_isClosed;
        protected int m_columnsCount;
        /// <summary>
        /// Per-column cache of converted values; null means not yet converted.
        /// </summary>
        protected ArrayList m_recordResult;
        /// <summary>
        /// Page size; a page that came back full is taken as a sign that more rows may follow.
        /// </summary>
        protected int m_granularity;
        /// <summary>
        /// Row position inside the current page.
        /// </summary>
        protected int m_currentRow;
        protected unsafe uint* m_pRows;
        protected uint m_hAccessor;
        protected unsafe SColumnData* m_pData;
        protected DataTable m_dataTable;
        protected unsafe ODBODataReaderPtrs* m_pIntfc;
        /// <summary>
        /// When set, m_pData holds row variants that FreeRowMemory must clear.
        /// </summary>
        protected bool m_fRowDataOccupied;
        /// <summary>
        /// Absolute row number of the first row in the current page, starting at 0.
        /// </summary>
        protected int m_LastShift;
        protected IReportingExceptionBuilder m_pExceptions;

        internal unsafe ODBODataReader(int cRowsObtainedIn, DataTable dataTableIn, int granularityIn, uint hAccessorIn,
                    uint* pRowsIn, ODBOConnection connection, ODBODataReaderPtrs* pIntfc)
        {
            IReportingExceptionBuilder pExceptions = connection.ExceptionBuilder;
            m_pExceptions = pExceptions;
            // perform some security checks to see if we should even try to do anything else
            if (cRowsObtainedIn > 0)
            {
                // An empty page skips every check, so a reader with zero rows may have null rows,
                // a null table and any granularity.
                if (pRowsIn == null)
                {
                    throw pExceptions.Create("ODBODataReader: Pointer on rows is empty");
                }
                if (dataTableIn == null)
                {
                    throw pExceptions.Create("ODBODataReader: DataTable is empty");
                }
                if (granularityIn < 1)
                {
                    throw pExceptions.Create("ODBODataReader: Granurality is less than 1");
                }
            }

            m_pIntfc = pIntfc;
            m_rowsObtained = cRowsObtainedIn;
            m_isClosed = false;

            int i;
            // The column count comes from the table; a null table, allowed only with zero rows,
            // gives 0 columns.
            int columnsCount = (dataTableIn != null) ? dataTableIn.Columns.Count : 0;
            m_columnsCount = columnsCount;

            m_recordResult = new ArrayList(columnsCount);
            m_granularity = granularityIn;
            m_currentRow = 0;
            m_hAccessor = hAccessorIn;
            m_pRows = pRowsIn;
            m_dataTable = dataTableIn;
            m_fRowDataOccupied = false;
            i = 0;
            // Filling the cache with nulls makes every column index valid for the later assignment
            // in GetItem, since the ArrayList indexer cannot grow the list.
            if (0 < m_columnsCount)
            {
                do
                {
                    m_recordResult.Add(null);
                    i++;
                }
                while (i < m_columnsCount);
            }
            // Allocates one slot more than the column count, each 0x2718 bytes wide, the same
            // stride FreeRowMemory walks; for example, 3 columns allocate 4 slots. AllocCoTaskMem
            // throws OutOfMemoryException if the block cannot be obtained.
            IntPtr ptr = Marshal.AllocCoTaskMem((m_columnsCount + 1) * 0x2718);
            m_pData = (SColumnData*)ptr.ToPointer();
            m_LastShift = 0;
        }

        /// <summary>
        /// Clears the cache only on the first close, but calls ReleaseHandle on every call.
        /// </summary>
        private void DisposeHandle()
        {
            if (!m_isClosed)
            {
                m_isClosed = true;
                m_recordResult.Clear();
            }
            ReleaseHandle();
        }

        public virtual void Close()
        {
            if (this != null)
                (this as IDisposable).Dispose();
        }

        public virtual int ColumnCount
        {
            get
            {
                return m_columnsCount;
            }
        }

        public virtual IEnumerable<string> Columns
        {
            get
            {
                return null;
            }
        }

        public virtual bool IsClosed
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                return m_isClosed;
            }
        }

        /// <summary>
        /// Converts a column lazily. On a cache miss, a column with native status 0 is turned from
        /// its VARIANT into a managed object by Marshal.GetObjectForNativeVariant; any other status
        /// leaves null. DBNull becomes null, and since null is also the miss mark, such columns are
        /// converted again on each call.
        /// </summary>
        public virtual unsafe object GetItem(int index)
        {
            try
            {
                object result = m_recordResult[index];
                if (null == result)
                {
                    SColumnData* pData = m_pData + index;
                    if (pData->eStatus == 0)
                    {
                        result = Marshal.GetObjectForNativeVariant(new IntPtr(&pData->vData));
                    }
                    if (result is DBNull)
                    {
                        result = null;
                    }
                    m_recordResult[index] = result;
                }
                return result;
            }
            catch (NullReferenceException) { }
            return null;
        }

        /// <summary>
        /// Builds a new row of the schema table from the native buffer without touching the cache.
        /// A column with non-zero status gets DBNull, and a value the column rejects with
        /// ArgumentException is dropped, so that column keeps its default.
        /// </summary>
        public virtual unsafe DataRow GetRow()
        {
            int i;
            DataRow row = m_dataTable.NewRow();
            object value = null;
            for (i = 0; i < m_columnsCount; i++)
            {
                try
                {
                    SColumnData* pData = m_pData + i;
                    if (pData->eStatus == 0)
                    {
                        value = Marshal.GetObjectForNativeVariant(new IntPtr(&pData->vData));
                    }
                    else
                    {
                        value = DBNull.Value;
                    }
                    try
                    {
                        row[i] = value;
                    }
                    catch (ArgumentException) { }
                }
                catch (NullReferenceException)
                {
                    row[i] = null;
                }
            }
            return row;
        }

        public virtual DataTable GetSchemaTable()
        {
            return m_dataTable;
        }

        /// <summary>
        /// Positions on the absolute row shift. With m_LastShift 100 and m_currentRow 5, shift 104
        /// counts as already loaded and returns true, and shift 105 goes through Read(). A shift
        /// from 100 up to 99 plus m_rowsObtained sets m_currentRow to shift minus 100 and calls
        /// NextRow. Anything else asks NextPage(shift) for a new page.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Read(int shift)
        {
            if (m_LastShift + m_currentRow - 1 == shift)
            {
                return true;
            }
            if (((m_currentRow + m_LastShift) == shift))
            {
                return this.Read();
            }
            if (shift >= m_LastShift && shift < (m_rowsObtained + m_LastShift))
            {
                m_currentRow = (shift - m_LastShift);
                return this.NextRow();
            }
            return this.NextPage(shift);
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Read()
        {
            int rows = m_rowsObtained;
            if (rows == 0)
            {
                return false;
            }
            int current = m_currentRow;
            int granularity = m_granularity;
            if (current < granularity && current < rows)
            {
                return this.NextRow();
            }
            else if (rows == granularity)
            {
                return this.NextPage();
            }
            return false;
        }

        public virtual int GetColumnIndex(string name)
        {
            // An empty name throws; otherwise the StringCollection lookup is case-sensitive and
            // returns -1 for an unknown name.
            if (name.Length < 1)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append("The columnname: ");
                sb.Append(name);
                sb.Append(" is not valid");
                throw m_pExceptions.Create(sb.ToString());
            }
            return m_columnNames.IndexOf(name);
        }

        /// <summary>
        /// VariantClear from oleaut32 frees whatever a VARIANT owns, such as a BSTR, and resets it
        /// to empty.
        /// </summary>
        [DllImport("oleaut32.dll")]
        private static extern unsafe int VariantClear(tagVARIANT* pvarg);

        /// <summary>
        /// Clears the VARIANT of every column with status 0, stepping through m_pData in
        /// 0x2718-byte slots to match the allocation. It then resets m_fRowDataOccupied, so a
        /// second call does nothing. The extra slot past m_columnsCount is never touched.
        /// </summary>
        protected unsafe void FreeRowMemory()
        {
            if (m_fRowDataOccupied)
            {
                SColumnData* data;
                int i = 0;
                if (0 < m_columnsCount)
                {
                    int j = 0;
                    do
                    {
                        data = (SColumnData*)((byte*)m_pData + j);
                        if (data->eStatus == 0)
                        {
                            VariantClear(&data->vData);
                        }
                        i++;
                        j += 0x2718;
                    }
                    while (i < m_columnsCount);
                }
                m_fRowDataOccupied = false;
            }
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
            // The explicit path closes the reader and empties the cache before ReleaseHandle. The
            // finalizer path only calls ReleaseHandle and leaves managed objects alone.
            if (p)
            {
                #region Dispose.Body
                DisposeHandle();
                #endregion Dispose.Body
            }
            else
            {
                ReleaseHandle();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
