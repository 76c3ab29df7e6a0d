using System;
using System.Collections;
using System.Data;

namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// Cached list for blanco Data Tables.
	/// </summary>
    internal class BlancoTableCache : IDisposable
	{
        private System.Collections.SortedList m_BlancoTables = new System.Collections.SortedList();

        private bool disposed = false;

		public BlancoTableCache()
		{
		}

        /// <summary>
        /// This method registers a table in the list of tables
        /// </summary>
        /// <param name="objtype">Object type of the table</param>
        /// <param name="table">The table from which a clone should be taken</param>
        public void Register(string objtype, ref DataTable table)
        {
            // The first registration wins; later calls with the same type, or null arguments, are
            // ignored. Clone copies only the schema, not the rows.
            if (objtype != null && table != null && !m_BlancoTables.ContainsKey(objtype))
            {
                DataTable cTable = table.Clone();
                m_BlancoTables.Add(objtype, cTable);
            }
        }
        /// <summary>
		/// This method retrieves a clone of the blanco table. The clone is extracted and a null value is returned
		/// if the search was unsuccessful or the table name is invalid. To extract a copy of the table, the object type is used 
		/// as lokk up key.
		/// </summary>
		/// <param name="objtype">String that defines the object type</param>
		/// <returns>Copy of the blanco table (using Clone)</returns>
		public DataTable GetTableCopy(string objtype)
		{
			// Returns null for a null or unknown type; otherwise a new empty table the caller
			// owns.
			DataTable result = null;

            if (objtype != null && m_BlancoTables.ContainsKey(objtype))
			{
                DataTable blancoTab = (DataTable)m_BlancoTables[objtype];
                result = blancoTab.Clone();
			}

			return result;
		}

        /// <summary>
        /// Returns the reference to the blanco table. The similar behavior as in GetTableCopy but
        /// return the reference instead of returning a clone. This is quicker to avoid unnecessary cloning and to
        /// allow fast insertion into a DataBase table.
        /// </summary>
        /// <param name="objtype"></param>
        /// <returns></returns>
        public DataTable GetTableReference(string objtype)
        {
            DataTable result = null;

            if (objtype != null && m_BlancoTables.ContainsKey(objtype))
            {
                DataTable blancoTab = (DataTable)m_BlancoTables[objtype];
                result = blancoTab;
            }

            return result;
        }

        /// <summary>
		/// The table cache closig operation releases all tables, clears the memory and allows to 
		/// be used again.
		/// </summary>
        private void Close()
		{
            for (int i = 0; i < m_BlancoTables.Count; i++)
            {
                DataTable cachedTable = (DataTable)m_BlancoTables.GetByIndex(i);
                cachedTable.Dispose();
            }
            m_BlancoTables.Clear();
		}

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    this.Close();
                }
            }
            // Marked disposed even when not disposing; a later Dispose does nothing.
            disposed = true;

        }

        #endregion
    }
}
