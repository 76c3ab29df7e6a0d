/*
 * Shows the scheduled tasks from the connection's report catalog as a read-only, sortable list,
 * with a filter row pinned at the top. Load builds one row per task, or only the user's own tasks,
 * and adds a first row whose combo cells filter on enabled state, run-as user, owner and active
 * state. When a combo value is edited, lvTasks_NodeEdited builds a predicate for that column and
 * stores it in the filters slot indexed by column ID. A task row stays visible only if every
 * stored predicate accepts its NodeData. Compare keeps the filter row first, and most editor
 * members report that nothing can be edited or saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.CommonObjectModel;
using EvroLix.Panes.ReportPane;
using EltaNor.Controls;
using EvroLix.Forms;

namespace EvroLix.Panes.ContentPane
{
    /// <summary>
    /// A scheduled task (instance) list control.
    /// </summary>
    class ScheduledTaskList : Control, IEditor, IComparer
    {
        /// <summary>
        /// Document holding the rows. In UserData mode each task row carries a NodeData and the
        /// filter row carries none, which is how the sorter, the selection handler and the filter
        /// loop tell them apart.
        /// </summary>
        private ListDocTree ldTasks;
        private ListViewTree lvTasks;
        private IApplicationConnection connection;
        /// <summary>
        /// One predicate per column ID, combined with AND when deciding row visibility; a column
        /// with no chosen filter keeps a predicate that accepts everything.
        /// </summary>
        private List<Func<NodeData, bool>> filters;

        public ScheduledTaskList(IApplicationConnection _connection)
        {
            connection = _connection;
            ldTasks = new ListDocTree(DocDataMode.UseUserData, 8);
            ldTasks.SortingMode = SortMode.RootNode;
            ldTasks.SortingOrder = QuaneRaControls.SortOrder.Ascending;
            // The control itself sorts the root-level rows through its Compare method.
            ldTasks.SortingComparer = this;
            ldTasks.SortColumnID = (int)ColumnIDs.Name;
            ldTasks.NodeEditMode = EditMode.SingleF2;
            ldTasks.AllowSubControls = true;

            lvTasks = new ListViewTree();
            lvTasks.UsedDocument = ldTasks;
            lvTasks.SelectionChanging += new EventHandler<ListControlCancelEventArgs>(lvTasks_SelectionChanging);
            lvTasks.NodeEdited += new EventHandler<ListControlTreeEventArgs>(lvTasks_NodeEdited);
            lvTasks.ButtonSubControlClick += new EventHandler<ListControlTreeEventArgs>(lvTasks_ButtonSubControlClick);

            // The Name column already exists in the list; the columns added below get IDs from
            // ColumnIDs, and Load's texts[0] to texts[7] fill Enabled through Active in that
            // order.
            IColumnNode colName = lvTasks.Columns[(int)ColumnIDs.Name];
            colName.HeaderText = Resources.Strings.TaskList_Column_Name;
            colName.IsSortable = colName.IsSizable = true;
            colName.Width = 200;

            AddColumn(ColumnIDs.Enabled, Resources.Strings.TaskList_Column_Enabled, 50, true);
            AddColumn(ColumnIDs.Description, Resources.Strings.TaskList_Column_Description, 200, false);
            AddColumn(ColumnIDs.LastRun, Resources.Strings.TaskList_Column_LastRun, 100, false);
            AddColumn(ColumnIDs.LastStatus, Resources.Strings.TaskList_Column_LastStatus, 80, true);
            AddColumn(ColumnIDs.NextRun, Resources.Strings.TaskList_Column_NextRun, 100, false);
            AddColumn(ColumnIDs.RunAsUser, Resources.Strings.TaskList_Column_User, 100, false);
            AddColumn(ColumnIDs.Owner, Resources.Strings.TaskList_Column_Owner, 100, false);
            AddColumn(ColumnIDs.Active, Resources.Strings.TaskList_Column_Active, 50, true);

            // offset is already 5 here, because field initializers run before the constructor
            // body.
            lvTasks.Location = new Point(offset, offset);
            lvTasks.Caption = true;
            lvTasks.Header = true;
            lvTasks.ShowNodeIcon = false;
            lvTasks.TreeLinesForRootItem = false;
            lvTasks.FitLastColumn = true;
            lvTasks.InitialIndent = 5;
            lvTasks.RowHeight = 20;
            this.Controls.Add(lvTasks);

            // Nine slots, one per ColumnIDs value from Name (0) to Active (8), so a column ID can
            // be used directly as an index; every slot starts as accept-all.
            filters = new List<Func<NodeData, bool>>(9);
            for (int i = 0; i < (int)ColumnIDs.Active + 1; i++)
            {
                filters.Add(data => true);
            }
        }

        private int offset = 5;
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            // Keeps a 5-pixel margin on every side, e.g. a 400x300 control gives a 390x290 list.
            lvTasks.Size = new Size(this.Width - 2 * offset, this.Height - 2*offset);
        }

        #region IEditor Members

        public Control Control
        {
            get { return this; }
        }

        /// <summary>
        /// Always read-only; the setter ignores its value.
        /// </summary>
        public bool ReadOnly
        {
            get
            {
                return true;
            }
            set
            {
            }
        }

        public bool IsDirty
        {
            get { return false; }
        }

        public IEditorObject Object
        {
            get;
            private set;
        }

        /// <summary>
        /// initValue must be a ReportPaneObjectType or the cast throws; returns true once the rows
        /// are rebuilt.
        /// </summary>
        public bool Load(IEditorObject editorObject, object initValue)
        {
            ReportPaneObjectType type = (ReportPaneObjectType)initValue;
            this.Object = editorObject;
            try
            {
                ldTasks.RemoveAll();
                // Updates are switched off while rows are added and switched back on in finally,
                // so they resume even if building a row throws.
                ldTasks.Update = false;

                lvTasks.CaptionText = ReportPane.Nodes.ScheduledTasks.GetScheduledTasksName(type);
                // Column 7 is ColumnIDs.Owner; it is shown only in the all-tasks view, the only
                // view that collects owners.
                lvTasks.Columns.GetColumn(7).Visible = type == ReportPaneObjectType.AllScheduledTasks;

                // One text per non-name column; types[2] makes the LastRun cell a button that
                // opens the task's log.
                string[] texts = new string[] { "", "", "", "", "", "", "", "" };
                ColumnType[] types = new ColumnType[] { ColumnType.Normal, ColumnType.Normal,
                    ColumnType.Button, ColumnType.Normal, ColumnType.Normal, ColumnType.Normal,
                    ColumnType.Normal, ColumnType.Normal };
                ITreeNodeExt2 root = ldTasks.RootNode as ITreeNodeExt2;

                List<string> usernames = new List<string>();
                List<string> owners = new List<string>();
                // The filter row is added before any task and has no UserData, so Compare keeps it
                // first and the filter loop never hides it.
                ITreeNodeExt2 filtering = root.AddChild("", texts, types);
                filtering.ItemColor = SystemColors.ControlDark;
                filtering.ItemFontStyle = FontStyle.Bold;
                filtering.BackgroundStyle = SystemBrushes.Control;
                // "All" goes in first and only the entries after it are sorted later, so it stays
                // at the top of the combo.
                usernames.Add(Resources.Strings.TaskList_Filter_All);
                owners.Add(Resources.Strings.TaskList_Filter_All);

                foreach (IScheduledTask task in connection.ReportCatalog.RealReporting.ScheduledTasks)
                {
                    // The "mine" view skips tasks the user does not own.
                    if (type == ReportPaneObjectType.MineScheduledTasks && !task.IsMine)
                        continue;

                    IScheduledTaskActivity lastActivity = task.GetLastActivity();

                    texts[0] = task.IsEnabled ? Resources.Strings.TaskList_Task_Enabled : Resources.Strings.TaskList_Task_Disabled;
                    texts[1] = task.Description ?? "";
                    // "-" marks a task that has never run.
                    texts[2] = lastActivity != null ? lastActivity.StartedAtInLocalTime.ToString() : "-";
                    // Default status text, kept for a task that never ran and for any status other
                    // than the three handled below.
                    texts[3] = Resources.Strings.TaskList_Result_NotRun;
                    if (lastActivity != null)
                    {
                        switch (lastActivity.Status)
                        {
                            case ExecutionStatus.Completed:
                                texts[3] = Resources.Strings.TaskList_Result_Success;
                                break;
                            case ExecutionStatus.Failed:
                                texts[3] = Resources.Strings.TaskList_Result_Failed;
                                break;
                            case ExecutionStatus.Terminated:
                                texts[3] = Resources.Strings.TaskList_Result_Terminated;
                                break;
                        }
                    }
                    DateTime? next = task.GetNextRunInLocalTime();
                    // A task with no next run shows the "never" text.
                    texts[4] = next.HasValue ? next.ToString() : Resources.Strings.TaskList_Next_Never;
                    texts[5] = task.RunAsUserName;
                    texts[6] = task.Owner;
                    // A task counts as active while its end time is still in the future.
                    texts[7] = DateTime.Now < task.EndTimeInLocalTime ? Resources.Strings.TaskList_Task_Enabled : Resources.Strings.TaskList_Task_Disabled;

                    // Tasks with no next run store DateTime.MinValue, so they sort before any task
                    // that has one.
                    ITreeNodeExt2 node = root.AddChild(task.LocalizedName, texts, types, false, 0,
                        new NodeData(
                        task,
                        lastActivity, next ?? DateTime.MinValue));
                    // Empty and repeated run-as names are skipped so each appears once in the
                    // combo; List.Contains compares case-sensitively.
                    if (!string.IsNullOrEmpty(task.RunAsUserName) && !usernames.Contains(task.RunAsUserName))
                    {
                        usernames.Add(task.RunAsUserName);
                    }
                    if (type == ReportPaneObjectType.AllScheduledTasks && !owners.Contains(task.Owner))
                    {
                        owners.Add(task.Owner);
                    }

                    // A task whose book is deleted and whose definition cannot be used for
                    // scheduling gets an error marker on its first column.
                    if (task.Book.Type == ScheduledTaskBookType.Deleted && !(task.Book.Definition as IBook).CanUseForScheduling)
                    {
                        node.AddError(0, Resources.Strings.TaskList_Error_BookNotAvailable);
                    }
                }

                // Sorts from index 1 with the default comparer, so "All" stays at index 0; with no
                // names added the count is 0 and nothing moves.
                usernames.Sort(1, usernames.Count - 1, null);
                owners.Sort(1, owners.Count - 1, null);
                // Only these four cells of the filter row become combos, and each starts on its
                // first item, "All".
                filtering.SetColumnType((int)ColumnIDs.Enabled, ColumnType.Combo);
                filtering.SetComboItems((int)ColumnIDs.Enabled, GetBoolFilter());
                filtering.SetComboSelection((int)ColumnIDs.Enabled, 0);
                filtering.SetColumnType((int)ColumnIDs.RunAsUser, ColumnType.Combo);
                filtering.SetComboItems((int)ColumnIDs.RunAsUser, usernames);
                filtering.SetComboSelection((int)ColumnIDs.RunAsUser, 0);
                filtering.SetColumnType((int)ColumnIDs.Owner, ColumnType.Combo);
                filtering.SetComboItems((int)ColumnIDs.Owner, owners);
                filtering.SetComboSelection((int)ColumnIDs.Owner, 0);
                filtering.SetColumnType((int)ColumnIDs.Active, ColumnType.Combo);
                filtering.SetComboItems((int)ColumnIDs.Active, GetBoolFilter());
                filtering.SetComboSelection((int)ColumnIDs.Active, 0);
            }
            finally
            {
                ldTasks.Update = true;
            }
            return true;
        }

        /// <summary>
        /// The list is read-only, so saving always reports failure.
        /// </summary>
        public EvroLix.Application.ActionResult Save(bool explicitSave)
        {
            return Application.ActionResult.Failed;
        }

        public void Discard()
        {
        }

        /// <summary>
        /// Drops the bound object and all rows, including the filter row.
        /// </summary>
        public void Clear()
        {
            this.Object = null;
            ldTasks.RemoveAll();
        }

        public void Copy()
        {
        }

        public void Cut()
        {
        }

        public void Paste()
        {
        }

        public void Undo()
        {
        }

        public void Redo()
        {
        }

        /// <summary>
        /// Clipboard, undo and redo commands are always disabled for this list.
        /// </summary>
        public void UpdateCopy(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateCut(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdatePaste(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateUndo(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void UpdateRedo(IUpdateCommandHandler handler)
        {
            handler.SetEnable(false);
        }

        public void OnHelp()
        {
        }

        public void OnObjectPropertyChanged(string property, object value)
        {
        }

        public event EventHandler<EventArgs> GotDirty;

        #endregion

        /// <summary>
        /// Items for the Enabled and Active filter combos, built as a fresh array on each call.
        /// </summary>
        EnumNodeItem<BoolFilter>[] GetBoolFilter()
        {
            return new EnumNodeItem<BoolFilter>[] {
                new EnumNodeItem<BoolFilter>(BoolFilter.All, Resources.Strings.TaskList_Filter_All),
                new EnumNodeItem<BoolFilter>(BoolFilter.Enabled, Resources.Strings.TaskList_Task_Enabled),
                new EnumNodeItem<BoolFilter>(BoolFilter.Disabled, Resources.Strings.TaskList_Task_Disabled)
            };
        }

        private void AddColumn(ColumnIDs id, string name, int width, bool center)
        {
            IColumnNode col = lvTasks.Columns.AddColumn((int)id, name, width);
            col.IsSortable = true;
            col.IsSizable = true;
            if (center)
                col.ItemAlignment = HorizontalAlignment.Center;
        }

        private void Happy()
        {
            GotDirty(this, EventArgs.Empty);
        }

        #region IComparer Members
        /// <summary>
        /// Orders two rows for the column in SortColumnID, then reverses the result for descending
        /// order.
        /// </summary>
        public int Compare(object x, object y)
        {
            ITreeNodeExt2 node1 = x as ITreeNodeExt2;
            ITreeNodeExt2 node2 = y as ITreeNodeExt2;
            NodeData data1 = node1.UserData as NodeData;
            NodeData data2 = node2.UserData as NodeData;

            // Rows without NodeData (the filter row) go before task rows. These early returns skip
            // the reversal at the end, so the filter row stays on top in both sort orders.
            if (data1 == null && data2 == null)
                return 0;
            if (data1 == null)
                return -1;
            if (data2 == null)
                return 1;

            int res = 0;
            switch ((ColumnIDs)ldTasks.SortColumnID)
            {
                // Tasks that never ran count as DateTime.MinValue and so sort as the earliest.
                case ColumnIDs.LastRun:
                    DateTime dt1 = data1.Activity != null ? data1.Activity.StartedAt : DateTime.MinValue;
                    res = dt1.CompareTo(data2.Activity != null ? data2.Activity.StartedAt : DateTime.MinValue);
                    break;
                case ColumnIDs.NextRun:
                    // NextRun already holds DateTime.MinValue for tasks with no next run.
                    res = data1.NextRun.CompareTo(data2.NextRun);
                    break;
                default:
                    // Other columns compare their displayed text with string.CompareTo, which is
                    // culture-sensitive.
                    res = node1.GetColumnText(ldTasks.SortColumnID).CompareTo(node2.GetColumnText(ldTasks.SortColumnID));
                    break;
            }
            // Descending order flips the sign, e.g. a result of 1 becomes -1.
            return ldTasks.SortingOrder != QuaneRaControls.SortOrder.Ascending ? -res : res;
        }
        #endregion

        /// <summary>
        /// Only the filter row is restricted: on it, selection may move only to the four combo
        /// columns. Selection on task rows is never cancelled.
        /// </summary>
        private void lvTasks_SelectionChanging(object sender, ListControlCancelEventArgs e)
        {
            if (e.Node.UserData == null)
            {
                ColumnIDs col = (ColumnIDs)((e as ListControlSelectionChangingEventArgs).NewColumnID);
                e.CancelAction = !(col == ColumnIDs.Enabled || col == ColumnIDs.Owner || col == ColumnIDs.RunAsUser ||
                    col == ColumnIDs.Active);
                return;
            }
        }

        /// <summary>
        /// Runs after a combo in the filter row is changed. It rebuilds that column's predicate and
        /// then reapplies all filters to every task row.
        /// </summary>
        private void lvTasks_NodeEdited(object sender, ListControlTreeEventArgs e)
        {
            try
            {
                ldTasks.Update = false;
                // Accept-all default, kept when "All" is chosen or the edited column has no
                // filter.
                Func<NodeData, bool> func = data => true;
                ITreeNodeExt2 filtering = e.Node as ITreeNodeExt2;
                object selection = filtering.GetComboSelectedItem(e.CurrentColumnID);

                if (e.CurrentColumnID == (int)ColumnIDs.Enabled)
                {
                    BoolFilter filter = (selection as EnumNodeItem<BoolFilter>).Value;
                    if (filter == BoolFilter.Enabled)
                        func = data => data.Task.IsEnabled;
                    else if (filter == BoolFilter.Disabled)
                        func = data => !data.Task.IsEnabled;
                }
                else if (e.CurrentColumnID == (int)ColumnIDs.RunAsUser)
                {
                    string name = selection as string;
                    // Matches the chosen name against the task's run-as name, ignoring case.
                    if (name != Resources.Strings.TaskList_Filter_All)
                        func = data => (string.Compare(data.Task.RunAsUserName, name, true) == 0);
                }
                else if (e.CurrentColumnID == (int)ColumnIDs.Owner)
                {
                    string owner = selection as string;
                    if (owner != Resources.Strings.TaskList_Filter_All)
                        func = data => (string.Compare(data.Task.Owner, owner, true) == 0);
                }
                else if (e.CurrentColumnID == (int)ColumnIDs.Active)
                {
                    BoolFilter filter = (selection as EnumNodeItem<BoolFilter>).Value;
                    // The current time is captured once, so this predicate keeps comparing against
                    // the moment of the edit when other filters are reapplied later. A task whose
                    // EndTime equals it passes neither Enabled nor Disabled.
                    DateTime dt = DateTime.Now;
                    if (filter == BoolFilter.Enabled)
                        func = data => (dt < data.Task.EndTime);
                    else if (filter == BoolFilter.Disabled)
                        func = data => (dt > data.Task.EndTime);
                }

                // Replaces this column's slot in place; the list keeps nine entries, so indexes
                // stay aligned with column IDs.
                filters.RemoveAt(e.CurrentColumnID);
                filters.Insert(e.CurrentColumnID, func);

                foreach (ITreeNode node in ldTasks.RootNode)
                {
                    if (node.UserData != null)
                    {
                        // A row is shown only if it passes every column's predicate; the filter
                        // row, with null UserData, is left as it is.
                        node.Visible = filters.TrueForAll(f => f(node.UserData as NodeData));
                    }
                }
            }
            finally
            {
                ldTasks.Update = true;
            }
        }

        /// <summary>
        /// Opens the task's log as a modal dialog from the LastRun button; the form is disposed
        /// when the dialog closes.
        /// </summary>
        void lvTasks_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
        {
            NodeData data = e.Node.UserData as NodeData;
            using (ScheduledTaskLogForm log = new ScheduledTaskLogForm(data.Task))
            {
                log.ShowDialog();
            }
        }

        /// <summary>
        /// Choices in the Enabled and Active combos; All maps to the accept-all predicate.
        /// </summary>
        private enum BoolFilter
        {
            All,
            Enabled,
            Disabled
        }

        /// <summary>
        /// Values double as list column IDs and as indexes into filters.
        /// </summary>
        enum ColumnIDs
        {
            Name,
            Enabled,
            Description,
            LastRun,
            LastStatus,
            NextRun,
            RunAsUser,
            Owner,
            Active
        }

        /// <summary>
        /// Per-row payload: the task, its last activity (null if it never ran) and its next run,
        /// which is DateTime.MinValue when there is none.
        /// </summary>
        class NodeData
        {
            public NodeData(IScheduledTask task, IScheduledTaskActivity activity, DateTime next)
            {
                Task = task;
                Activity = activity;
                NextRun = next;
            }

            public IScheduledTask Task { get; set; }
            public IScheduledTaskActivity Activity { get; set; }
            public DateTime NextRun { get; set; }
        }
    }
}
