/*
 * Holds a native IDataLinkDatabaseCallback pointer behind the managed IDataLinkConnectionBridge
 * interface and follows the two-step dispose pattern.
 */
using System;
using EltaNor.DatabaseInterfaces.DataLink;


namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for DataLinkDatabaseBridge.
	/// </summary>
	internal class DataLinkDatabaseBridge : IDataLinkConnectionBridge, IDisposable
	{
		#region Construction

		/// <summary>
		/// The pointer is kept exactly as passed in, null included.
		/// </summary>
		public unsafe DataLinkDatabaseBridge(IDataLinkDatabaseCallback* pCallback)
		{
			m_pCallback	= pCallback; 
		}
		
		#endregion

		#region IDisposable Members

		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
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

		#region Local members

		private unsafe IDataLinkDatabaseCallback* m_pCallback; 

		#endregion
	}
}
