/*
 * Helpers that run an action while showing the wait cursor, while reporting exceptions through
 * IMessages, or both. Every exception the action throws is caught, added to messages.Stack, and
 * reported with the given error text; none is rethrown. Win32Gate holds the user32 declarations
 * and marshaling layouts that Monitors uses to enumerate displays.
 */
using System;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Win32;
using QuateTo.Tools;

namespace QuateTo.Controls
{
    public static class UIHelper
    {
        public static void WithWaitCursor(Action action)
        {
            // The previous cursor is saved and restored in finally, so nested calls give back the
            // outer cursor even if the action throws.
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                action();
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

        /// <summary>
        /// Extension on IMessages; after a failure the caller continues as if the action had
        /// returned.
        /// </summary>
        public static void WithErrorHandle(this IMessages messages, string errorMessage, Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                messages.Stack.Add(ex);
                messages.Error(errorMessage);
            }
        }

        /// <summary>
        /// The catch runs before finally, so the error is reported while the wait cursor is still
        /// shown.
        /// </summary>
        public static void WithWaitCursorAndErrorHandle(IMessages messages, string errorMessage, Action action)
        {
            Cursor currentCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                action();
            }
            catch (Exception ex)
            {
                messages.Stack.Add(ex);
                messages.Error(errorMessage);
            }
            finally
            {
                Cursor.Current = currentCursor;
            }
        }

    }
    internal static class Win32Gate
    {

        # region External
        [System.Runtime.InteropServices.DllImport("user32.dll", CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public static extern bool GetMonitorInfo(HandleRef hmonitor, [In, Out] MONITORINFOEX info);

        public delegate bool MonitorEnumProc(IntPtr monitor, IntPtr hdc, IntPtr lprcMonitor, IntPtr lParam);

        /// <summary>
        /// Zero device-context handle, passed as hdc so EnumDisplayMonitors covers every monitor of
        /// the desktop.
        /// </summary>
        public static HandleRef NullHandleRef = new HandleRef(null, IntPtr.Zero);

        [System.Runtime.InteropServices.DllImport("user32.dll", ExactSpelling = true)]
        public static extern bool EnumDisplayMonitors(HandleRef hdc, RECT rcClip, MonitorEnumProc lpfnEnum, IntPtr dwData);

        /// <summary>
        /// RECT is a class, so null can be passed as rcClip to request no clipping rectangle.
        /// </summary>
        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential)]
        public class RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;

            public RECT()
            { }

        }

        [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 4, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
        public class MONITORINFOEX
        {
            /// <summary>
            /// GetMonitorInfo reads cbSize to tell MONITORINFOEX from the shorter MONITORINFO, so
            /// it must hold the marshaled size.
            /// </summary>
            public int cbSize = System.Runtime.InteropServices.Marshal.SizeOf(typeof(MONITORINFOEX));
            public RECT rcMonitor = new RECT();
            public RECT rcWork = new RECT();
            public int dwFlags = 0;
            /// <summary>
            /// Inline fixed buffer of 32 characters for the monitor's device name.
            /// </summary>
            [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.ByValArray, SizeConst = 32)]
            public char[] szDevice = new char[32];
        }
        # endregion
    }
}
