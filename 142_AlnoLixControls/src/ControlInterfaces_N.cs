using System;
using System.Windows.Forms;

namespace AlnoLix.Controls
{
    /// <summary>
    /// RowSelectionChangedArgs
    /// </summary>
    public class RowSelectionChangedArgs : EventArgs
    {
        /// <summary>
        /// The index is stored as given, with no range check against the grid.
        /// </summary>
        private int m_RowIndex;
        private bool m_Selected;
        /// <summary>
        /// RowSelectionChangedArgs
        /// </summary>
        /// <param name="iRowIndex"></param>
        /// <param name="bSelected"></param>
        public RowSelectionChangedArgs(int iRowIndex, bool bSelected)
        {
            // The index and selection state describe one change, captured when the event is
            // raised.
            m_RowIndex = iRowIndex;
            m_Selected = bSelected;
        }
        /// <summary>
        /// RowIndex
        /// </summary>
        public int RowIndex
        {
            get { return m_RowIndex; }
        }
        /// <summary>
        /// Selected
        /// </summary>
        public bool Selected
        {
            get { return m_Selected; }
        }
    }
    /// <summary>
    /// RowArgs
    /// </summary>
    public class RowArgs : EventArgs
    {
        /// <summary>
        /// Holds the row control itself rather than an index, so handlers get the instance that
        /// raised the event.
        /// </summary>
        private RowControl m_Row;
        /// <summary>
        /// RowArgs
        /// </summary>
        /// <param name="oRow"></param>
        public RowArgs(RowControl oRow)
        {
            m_Row = oRow;
        }
        /// <summary>
        /// Row
        /// </summary>
        public RowControl Row
        {
            get { return m_Row; }
        }
    }
    /// <summary>
    /// ColumnArgs
    /// </summary>
    public class ColumnArgs : EventArgs
    {
        /// <summary>
        /// Holds the column control instance that raised the event; it is not copied.
        /// </summary>
        private ColumnControl m_Column;
        /// <summary>
        /// ColumnArgs
        /// </summary>
        /// <param name="oColumn"></param>
        public ColumnArgs(ColumnControl oColumn)
        {
            m_Column = oColumn;
        }
        /// <summary>
        /// Column
        /// </summary>
        public ColumnControl Column
        {
            get { return m_Column; }
        }
    }
}
