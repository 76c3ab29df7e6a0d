/*
 * Main window that loads text log files, parses each line into LogEntry objects and shows them in
 * two tree-list views: a flat, sortable and filterable list of all entries, and a per-process tree
 * of start/end pairs with timings. OnAnalyze reads the chosen file and, if the user agrees, its
 * sibling parts, then sorts the entries. It then calls FillContent for the list, and builds an
 * EntryTree for FillTree; process branches are filled lazily when they are opened. The Columns
 * enum is the shared key: its values are the list's column IDs, and GetProcessColumn translates
 * them to the process view's IDs. The form itself is the list's sort comparer, and the Columns
 * menu shows or hides columns on whichever tab is selected.
 */
using QuateTo.Controls;
using QuateTo.Tools;
using AlnoLix.LogAPI;
using AlnoLix.Resource;
using QuaneRaControls;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SolviTix.Repository.LogAnalyzer
{
    internal partial class MainForm : Form, IComparer
    {
        #region Nested declarations

        /// <summary>
        /// Column keys. Values 1 to 8 serve directly as the data column IDs of the content list
        /// and, minus one, as indexes into the row values built in FillContent. TimeSpan is used
        /// only in the process view, and Error is what an unmapped process column ID converts back
        /// to.
        /// </summary>
        enum Columns
        {
            Error = -1,

            LogLevel = 1,
            Computer = 2,
            User = 3,
            ProcessId = 4,
            ProcessName = 5,
            LogId = 6,
            Time = 7,
            Message = 8,
            TimeSpan = 9,
        }

        #endregion

        #region Fields

        /// <summary>
        /// Shows questions and errors with this form as owner and its title as caption.
        /// </summary>
        private Messages _messages;
        /// <summary>
        /// All parsed entries of the last analysis; replaced with a new list on each run and sorted
        /// before display.
        /// </summary>
        private List<LogEntry> _entries;
        /// <summary>
        /// Process/action tree built from the sorted entries; null until an analysis reaches the
        /// timing phase.
        /// </summary>
        private EntryTree _tree;

        /// <summary>
        /// Current Log ID filter of each view. The filter predicates read these fields on every
        /// evaluation, so when EditLogIdFilter replaces one through ref, the change takes effect at
        /// once.
        /// </summary>
        private LogIdFilter _logIdFilterAll;
        private LogIdFilter _logIdFilterProcesses;

        /// <summary>
        /// Filter bars attached to the two list views; FillContent and FillTree register their
        /// filters only after data is loaded.
        /// </summary>
        private FilterControl<LogEntry> _filterAll;
        private FilterControl<EntryPair> _filterProcesses;

        /// <summary>
        /// Set while ShowHideColum reverts a menu check, so the CheckedChanged event that this
        /// raises is ignored instead of recursing.
        /// </summary>
        private bool _ignoreCheckStateChange;

        #endregion

        #region Construction and Form Control

        public MainForm()
        {
            InitializeComponent();

            Text = "Dorveren Repository Log Analyzer";
            _messages = new Messages(this, Text, null);

            Icon = ImageManager.Singleton.GetImageAsIcon(Images.MyComputer);

            // Each Columns menu item toggles its own column; the lambda binds the fixed enum value
            // and the item, so one method serves all eight.
            itemLogLevel.CheckedChanged += (e, f) => ShowHideColum(Columns.LogLevel, itemLogLevel);
            itemComputer.CheckedChanged += (e, f) => ShowHideColum(Columns.Computer, itemComputer);
            itemUser.CheckedChanged += (e, f) => ShowHideColum(Columns.User, itemUser);
            itemProcessID.CheckedChanged += (e, f) => ShowHideColum(Columns.ProcessId, itemProcessID);
            itemProcessName.CheckedChanged += (e, f) => ShowHideColum(Columns.ProcessName, itemProcessName);
            itemLogID.CheckedChanged += (e, f) => ShowHideColum(Columns.LogId, itemLogID);
            itemTime.CheckedChanged += (e, f) => ShowHideColum(Columns.Time, itemTime);
            itemMessage.CheckedChanged += (e, f) => ShowHideColum(Columns.Message, itemMessage);

            #region Create content

            // Data columns are registered with IDs equal to the enum values 1 to 8, matching the
            // slot order of the values array filled in FillContent.
            ldEntries.AddDataColumn(GetAllColumn(Columns.LogLevel));
            ldEntries.AddDataColumn(GetAllColumn(Columns.Computer));
            ldEntries.AddDataColumn(GetAllColumn(Columns.User));
            ldEntries.AddDataColumn(GetAllColumn(Columns.ProcessId));
            ldEntries.AddDataColumn(GetAllColumn(Columns.ProcessName));
            ldEntries.AddDataColumn(GetAllColumn(Columns.LogId));
            ldEntries.AddDataColumn(GetAllColumn(Columns.Time));
            ldEntries.AddDataColumn(GetAllColumn(Columns.Message));

            // Sorting goes through this form's IComparer.Compare, which compares typed values for
            // the numeric and time columns.
            ldEntries.SortingMode = SortMode.DocumentComparer;
            ldEntries.SortingComparer = this;

            lvEntries.UsedDocument = ldEntries;
            lvEntries.IconImageList = ImageManager.Singleton.ImageList;

            // The root (tree) column shows the LogLevel data, so the first display column is
            // renamed Severity rather than added. Display order puts Process before Process ID,
            // although data order is the reverse.
            lvEntries.RootColumnID = GetAllColumn(Columns.LogLevel);

            IColumnNode logLevelCol = lvEntries.Columns[0];
            logLevelCol.HeaderText = "Severity";
            logLevelCol.IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.Computer), "Computer", 60).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.User), "User", 60).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.ProcessName), "Process", 60).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.ProcessId), "Process ID", 50).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.LogId), "Log ID", 50).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.Time), "Time", 80).IsSortable = true;
            lvEntries.Columns.AddColumn(GetAllColumn(Columns.Message), "Message", 200).IsSortable = true;

            // Raised by the Message cell's button, which exists because FillContent gives only
            // that column the EditBoxWithButton type.
            lvEntries.ButtonSubControlClick += lvEntries_ButtonSubControlClick;

            _filterAll = new FilterControl<LogEntry>(lvEntries);
            // Keeps the entry count in the caption in step with the visible rows after any filter
            // change.
            _filterAll.FilterChanged += (sender, args) => UpdateCount();

            // The process view uses IDs 1 to 3 from GetProcessColumn; its column 0 is the main
            // column, which holds the node name.
            ldProcesses.AddDataColumn(GetProcessColumn(Columns.TimeSpan));
            ldProcesses.AddDataColumn(GetProcessColumn(Columns.Time));
            ldProcesses.AddDataColumn(GetProcessColumn(Columns.LogId));

            lvProcesses.UsedDocument = ldProcesses;

            // Children of process nodes are not created up front; this handler adds them when a
            // branch is first opened.
            lvProcesses.BranchOpening += lvProcesses_BranchOpening;

            IColumnNode mainCol = lvProcesses.Columns[0];
            mainCol.HeaderText = "Process/Action";
            mainCol.IsSortable = true;
            // The main column takes the remaining width after reserving 250 pixels for the three
            // value columns, which together take 80 + 100 + 50 = 230.
            mainCol.Width = lvProcesses.ClientSize.Width - 250;

            lvProcesses.Columns.AddColumn(GetProcessColumn(Columns.TimeSpan), "Timing", 80).IsSortable = true;
            lvProcesses.Columns.AddColumn(GetProcessColumn(Columns.Time), "Start Time", 100).IsSortable = true;
            lvProcesses.Columns.AddColumn(GetProcessColumn(Columns.LogId), "Log ID", 50).IsSortable = true;

            _filterProcesses = new FilterControl<EntryPair>(lvProcesses);

            #endregion

            LoadConfiguration();

            // These are created last; nothing reads them until an analysis registers the Log ID
            // filters.
            _logIdFilterAll = new LogIdFilter();
            _logIdFilterProcesses = new LogIdFilter();
        }

        /// <summary>
        /// Lets the user pick one log file and optionally widens the selection to all parts that
        /// share its name prefix. It then parses, sorts and displays the entries while a progress
        /// window reports each phase.
        /// </summary>
        private void OnAnalyze(object sender, EventArgs e)
        {
            using (OpenFileDialog dialog = new OpenFileDialog())
            {
                dialog.CheckFileExists = true;
                dialog.Multiselect = false;
                dialog.Filter = "Log files (*.txt)|*.txt";

                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    return;
                }

                // Finds parts by prefix in the same folder: choosing app.txt matches app.txt
                // itself as well as names such as app1.txt or app_2.txt.
                string[] logFiles = System.IO.Directory.GetFiles(
                    System.IO.Path.GetDirectoryName(dialog.FileName), 
                    string.Format("{0}*.txt", System.IO.Path.GetFileNameWithoutExtension(dialog.FileName)));

                // With only one match there is nothing to ask; declining the question falls back
                // to the chosen file alone.
                if (logFiles.Length > 1)
                {
                    if (_messages.Question("There are multiple parts of the log file. Do you want to analyze them all?") 
                        != QuestionResult.Yes)
                    {
                        logFiles = new string[] { dialog.FileName };
                    }
                }

                using (ProgressWindow progress = new ProgressWindow())
                {
                    // Centers the progress window over this form: for the 350x100 window, the
                    // offset is half the form's width minus 175 and half its height minus 50.
                    var position = DesktopLocation;
                    progress.Size = new System.Drawing.Size(350, 100);
                    position.Offset(Size.Width / 2 - progress.Size.Width / 2, Size.Height / 2 - progress.Size.Height / 2);
                    progress.DesktopLocation = position;
                    progress.ShowCancelButton = false;
                    progress.TopMost = false;
                    progress.TopLevel = true;
                    progress.Owner = this;
                    progress.Text = "Analyzing";
                    progress.ShowDetailedProgress = true;
                    progress.StartPosition = FormStartPosition.Manual;
                    progress.Show();

                    // Earlier results are dropped before parsing starts; _tree stays null until
                    // the timing phase is reached.
                    _entries = new List<LogEntry>();
                    _tree = null;

                    Action analyze = () =>
                    {
                        int selectedFile = 1;
                        // One phase per file plus three for sorting, filling the list and building
                        // the timing tree; for example, two parts give five phases.
                        progress.TotalPhases = logFiles.Length + 3;
                        foreach (string file in logFiles)
                        {
                            using (System.IO.StreamReader reader = new System.IO.StreamReader(file))
                            {
                                // Each file phase is sized by the stream length and advanced by
                                // each line's length; selectedFile counts from 1 for the label.
                                progress.NextPhase(
                                    string.Format("Loading log file {0} from {1}", 
                                        selectedFile ++, 
                                        logFiles.Length),
                                    "Analyzing log entries...", 
                                    reader.BaseStream.Length);
                                string line;
                                while ((line = reader.ReadLine()) != null)
                                {
                                    // Empty lines are skipped and do not advance progress.
                                    if (!string.IsNullOrEmpty(line))
                                    {
                                        // A line that does not parse as an entry is treated as a
                                        // continuation and appended on a new line to the previous
                                        // entry's message. Such lines before the first entry are
                                        // dropped.
                                        LogEntry entry = LogEntry.Parse(line);
                                        if (entry != null)
                                        {
                                            _entries.Add(entry);
                                        }
                                        else if (_entries.Count > 0)
                                        {
                                            var lastEntry = _entries[_entries.Count - 1];
                                            lastEntry.Message += "\r\n" + line;
                                        }
                                        progress.NextStep("Analyzing log entries...", line.Length);
                                    }
                                }
                            }
                        }

                        progress.NextPhase("Sorting...", 1);
                        // Uses LogEntry's own ordering; EntryTree.Build then works on the sorted
                        // list.
                        _entries.Sort();
                        progress.NextStep();

                        progress.NextPhase("Filling content...", 1);
                        FillContent();
                        UpdateCount();
                        progress.NextStep();

                        progress.NextPhase("Analyzing timing...", 1);
                        _tree = EntryTree.Build(_entries);
                        FillTree(); progress.NextStep();

                        // The window is closed as the action's last step; the using block disposes
                        // it on any outcome.
                        progress.Close();
                    };

                    // Runs the whole analysis with a wait cursor, reporting any exception under
                    // the given text.
                    UIHelper.WithWaitCursorAndErrorHandle(_messages, "Error reading log file.", analyze);
                }
            }
        }

        private void OnExit(object sender, EventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Only the Message column has a button; it opens the full, possibly multi-line message in
        /// a separate dialog.
        /// </summary>
        private void lvEntries_ButtonSubControlClick(object sender, ListControlTreeEventArgs e)
        {
            Columns column = GetAllColumn(e.CurrentColumnID);
            if (column == Columns.Message)
            {
                using (MessageForm form = new MessageForm((e.Node.UserData as LogEntry).Message))
                {
                    form.ShowDialog();
                }
            }
        }

        /// <summary>
        /// Fills a branch the first time it opens. A node that already has children is left as is,
        /// so reopening a branch does not add its children twice.
        /// </summary>
        private void lvProcesses_BranchOpening(object sender, ListControlCancelEventArgs e)
        {
            if (e.Node.ChildCount > 0)
            {
                return;
            }

            var entry = e.Node.UserData as Entry;
            // One slot per process value column, indexed by process column ID minus one: TimeSpan
            // 1 goes to slot 0, Time 2 to slot 1, LogId 3 to slot 2. The same array is refilled
            // for every child.
            var values = new string[3];
            foreach (EntryPair innerEntry in entry.Entries)
            {
                values[GetProcessColumn(Columns.TimeSpan) - 1] = innerEntry.Timing;
                values[GetProcessColumn(Columns.Time) - 1] = innerEntry.Start.Time.ToString();
                values[GetProcessColumn(Columns.LogId) - 1] = innerEntry.Start.LogId.ToString();

                // Children sit one level below the opened node and get an expand button only when
                // they have entries of their own.
                var child = (e.Node as ITreeNodeExt2).AddChild(
                    innerEntry.Name, 
                    values,
                    (innerEntry.Entries.Count > 0), 
                    e.Node.Level + 1, 
                    innerEntry);
                // With the timing box checked, only pairs that have an end entry stay visible;
                // unchecked, all pairs are shown.
                child.Visible =
                    !(checkTiming.Checked) || ((child.UserData is EntryPair) && ((child.UserData as EntryPair).End != null));
            }
        }

        /// <summary>
        /// Reapplies the timing visibility rule to every node already created below the process
        /// level. Process nodes at level 0 always stay visible, and branches opened later get the
        /// same rule in lvProcesses_BranchOpening.
        /// </summary>
        private void checkTiming_CheckedChanged(object sender, EventArgs e)
        {
            UIHelper.WithWaitCursor(() =>
            {
                try
                {
                    // Updating is turned off during the loop and restored in finally, even if the
                    // loop throws.
                    ldProcesses.Update = false;
                    foreach (ITreeNode child in ldProcesses.RootNode.GetChilds(true))
                    {
                        if (child.Level >= 1)
                        {
                            child.Visible = !(checkTiming.Checked)
                                || ((child.UserData is EntryPair) && ((child.UserData as EntryPair).End != null));
                        }
                    }
                }
                finally
                {
                    ldProcesses.Update = true;
                }
            });
                
        }

        #endregion

        private void LoadConfiguration()
        {
        }

        #region Tab Controll

        #region TabContent

        /// <summary>
        /// Rebuilds the content list from _entries: it registers a filter per column, then adds one
        /// root-level row per entry with an icon for its severity.
        /// </summary>
        private void FillContent()
        {
            // Only the last column, Message, gets an edit box with a button, which
            // lvEntries_ButtonSubControlClick handles.
            ColumnType[] types = new ColumnType[] 
            { 
                ColumnType.Text, ColumnType.Text, ColumnType.Text, ColumnType.Text, 
                ColumnType.Text, ColumnType.Text, ColumnType.Text, ColumnType.EditBoxWithButton
            };

            string[] values = new string[8];

            ITreeNodeExt2 root = ldEntries.RootNode as ITreeNodeExt2;
            try
            {
                ldEntries.Update = false;
                ldEntries.RemoveAll();

                // Combo filters offer the distinct values found in the loaded entries; the string
                // columns match case-insensitively.
                _filterAll.AddComboFilter<LogLevelType>(
                    GetAllColumn(Columns.LogLevel),
                    (entry, filter) => entry.LogLevel == filter.Value<LogLevelType>(),
                    _entries.Select(e => e.LogLevel).Distinct());
                _filterAll.AddComboFilter<string>(
                    GetAllColumn(Columns.Computer),
                    (entry, filter) => string.Compare(entry.Computer, filter.Value<string>(), true) == 0,
                    _entries.Select(e => e.Computer).Distinct());
                _filterAll.AddComboFilter<string>(
                    GetAllColumn(Columns.User),
                    (entry, filter) => string.Compare(entry.User, filter.Value<string>(), true) == 0,
                    _entries.Select(e => e.User).Distinct());
                _filterAll.AddComboFilter<string>(
                    GetAllColumn(Columns.ProcessName),
                    (entry, filter) => string.Compare(entry.ProcessName, filter.Value<string>(), true) == 0,
                    _entries.Select(e => e.ProcessName).Distinct());
                _filterAll.AddComboFilter<int>(
                    GetAllColumn(Columns.ProcessId),
                    (entry, filter) => entry.ProcessId == filter.Value<int>(),
                    _entries.Select(e => e.ProcessId).Distinct());
                // The Log ID filter has no fixed choices. Its editor opens LogIdFilterForm, and
                // its predicate asks whatever filter _logIdFilterAll currently holds.
                _filterAll.AddCustomFilter(
                    GetAllColumn(Columns.LogId),
                    (entry, filter) => _logIdFilterAll.IsNotFilteredOut(entry.LogId),
                    f => EditLogIdFilter(ref _logIdFilterAll));

                foreach (var entry in _entries)
                {
                    // Slots follow the enum value minus one, so ProcessId (4) goes to slot 3 and
                    // ProcessName (5) to slot 4.
                    values[0] = entry.LogLevel.ToString();
                    values[1] = entry.Computer;
                    values[2] = entry.User;
                    values[4] = entry.ProcessName;
                    values[3] = entry.ProcessId.ToString();
                    values[5] = entry.LogId.ToString();
                    values[6] = entry.Time.ToString();
                    values[7] = entry.Message;

                    var child = root.AddChild(string.Empty, values, types, false, 0, entry);
                    // Levels not listed here get no icon.
                    switch (entry.LogLevel)
                    {
                        case LogLevelType.CriticalError:
                        case LogLevelType.Error:
                            child.StandardIcon = StandardImages.Cross;
                            break;
                        case LogLevelType.Warning:
                            child.StandardIcon = StandardImages.Warning;
                            break;
                        case LogLevelType.Info:
                            child.StandardIcon = StandardImages.Information;
                            break;
                        case LogLevelType.Debug:
                            child.StandardIcon = StandardImages.Book;
                            break;
                    }
                }

            }
            finally
            {
                ldEntries.Update = true;
            }
        }

        #endregion

        #region TabProcesses

        /// <summary>
        /// Registers the Log ID filter for the process view, matching on each pair's start entry.
        /// It then adds one expandable root node per process; their children are created in
        /// lvProcesses_BranchOpening.
        /// </summary>
        private void FillTree()
        {
            _filterProcesses.AddCustomFilter(
                GetProcessColumn(Columns.LogId),
                (entry, filter) => _logIdFilterProcesses.IsNotFilteredOut(entry.Start.LogId),
                (f) => EditLogIdFilter(ref _logIdFilterProcesses));
        
            ITreeNodeExt2 root = ldProcesses.RootNode as ITreeNodeExt2;
            ldProcesses.RemoveAll();

            foreach (var entry in _tree.Processes)
            {
                // The true argument marks each process node as expandable before it has any
                // children.
                root.AddChild(entry.Name, true, 0, entry);
            }
        }

        #endregion

        #endregion

        #region Misc

        /// <summary>
        /// Counts only visible top-level rows, so the caption reflects the active filters, for
        /// example "Log - 42 entries".
        /// </summary>
        private void UpdateCount()
        {
            lvEntries.CaptionText =
                string.Format("Log - {0} entries", ldEntries.RootNode.GetChilds(false).Where(n => n.Visible).Count());
        }

        /// <summary>
        /// Shows the Log ID filter dialog. On cancel it returns null and leaves the filter
        /// unchanged; otherwise it stores the new filter through ref into the caller's field and
        /// returns the filter's text as the filter value.
        /// </summary>
        private FilterValue EditLogIdFilter(ref LogIdFilter currentFilter)
        {
            using (LogIdFilterForm form = new LogIdFilterForm(currentFilter))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return null;
                }

                currentFilter = form.LogIdFilter;
                return new FilterValue(currentFilter.ToString());
            }
        }

        /// <summary>
        /// Applies a Columns menu check to the selected tab only.
        /// </summary>
        private void ShowHideColum(Columns column, ToolStripMenuItem item)
        {
            if (_ignoreCheckStateChange)
            {
                return;
            }

            // Index 0 is the Content tab and 1 is Processes, in the order the designer adds them.
            if (tabControl.SelectedIndex == 0)
            {
                lvEntries.Columns.GetColumn(GetAllColumn(column)).Visible = item.Checked;
                _filterAll.SynchronizeColumns();
            }
            else if (tabControl.SelectedIndex == 1)
            {
                // In the process view, only Message, TimeSpan, Time and LogId have columns;
                // Message maps to the main column 0.
                if (GetProcessColumn(column) != -1)
                {
                    lvProcesses.Columns.GetColumn(GetProcessColumn(column)).Visible = item.Checked;
                    _filterProcesses.SynchronizeColumns();
                }
                else
                {
                    // For a column the process view lacks, the click is undone by flipping the
                    // check back; the flag stops that change from re-entering this method.
                    try
                    {
                        _ignoreCheckStateChange = true;
                        item.Checked = !item.Checked;
                    }
                    finally
                    {
                        _ignoreCheckStateChange = false;
                    }
                }
            }
        }

        /// <summary>
        /// Content columns use the enum value as their ID unchanged.
        /// </summary>
        private int GetAllColumn(Columns column)
        {
            return (int)column;
        }

        private Columns GetAllColumn(int column)
        {
            return (Columns)column;
        }

        /// <summary>
        /// Maps a key to the process view's column ID, or -1 when that view has no such column.
        /// </summary>
        private int GetProcessColumn(Columns column)
        {
            switch (column)
            {
                case Columns.Message:
                    return 0;
                case Columns.TimeSpan:
                    return 1;
                case Columns.Time: 
                    return 2;
                case Columns.LogId:
                    return 3;
                default:
                    return -1;
            }
        }

        /// <summary>
        /// Inverse of the mapping above; unknown IDs give Columns.Error.
        /// </summary>
        private Columns GetProcessColumn(int column)
        {
            switch (column)
            {
                case 0:
                    return Columns.Message;
                case 1:
                    return Columns.TimeSpan;
                case 2:
                    return Columns.Time;
                case 3:
                    return Columns.LogId;
                default:
                    return Columns.Error;
            }
        }

        #endregion

        #region IComparer Members

        /// <summary>
        /// Orders content rows for the list's document sorting, using the current sort column and
        /// sort order of ldEntries.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            var nodeX = x as ITreeNodeExt2;
            var nodeY = y as ITreeNodeExt2;

            var entryX = nodeX.UserData as LogEntry;
            var entryY = nodeY.UserData as LogEntry;

            if (entryX == null && entryY == null)
            {
                return 1;
            }

            // A node without a LogEntry sorts before one that has it.
            if (entryX == null)
            {
                return -1;
            }
            else if (entryY == null)
            {
                return 1;
            }

            int val = 0;
            // Numeric and time columns compare typed values, so Log ID 9 sorts before 10. Other
            // columns compare their displayed text, where "10" would come before "9".
            switch (GetAllColumn(ldEntries.SortColumnID))
            {
                case Columns.LogLevel:
                    val = entryX.LogLevel.CompareTo(entryY.LogLevel);
                    break;
                case Columns.LogId:
                    val = entryX.LogId.CompareTo(entryY.LogId);
                    break;
                case Columns.ProcessId:
                    val = entryX.ProcessId.CompareTo(entryY.ProcessId);
                    break;
                case Columns.Time:
                    val = entryX.Time.CompareTo(entryY.Time);
                    break;
                default:
                    val = nodeX.GetColumnText(ldEntries.SortColumnID).CompareTo(nodeY.GetColumnText(ldEntries.SortColumnID));
                    break;
            }

            // Descending order negates the result.
            return ldEntries.SortingOrder == QuaneRaControls.SortOrder.Ascending ? val : -val;
        }

        #endregion
    }
}
