using System;
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EvroLix.Application;

namespace EvroLix.Forms
{
    /// <summary>
    /// A dialog that hosts an Editor, with OK and Cancel buttons: OK saves the editor and closes
    /// the dialog only when the save succeeds.
    /// </summary>
    public class EditorForm : Form
    {
        private readonly IApplicationContext _context;
        private readonly Panel _buttons;
        private Editor _editor;

        public EditorForm(IApplicationContext context)
        {
            _context = context;
            Size = new Size(640, 520);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;
            MaximizeBox = false;
            KeyPreview = true;

            Button ok = new Button { Text = "OK", Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24), Location = new Point(ClientSize.Width - 176, 8) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24), Location = new Point(ClientSize.Width - 88, 8) };
            ok.Click += (s, e) => OnOk();
            // The panel takes the dialog's width before the buttons are added, so their right anchor keeps them in sight.
            _buttons = new Panel { Dock = DockStyle.Bottom, Height = 40, Width = ClientSize.Width };
            _buttons.Controls.Add(ok);
            _buttons.Controls.Add(cancel);
            Controls.Add(_buttons);
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The hosted editor, filling the dialog above the buttons.
        /// </summary>
        public Editor Editor
        {
            get { return _editor; }
            set
            {
                if (_editor != null)
                    Controls.Remove(_editor);
                _editor = value;
                if (_editor != null)
                {
                    _editor.Dock = DockStyle.Fill;
                    Controls.Add(_editor);
                    _editor.BringToFront();
                }
            }
        }

        public bool ShowOkCancelButton
        {
            get { return _buttons.Visible; }
            set { _buttons.Visible = value; }
        }

        protected IApplicationContext Context
        {
            get { return _context; }
        }

        protected virtual HelpIDs HelpContext
        {
            get { return default(HelpIDs); }
        }

        private void OnOk()
        {
            if (_editor == null || _editor.Save(true) == ActionResult.OK)
            {
                DialogResult = DialogResult.OK;
                Close();
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            hevent.Handled = true;
            _context.ApplicationHelp.Open(HelpContext);
        }
    }
}
