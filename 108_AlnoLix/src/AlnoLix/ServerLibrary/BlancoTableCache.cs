using System;
using System.Collections;
using System.Data;
using QuateTo;

namespace AlnoLix.ServerLibrary
{
	/// <summary>
	/// Caches empty table layouts per object type
	/// </summary>
	internal class BlancoTableCache : IDisposable
	{
		private readonly SortedList _blancoTables = new SortedList();
		private bool _disposed;

		/// <summary>
		/// cache simple table
		/// </summary>
		/// <param name="objtype">object type</param>
		/// <param name="table">table to copy</param>
		public void Register(string objtype,ref DataTable table)
		{
			// check integrety
			if (objtype!=null && table!=null)
			{
				// Only the first table registered for a type is kept; later calls for that type
				// are ignored.
				if (!_blancoTables.ContainsKey(objtype))	
				{
					// Create copy of table
					DataTable newTable = table.Clone();
					// Clone copies the schema without rows, so the cache holds an empty layout.
					_blancoTables.Add(objtype,newTable);
				}
			}

		}
		
		/// <summary>
		/// return copy of the table
		/// </summary>
		/// <param name="objtype">object type</param>
		/// <returns>copyed table</returns>
		public DataTable GetTableCopy(string objtype)
		{
			DataTable table=null;

			if (objtype!=null)
			{
				if (_blancoTables.ContainsKey(objtype)==true)
				{
					DataTable tmpTable = (DataTable) _blancoTables[objtype];
					// Create copy of table
					table = tmpTable.Clone();
				}
			}

			// Null when objtype is null or was never registered.
			return table;
		}

		/// <summary>
		/// return referemce of the table
		/// </summary>
		/// <param name="objtype">object type</param>
		/// <returns>cached table</returns>
		public DataTable GetTableReference(string objtype)
		{
			DataTable table=null;

			if (objtype!=null)
			{
				if (_blancoTables.ContainsKey(objtype)==true)
				{
					DataTable tmpTable = (DataTable) _blancoTables[objtype];
					// The cached instance itself is returned; changes to its columns carry into
					// every later copy.
					table = tmpTable;
				}
			}

			return table;
		}

		/// <summary>
		/// dispose all resources used in this class
		/// </summary>
		public void Dispose()
		{
			this.Dispose(true);
			
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Dispose and remove all cached tables
		/// </summary>
		private void Close()
		{
			// dispose resources
			for (int i=0;i<_blancoTables.Count;i++)
			{
				using ((DataTable) (_blancoTables.GetByIndex(i))) {}
			}
			_blancoTables.Clear();
		}


		/// <summary>
		/// dispose all resources used in this class
		/// </summary>
		private void Dispose(bool disposing)
		{
			
			if (!_disposed)
			{
				if (disposing)
				{
					Close();
				}
			}
			// Close runs at most once; later Dispose calls skip it.
			_disposed=true;
		}
	}
}
