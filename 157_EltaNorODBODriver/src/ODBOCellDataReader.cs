/*
 * Reads cell values of an OLAP result through a native interface block and serves them as
 * IOlapCellDataReader. The constructor stores the connection and its exception builder and sets
 * every counter to its empty state. Only then does it call Init. Cell status comes from the native
 * column array m_pData, while GetItem takes values from the m_arrResult list. Closing goes through
 * Dispose, which marks the reader closed on the explicit path and calls ReleaseHandle on both
 * paths.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.ODBO;
using EltaNor.Common.Exceptions;
using System.Resources;
using EltaNor.Common.Tools;
using System.Collections;
using System.Data;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Runtime.InteropServices;

namespace EltaNor.ODBODriver
{
    public partial class ODBOCellDataReader : IOlapCellDataReader
    {
        protected uint m_hAccessor;
        protected int m_iOrd;
        protected ArrayList m_arrResult;
        protected bool m_bInitialized;
        protected DataTable m_DataTable;
        /// <summary>
        /// Native per-column buffer read by GetCellStatus, so it must hold at least m_iColumnCount
        /// entries whenever that count is above zero.
        /// </summary>
        protected unsafe SColumnData* m_pData;
        protected int m_iColumnCount;
        protected CellStatus m_eCellStatus;
        protected int m_iValueColumnIndex;
        protected bool m_isClosed;
        protected ODBOConnection m_pConnection;
        protected unsafe ODBOCellDataReaderPtrs* m_pIntfc;
        protected IReportingExceptionBuilder m_pExceptions;

        public unsafe ODBOCellDataReader(ODBOConnection connection, ODBOCellDataReaderPtrs* pIntfc)
        {
            m_pIntfc = pIntfc;
            m_iOrd = -1;
            m_bInitialized = false;
            m_iColumnCount = 0;
            m_eCellStatus = CellStatus.CELL_EMPTY;
            m_iValueColumnIndex = -1;
            m_isClosed = false;
            m_pConnection = connection;
            m_pExceptions = connection.ExceptionBuilder;
            // Init runs last so that it sees the connection, the interface pointer and the
            // defaults already in place.
            Init();
        }

        private void DisposeHandle()
        {
            if (!m_isClosed)
            {
                m_isClosed = true;
            }
            ReleaseHandle();
        }

        [HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool p)
        {
            // Both branches reach ReleaseHandle; only the explicit path also sets m_isClosed.
            if (p)
            {
                #region Dispose.Body
                if (!m_isClosed)
                {
                    m_isClosed = true;
                }
                ReleaseHandle();
                #endregion Dispose.Body
            }
            else
            {
                ReleaseHandle();
            }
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
                return 0;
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
                return false;
            }
        }

        public virtual object GetItem(int columnIndex)
        {
            // A NullReferenceException here means m_arrResult has not been set, and the caller
            // gets null; an index outside the list still throws from ArrayList.
            try
            {
                return m_arrResult[columnIndex];
            }
            catch (NullReferenceException) { }
            return null;
        }

        public virtual DataTable GetSchemaTable()
        {
            return m_DataTable;
        }

        public virtual unsafe CellStatus GetCellStatus(int columnIndex)
        {
            CellStatus result = CellStatus.CELL_EXISTS;
            // An index at or beyond m_iColumnCount does not touch the native array and keeps the
            // CELL_EXISTS default.
            if (columnIndex < m_iColumnCount)
            {
                // The native status maps as follows: 0 gives CELL_EXISTS, 3 gives CELL_EMPTY, 4
                // gives CELL_UNKNOWN, and any other value gives CELL_ERROR. For example, status 7
                // ends in the last branch and yields CELL_ERROR.
                uint iCellStatus = m_pData[columnIndex].eStatus;

                if (iCellStatus == 0)
                {
                    result = CellStatus.CELL_EXISTS;
                }
                else if (iCellStatus == 3)
                {
                    result = CellStatus.CELL_EMPTY;
                }
                else
                {
                    result = (iCellStatus == 4) ? CellStatus.CELL_UNKNOWN : CellStatus.CELL_ERROR;
                }
            }
            return result;
        }

        public virtual int GetColumnIndex(string name)
        {
            return 0;
        }

        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Read()
        {
            return false;
        }

        /// <summary>
        /// Runs the explicit path and suppresses finalization, so the finalizer path does not call
        /// ReleaseHandle a second time.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

}
