/*
 * Thin wrappers over User32 calls that find the focused control, send a key to a control and set
 * the main window title.
 */
using System;
using EltaNor.Common;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace EvroLix.Panes
{
	class Win32
	{
		[DllImport("User32.dll", CharSet=CharSet.Auto)]
		static extern IntPtr SendMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		static extern bool PostMessage(IntPtr hWnd, uint Msg, IntPtr wParam, IntPtr lParam);

		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		static extern bool SetWindowText(IntPtr hwnd, string lpString);

		[DllImport("User32.dll", CharSet = CharSet.Auto)]
		static extern IntPtr GetFocus();

		public static Control GetActiveWindow()
		{
			IntPtr handle = GetFocus();
			if (handle != IntPtr.Zero)
			{
				// Returns null when the focused handle does not belong to a Windows Forms control.
				return Control.FromHandle(handle);
			}
			return null;
		}

		public static void SendKey(Control control, Keys key)
		{
			// Sent synchronously as a key-down message, with a repeat count of 1 in lParam.
			SendMessage(control.Handle, 0x0100 /*WM_KEYDOWN*/, new IntPtr((int)key), new IntPtr(1));
		}

		public static void SetApplicationTitle(IApplicationContext context, string title)
		{
			if (String.IsNullOrEmpty(title))
			{
				title = context.ApplicationInfo.LongName;
			}
			else
			{
				// Example: long name "App" and title "Book" give "App - Book".
				title = String.Format("{0} - {1}", context.ApplicationInfo.LongName, title);
			}
			SetWindowText(context.MainWindow.Handle, title);
		}
	}
}
