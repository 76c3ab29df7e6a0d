/*
 * Holds a native IRelationalDatabaseCallback pointer behind IRelationalConnectionBridge and
 * answers the table and view queries with no data.
 */
using System;
using System.Collections.Specialized;
using EltaNor.DatabaseInterfaces.Relational;

namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for RelationDatabaseBridge.
	/// </summary>
	internal class RelationDatabaseBridge : IRelationalConnectionBridge, IDisposable
	{
		#region Construction

		public unsafe RelationDatabaseBridge(IRelationalDatabaseCallback* pCallback)
		{
			m_pCallback	= pCallback; 
		}
		
		#endregion

		#region IRelationalConnectionBridge Members

		/// <summary>
		/// Returns null, not an empty StringCollection, so callers must test for null before
		/// iterating; GetViews behaves the same. Subclasses can override either.
		/// </summary>
		public virtual StringCollection GetTables()
		{
			return null; // Don't implement this method
		}

		public virtual StringCollection GetViews()
		{
			return null; // Don't implement this method
		}

		#endregion

		#region IDisposable Members

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
		}

		/// <summary>
		/// SuppressFinalize comes after Dispose(true), so finalization is skipped only once the
		/// hook has returned.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion

		#region Local members

		private unsafe IRelationalDatabaseCallback* m_pCallback;

		#endregion
	}
}
