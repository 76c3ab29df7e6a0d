namespace EvroLix.SpreadsheetDialogs.Sparklines.Controls
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using EvroLix.SpreadsheetDialogs.Common;

    /// <summary>
    /// Borderless drop-down form that hosts a DropDownControl.
    /// It is shown without activation, keeps its owner's caption active
    /// and hides itself on the keys the hosted control asks for.
    /// </summary>
    public sealed class ControlDropDown : Form
    {
        private const int WM_NCACTIVATE = 0x86;
        private const int WM_KEYDOWN = 0x100;  // 256
        private System.ComponentModel.IContainer components = null;

        private DropDownControl _innerControl;

        /// <summary>
        /// Initializes a new instance of the ControlDropDown class.
        /// </summary>
        public ControlDropDown()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Gets a value indicating whether getting ShowWithoutActivation, which returns true.
        /// </summary>
        protected override bool ShowWithoutActivation
        {
            get
            {
                // Showing the form does not take focus from the owner, so typing and caption state
                // remain with the dialog.
                return true;
            }
        }

        /// <summary>
        /// Gets or sets innerControl.
        /// </summary>
        public DropDownControl InnerControl
        {
            get
            {
                return this._innerControl;
            }

            set
            {
                // This removes the previous inner control without disposing it, so the caller
                // keeps ownership of it.
                this.Controls.Clear();

                this._innerControl = value;
                if (this._innerControl != null)
                {
                    this.Controls.Add(this._innerControl);
                    // The form takes the inner control's size. A null value leaves the form empty
                    // at its previous size.
                    this.Size = this._innerControl.Size;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (this.components != null) this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // ControlDropDown
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(45, 41);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "ControlDropDown";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "ControlDropDown";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// WndProc handle this window's system message.
        /// </summary>
        /// <param name="m">Message</param>
        protected override void WndProc(ref Message m)
        {
            // A wParam of 1 means this window's caption is about to be drawn active. Sending the
            // same message to the owner keeps the owner's caption looking active too, so the
            // dialog does not appear to lose focus while the drop-down is open.
            if (m.Msg == WM_NCACTIVATE && (int)m.WParam == 1)
            {
                if (this.Owner != null)
                {
                    SendMessage(this.Owner.Handle, WM_NCACTIVATE, 1, IntPtr.Zero);
                }
            }

            base.WndProc(ref m);
        }

        /// <summary>
        /// ProcessKeyPreview handle current window then parent.
        /// </summary>
        /// <param name="m">Message</param>
        /// <returns>true: parent has been preview; false: continue.</returns>
        protected override bool ProcessKeyPreview(ref Message m)
        {
            if (m.Msg == WM_KEYDOWN)
            {
                // The inner control gets the key first. If it processes the key, no hide key is
                // checked and the message goes straight to the base preview.
                if (this._innerControl != null && !this._innerControl.PreProcessMessage(ref m))
                {
                    // The low 16 bits of wParam hold the virtual key code, which matches the Keys
                    // values without modifiers.
                    Keys key = (Keys)((int)m.WParam & 0xFFFF);
                    if ((key == Keys.Escape && this._innerControl.HideByEsc) ||
                        (key == Keys.Return && this._innerControl.HideByReturn) ||
                        (key == Keys.Space && this._innerControl.HideBySpace) ||
                        (key == Keys.Up && this._innerControl.HideByUpArrow))
                    {
                        this.Hide();
                        // Returning true marks the key as handled, so the focused control never
                        // sees the key that closed the drop-down.
                        return true;
                    }
                }
            }

            return base.ProcessKeyPreview(ref m);
        }

        /// <summary>
        /// OnDeactivate handle a window's lost focus event
        /// </summary>
        /// <param name="e">event arg.</param>
        protected override void OnDeactivate(System.EventArgs e)
        {
            if (this._innerControl == null)
            {
                base.OnDeactivate(e);
                return;
            }

            // CanAutoHide is set on every deactivation, even when the Deactivate event is then
            // withheld.
            this._innerControl.CanAutoHide = true;

            // Skipping base.OnDeactivate suppresses the Deactivate event, so subscribers such as
            // TypeControlSmall do not hide the drop-down.
            if (this._innerControl.CanDeactivate)
            {
                base.OnDeactivate(e);
            }
        }

        /// <summary>
        /// Send system message to a window.
        /// </summary>
        /// <param name="handle">window handle</param>
        /// <param name="msg">message id</param>
        /// <param name="wParam">parameter 1</param>
        /// <param name="lParam">parameter 2</param>
        /// <returns>system result</returns>
        [DllImport("user32", EntryPoint = "SendMessage", CharSet = CharSet.Auto)]
        private static extern int SendMessage(IntPtr handle, int msg, int wParam, IntPtr lParam);
    }
}
