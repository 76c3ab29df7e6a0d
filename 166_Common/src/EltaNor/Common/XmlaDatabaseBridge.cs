using System;
using EltaNor.DatabaseInterfaces.Xmla;

namespace EltaNor.Common
{
	/// <summary>
	/// Summary description for XmlaDatabaseBridge.
	/// </summary>
	internal class XmlaDatabaseBridge : IXmlaConnectionBridge, IDisposable
	{
		#region Construction

		/// <summary>
		/// Stores the native callback as given. Dispose(bool) does nothing, so the pointer is never
		/// released here.
		/// </summary>
		public unsafe XmlaDatabaseBridge(IXmlaDatabaseCallback* pCallback)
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
			Dispose(true);

			GC.SuppressFinalize(this);
		}

		#endregion

		#region Local members

		private unsafe IXmlaDatabaseCallback*	m_pCallback; 

		#endregion
	}
}
