/*
 * Lists the project's shared strings, by name and localized text, in a single-select list in a
 * dialog with OK and Cancel. The list is filled once in the constructor from
 * connection.CommonSubSystem.Strings, and each row keeps its IString in Tag. SelectedString reads
 * that Tag back and, when set, selects the row with the same ID. Double-clicking a selected row
 * closes the dialog with OK.
 */
using System.Drawing;
using System.Windows.Forms;
using EltaNor.Common;
using QuateTo.ObjectModel;

namespace EvroLix.Forms
{
    /// <summary>
    /// The project's shared strings (name and text in the current language). In SelectString mode
    /// OK takes the selected string; in BrowseStrings mode the list is shown with the given string
    /// selected.
    /// </summary>
    public class StringTableForm : Form
    {
        private readonly IApplicationConnection _connection;
        private readonly StringTableMode _mode;
        private readonly ListView _list;

        public StringTableForm(IApplicationConnection connection, StringTableMode mode)
        {
            _connection = connection;
            _mode = mode;
            Text = "String table";
            Size = new Size(560, 420);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = false;

            _list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false };
            _list.Columns.Add("Name", 180);
            _list.Columns.Add("Text", 340);
            // Setting DialogResult closes a form shown with ShowDialog; the check returns OK only
            // when a row is selected.
            _list.DoubleClick += (s, e) => { if (SelectedString != null) DialogResult = DialogResult.OK; };

            Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Right | AnchorStyles.Bottom, Size = new Size(80, 24) };
            Panel buttons = new Panel { Dock = DockStyle.Bottom, Height = 40 };
            // Anchored to the right and bottom, the buttons keep their offset from the panel's
            // right edge when docking resizes the panel to the form's width.
            ok.Location = new Point(buttons.Width - 176, 8);
            cancel.Location = new Point(buttons.Width - 88, 8);
            buttons.Controls.Add(ok);
            buttons.Controls.Add(cancel);
            // Docked controls are laid out in reverse order of addition, so the list added first
            // fills only the space the bottom button panel leaves.
            Controls.Add(_list);
            Controls.Add(buttons);
            AcceptButton = ok;
            CancelButton = cancel;

            foreach (IString s in connection.CommonSubSystem.Strings)
            {
                _list.Items.Add(new ListViewItem(new[] { s.Name, s.LocalizedText }) { Tag = s });
            }
        }

        public StringTableMode Mode
        {
            get { return _mode; }
        }

        /// <summary>
        /// The selected shared string; setting it selects that string in the list.
        /// </summary>
        public IString SelectedString
        {
            // MultiSelect is off, so the first selected item is the only one; null when nothing is
            // selected.
            get { return _list.SelectedItems.Count > 0 ? (IString)_list.SelectedItems[0].Tag : null; }
            set
            {
                foreach (ListViewItem item in _list.Items)
                {
                    // Matching is by ID rather than by reference, so an IString obtained elsewhere
                    // still finds its row; a null value deselects every row.
                    item.Selected = value != null && ((IString)item.Tag).ID == value.ID;
                    if (item.Selected)
                        item.EnsureVisible();
                }
            }
        }
    }
}
