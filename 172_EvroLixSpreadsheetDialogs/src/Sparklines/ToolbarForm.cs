using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Interop;

namespace EvroLix.SpreadsheetDialogs.Sparklines
{
    public class ToolbarForm : System.Windows.Forms.Form
    {
        // Member variables
        [CLSCompliant(false)]
        protected ToolbarFormHook _toolbarHook;

        private const int WM_CREATE = 0x0001;
        private const int WM_DESTROY = 0x0002;

        /// <summary>The IsDialogMessage function determines whether a message is intended for the specified dialog box and, if it is, processes the message.</summary>
        /// <param name="hWndDlg"></param>
        /// <param name="msg"></param>
        /// <remarks>
        ///        [in] Handle to the dialog box.
        ///        [in, out] Pointer to an MSG structure that contains the message to be checked.
        /// </remarks>
        /// <returns> TRUE if the message has been processed, and</returns>
        /// <returns>FALSE if the message has not been processed.</returns>
        [DllImport("user32.dll", EntryPoint = "IsDialogMessage", ExactSpelling = false, CharSet = CharSet.Auto)] public static extern bool IsDialogMessage(IntPtr hWndDlg, [In, Out] ref System.Windows.Interop.MSG msg);

        public ToolbarForm() {
            InitializeComponent();

            // We need a message hook to get messages back, because even though...
            //  KeyPreview = True
            // ...captures the keys for our form, in the sheets the keys will be lost and sent to the sheet.
            _toolbarHook = new ToolbarFormHook(HookType.WH_GETMESSAGE);
            _toolbarHook.HookInvoked += new ToolbarFormHook.HookEventHandler(toolbarHook_HookInvoked);
        }

        /// <summary>Handles the messages reported by the message hook.
        /// Keyboard messages that are removed from the queue are passed to
        /// IsDialogMessage for this form and, if processed there, cleared.
        /// 
        /// We need a message hook, because even though...
        /// KeyPreview = True
        /// ...captures the keys for our form, in the sheets the keys will be lost and sent to the sheet.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void toolbarHook_HookInvoked(Object sender, HookEventArgs e) {
            // If the hook procedure has a negative hookcode should return CallNextHookEx without further processing
            if (e.HookCode >= 0) {
                try {
                    // new IntPtr(0x0001) = (PM_REMOVE)
                    if (new System.IntPtr(1) == e.wParam) {
                        // Only messages being removed from the queue (wParam equal to PM_REMOVE)
                        // are handled. A message that is only peeked would otherwise reach
                        // IsDialogMessage again when it is later removed. lParam points to the MSG
                        // being retrieved.
                        System.Windows.Interop.MSG msgRef = (System.Windows.Interop.MSG)System.Runtime.InteropServices.Marshal.PtrToStructure(e.lParam, typeof(System.Windows.Interop.MSG));

                        // WM_KEYFIRST = 0x0100 = 256
                        // WM_KEYLAST  = 0x0109 = 265
                        // WM_KEYDOWN  = 0x0100 = 256
                        // WM_KEYUP    = 0x0101 = 257
                        // WM_CHAR     = 0x0102 = 258
                        // WM_DEADCHAR = 0x0103 = 259
                        // WM_SYSKEYDOWN = 0x0104 = 260
                        // WM_SYSKEYUP = 0x0105 = 261
                        // WM_SYSCHAR  = 0x0106 = 262
                        // WM_SYSDEADCHAR = 0x0107 = 263
                        if( (msgRef.message <= 265) && (msgRef.message >= 256) && IsDialogMessage(this.Handle, ref msgRef) ) {
                            // Once IsDialogMessage has handled a keyboard message (256 to 265),
                            // the MSG the hook was given is overwritten with message 0 and written
                            // back. The message loop that retrieves it then no longer hands the
                            // key on to the sheet.
                            msgRef.message = 0; msgRef.lParam = System.IntPtr.Zero; msgRef.wParam = System.IntPtr.Zero;

                            // Marshal managed objects to native memory
                            // msg [in] Pointer to a block of unmanaged memory.
                            System.Runtime.InteropServices.Marshal.StructureToPtr((object)msgRef, e.lParam, true);
                        }
                    }
                } catch(System.Exception ex) {
                    // No exception leaves the hook handler; only its message is written to the
                    // console.
                    System.Console.WriteLine("exception(message) = {0}", ex.Message);
                }
            }
        }
        /// <summary>Overrides underlying WndProc method to handle
        /// window creation/destruction. In this case we are installing the
        /// message hook on creation and removing it on
        /// destruction.
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m) {
            switch (m.Msg)  {
                // The hook is tied to the window handle: installed when the handle is created and
                // removed when it is destroyed, so a recreated handle installs it again and
                // IsDialogMessage has a Handle to work with.
                case WM_CREATE: { _toolbarHook.Install();  break; }
                case WM_DESTROY:{ _toolbarHook.Uninstall();break; }
                default: break;
            }
            // Message processing should always call base
            base.WndProc(ref m);
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if(disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ToolbarForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(773, 71);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolbarForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ToolbarForm";
            this.ResumeLayout(false);

        }
        #endregion
    }
}
