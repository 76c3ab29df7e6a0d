/*
 * Provides an invisible control whose window handle serves as the owner of help windows. Through
 * HtmlHelp in hhctrl.ocx, it can also check whether the help system has recorded an error.
 */
namespace EltaNor.Common
{
    using System;
    using System.Windows.Forms;
    using System.Runtime.InteropServices;

    using EltaNor.WindowsHooks;

    internal class HelpWindow : Control
    {
        /// <summary>
        /// Sequential layout lets HtmlHelp fill the fields in place. The size field must hold the
        /// structure's marshalled size before the call.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct HHLastError
        {
            public int size;

            public int hresult;

            [MarshalAs(UnmanagedType.BStr)]
            public string desc;
        }

        [DllImport("hhctrl.ocx")]
        private static extern IntPtr HtmlHelp(IntPtr hwnd, string file, int command, ref HelpWindow.HHLastError error);

        public HelpWindow()
        {
            Visible = false;
        }

        /// <summary>
        /// An error counts as present only when HtmlHelp returns a non-empty description. The
        /// hresult field is not examined.
        /// </summary>
        public bool HelpErrorOccured()
        {
            HHLastError err = new HHLastError();
            err.desc = "";
            err.size = Marshal.SizeOf(err);
            HtmlHelp(Handle, null, 0x14, ref err);

            return (err.desc != null && err.desc.Length > 0);
        }

        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                // Parenting the control to the desktop window lets its handle be created without
                // placing it on any form.
                cp.Parent = User32.GetDesktopWindow();
                return cp;
            }
        }
    }
}
