/*
 * Declares platform-invoke entry points into Kernel32, Ole32 and User32 for the thread id and
 * locale, system and user LCIDs, debug output, COM class lookup by ProgID, and window focus and
 * placement. Only CLSIDFromProgID has managed code: it calls the native export and returns its
 * integer result wrapped in an IntPtr.
 */
using System;
using System.Runtime.InteropServices;

namespace ZalneZa.Common
{
    [CLSCompliant(false)]
    public class WinApi
    {
        private const string KernelDll = "Kernel32.dll";
        private const string OleDll = "Ole32.dll";
        private const string UserDll = "User32.dll";

        /// <summary>
        /// Flag values for SetWindowPos that keep the size or position unchanged; they can be ORed,
        /// e.g. 0x0001 | 0x0002 = 0x0003 keeps both.
        /// </summary>
        public const uint WindowPositionNoSize = 0x0001;
        public const uint WindowPositionNoMove = 0x0002;

        [DllImport(KernelDll)]
        public static extern int GetCurrentThreadId();

        [DllImport(KernelDll)]
        public static extern bool SetThreadLocale(int language);

        [DllImport(KernelDll)]
        public static extern void OutputDebugString(string outputString);

        [DllImport(KernelDll)]
        public static extern uint GetSystemDefaultLCID();

        [DllImport(KernelDll)]
        public static extern uint GetUserDefaultLCID();

        public static IntPtr CLSIDFromProgID(string progID, out Guid guid)
        {
            // The native result is an HRESULT, 0 on success, so a caller can compare the returned
            // IntPtr with IntPtr.Zero.
            return new IntPtr(CLSIDFromProgIDNative(progID, out guid));
        }

        /// <summary>
        /// EntryPoint binds this private name to the native CLSIDFromProgID export, and the ProgID
        /// is passed as a UTF-16 string.
        /// </summary>
        [DllImport(OleDll, CharSet = CharSet.Unicode, EntryPoint = "CLSIDFromProgID")]
        private static extern int CLSIDFromProgIDNative([MarshalAs(UnmanagedType.LPWStr)] string progID, out Guid guid);

        [DllImport(UserDll)]
        public static extern int SetForegroundWindow(IntPtr hwnd);

        [DllImport(UserDll)]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int x, int y, int cx, int cy, uint flags);

        [DllImport(UserDll)]
        public static extern int GetSystemMetrics(int valor);

        [DllImport(UserDll)]
        public static extern IntPtr GetFocus();

        [DllImport(UserDll)]
        public static extern IntPtr SetFocus(IntPtr hwnd);

        [DllImport(UserDll)]
        public static extern bool UpdateWindow(IntPtr hwnd);
    }
}
