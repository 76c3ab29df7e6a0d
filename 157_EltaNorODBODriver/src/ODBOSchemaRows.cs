/*
 * Collects schema rows built one at a time: AddRow appends a row with the fixed column count and
 * makes it the current row, and SetRowValue writes only into that current row. Rows are read back
 * by index or through the nested enumerator over the same list. AddRow must be called before the
 * first SetRowValue.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseInterfaces.ODBO;
using System.Diagnostics;

namespace EltaNor.ODBODriver
{
    internal class ODBOSchemaRows : ISchemaRows
    {
        public ODBOSchemaRows(int columnCount)
		{
			// Debug.Assert only runs in debug builds, so a zero or negative count is not rejected
			// in release.
			Debug.Assert(columnCount > 0, "SchemaRowSet: Column count is 0.");
			m_iColumnCount = columnCount;
			m_pRows = new List<ISchemaRow>();			
		}

		#region Properties

		public virtual int Count
		{
			get {
				return m_pRows.Count;
			}
		}
		#endregion

		#region Indexers
        public virtual ISchemaRow this[int index]
		{
			get {
				return m_pRows[index];
			} 
		}
		#endregion

		#region Methods 
        public virtual IEnumerator<ISchemaRow> GetEnumerator()
		{
			return new EnumeratorImp(m_pRows);
		}

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return new EnumeratorImp(m_pRows);
		}

        public void AddRow()
		{
            ODBOSchemaRow row = new ODBOSchemaRow(m_iColumnCount);
            // Only this newest row can be written; once another AddRow runs, earlier rows get no
            // more values.
            m_pLastRow = row;
            m_pRows.Add(row);
		}

		public void SetRowValue(int column, object value)
		{
			Debug.Assert(m_pLastRow != null, "SchemaRowSet: Current row is null.");
			// A null value is skipped and the column is left untouched; other values are stored as
			// text, so the integer 5 becomes "5".
			if(value != null)
				m_pLastRow.SetValue(column, value.ToString());
		}
		
		#endregion
        
		#region Implement private members
        
		
		private List<ISchemaRow> m_pRows;
        private int				m_iColumnCount;
        private ODBOSchemaRow m_pLastRow;
		
		#endregion

		#region EnumeratorImp

		public class EnumeratorImp : IEnumerator<ISchemaRow>
		{
			/// <summary>
			/// The enumerator reads the live list rather than a copy, so rows added later are
			/// visible.
			/// </summary>
			public EnumeratorImp(List<ISchemaRow> pRows)
			{
				m_pRows = pRows;
				m_iCurrent = -1;
			}

			#region Properties

            public virtual ISchemaRow Current
			{
				get {
					// Before the first MoveNext or after the end, the index is -1 or Count and the
					// List indexer throws ArgumentOutOfRangeException.
					return m_pRows[m_iCurrent];
				}
			}

			Object System.Collections.IEnumerator.Current
			{
				get {
					return m_pRows[m_iCurrent];
				}
			}

			#endregion
			
			#region Methods 
            [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
			public virtual bool MoveNext()
			{
				m_iCurrent ++;
				return m_iCurrent < m_pRows.Count;
			}

			public virtual void Reset()
			{
				m_iCurrent = -1;
			}
			protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool bDisposing)
			{
			}
			
			#endregion

			#region Implement private members
		
			private List<ISchemaRow> m_pRows;
			private int	 m_iCurrent;
			#endregion 

			#region IDisposable Members

			public void Dispose()
			{
				Dispose(true);
				GC.SuppressFinalize(this);
			}

			#endregion
		}

		#endregion

	}
}
