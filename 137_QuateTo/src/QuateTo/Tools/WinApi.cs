/*
 * Declares P/Invoke entry points into kernel32, ole32 and user32 for thread, locale, debug output,
 * COM class lookup and window handling, plus two SetWindowPos flags.
 */
using System;
using System.Runtime.InteropServices;
using System.ServiceModel;
using System.Windows.Forms;

namespace QuateTo.Tools
{
  /// <summary>
  /// Contains all pInvoke references used in applications and dlls.
  /// </summary>
  // ReSharper disable once InconsistentNaming
  [CLSCompliant(false)]
  public class WinApi
  {
    private const string KernelDll = "Kernel32.dll";
    private const string OleDll = "Ole32.dll";
    private const string UserDll = "User32.dll";
    /// <summary>
    /// Passing SWP_NOSIZE | SWP_NOMOVE to SetWindowPos keeps the window's size and position, so
    /// only its z-order changes.
    /// </summary>
    public const uint SWP_NOSIZE = 0x0001;
    public const uint SWP_NOMOVE = 0x0002;

    [DllImport(KernelDll)]
    public static extern int GetCurrentThreadId();

    [DllImport(KernelDll)]
    public static extern bool SetThreadLocale(int iLanguage);

    [DllImport(KernelDll)]
    public static extern void OutputDebugString(string lpOutputString);

    [DllImport(KernelDll)]
    [CLSCompliant(false)]
    public static extern uint GetSystemDefaultLCID();

    [DllImport(KernelDll)]
    [CLSCompliant(false)]
    public static extern uint GetUserDefaultLCID();

    /// <summary>
    /// Returns the native HRESULT wrapped in an IntPtr rather than throwing; zero means success,
    /// with guid filled in.
    /// </summary>
    public static IntPtr CLSIDFromProgID(string progID, out Guid guid)
    {
      return new IntPtr(CLSIDFromProgIDNative(progID, out guid));
    }

    /// <summary>
    /// LPWStr marshals the ProgID as a UTF-16 string, as the Ole32 function expects.
    /// </summary>
    [DllImport(OleDll, EntryPoint = "CLSIDFromProgID")]
    private static extern int CLSIDFromProgIDNative([MarshalAs(UnmanagedType.LPWStr)] string progID, out Guid guid);

    [DllImport(UserDll)]
    public static extern int SetForegroundWindow(IntPtr hWnd);

    /// <summary>
    /// SetLastError lets callers read the failure code with Marshal.GetLastWin32Error after a false
    /// return.
    /// </summary>
    [DllImport(UserDll, SetLastError = true)]
    public static extern bool DestroyIcon(IntPtr hIcon);
    
    [DllImport(UserDll)]
    public static extern int SetWindowPos(IntPtr hWnd, IntPtr hWndInsertAfter, int x, int y, int cx, int cy, uint uFlags);
    
    [DllImport(UserDll)]
    public static extern int GetSystemMetrics(int valor);
  }
}
