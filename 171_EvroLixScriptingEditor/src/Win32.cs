using System;
using System.Runtime.InteropServices;

namespace EvroLix.ScriptingEditor
{
    
    /// <summary>
    /// Thin wrappers over User32 calls and the message, key and command codes the editor uses when
    /// hooking a window and the clipboard chain.
    /// </summary>
    public class Win32 
    {
        public enum GW 
        {
            HWNDFIRST = 0,
            HWNDLAST  = 1,
            HWNDNEXT  = 2,
            HWNDPREV  = 3,
            OWNER     = 4,
            CHILD     = 5,
            ENABLEDPOPUP = 6
        }
        
        public enum VKey 
        {
            VK_UNDEF_0x07 = 0x07,
            VK_RETURN = 0x0D,
            VK_SHIFT = 0x10,
            VK_CONTROL = 0x11,
            VK_SPACE = 0x20,
            VK_INSERT = 0x2D
        }

        
        /// <summary>
        /// Command identifiers sent with WM_COMMAND; the values must match what the receiving
        /// window expects, so they cannot be renumbered.
        /// </summary>
        public enum CmdEdit 
        {
            ID_EDIT_COPY = 57634, 
            ID_EDIT_CUT = 57635, 
            ID_EDIT_PASTE = 57637, 
            ID_EDIT_REPLACE = 57641, 
            ID_EDIT_UNDO = 57643, 
            ID_EDIT_REDO = 57644, 
            ID_EDIT_SEARCH = 32834
        }

        public enum Char 
        {
            x0D = 13,
            x0A = 10
        }

        /// <summary>
        /// Index passed to SetWindowLong; replacing GWL_WNDPROC swaps the window procedure, and the
        /// previous one must be kept for CallWindowProc.
        /// </summary>
        public enum GWL 
        {
            GWL_WNDPROC = -4
        }

        public enum Msg 
        {
            WM_KEYDOWN = 0x0100, 
            WM_KEYUP = 0x0101,
            WM_CHAR = 0x0102,
            WM_COMMAND = 0x0111,
            WM_DRAWCLIPBOARD = 0x0308,
            WM_CHANGECBCHAIN = 0x030D
        }
        
        /// <summary>
        /// Returns the next window in the clipboard viewer chain; that handle has to be kept so
        /// WM_DRAWCLIPBOARD and WM_CHANGECBCHAIN can be passed on.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr SetClipboardViewer(IntPtr hWndNewViewer);
        
        [DllImport("User32.dll")]
        public static extern bool ChangeClipboardChain(IntPtr hWndRemove, IntPtr hWndNewNext);
        
        [DllImport("User32.dll")]
        public static extern int SendMessage (
            IntPtr hWnd,            // handle to destination window
            Msg Msg,                // message
            int wParam,           // first message parameter
            int lParam           // second message parameter
            );
        
        [DllImport("User32.dll")]
        public static extern int SendMessage (
            IntPtr hWnd,            // handle to destination window
            int Msg,                // message
            IntPtr wParam,           // first message parameter
            IntPtr lParam           // second message parameter
            );
        
        /// <summary>
        /// The high bit of the returned short is set while the key is down, so a negative result
        /// means pressed.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern short GetKeyState (
            int nVirtKey            // virtual-key code 
            );
        
        [DllImport("User32.dll")]
        public static extern IntPtr GetWindow (
            IntPtr hWnd,            // handle to original window  
            GW uCmd                 // relationship flag 
            );
        
        /// <summary>
        /// Takes the new value as an int, so a procedure address is passed as a 32-bit value here.
        /// </summary>
        [DllImport("User32.dll")]
        public static extern IntPtr SetWindowLong (
            IntPtr hwnd,            // handle of window
            int nIndex,             // offset of value to set
            int dwNewLong           // new value
            );
        
        [DllImport("User32.dll")]
        public static extern int CallWindowProc (
            IntPtr lpPrevWndFunc,   // address of previous procedure
            IntPtr hwnd,            // handle of window
            Msg msg,                // type of message
            int wParam,           // additional information
            int lParam           // additional information
            );
        
        [DllImport("User32.dll")]
        public static extern int DefWindowProc (
            IntPtr hwnd,            // handle of window
            Msg msg,                // type of message
            int wParam,           // additional information
            int lParam           // additional information
            );

        /// <summary>
        /// A delegate handed to native code as a window procedure must stay referenced for as long
        /// as it is installed, or it can be collected while still called.
        /// </summary>
        public delegate int WndProc
            (
                IntPtr hwnd,            // handle of window
                Msg msg,                // type of message
                int wParam,           // additional information
                int lParam           // additional information
            );
    }
}
