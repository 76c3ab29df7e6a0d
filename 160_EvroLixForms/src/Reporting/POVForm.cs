/*
 * Dialog for a point of view's name and unique name. Built for an existing point of view, it shows
 * both and locks the unique name; built for a folder, both are empty and editable. On OK, an
 * existing point of view gets its localized name replaced, while a new one is added to the folder
 * with both trimmed names.
 */
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using IFolder = EltaNor.ObjectModel.bridaLor.IFolder;

namespace EvroLix.Forms.Reporting
{
    /// <summary>
    /// A point of view's settings: its name, and for a new one in a folder its unique name. OK
    /// writes the name back, or adds the new point of view to the folder.
    /// </summary>
    public class POVForm : Form
    {
        /// <summary>
        /// Set only for a new point of view; null when editing an existing one.
        /// </summary>
        private readonly IFolder _folder;
        private readonly TextBox _name = new TextBox { Location = new Point(110, 12), Width = 250 };
        private readonly TextBox _uniqueName = new TextBox { Location = new Point(110, 40), Width = 250 };

        /// <summary>
        /// The cast picks the folder constructor for the shared control setup, leaving _folder
        /// null.
        /// </summary>
        public POVForm(IApplicationConnection connection, IPointOfView pov)
            : this(connection, (IFolder)null)
        {
            PointOfView = pov;
            _name.Text = pov.Name.LocalizedText;
            _uniqueName.Text = pov.UniqueName;
            // The unique name can't be changed once the point of view exists.
            _uniqueName.ReadOnly = true;
        }

        public POVForm(IApplicationConnection connection, IFolder folder)
        {
            _folder = folder;
            Text = "Point of view";
            ClientSize = new Size(380, 110);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = MaximizeBox = ShowInTaskbar = false;
            Button ok = new Button { Text = "OK", Location = new Point(200, 75), DialogResult = DialogResult.OK };
            Button cancel = new Button { Text = "Cancel", Location = new Point(285, 75), DialogResult = DialogResult.Cancel };
            Controls.AddRange(new Control[] { new Label { Text = "Name", Location = new Point(12, 15), AutoSize = true }, _name,
                new Label { Text = "Unique name", Location = new Point(12, 43), AutoSize = true }, _uniqueName, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// Null until a new point of view is added on OK; for editing it holds the edited object
        /// from the start.
        /// </summary>
        public IPointOfView PointOfView { get; private set; }

        /// <summary>
        /// Only OK changes anything; cancelling leaves the folder and the point of view untouched.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (DialogResult == DialogResult.OK)
            {
                // A null PointOfView marks the new-object case, where _folder is the one to add
                // to.
                if (PointOfView == null)
                    PointOfView = _folder.PointOfViews.Add(_uniqueName.Text.Trim(), _name.Text.Trim(), null);
                else
                    PointOfView.Name.LocalizedText = _name.Text.Trim();
            }
            base.OnFormClosing(e);
        }
    }
}
