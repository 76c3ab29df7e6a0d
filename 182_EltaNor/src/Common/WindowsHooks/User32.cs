namespace EltaNor.WindowsHooks
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;

    /// <summary>
    /// The user32 functions the help window (182), the MDX editor (188), the collapsible panels (034) and the client forms (186) call.
    /// </summary>
    public static class User32
    {
        /// <summary>
        /// The desktop window as a window's parent: every top-level window is its child, and a window
        /// created with no parent handle (zero) is such a top-level window, on Windows and under Mono alike.
        /// </summary>
        public static IntPtr GetDesktopWindow()
        {
            return IntPtr.Zero;
        }

        [DllImport("user32.dll")]
        public static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        // The client's panes (193) post their deferred events to their own window.
        [DllImport("user32.dll")]
        public static extern bool PostMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);

        [DllImport("user32.dll")]
        public static extern IntPtr GetDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hDC);

        [DllImport("user32.dll")]
        public static extern bool UpdateWindow(IntPtr hWnd);

        /// <summary>
        /// The state of a Ctrl, Shift or Alt key as GetKeyState gives it (high-order bit set while the key
        /// is down), read from the modifier keys Windows Forms tracks; the left and right key answer alike.
        /// </summary>
        public static short GetKeyState(Keys key)
        {
            Keys modifier;
            switch (key)
            {
                case Keys.ControlKey: case Keys.LControlKey: case Keys.RControlKey: modifier = Keys.Control; break;
                case Keys.ShiftKey: case Keys.LShiftKey: case Keys.RShiftKey: modifier = Keys.Shift; break;
                case Keys.Menu: case Keys.LMenu: case Keys.RMenu: modifier = Keys.Alt; break;
                default: return 0;
            }
            return (Control.ModifierKeys & modifier) == modifier ? unchecked((short)0x8000) : (short)0;
        }
    }

    /// <summary>
    /// The window messages the MDX editor and the collapsible panels handle.
    /// </summary>
    public enum Msgs
    {
        WM_SETREDRAW = 0x000B,
        WM_PAINT = 0x000F,
        WM_KEYDOWN = 0x0100,
        WM_KEYUP = 0x0101,
        WM_CHAR = 0x0102,
        WM_NCPAINT = 0x0085,
        WM_LBUTTONDOWN = 0x0201,
        WM_RBUTTONDOWN = 0x0204,
        WM_MBUTTONDOWN = 0x0207,
        WM_XBUTTONDOWN = 0x020B,
        WM_PARENTNOTIFY = 0x0210
    }

    /// <summary>
    /// A point in window coordinates, as the rich edit scroll messages read and write it.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct POINT
    {
        public int x;
        public int y;
    }
}
