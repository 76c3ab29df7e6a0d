/*
 * Modal dialog that asks for a name and, when closed with OK, adds a folder of the parent's type
 * under the parent. An empty or whitespace name keeps the dialog open; any other name is trimmed
 * and the new folder is exposed through AddedFolder.
 */
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;

namespace EvroLix.Forms.ReportWizard
{
    /// <summary>
    /// Asks for a name and adds a folder of the parent's type under the given folder.
    /// </summary>
    public class NewObjectForm : Form
    {
        /// <summary>
        /// The folder the new one is added to; its Type is reused for the new folder.
        /// </summary>
        private readonly IFolder _parent;
        private readonly TextBox _name = new TextBox { Location = new Point(80, 12), Width = 280 };

        public NewObjectForm(IApplicationContext context, IFolder parent)
        {
            _parent = parent;
            Text = "New folder";
            ClientSize = new Size(380, 80);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            // Chained assignment turns all three off.
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            // A button with a DialogResult closes the dialog with that result when clicked, which
            // then runs OnFormClosing.
            Button ok = new Button { Text = "OK", Location = new Point(200, 45), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(285, 45), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true }, _name, ok, cancel });
            // Enter presses OK and Escape presses Cancel.
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// The folder OK added; null until then.
        /// </summary>
        public IFolder AddedFolder { get; private set; }

        /// <summary>
        /// Validation and creation happen while closing, so the folder is added only on OK; closing
        /// by Cancel, Escape or the window's close box does not add it.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // Setting e.Cancel keeps the dialog open on a blank name so the user can type one;
                // no message is shown.
                if (_name.Text.Trim().Length == 0)
                    e.Cancel = true;
                else
                    AddedFolder = _parent.Folders.Add(_name.Text.Trim(), _parent.Type);
            }
            base.OnFormClosing(e);
        }
    }
}
