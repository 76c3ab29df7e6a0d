using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace QuateTo.Controls
{
    /// <summary>
    /// The window functions the controls call. Focus and the thread id go through the framework,
    /// so they work wherever Windows Forms runs; the others are user32 calls, which their callers
    /// guard.
    /// </summary>
    internal static class User32
    {
        internal const int GWL_HWNDPARENT = -8;
        internal const int GWL_STYLE = -16;

        internal delegate bool EnumThreadWindowsDelegate(IntPtr hWnd, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern bool AttachThreadInput(uint idAttach, uint idAttachTo, bool fAttach);

        [DllImport("user32.dll")]
        internal static extern bool EnumThreadWindows(uint dwThreadId, EnumThreadWindowsDelegate lpfn, IntPtr lParam);

        [DllImport("user32.dll")]
        internal static extern int GetWindowLong(IntPtr hWnd, int nIndex);

        internal static uint GetCurrentWin32ThreadId()
        {
#pragma warning disable 618
            return (uint)AppDomain.GetCurrentThreadId();
#pragma warning restore 618
        }

        /// <summary>
        /// The handle of the control that has the focus in the active form, or zero.
        /// </summary>
        internal static IntPtr GetFocus()
        {
            Control control = Form.ActiveForm;
            while (control is ContainerControl && ((ContainerControl)control).ActiveControl != null)
            {
                control = ((ContainerControl)control).ActiveControl;
            }
            return control != null ? control.Handle : IntPtr.Zero;
        }

        internal static void SetFocus(IntPtr hWnd)
        {
            Control control = Control.FromHandle(hWnd);
            if (control != null)
            {
                control.Focus();
            }
        }
    }
}
