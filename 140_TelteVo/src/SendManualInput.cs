using System;
using System.Runtime.InteropServices;

namespace TelteVo
{
    /// <summary>
    /// Sends single keystrokes to the window that has the focus, through user32's keybd_event.
    /// </summary>
    internal class SendManualInput
    {
        private const uint KEYEVENTF_EXTENDEDKEY = 0x0001;
        private const uint KEYEVENTF_KEYUP = 0x0002;

        [DllImport("user32.dll")]
        private static extern void keybd_event(byte bVk, byte bScan, uint dwFlags, UIntPtr dwExtraInfo);

        /// <summary>
        /// Presses (keyDown true) or releases the virtual key; extended marks an extended key.
        /// </summary>
        public void SendKeystroke(byte virtualKey, byte scanCode, bool keyDown, bool extended)
        {
            uint flags = (keyDown ? 0 : KEYEVENTF_KEYUP) | (extended ? KEYEVENTF_EXTENDEDKEY : 0);
            keybd_event(virtualKey, scanCode, flags, UIntPtr.Zero);
        }
    }
}
