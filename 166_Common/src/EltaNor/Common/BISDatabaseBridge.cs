/*
 * Keeps a native IBISDatabaseCallback pointer behind the IBISConnectionBridge interface and
 * follows the two-step dispose pattern.
 */
using System;
using EltaNor.DatabaseInterfaces.BIS;

namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for BISDatabaseBridge.
	/// </summary>
	internal class BISDatabaseBridge : IBISConnectionBridge, IDisposable
	{
		#region Construction

		public unsafe BISDatabaseBridge(IBISDatabaseCallback* pCallback)
		{
			m_pCallback	= pCallback; 
		}

		#endregion

		#region IDisposable Members

		/// <summary>
		/// MarshalAs U1 passes the flag as a one-byte boolean when native code calls this method.
		/// </summary>
		protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] bool disposing)
		{
		}

		public void Dispose()
		{
			// If Dispose(true) throws, SuppressFinalize is never reached and the finalizer stays
			// queued.
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion

		#region Local members

		private unsafe IBISDatabaseCallback* m_pCallback; 

		#endregion
	}
}
