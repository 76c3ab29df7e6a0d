/*
 * Binds four user32 functions through P/Invoke and groups Win32 constants used with them into
 * nested static classes: window messages, dialog-code flags, edit-control margin messages and
 * flags, virtual keys and SetWindowPos flags. Flag groups combine with bitwise OR. The outer class
 * and the uint-valued WM, DLGC and VK classes are marked CLSCompliant(false); EM, EC and SWP hold
 * int values.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace QuaneRaControls.Common {

    [SuppressMessage("Microsoft.Reliability", "CA2006:UseSafeHandleToEncapsulateNativeResources", Justification = "Reviewed.")]
    [CLSCompliant(false)]
    public static class WinApi {

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int SetWindowPos(IntPtr hwnd, IntPtr hwndInsertAfter, int X, int Y, int cx, int cy, uint flags);

        /// <summary>
        /// With no CharSet given, strings marshal as ANSI and the runtime resolves this to
        /// FindWindowExA.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern IntPtr FindWindowEx(IntPtr hwndParent, IntPtr hwndChildAfter, string strClassName, string strWindowName);

        [System.Runtime.InteropServices.DllImport("user32.dll")]
        internal static extern int GetWindowThreadProcessId(IntPtr hwnd, out int ProcessId);

        /// <summary>
        /// Bound explicitly to the wide-character export; WM constants are uint and pass as msg
        /// directly.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("user32.dll", EntryPoint = "SendMessageW")]
        public static extern IntPtr SendMessage(IntPtr hwnd, uint msg, int wparam, int lparam);

        /// <summary>
        /// SendMessage constants. See "MSDN Library" for details.
        /// </summary>
        [CLSCompliant(false)]
        public static class WM {
            public const uint Null = 0x0000;
            public const uint SetFocus = 0x0007;
            public const uint KillFocus = 0x0008;
            public const uint GetDlgCode = 0x0087;
            public const uint KeyDown = 0x0100;
            public const uint KeyUp = 0x0101;
            public const uint Char = 0x0102;
            public const uint MouseMove = 0x0200;
        }

        [CLSCompliant(false)]
        public static class DLGC {
            public const uint WantArrows = 0x0001;
            public const uint WantTab = 0x0002;
            public const uint WantAllKeys = 0x0004;
            public const uint WantChars = 0x0080;
        }

        /// <summary>
        /// EditWindow constants. See "MSDN Library" for details.
        /// </summary>
        public static class EM {
            /// <summary>
            /// For EM_SETMARGINS, wparam takes EC flags and lparam packs the left margin in the low
            /// word and the right in the high word: left 4, right 2 gives (2 &lt;&lt; 16) | 4 =
            /// 0x00020004.
            /// </summary>
            public const int SetMargins = 0x00D3;
            public const int GetMargins = 0x00D4;
        }

        public static class EC {
            public const int LeftMargin = 1;
            public const int RightMargin = 2;
        }

        /// <summary>
        /// VK constants. See "MSDN Library" for details.
        /// </summary>
        [CLSCompliant(false)]
        public static class VK {
            public const uint Return = 0x0D;
            public const uint Escape = 0x1B;
        }

        /// <summary>
        /// SWP constants. See "MSDN Library" for details.
        /// </summary>
        public static class SWP {
            /// <summary>
            /// These are int; a constant OR such as NoSize | NoMove | NoZOrder = 0x0007 converts to
            /// SetWindowPos's uint flags without a cast, but a non-constant int needs one.
            /// </summary>
            public const int NoSize = 0x0001;
            public const int NoMove = 0x0002;
            public const int NoZOrder = 0x0004;
            public const int NoRedraw = 0x0008;
            public const int NoActivate = 0x0010;
            public const int FrameChanged = 0x0020;
            public const int ShowWindow = 0x0040;
            public const int HideWindow = 0x0080;
            public const int NoCopyBits = 0x0100;
            public const int NoOwnerZOrder = 0x0200;
            public const int NoSendChanging = 0x0400;
        }
    }
}
