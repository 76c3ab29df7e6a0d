using System;
using System.Windows.Forms;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Windows.Forms
{
	/// <summary>
	/// Writes an error and its exception to the trace, then shows it to the user
	/// in an <see cref="ErrorDetailMessageBox"/> with the exception as its details.
	/// </summary>
	public class LogErrorMessageBox
	{
		private LogErrorMessageBox()
		{
		}

		public static DialogResult Show(string message, Exception exception)
		{
			TraceFormat.Exception(message, exception);
			return ErrorDetailMessageBox.Show(message, exception);
		}

		public static DialogResult Show(IWin32Window owner, string message, string caption, Exception exception)
		{
			TraceFormat.Exception(message, exception);
			return ErrorDetailMessageBox.Show(owner, message, caption, exception);
		}
	}
}
