/*
 * Dialog that lists the version history of a report or folder and rolls back to one chosen entry.
 * An Initialize overload must be called before showing it: it stores the history collection and
 * fills the list with one row per version, keeping the IHistory object in the row's Tag. The
 * Rollback button is enabled only while exactly one row is selected. A successful rollback
 * refreshes the collection and closes with OK, while a failure shows the context's message stack
 * and leaves the dialog open.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;

namespace EvroLix.Panes.ReportPane
{
    /// <summary>
    /// The versions of a report or folder (version, time, user, action, comment); the selected one can
    /// be rolled back to.
    /// </summary>
    internal class ObjectHistoryForm : Form
    {
        private readonly IApplicationContext context;
        /// <summary>
        /// MultiSelect is off, which keeps the selection to at most one row; OnRollback relies on
        /// this when it takes SelectedItems[0].
        /// </summary>
        private readonly ListView list = new ListView { Dock = DockStyle.Fill, View = View.Details, FullRowSelect = true, MultiSelect = false, HideSelection = false };
        private readonly Button rollback = new Button { Text = "Rollback", Enabled = false };
        private IHistoryCollection history;

        public ObjectHistoryForm(IApplicationContext context)
        {
            this.context = context;
            Text = "History";
            foreach (string column in new[] { "Version", "Time", "User", "Action", "Comment" })
                list.Columns.Add(column, 100);
            // This enablement is the only guard in front of OnRollback, and it follows the
            // selection count on every change.
            list.SelectedIndexChanged += (sender, e) => rollback.Enabled = list.SelectedItems.Count == 1;
            rollback.Click += OnRollback;
            Button close = new Button { Text = "Close", DialogResult = DialogResult.Cancel };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
            buttons.Controls.Add(close);
            // With RightToLeft flow, the first button added, Close, sits at the right edge, and
            // Rollback sits to its left.
            buttons.Controls.Add(rollback);
            Controls.Add(list);
            Controls.Add(buttons);
            CancelButton = close;
            ClientSize = new Size(520, 300);
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
        }

        public void Initialize(IReportBase report)
        {
            ShowHistory(report.History, report.LocalizedName);
        }

        public void Initialize(IFolder folder)
        {
            ShowHistory(folder.History, folder.LocalizedName);
        }

        private void ShowHistory(IHistoryCollection versions, string name)
        {
            // The collection is kept so OnRollback can refresh this same collection after a
            // rollback.
            history = versions;
            Text = "History - " + name;
            // Clearing first lets Initialize be called again without duplicating rows.
            list.Items.Clear();
            foreach (IHistory version in history)
            {
                // The cell order must match the header order set in the constructor.
                ListViewItem item = new ListViewItem(new[] { version.Version.ToString(), version.Time.ToString(), version.User, version.Action.ToString(), version.Comment });
                item.Tag = version;
                list.Items.Add(item);
            }
        }

        /// <summary>
        /// A failed rollback is reported with the messages the model left.
        /// </summary>
        private void OnRollback(object sender, EventArgs e)
        {
            IHistory version = (IHistory)list.SelectedItems[0].Tag;
            if (!version.Rollback())
            {
                context.Messages.ShowStack();
                return;
            }
            history.Refresh();
            // Setting DialogResult closes a modal dialog and reports OK to the caller.
            DialogResult = DialogResult.OK;
        }
    }
}
