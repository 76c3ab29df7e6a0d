/*
 * Holds a native IODBODatabaseCallback pointer behind the IODBOConnectionBridge interface and
 * follows the two-step dispose pattern.
 */
using System;
using System.Runtime.InteropServices;
using EltaNor.DatabaseInterfaces.ODBO;

namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for ODBODatabaseBridge.
	/// </summary>
	internal class ODBODatabaseBridge : IODBOConnectionBridge, IDisposable
	{
		#region Construction

		/// <summary>
		/// Stores the pointer as given, without a null check.
		/// </summary>
		public unsafe ODBODatabaseBridge(IODBODatabaseCallback* pCallback)
		{
			m_pCallback	= pCallback; 
		}

		#region IDisposable Members

		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// SuppressFinalize comes after Dispose(true), so finalization is skipped only once the
			// hook has returned.
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion
		#endregion

		#region Local members

		private unsafe IODBODatabaseCallback*	m_pCallback; 
		
		#endregion
	}
}
