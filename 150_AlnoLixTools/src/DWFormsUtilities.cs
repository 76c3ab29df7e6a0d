using System;
using System.Windows.Forms;

namespace AlnoLix.Tools
{
	public class DWFormsUtilities : IDisposable
	{
		private bool m_bIsDisposed = false;

		public DWFormsUtilities()
		{

		}

		public void Dispose()
		{
			this.Dispose(true);

			// This object will be cleaned up by the Dispose method.
			// Therefore, you should call GC.SupressFinalize to
			// take this object off the finalization queue 
			// and prevent finalization code for this object
			// from executing a second time.
			GC.SuppressFinalize(this);
		}

		protected virtual void Dispose(bool disposing)
		{
			// Check to see if Dispose has already been called.
			if(!this.m_bIsDisposed)
			{
			}
			// Set outside the check, so repeated Dispose calls are harmless.
			m_bIsDisposed = true;

		}

		/// <summary>
		/// Static, so one flag is shared by the whole process; creating or disposing instances
		/// never changes it.
		/// </summary>
		private static bool m_ClientReady = true;

		public static void SetClientBusy()
		{
			Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			m_ClientReady = false;
		}

		/// <summary>
		/// Undoes SetClientBusy; until it runs, ClientReady stays false.
		/// </summary>
		public static void SetClientReady()
		{
			Cursor.Current = Cursors.Default;
			m_ClientReady = true;
		}

		public static bool ClientReady
		{
			get { return m_ClientReady; }
		}
	}
}
