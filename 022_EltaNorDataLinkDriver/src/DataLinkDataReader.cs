/*
 * Presents a csDtoRecordSet as a forward-only reader. Each Read advances a position counter, and
 * GetItem and GetIndex read the row at that position. With showColumnNames, position 0 is a
 * virtual header row whose items are the column descriptions, so record-set rows sit one position
 * later. A non-negative rowLimit caps how many record-set rows Read reports.
 */
using System;
using System.Collections.Generic;
using Agora.Engine;
using EltaNor.DataLinkDriver.Resources;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.DataLinkDriver
{
    class DataLinkDataReader : IDataLinkDataReader
    {
        private readonly csDtoRecordSet _recordSet;
        private readonly int _rowLimit;
        private readonly bool _rowNumberAsIndex;
        private Dictionary<string, int> _columnIndexes;
        private readonly bool _showColumnNames;
        private bool _disposed;
        private int _currentPosition = -1;

        public DataLinkDataReader(csDtoRecordSet recordSet, int rowLimit, bool rowNumberAsIndex, bool showColumnNames)
        {
            _recordSet = recordSet;
            _rowLimit = rowLimit;
            _rowNumberAsIndex = rowNumberAsIndex;
            _showColumnNames = showColumnNames;
        }

        public int ColumnCount
        {
            get
            {
                return _recordSet.ColumnCount;
            }
        }

        public IEnumerable<string> Columns
        {
            get
            {
                foreach (csDtoRecordSetColumnItem column in _recordSet.Columns.Item)
                    yield return column.Description;
            }
        }

        private bool ColumnNameCanBeDisplayed
        {
            get
            {
                return _showColumnNames && _currentPosition == 0;
            }
        }

        /// <summary>
        /// Maps the reader position to a record-set row. With a header row, position 1 is row 0 and
        /// position 0 gives -1.
        /// </summary>
        private int GetCurrentRecordSetCursor()
        {
            if (_showColumnNames)
                return _currentPosition - 1;
            else
                return _currentPosition;
        }

        /// <summary>
        /// True while the current position holds a row, despite the name. With showColumnNames,
        /// three rows and rowLimit 2, positions 0 to 2 give cursors -1 to 1 and return true.
        /// Position 3 gives cursor 2, which reaches the limit, so Read returns false. A null Item
        /// array yields only the header row.
        /// </summary>
        private bool EOF
        {
            get
            {
                if (_recordSet == null)
                    return false;

                if (_recordSet.Item == null)
                    return ColumnNameCanBeDisplayed;

                if (_rowLimit >= 0 && GetCurrentRecordSetCursor() >= _rowLimit)
                    return false;

                return GetCurrentRecordSetCursor() < _recordSet.Item.Length;
            }
        }

        #region IDatabaseReader Members

        public bool IsClosed
        {
            get
            {
                return _disposed;
            }
        }

        /// <summary>
        /// Row numbers are 1-based text, so cursor 0 gives "1", and the header row gets the
        /// INDEX_COLUMN_NAME resource. Without rowNumberAsIndex the first column is the index.
        /// </summary>
        public object GetIndex()
        {
            object retVal;

            if (_rowNumberAsIndex)
            {
				if(ColumnNameCanBeDisplayed) 
					retVal = Resources.Resources.INDEX_COLUMN_NAME;
				else
					retVal = (GetCurrentRecordSetCursor() + 1).ToString();
            }
            else
                retVal = GetItem(0);

            return retVal;
        }

        /// <summary>
        /// An index outside 0 to ColumnCount-1, or a null cell, yields string.Empty rather than
        /// null. Each row's Value is read as an object array.
        /// </summary>
        public object GetItem(int index)
        {
            object retVal = null;

            if (index >= 0 && index < _recordSet.ColumnCount)
            {
                if (ColumnNameCanBeDisplayed)
                    retVal = _recordSet.Columns.Item[index].Description;
                else
                    retVal = ((object[])_recordSet.Item[GetCurrentRecordSetCursor()].Value)[index];
            }

            if (retVal != null)
                return retVal;
            else
                return string.Empty;
        }

        /// <summary>
        /// The map is built once, on the first call. When descriptions repeat, the first column
        /// keeps the name; names are compared case-sensitively, and a missing name gives -1.
        /// </summary>
        public int GetColumnIndex(string name)
        {
            if (_columnIndexes == null)
            {
                _columnIndexes = new Dictionary<string, int>();
                int i = 0;
                foreach (csDtoRecordSetColumnItem column in _recordSet.Columns.Item)
                {
                    if (!_columnIndexes.ContainsKey(column.Description))
                        _columnIndexes.Add(column.Description, i);
                    i++;
                }
            }

            if (_columnIndexes.ContainsKey(name))
                return _columnIndexes[name];
            else
                return -1;
        }

        public bool Read()
        {
            _currentPosition++;

            return EOF;
        }

        #endregion

        public void Close()
        {
            Dispose();
        }

        #region IDisposable Members

        /// <summary>
        /// Perform disposing work.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer for the DataLinkDataReader.
        /// </summary>
        ~DataLinkDataReader()
        {
        }

        /// <summary>
        /// Only marks the reader closed for IsClosed; the record set is left as is.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                _disposed = true;
            }
        }

        #endregion
    }
}
