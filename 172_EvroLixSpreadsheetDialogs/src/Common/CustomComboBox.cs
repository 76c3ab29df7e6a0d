namespace EvroLix.SpreadsheetDialogs.Common
{
    using System;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using System.Drawing;

    /// <summary>
    /// Defines a nice looking custom windows forms combobox
    /// </summary>
    public class CustomComboBox : ComboBox
    {
        /// <summary>
        /// Created lazily on first opening and set back to null when hidden, so each later opening
        /// builds a new form.
        /// </summary>
        private PopupForm _popupForm;

        /// <summary>
        /// If this flag is true the keys work with combobox pop up also.
        /// </summary>
        public bool SupportKeys { get; set; }

        /// <summary>
        /// Any control may act as the drop-down; its size sets the pop-up size, and a null control
        /// gives an empty pop-up.
        /// </summary>
        public Control PopUpControl { get; set; }

        /// <summary>
        /// Represents CustomComboBox constructor
        /// </summary>
        public CustomComboBox()
        {
            // DropDownList stops typing into the box, so the pop-up is the only way to change the
            // shown value.
            DropDownStyle = ComboBoxStyle.DropDownList;
            DrawMode = DrawMode.OwnerDrawFixed;
            Items.Clear();
        }

        /// <summary>
        /// Represents HidePopUpForm method.
        /// </summary>
        protected void HidePopUpForm()
        {
            if (_popupForm != null)
            {
                _popupForm.Hide();
                _popupForm = null;
            }
        }

        /// <summary>
        /// Represents ShowPopupForm method.
        /// </summary>
        private void ShowPopupForm()
        {
            if (_popupForm == null)
            {
                // Manual start position lets the code below place the form under the box; no
                // border and no taskbar entry make it look like a drop-down list.
                _popupForm = new PopupForm(PopUpControl, this)
                                 {
                                     TopMost = true,
                                     FormBorderStyle = FormBorderStyle.None,
                                     ShowInTaskbar = false,
                                     Owner = FindForm(),
                                     StartPosition = FormStartPosition.Manual
                                 };
                if (PopUpControl != null)
                {
                    // The constructor has already added this control, so adding it again leaves it
                    // in the same collection.
                    _popupForm.Controls.Add(PopUpControl);
                }

                _popupForm.Deactivate += PopupFormDeactivate;
            }

            if (PopUpControl != null)
            {
                // The drop-down size follows the control, so resize the control rather than
                // setting DropDownWidth or DropDownHeight.
                DropDownWidth = PopUpControl.Width;
                DropDownHeight = PopUpControl.Height;
            }

            // Parent must not be null; Bounds is in parent coordinates, so it is turned into
            // screen coordinates to place the pop-up just below the box.
            Rectangle popUpbounds = Parent.RectangleToScreen(Bounds);

            _popupForm.Left = popUpbounds.Left;
            _popupForm.Top = popUpbounds.Bottom;
            _popupForm.Width = DropDownWidth;
            _popupForm.Height = DropDownHeight;
            // Raised before Show so DropDown handlers can fill the control before it becomes
            // visible.
            OnDropDown(EventArgs.Empty);
            if (!_popupForm.Visible)
            {
                _popupForm.Show(FindForm());
            }
        }

        /// <summary>
        /// Represents PopupFormDeactivate method.
        /// </summary>
        /// <param name="sender">Argument to get the Sender</param>
        /// <param name="e">Argument to get the EventArgs</param>
        private void PopupFormDeactivate(object sender, EventArgs e)
        {
            // Only raises the event; hiding is done by the pop-up form's own Deactivate handler.
            OnDropDownClosed(e);
        }

        /// <summary>
        /// Represents WndProc method.
        /// </summary>
        /// <param name="message">Argument to get the Message</param>
        protected override void WndProc(ref Message message)
        {
            // Left click and double click are swallowed, so the native list never opens and the
            // pop-up form is shown instead.
            const int wmLbuttondown = 513;
            const int wmLbuttonDblclk = 515;
            if (message.Msg == wmLbuttondown || message.Msg == wmLbuttonDblclk)
            {
                ShowPopupForm();
                return;
            }
            base.WndProc(ref message);
        }
        
        /// <summary>
        /// Represents ProcessKeyMessage method.
        /// </summary>
        /// <param name="m">Argument to get the Msg</param>
        /// <returns>Returns bool</returns>
        protected override bool ProcessKeyMessage(ref Message m)
        {
            const int wmKeydown = 256;
            if (m.Msg == wmKeydown)
            {
                var key = (Keys) (int) m.WParam;
                // Keys only open the pop-up while it is closed; otherwise they go through the
                // normal path.
                if (SupportKeys && (_popupForm == null || !_popupForm.Visible))
                {
                    switch (key)
                    {
                        case Keys.Enter:
                        case Keys.Down:
                        case Keys.Space:
                            ShowPopupForm();
                            return true;
                    }
                }
            }

            return base.ProcessKeyMessage(ref m);
        }

        /// <summary>
        /// Represents PopupForm sealed class.
        /// </summary>
        public sealed class PopupForm : Form
        {
            private const int WmNcactivate = 0x86;
            private readonly Control _owner;

            private delegate void InvokeDelegate();

            /// <summary>
            /// Represents PopupForm constructor.
            /// </summary>
            /// <param name="control">Argument to get the Control</param>
            /// <param name="owner">Argument to get the Owner</param>
            public PopupForm(Control control, Control owner)
            {
                _owner = owner;
                BackColor = SystemColors.Window;
                if (control != null)
                {
                    Controls.Add(control);
                }

                Deactivate += PopupFormDeactivate;
            }

            /// <summary>
            /// Represents PopupFormDeactivate method.
            /// </summary>
            /// <param name="sender">Argument to get the Sender</param>
            /// <param name="e">Argument to get the EventArgs</param>
            private void PopupFormDeactivate(object sender, EventArgs e)
            {
                // Hide is deferred with BeginInvoke because hiding inside Deactivate would happen
                // while activation is still changing.
                BeginInvoke(new InvokeDelegate(Hide));
                _owner.FindForm().Activate();
                _owner.Focus();
            }

            /// <summary>
            /// Showing without activation keeps focus on the owner form when the pop-up first
            /// appears.
            /// </summary>
            protected override bool ShowWithoutActivation
            {
                get
                {
                    return true;
                }
            }

            /// <summary>
            /// Represents WndProc method.
            /// </summary>
            /// <param name="m">Argument to get the Message</param>
            protected override void WndProc(ref Message m)
            {
                // When the pop-up becomes active, the owner form's caption is kept looking active,
                // like a native drop-down.
                if (m.Msg == WmNcactivate
                    && (int)m.WParam == 1)
                {
                    // Owner must be set before this message arrives, or a null reference is
                    // thrown.
                    SendMessage(Owner.Handle, WmNcactivate, 1, IntPtr.Zero);
                }

                base.WndProc(ref m);
            }

            /// <summary>
            /// Represents ProcessKeyPreview method.
            /// </summary>
            /// <param name="m">Argument to get the Message</param>
            protected override bool ProcessKeyPreview(ref Message m)
            {
                const int wmKeydown = 256;
                if (m.Msg == wmKeydown)
                {
                    var key = (Keys) (int) m.WParam;
                    if (key == Keys.Escape)
                    {
                        // Escape only hides the form and the reference stays set, so the next
                        // opening shows this same form again.
                        Hide();
                        return true;
                    }
                }

                return base.ProcessKeyPreview(ref m);
            }

            [DllImport("user32", CharSet = CharSet.Auto)]
            private static extern int SendMessage(IntPtr handle, int msg, int paramW, IntPtr paramL);
        }
    }
}
