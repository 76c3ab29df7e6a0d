using System;
using System.Runtime.InteropServices;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
	/// <summary>
	/// The hook data handed to HookInvoked: the hook code and the message parameters of the hooked call.
	/// </summary>
	public class HookEventArgs : EventArgs
	{
		public int HookCode;
		public IntPtr wParam;
		public IntPtr lParam;
	}

	/// <summary>
	/// A Windows message hook (SetWindowsHookEx) on the current thread for the sparkline toolbar: each hooked call
	/// is reported through HookInvoked and then passed on to the next hook.
	/// </summary>
	public class ToolbarFormHook
	{
		public delegate void HookEventHandler(object sender, HookEventArgs e);

		private delegate IntPtr HookProc(int code, IntPtr wParam, IntPtr lParam);

		private readonly HookType _hookType;
		// Kept referenced while installed: native code calls it.
		private readonly HookProc _hookProc;
		private IntPtr _hhook = IntPtr.Zero;

		public ToolbarFormHook(HookType hook)
		{
			_hookType = hook;
			_hookProc = CoreHookProc;
		}

		public event HookEventHandler HookInvoked;

		public void Install()
		{
			if (_hhook == IntPtr.Zero)
				_hhook = SetWindowsHookEx((int)_hookType, _hookProc, IntPtr.Zero, GetCurrentThreadId());
		}

		public void Uninstall()
		{
			if (_hhook != IntPtr.Zero)
			{
				UnhookWindowsHookEx(_hhook);
				_hhook = IntPtr.Zero;
			}
		}

		private IntPtr CoreHookProc(int code, IntPtr wParam, IntPtr lParam)
		{
			if (code >= 0 && HookInvoked != null)
				HookInvoked(this, new HookEventArgs { HookCode = code, wParam = wParam, lParam = lParam });
			return CallNextHookEx(_hhook, code, wParam, lParam);
		}

		[DllImport("user32.dll")]
		private static extern IntPtr SetWindowsHookEx(int code, HookProc func, IntPtr hInstance, int threadID);

		[DllImport("user32.dll")]
		private static extern int UnhookWindowsHookEx(IntPtr hhook);

		[DllImport("user32.dll")]
		private static extern IntPtr CallNextHookEx(IntPtr hhook, int code, IntPtr wParam, IntPtr lParam);

		[DllImport("kernel32.dll")]
		private static extern int GetCurrentThreadId();
	}
}
