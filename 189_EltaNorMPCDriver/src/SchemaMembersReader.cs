/*
 * Exposes a members DataTable as a forward-only row cursor for ODBO callers. Read moves a row
 * index that GetRow and GetItem use to pick rows from the members table, while ColumnCount and
 * GetColumnIndex answer from a second table passed in as dataTableIn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;
using EltaNor.DatabaseInterfaces.ODBO;


namespace EltaNor.MPCDriver
{
	class SchemaMembersReader : IODBODataReader
	{
		private IObjectModelRoot m_objectModelRoot;

		public IEnumerable<string> Columns
		{
			get
			{
				return null;
			}
		}
		
		#region constructor

		public SchemaMembersReader(DataTable tableMembers, DataTable dataTableIn, IObjectModelRoot objectModelRoot)
		{
			m_objectModelRoot = objectModelRoot;
			m_tableMembers = tableMembers;
			// Starts before the first row, so the first Read() lands on row 0.
			m_iCurrentRow = -1;
			m_bClosed = false;
			m_tableColumns = dataTableIn;
		}

		#endregion constructor

		#region private data members

		private bool m_bClosed;

		private DataTable m_tableColumns;
		private DataTable m_tableMembers;

		private int m_iCurrentRow;

		#endregion private data members

		#region public methods



		public DataRow GetRow()
		{
			// Meaningful only after a Read that returned true; at index -1 the row lookup throws.
			return m_tableMembers.Rows[m_iCurrentRow];
		}

		public DataTable GetSchemaTable()
		{
			return m_tableMembers;
		}

		public bool Read(int shift)
		{
			// Skips shift rows, then advances one: from -1, Read(2) lands on row 2.
			m_iCurrentRow += shift + 1;
			if (m_iCurrentRow >= m_tableMembers.Rows.Count)
			{
				return false;
			}

			return true;

		}

		public int ColumnCount
		{
			get
			{
				if (m_bClosed)
				{
					return 0;
				}
				// Counts columns of the column table, not the members table that GetItem indexes.
				return m_tableColumns.Columns.Count;
			}
		}

		public bool IsClosed
		{
			get
			{
				return m_bClosed;
			}
		}

		public void Close()
		{
			// Sets only the flag that IsClosed reports and that makes ColumnCount return 0.
			m_bClosed = true;
		}

		public int GetColumnIndex(string name)
		{
			return m_tableColumns.Columns.IndexOf(name);
		}

		public object GetItem(int index)
		{
			// A DBNull in PARENT_UNIQUE_NAME is returned as an empty string, while other columns
			// return DBNull as stored.
			if ((m_tableMembers.Columns[index].ColumnName == "PARENT_UNIQUE_NAME")
				&& (m_tableMembers.Rows[m_iCurrentRow][index] == System.DBNull.Value))
			{
				return string.Empty;
			}

			return m_tableMembers.Rows[m_iCurrentRow][index];
		}

		#endregion public methods




		#region IDataReader Members

		public bool Read()
		{
			return Read(0);
		}

		public void Dispose()
		{
		}

		#endregion 
	}
}
