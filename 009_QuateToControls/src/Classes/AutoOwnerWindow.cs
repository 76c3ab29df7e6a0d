using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace QuateTo.Controls.Classes
{
	/// <summary>
	/// Kapselt das Hauptfenster des Prozesses.
	/// </summary>
	internal sealed class AutoOwnerWindow : IWin32Window {

		uint _creatorThreadId = 0;
		IntPtr _handle = IntPtr.Zero;
        
        /// <summary>
		/// Konstruktor.
		/// </summary>
		internal AutoOwnerWindow() {
			// Recorded so that attach and detach calls made from other threads can be told apart.
			_creatorThreadId = User32.GetCurrentWin32ThreadId();

			Process process = Process.GetCurrentProcess();

			if (process != null) {
				IntPtr mainWindowHandle = process.MainWindowHandle;
				// With no main window, the handle stays zero and no search runs.
				if (mainWindowHandle != IntPtr.Zero) {
					_handle = mainWindowHandle;
					EnumThreadWindows();
				}
			}
		}

		/// <summary>
		/// Das Win32-Fensterhandle.
		/// </summary>
		public IntPtr Handle {
			get {
				return _handle;
			}
		}

		/// <summary>
		/// Übernimmt den Status des aktuellen Threads.
		/// </summary>
		internal void AttachThreadInput() {
			bool result = false;
			// Exceptions are swallowed; the caller gets no sign of whether the input was attached.
			try {
				uint currentThreadId = User32.GetCurrentWin32ThreadId();
				// Nichts zu tun, wenn ausführender Thread dem erzeugenden entspricht.
				if (currentThreadId == _creatorThreadId)
					return;
				// Systemstatus des aktuellen Threads dem erzeugenden Thread zuweisen.
				result = User32.AttachThreadInput(currentThreadId, _creatorThreadId, true);
			}
			catch {
			}
		}

		/// <summary>
		/// Gibt den Status des aktuellen Threads wieder frei.
		/// </summary>
		internal void DetachThreadInput() {
			bool result = false;
			// Uses the same thread pair as AttachThreadInput and should be called from the thread
			// that attached.
			try {
				uint currentThreadId = User32.GetCurrentWin32ThreadId();
				// Nichts zu tun, wenn ausführender Thread dem erzeugenden entspricht.
				if (currentThreadId == _creatorThreadId)
					return;
				// Systemstatus des aktuellen Threads entfernen.
				result = User32.AttachThreadInput(currentThreadId, _creatorThreadId, false);
			}
			catch {
			}
		}

		/// <summary>
		/// Sucht das Handle aller Fenster des erzeugenden Threads.
		/// </summary>
		private void EnumThreadWindows() {
			EnumThreadWindows(_creatorThreadId, _handle);
		}

		/// <summary>
		/// Sucht die Handles der Fenster des angegebenen Threads.
		/// </summary>
		/// <param name="threadId">ID des Threads.</param>
		/// <param name="handle">Handle des aktiven Prozesses.</param>
		private void EnumThreadWindows(uint threadId, IntPtr handle) {
			// Fensterhandle des erzeugnedne Threads ermitteln.
			try {
				User32.EnumThreadWindows(threadId, new User32.EnumThreadWindowsDelegate(EnumThreadWindowsCallback), handle);
			}
			catch {
			}
		}

		/// <summary>
		/// Rückruffunktion für das Fensterenumerations-Interop.
		/// </summary>
		/// <param name="hWnd">Win32-Fensterhandle.</param>
		/// <param name="lParam">Application-Defined Value.</param>
		private bool EnumThreadWindowsCallback(IntPtr hWnd, IntPtr lParam) {
			try {
				// For a top-level window this is its owner; only windows owned by the current
				// candidate count.
				IntPtr parentHandle = new IntPtr(User32.GetWindowLong(hWnd, User32.GWL_HWNDPARENT));
				int windowStyle = User32.GetWindowLong(hWnd, User32.GWL_STYLE);

				// If the window is worth anything, we're going to get a parent handle AND a window handle
				if (parentHandle == lParam && (windowStyle & 0x80000000L) == 0) {
					// Set the handle and get it's descendants
					_handle = hWnd;
					// Each match becomes the new candidate and its owned windows are searched
					// next, so the deepest owned window wins.
					EnumThreadWindows(_creatorThreadId, hWnd);
					// False stops enumeration at this level after the first match.
					return false;
				}

				// Keep looking for something we can use.
				return true;
			}

			catch {
				// Any failure resets the handle to zero, so no owner is used.
				_handle = IntPtr.Zero;
				return false;
			}
		}
	}
}
