/*
 * Hosts a tree-style member list together with an error panel, and keeps per-view column
 * visibility in memory across reloads. The constructor builds a ListViewTree over the shared
 * document and a MemberBrowserHeader that drives column show and hide. It also wires document and
 * list events to handlers that swap between the list and the error panel, forward selection and
 * expansion, and build clipboard and drag data. Column state lives in a static list shared by
 * every instance. Entries are keyed by the current owner kind and UniqueDataId. HideColumns,
 * SaveColumns and ChangeSavedHiddenColumnState read and update that list, and AllowColumnsState
 * must run before saved hidden columns are reapplied.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Common.Extenders;
using EltaNor.DatabaseObjectModel;
using System.Text;
using QuateTo.Tools.Xml;
using ZalneZa.Common.Extenders;

namespace EltaNor.Controls
{
    /// <summary>
    /// Concrete browser control over MemberBrowserBase. It supplies the column-handling overrides
    /// that the base Reload and Clear paths call, and it re-raises list-view events through its own
    /// events. Column index 1 is the column that Document.ShowUniqueNames controls in
    /// RefreshColumns, and most of the visibility logic below treats it specially.
    /// </summary>
    public class MemberBrowser : MemberBrowserBase
    {
        #region private variables list

        /// <summary>
        /// The visible tree list. It is docked to fill and shares the space with _detailedError;
        /// the calculation handlers keep only one of the two visible.
        /// </summary>
        private QuaneRaControls.ListViewTree _listView;
        /// <summary>
        /// Error panel shown in place of the list after a failed calculation.
        /// </summary>
        private DetailedErrorMessage _detailedError;
        /// <summary>
        /// Column header that also serves as the list view's context menu. Its ColumnCount,
        /// HideColumn and ShowColumn calls are the index-based way all methods here change column
        /// visibility.
        /// </summary>
        private MemberBrowserHeader _header;
        /// <summary>
        /// Store of column widths. It stays null until ActivateColumnsRegistrySettings is called,
        /// and while null, widths default to 100 and resizes are not recorded.
        /// </summary>
        private ColumnsPreferedSizes _columnsPreferedSizes;

        /// <summary>
        /// Guards Dispose so that owned resources are released only once.
        /// </summary>
        private bool _disposed;
        /// <summary>
        /// Remembered tree-line setting. Reload reapplies it after the calculation error handler
        /// has forced tree lines off on the list view.
        /// </summary>
        private bool _treeLines;
        /// <summary>
        /// When true, Reload returns at once without rebuilding the list.
        /// </summary>
        private bool _suspendReload;
        /// <summary>
        /// Owner kind, the first half of the key into _currentColumnsState.
        /// </summary>
        private TypesOfView _currentOwner;
        /// <summary>
        /// Set only by AllowColumnsState. While false, saved hidden columns are neither applied nor
        /// updated.
        /// </summary>
        private bool _allowColumnsState;
        /// <summary>
        /// Property value that marks the unique-name attribute in a ServerListModel's
        /// MemberProperties.
        /// </summary>
        private readonly string _uniquename = "MEMBER_UNIQUE_NAME";
        /// <summary>
        /// Static, so every MemberBrowser in the process reads and writes the same entries. Each
        /// lookup matches on owner kind plus UniqueDataId and takes the first match, and entries
        /// are removed only through RemoveHideSettings or the replace path in SaveColumns.
        /// </summary>
        private static readonly List<CurrentColumnsState> _currentColumnsState = new List<CurrentColumnsState>();
        /// <summary>
        /// Member properties seen on the previous ServerListModel pass. They are diffed against the
        /// new ones to detect whether the unique-name property was added or removed.
        /// </summary>
        private List<MemberProperty> _memberProperties;

        #endregion
        #region nested types

        /// <summary>
        /// holder of hidden columns and show unique column state.
        /// </summary>
        private class CurrentColumnsState
        {
            #region properties
            /// <summary>
            /// Owner kind this entry belongs to, compared with _currentOwner.
            /// </summary>
            public MemberBrowserBase.TypesOfView HasCode { get; set; }
            public string ObjectId { get; set; }
            public List<string> HiddenColumns { get; set; }
            /// <summary>
            /// Visibility of column 1 at the moment the entry was created.
            /// </summary>
            public bool UniqueNameVisible { get; set; }
            #endregion
            #region ctor

            /// <summary>
            /// Stores the arguments as given. The hidden-column list is kept by reference and later
            /// changed in place by the methods that add or remove headers.
            /// </summary>
            public CurrentColumnsState(TypesOfView hasCode, string objectId, List<string> hiddenColumns, bool visibility)
            {
                UniqueNameVisible = visibility;
                HasCode = hasCode;
                ObjectId = objectId;
                HiddenColumns = hiddenColumns;
            }
            #endregion
        }

        #endregion
        #region show or hide unique column
        /// <summary>
        /// если колонка с уникальными именами показывается по умолчанию, то скрытую информацию
        /// с колонок обрезать в любом случае, иначе колонок в MemberBrowser останется больше
        /// чем колонок в документе.
        /// </summary>
        protected override void HideColumns()
        {
            // Saved state for the current owner and data id, or null when nothing has been
            // recorded yet. The null case makes the per-model helpers hide column 1 by default.
            CurrentColumnsState infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();
            if (List != null)
            {
                //Если список плоский
                if (List.Model is QuaneRa.Executor.ListObjectModel.ClientListModel)
                {
                    ClientListModel cliMod = List.Model as ClientListModel;
                    HideColumnsForListModel(infoMember, cliMod);
                }

                if (List.Model is QuaneRa.Executor.ListObjectModel.ServerListModel)
                {
                    ServerListModel servMod = List.Model as ServerListModel;
                    HideColumnsForListModel(infoMember, servMod);
                }
                
                if (List.Model is QuaneRa.Executor.ListObjectModel.StringListModel)
                {
                    StringListModel stringMod = List.Model as StringListModel;
                    HideColumnsForListModel(infoMember, stringMod);
                }

                if (List.Model is QuaneRa.Executor.ListObjectModel.RelationalListModel)
                {
                    RelationalListModel relMod = List.Model as RelationalListModel;
                    HideColumnsForListModel(infoMember, relMod);
                }

                // Clears the change flag once the list helpers have used it, so the next pass does
                // not treat the list as changed again.
                ChangedList = false;
            }
            else
            {
                //Если список иерархический
                if (Hierarchy != null)
                {
                    VisibleAllColumns(infoMember);
                }
                if (Level != null)
                {
                    VisibleAllColumns(infoMember);
                }
            }
            // Reapplies the saved hidden headers on top of whatever the model-specific step
            // decided.
            HideSavedColumns(infoMember);
            // No entry exists yet for this owner and id, so the current visibility is captured to
            // create one. That way a later visit to the same data finds saved columns.
            if (infoMember == null && (List != null || Hierarchy != null))
            {
                //Если общий класс создания сабсетов, после создания сабсета в список, при повторном выборе категории,
                //с которой были получены данные первый раз, будет оставаться сохранённый список с колонками.
                SaveColumns();
            }
        }

        /// <summary>
        /// Hook the base calls when data is being cleared. It saves only when DataToNull is set and
        /// saved state is enabled.
        /// </summary>
        protected override void SaveHiddenColumnsState()
        {
            //Если очистка была вызвана не при запросе самых верхних атрибутов, то значит сохранение будет произведено в другом методе
            //Это перестраховка, чтобы если что-то менялось, то значит в списке реально были (появились) колонки или строки.
            if (DataToNull && _allowColumnsState)
            {
                SaveColumns();
            }
        }

        /// <summary>
        /// Records the header text of every hidden column except column 0 into the entry for the
        /// current owner and id, creating the entry when needed.
        /// </summary>
        private void SaveColumns()
        {
            // Without a data id there is no key to store under.
            if (UniqueDataId == string.Empty)
            {
                return;
            }
            CurrentColumnsState infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();

            List<string> hiddenColumns = new List<string>();
            // Walks from the last column down to index 1. For example, ColumnCount 4 checks
            // indices 3, 2 and 1, so hidden headers are stored last-first and column 0 is never
            // recorded.
            for (int i = _header.ColumnCount; i > 1; i--)
            {
                IColumnNode columnInfo = _listView.Columns[i - 1];
                if (columnInfo != null && (!columnInfo.Visible))
                {
                    hiddenColumns.Add(columnInfo.HeaderText);
                }
            }

            //Если колонок меньше 2, значит остальные скрыли и список можно не сохранять
            if (_header.ColumnCount > 1)
            {
                if (infoMember != null)
                {
                    // An existing entry's hidden list is replaced wholesale with the freshly
                    // scanned one.
                    infoMember.HiddenColumns = hiddenColumns;
                }
                else
                {
                    //Если показывают контрол с другими параметрами, то запоминаются только новые
                    infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();
                    if (infoMember != null)
                    {
                        _currentColumnsState.Remove(infoMember);
                    }
                    // The new entry also records whether column 1 is visible right now.
                    _currentColumnsState.Add(new CurrentColumnsState(_currentOwner, UniqueDataId, hiddenColumns, _listView.Columns[1].Visible));
                }
            }
        }

        /// <summary>
        /// Метод для удаления информации о отображении колонок.
        /// </summary>
        protected override void RemoveHideSettings()
        {
            // Drops the saved entry for the current owner and id, if any, so the next HideColumns
            // pass falls back to default visibility.
            CurrentColumnsState infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();
            if (infoMember != null)
            {
                _currentColumnsState.Remove(infoMember);
            }
        }

        /// <summary>
        /// For string-based lists, column 1 is decided only by whether a saved entry exists: hidden
        /// without one, shown with one. This applies only when there are at least two member
        /// attributes and the header has columns.
        /// </summary>
        private void HideColumnsForListModel(CurrentColumnsState infoMember, StringListModel servMod)
        {
            if (servMod != null && Document.MemberAttributes != null)
            {
                if (Document.MemberAttributes.Count() > 1 && _header.Columns.Count() > 0)
                {
                    if (infoMember == null)
                    {
                        _header.HideColumn(1);
                    }
                    else
                    {
                        _header.ShowColumn(1);
                    }
                }
            }
        }

        
        /// <summary>
        /// Same rule as the StringListModel overload, applied to relational lists.
        /// </summary>
        private void HideColumnsForListModel(CurrentColumnsState infoMember, QuaneRa.Executor.ListObjectModel.RelationalListModel servMod)
        {
            if (servMod != null && Document.MemberAttributes != null)
            {
                if (Document.MemberAttributes.Count() > 1 && _header.Columns.Count() > 0)
                {
                    if (infoMember == null)
                    {
                        _header.HideColumn(1);
                    }
                    else
                    {
                        _header.ShowColumn(1);
                    }
                }
            }
        }

        /// <summary>
        /// Server lists report their member properties. This compares them with the previous pass
        /// to decide whether the unique-name property appeared or disappeared, and updates column 1
        /// and the saved hidden list to match.
        /// </summary>
        private void HideColumnsForListModel(CurrentColumnsState infoMember, ServerListModel servMod)
        {
            if (servMod != null)
            {
                if (servMod.MemberProperties != null)
                {
                    // Stays true when properties were added or on the first call. It becomes false
                    // when the count did not grow, which is treated as removal.
                    bool first = true;
                    List<MemberProperty> differenceMember = null;
                    if (_memberProperties != null)
                    {
                        //Если пришло больше колонок, или их столько же, значит были добавлены ещё колонки
                        //записываем новые колонки, иначе были убраны колонки и записываем старые.
                        if (_memberProperties.Count < servMod.MemberProperties.Items.Count)
                        {
                            differenceMember = servMod.MemberProperties.Items.Except(_memberProperties).ToList();
                        }
                        else
                        {
                            differenceMember = _memberProperties.Except(servMod.MemberProperties.Items).ToList();
                            first = false;
                        }
                    }
                    else
                    {
                        //Первый вызов метода, запоминаем изменения всех колонок
                        differenceMember = servMod.MemberProperties.Items.ToList();
                    }

                    // Header column whose text matches list-view column 1. Without it, none of the
                    // unique-name handling below runs.
                    IColumnNode col = _header.Columns.Where(o => o.HeaderText == _listView.Columns[1].HeaderText).FirstOrDefault();
                    if (col != null)
                    {
                        // The unique-name property is present now, so column 1 is shown.
                        if (servMod.MemberProperties.Items.Where(o => o.Value == _uniquename).FirstOrDefault() != null)
                        {
                            _header.ShowColumn(1);
                        }

                        //Запоминаем состояние колонки для уникальных имён
                        if (differenceMember.Where(o => o.Value == _uniquename).FirstOrDefault() != null)
                        {
                            // On removal, column 1 is hidden and its header is added to the saved
                            // hidden list once, without duplicates.
                            if (!first)
                            {
                                _header.HideColumn(1);

                                if (infoMember != null)
                                {
                                    if (infoMember.HiddenColumns.Where(o => o == col.HeaderText).FirstOrDefault() == null)
                                    {
                                        infoMember.HiddenColumns.Add(col.HeaderText);
                                    }
                                }
                            }

                            if (infoMember != null)
                            {
                                // Unless the list was flagged as changed, the header is taken back
                                // out of the hidden list. Otherwise the flag is consumed here
                                // instead.
                                if (!ChangedList)
                                {
                                    infoMember.HiddenColumns.Remove(col.HeaderText);
                                }
                                else
                                {
                                    ChangedList = false;
                                }
                            }
                        }
                    }
                    // Snapshot for the next diff.
                    _memberProperties = servMod.MemberProperties.Items.ToList();
                }
                else
                {
                    // No properties reported, so the next call treats every property as new.
                    _memberProperties = null;
                }

            }

            // This final step runs even when the model is null. With no saved entry, column 1 ends
            // up hidden.
            if (infoMember == null)
            {
                _header.HideColumn(1);
            }
            else
            {
                //Если в списке нет скрытых колонок и изменились свойства атрибутов list, значит в списке появилась колонка уникального имени
                if (infoMember.HiddenColumns.Count == 0 && ChangedList)
                {
                    _header.ShowColumn(1);
                }
            }
        }

        /// <summary>
        /// Скрывает закрытые пользователем колонки, на данный момент колонка с уникальными именами.
        /// </summary>
        private void HideColumnsForListModel(CurrentColumnsState infoMember, ClientListModel clientMod)
        {
            // Runs only when there is a model, attribute list and at least one header column.
            if (clientMod != null && Document.MemberAttributes != null)
            {
                if (_header.Columns.Count() > 0)
                {
                    bool uniqueColumnProperty = false;
                    if (clientMod.MemberProperties != null && Document.MemberAttributes.Count() > 1)
                    {
                        // Column 1 is shown when the model's third attribute field equals the
                        // value of the second real member attribute. It is also shown when saved
                        // state is enabled and an entry exists.
                        if (clientMod.MemberProperties.Attribute3.Field == Document.RealMemberAttributes[1].Value
                            || infoMember != null && _allowColumnsState)
                        {
                            _header.ShowColumn(1);
                            uniqueColumnProperty = true;
                        }
                    }
                    else
                    {
                        // Without properties, or with at most one attribute, exactly two
                        // attributes and no saved entry hide column 1; every other case shows it.
                        if (Document.MemberAttributes.Count() == 2 && infoMember == null)
                        {
                            _header.HideColumn(1);
                            return;
                        }
                        _header.ShowColumn(1);
                        return;
                    }

                    // Neither condition above matched, so column 1 is hidden only when there is no
                    // saved entry.
                    if (!uniqueColumnProperty)
                    {
                        if (infoMember == null)
                        {
                            _header.HideColumn(1);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Hides every column whose header text exactly matches a saved hidden header, and prunes
        /// headers that no longer match any column. For example, saved A and B with only A present
        /// hides A and removes B from the entry.
        /// </summary>
        private void HideSavedColumns(CurrentColumnsState infoMember)
        {
            if (!_allowColumnsState) return;
            if (infoMember == null) return;
            // Collected first and removed after the loop, because the hidden list cannot be
            // changed while it is being enumerated.
            List<string> removedHiddenHeaders = new List<string>();
            foreach (string hiddenHeader in infoMember.HiddenColumns)
            {
                bool visibility = true;
                foreach (IColumnNode column in _listView.Columns)
                {
                    IColumnNode columnNode = column;
                    if (columnNode.HeaderText == hiddenHeader)
                    {
                        visibility = false;
                        _header.HideColumn(column.Index);
                        break;
                    }
                }
                if (visibility)
                {
                    removedHiddenHeaders.Add(hiddenHeader);
                }
            }
            foreach (string header in removedHiddenHeaders)
            {
                infoMember.HiddenColumns.Remove(header);
            }
        }

        /// <summary>
        /// Makes every list-view column visible, but only when saved state is enabled and an entry
        /// exists. The reset lets HideSavedColumns re-hide exactly the saved set.
        /// </summary>
        private void VisibleAllColumns(CurrentColumnsState infoMember)
        {
            if (!_allowColumnsState) return;
            if (infoMember == null) return;
            foreach (IColumnNode column in _listView.Columns)
            {
                IColumnNode columnNode = column;
                columnNode.Visible = true;
            }
        }

        /// <summary>
        /// Tells RefreshColumns whether column 1 may be hidden by default. It returns false only
        /// when saved state is enabled, an entry exists and the header is not in its hidden list,
        /// meaning the column was left visible. Every other case returns true.
        /// </summary>
        private bool CheckForUniqueHeader(string headerText)
        {
            if (UniqueDataId == string.Empty)
            {
                return true;
            }

            CurrentColumnsState infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();
            if (infoMember != null)
            {
                if (_allowColumnsState)
                {
                    if (infoMember.HiddenColumns.Where(w => w == headerText).FirstOrDefault() == null)
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Applies a visibility change coming from the header to the header column and to the saved
        /// hidden list. It does nothing without a data id or while saved state is disabled.
        /// </summary>
        private void ChangeSavedHiddenColumnState(string headerText, bool visibility)
        {
            if (UniqueDataId == string.Empty || !_allowColumnsState)
            {
                return;
            }
            // The header column is changed only when more than one column exists.
            if (_header.ColumnCount > 1)
            {
                IColumnNode columnHeader = _header.Columns.Where(o => o.HeaderText == headerText).FirstOrDefault();
                if (columnHeader != null)
                {
                    columnHeader.Visible = visibility;
                }
            }

            CurrentColumnsState infoMember = _currentColumnsState.Where(o => o.HasCode == _currentOwner && o.ObjectId == UniqueDataId).FirstOrDefault();
            if (infoMember != null)
            {
                // Showing removes the header from the hidden list and hiding adds it. Repeating
                // the same change is a no-op, so no duplicates build up.
                if (infoMember.HiddenColumns.Where(w => w == headerText).FirstOrDefault() != null)
                {
                    if (visibility)
                    {
                        infoMember.HiddenColumns.Remove(headerText);
                    }
                }
                else
                {
                    if (!visibility)
                    {
                        infoMember.HiddenColumns.Add(headerText);
                    }
                }
            }
            else
            {
                // With no entry yet, one is created holding at most this header. Column 1's
                // visibility is read after the change above has been applied.
                if (_header.ColumnCount > 1)
                {
                    List<string> hiddenColumns = new List<string>();
                    if (!visibility)
                    {
                        hiddenColumns.Add(headerText);
                    }
                    infoMember = new CurrentColumnsState(_currentOwner, UniqueDataId, hiddenColumns, _listView.Columns[1].Visible);
                    _currentColumnsState.Add(infoMember);
                }
            }
        }

        #endregion
        #region properties

        /// <summary>
        /// Pass-through to the list view's border style.
        /// </summary>
        [Description("Indicates style of list view's border.")]
        [Browsable(true)]
        [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle BorderStyle
        {
            get { return _listView.BorderStyle; }
            set { _listView.BorderStyle = value; }
        }

        /// <summary>
        /// Pass-through to the list view's XP appearance.
        /// </summary>
        [Browsable(true)]
        [Description("Indicates whether list view control uses XP-like appearance and if so what xp-style will be used.")]
        [DefaultValue(XPStyle.Choosed)]
        public XPStyle Appearance
        {
            get { return _listView.Appearance; }
            set { _listView.Appearance = value; }
        }

        /// <summary>
        /// Pass-through to the list view's selection mode.
        /// </summary>
        [Browsable(true)]
        [DefaultValue(SelectionMode.One)]
        public SelectionMode SelectionMode
        {
            get { return _listView.SelectionMode; }
            set { _listView.SelectionMode = value; }
        }

        /// <summary>
        /// Pass-through to the list view's header visibility.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        public bool Header
        {
            get { return _listView.Header; }
            set { _listView.Header = value; }
        }

        /// <summary>
        /// Also stored in _treeLines so Reload can restore it after an error has turned tree lines
        /// off.
        /// </summary>
        [DefaultValue(true)]
        [Browsable(true)]
        public bool TreeLines
        {
            get { return _treeLines; }
            set
            {
                _treeLines = value;
                _listView.TreeLines = value;
            }
        }

        /// <summary>
        /// Key half for the saved column state. Changing it switches which entry later lookups
        /// find.
        /// </summary>
        public MemberBrowserBase.TypesOfView CurrentOwner 
        {
            get { return _currentOwner; }
            set { _currentOwner = value; }
        }

        /// <summary>
        /// When true, Reload returns at once.
        /// </summary>
        [Browsable(false)]
        public bool SuspendReload
        {
            get { return _suspendReload; }
            set { _suspendReload = value; }
        }

        /// <summary>
        /// Header texts of currently hidden header columns, produced lazily on enumeration.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> HiddenColumns
        {
            get
            {
                foreach (IColumnNode column in _header.Columns)
                {
                    if (!column.Visible)
                    {
                        yield return column.HeaderText;
                    }
                }
            }
            // Case-insensitive match. Every header column not named in the value is made visible,
            // so the value is the complete hidden set.
            set
            {
                foreach (IColumnNode column in _header.Columns)
                {
                    bool visibility = true;
                    foreach (string header in value)
                    {
                        if (string.Compare(column.HeaderText, header, true) == 0)
                        {
                            visibility = false;
                            break;
                        }
                    }
                    column.Visible = visibility;
                }
            }
        }


        /// <summary>
        /// Header texts of currently visible header columns, produced lazily on enumeration.
        /// </summary>
        [Browsable(false)]
        public IEnumerable<string> VisibleColumns
        {
            get
            {
                foreach (IColumnNode column in _header.Columns)
                {
                    if (column.Visible)
                    {
                        yield return column.HeaderText;
                    }
                }
            }
            // The inverse of HiddenColumns: every column not named, compared case-insensitively,
            // is hidden.
            set
            {
                foreach (IColumnNode column in _header.Columns)
                {
                    bool visibility = false;
                    foreach (string header in value)
                    {
                        if (string.Compare(column.HeaderText, header, true) == 0)
                        {
                            visibility = true;
                            break;
                        }
                    }
                    column.Visible = visibility;
                }
            }
        }

        /// <summary>
        /// Current selection, read from the list view's document on every access.
        /// </summary>
        [Browsable(false)]
        protected QuaneRaControls.ITreeNodeCollection SelectedNodes
        {
            get { return _listView.UsedDocument.GetSelection(); }
        }

        [Browsable(false)]
        protected ListViewTree ListView
        {
            get { return _listView; }
        }

        /// <summary>
        /// Stored flag with no logic attached here.
        /// </summary>
        public bool UseDefaultContextMenu
        {
            get;
            set;
        }

        /// <summary>
        /// Flags that indicates if the last calculation of document
        /// was successful or not.
        /// True - success;
        /// false - errors occurred.
        /// </summary>
        public bool LastCalculationSucceeded { private set; get; }

        #endregion
        #region event proxy

        /// <summary>
        /// Raised after a node in the list is double-clicked.
        /// </summary>
        public event EventHandler ActiveItemDoubleClick;

        /// <summary>
        /// Header context-menu requests, re-raised with this control as sender.
        /// </summary>
        public event EventHandler<NodeContextMenuRequestedEventArgs> NodeContextMenuRequested;

        public event EventHandler<NodeContextMenuItemClickedEventArgs> NodeContextMenuItemClicked;

        /// <summary>
        /// List-view key presses, re-raised with the original sender.
        /// </summary>
        public event EventHandler<KeyEventArgs> ListViewKeyDown;

        /// <summary>
        /// Raised when the list view copies nodes, passing the list view's sender and arguments on
        /// unchanged.
        /// </summary>
        public event EventHandler<ListControlCopyEventArgs> NodeCopying;

        #endregion
        #region methods

        /// <summary>
        /// Disposes the width store only on explicit disposal, marks the control disposed once, and
        /// always calls the base.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    if (_columnsPreferedSizes != null)
                    {
                        _columnsPreferedSizes.Dispose();
                    }
                }
                _disposed = true;
            }
            base.Dispose(disposing);
        }

        private void OnListViewNodeCopying(object sender, ListControlCopyEventArgs e)
        {
            if (NodeCopying != null)
                NodeCopying(sender, e);
        }

        /// <summary>
        /// Builds the error panel and list view, configures the list view's look, wires the header
        /// as context menu, and subscribes to document and list events. Both child controls are
        /// docked to fill; the calculation handlers decide which one shows.
        /// </summary>
        public MemberBrowser()
        {
            _detailedError = new DetailedErrorMessage {Visible = false, Dock = DockStyle.Fill};
            Controls.Add(_detailedError);

            _listView = new ListViewTree();

            // The list view displays the base class's Document, so Document must already exist
            // when this constructor runs.
            _listView.UsedDocument = Document.ListViewDocument;
            _listView.Caption = false;
            _listView.Dock = DockStyle.Fill;
            _listView.HorizontalScrollBar = true;
            _listView.VerticalScrollBar = true;
            _listView.IconImageList = ImageManager.Singleton.ImageList;
            _listView.MenuToolbarImageList = ImageManager.Singleton.ImageList;
            _listView.ColumnImageList = ImageManager.Singleton.ImageList;
            _listView.Caption = false;

            _listView.FitLastColumn = false;
            _listView.HelpIcons = false;
            _listView.InvertHierarchy = false;
            _listView.RowLinesMode = RowLinesMode.None;
            _listView.FullRowSelect = true;
            _listView.SelectionMode = SelectionMode.One;
            _listView.ColumnLines = false;

            _listView.TreeLinesForRootItem = true;

            _listView.AllowDrop = false;

            // Set through the properties so _treeLines and the list view stay in step.
            TreeLines = true;
            Header = true;

            Controls.Add(_listView);

            _header = new MemberBrowserHeader();
            _header.NodeContextMenuRequested += OnNodeContextMenuRequested;
            _header.NodeContextMenuItemClicked += OnNodeContextMenuItemClicked;
            _header.VisibilityChanged += OnVisibilityChanged;

            // The header receives the list view's context-menu requests, and its visibility
            // changes flow into ChangeSavedHiddenColumnState.
            _listView.AttachContextMenu(_header);

            Document.Loading += OnEventDocumentLoading;
            Document.CalculationError += OnEventDocumentCalculationError;
            Document.CalculationSuccess += OnDocumentCalculationSuccess;

            _listView.BranchOpening += OnEventBranchOpening;
            _listView.BranchClosing += OnEventBranchClosing;

            _listView.SelectionChanged += OnEventSelectionChanged;

            _listView.NodeCheckStateChanged += OnEventNodeCheckStateChanged;
            _listView.NodeDoubleClicked += OnEventNodeDoubleClicked;
            _listView.NodeDragging += OnEventNodeDragging;

            _listView.NodeCopying += OnListViewNodeCopying;

            _listView.ColumnSized += OnEventColumnSized;

            // Routed to a virtual no-op that derived classes can override.
            _listView.SelectionChanging += OnSelectionChanging;
            _listView.KeyDown += OnListViewKeyDown;
        }

        /// <summary>
        /// Syncs header columns with Document.MemberAttributes. With delete true it trims surplus
        /// columns from the end; otherwise it retitles or adds columns for each attribute and
        /// applies widths.
        /// </summary>
        protected override void RefreshColumns(bool delete)
        {

            string[] memberAttributes = Document.MemberAttributes;
            if (delete)
            {
                if (_header.ColumnCount > memberAttributes.Length)
                {
                    // Removes from the last index down to the attribute count. For example, 5
                    // columns and 3 attributes removes indices 4 and 3. The column with ID 0 stays
                    // in the list view with its header text cleared; other columns are removed
                    // from the list view.
                    for (int i = _header.ColumnCount; i > memberAttributes.Length; i--)
                    {
                        IColumnNode columnInfo = _header.RemoveColumnAt(i - 1);
                        if (columnInfo.ID == 0)
                        {
                            columnInfo.HeaderText = string.Empty;
                        }
                        else
                            _listView.RemoveColumn(columnInfo.ID);
                    }
                }   
            }
            else
            {
                for (int i = 0; i < memberAttributes.Length; i++)
                {
                    string caption = memberAttributes[i];
                    // Default width when no stored width is available.
                    int width = 100;
                    if (_columnsPreferedSizes != null)
                    {
                        width = _columnsPreferedSizes.GetPreferedWidth(i);
                    }
                    if (i < _header.ColumnCount)
                    {
                            // An existing column is retitled and resized in place.
                            _header.SetColumnText(i, caption);
                            _listView.Columns[i].Width = width;
                    }
                    else
                    {
                        IColumnNode column;
                        if (i == 0)
                        {
                            // Column 0 is reused from the list view when it already exists, so
                            // only the header gains an entry for it.
                            column = _listView.GetColumn(0);
                            if (column == null)
                            {
                                column = _listView.Columns.AddColumn(0, width);
                            }
                            else
                            {
                                _listView.Columns[i].Width = width;
                            }    
                        }
                        else
                        {
                            column = _listView.Columns.AddColumn(i, width);
                        }
                         
                       

                        column.HeaderText = caption;
                        _header.AddColumn(column);
                    }

                    // Column 1 is hidden when unique names are off and CheckForUniqueHeader does
                    // not report it as saved visible.
                    if ( i == 1 && !Document.ShowUniqueNames && CheckForUniqueHeader(caption))
                    {
                        _header.HideColumn(i);
                    }
                }
            }
        }

        /// <summary>
        /// Sets the owner kind and turns on saved column state. Until this is called, the
        /// saved-state helpers return early.
        /// </summary>
        public override void AllowColumnsState(TypesOfView uniqueOwner)
        {
            CurrentOwner = uniqueOwner;
            _allowColumnsState = true;
        }

        /// <summary>
        /// Rebuilds the list through the base. Nothing happens while SuspendReload is set.
        /// </summary>
        public override void Reload()
        {
            if (_suspendReload)
            {
                return;
            }

            Cursor oldCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;

            // Detached so that rebuilding the rows does not raise selection-changed events. The
            // finally block reattaches it and restores the cursor even when the base reload
            // throws.
            _listView.SelectionChanged -= OnEventSelectionChanged;
            try
            {
                _listView.Indent = 19;
                _listView.TreeLines = _treeLines;
                _listView.TreeLinesForRootItem = true;
                base.Reload();
            }
            finally
            {
                _listView.SelectionChanged += OnEventSelectionChanged;

                Cursor.Current = oldCursor;
            }
        }

        public override void Clear()
        {
            // State is saved before columns are removed, because SaveColumns reads the visibility
            // of the columns still present.
            SaveHiddenColumnsState();
            // Keeps the first two columns. For example, 5 columns removes indices 4, 3 and 2.
            for (int i = _header.ColumnCount; i > 2; i--)
            {
                IColumnNode columnInfo = _header.RemoveColumnAt(i - 1);
                _listView.RemoveColumn(columnInfo.ID);
            }
            base.Clear();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus on the control is passed to the list view.
            _listView.Focus();
            base.OnGotFocus(e);
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // Skips forwarding while _listView is not yet assigned.
            if (_listView != null)
            {
                _listView.BackColor = BackColor;
            }
            base.OnBackColorChanged(e);
        }

        protected override void OnCheckboxSelectionModeChanged(EventArgs e)
        {
            // Checkbox mode on the list view follows CheckboxSelectionMode, which also changes how
            // selection events are raised below.
            _listView.CheckBoxes = CheckboxSelectionMode;
            base.OnCheckboxSelectionModeChanged(e);
        }

        protected virtual void OnActiveItemDoubleClick(EventArgs e)
        {
            if (ActiveItemDoubleClick != null)
                ActiveItemDoubleClick(this, e);
        }

        private void OnEventDocumentLoading(object sender, EventArgs e)
        {
            // Applies the document's hierarchy inversion to the list view each time the document
            // starts loading.
            _listView.InvertHierarchy = Document.InvertedHierarchy;
        }

        /// <summary>
        /// Hides the list and shows the error panel. The message is e.Error followed by each entry
        /// of ApplicationContext.MessageStack, last to first, with a blank line between them.
        /// </summary>
        private void OnEventDocumentCalculationError(object sender, CalcErrorEventArgs e)
        {
            _listView.TreeLines = false;

            _listView.Visible = false;

            StringBuilder allErrors = new StringBuilder();
            allErrors.Append(e.Error);

            if (ApplicationContext.MessageStack.Count != 0)
            {
                for (int i = ApplicationContext.MessageStack.Count - 1; i > -1; i--)
                {
                    allErrors.AppendLine();
                    allErrors.AppendLine();
                    allErrors.Append(ApplicationContext.MessageStack[i].Text);
                }
            }
            // The first line becomes the headline and the rest the details. For example, error X
            // plus one stack message Y gives three lines, so X is the headline and the details
            // panel is enabled.
            int linesCount = allErrors.GetLinesCount();

            _detailedError.SetError(allErrors.GetFirstLine());
            if (linesCount > 1)
            {
                _detailedError.SetDetails(allErrors.ExcludeFirstLine());
            }
            _detailedError.DisplayDetails = (linesCount > 1);
            _detailedError.Visible = true;

            LastCalculationSucceeded = false;
        }

        /// <summary>
        /// Clears the error panel and shows the list again.
        /// </summary>
        private void OnDocumentCalculationSuccess(object sender, EventArgs e)
        {
            _detailedError.SetError(string.Empty);
            _detailedError.SetDetails(string.Empty);
            _detailedError.Visible = false;
            _listView.Visible = true;

            LastCalculationSucceeded = true;
        }

        /// <summary>
        /// Loads children when an unloaded parent node is expanded. Nodes outside InternalDocument,
        /// nodes that already have children, and nodes without Member data are left alone.
        /// </summary>
        private void OnEventBranchOpening(object sender, ListControlCancelEventArgs e)
        {
            ITreeNode node = e.Node;
            if (!InternalDocument.ContainsNode(node))
            {
                return;
            }
            if (node.IsParent && (!node.HasChildren))
            {
                // Custom nodes load through the document without raising the expanding event.
                if (Document.IsCustomNode(node))
                {
                    Document.CustomEnterBranch(node);
                }
                else
                {
                    MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                    if (member == null)
                    {
                        return;
                    }

                    // Subscribers to the base expanding event can cancel it. The cancellation is
                    // passed back to the list view so the branch stays closed, and EnterBranch
                    // runs only if nothing cancelled.
                    MemberBrowserCancelEventArgs expandArgs = new MemberBrowserCancelEventArgs(member.UniqueName);
                    base.OnNodeExpanding(expandArgs);
                    e.CancelAction = expandArgs.Cancel;
                    if (!expandArgs.Cancel)
                    {
                        EnterBranch(node);
                    }
                }
            }
        }

        /// <summary>
        /// Offers a collapse of a non-custom member node to the base collapsing event and passes
        /// any cancellation back to the list view.
        /// </summary>
        private void OnEventBranchClosing(object sender, ListControlCancelEventArgs e)
        {
            ITreeNode node = e.Node;
            if (!InternalDocument.ContainsNode(node))
            {
                return;
            }
            if (!Document.IsCustomNode(node))
            {
                MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                if (member == null)
                {
                    return;
                }

                MemberBrowserCancelEventArgs collapseArgs = new MemberBrowserCancelEventArgs(member.UniqueName);
                base.OnNodeCollapsing(collapseArgs);
                e.CancelAction = collapseArgs.Cancel;
            }
        }

        /// <summary>
        /// The active-item event always fires. Selection-changed fires here only outside checkbox
        /// mode, because in checkbox mode it comes from check-state changes.
        /// </summary>
        private void OnEventSelectionChanged(object sender, ListControlEventArgs e)
        {
            OnActiveItemChanged(EventArgs.Empty);

            if (!CheckboxSelectionMode)
            {
                OnSelectionChanged(e);
            }
        }

        protected virtual void OnSelectionChanging(object sender, QuaneRaControls.ListControlCancelEventArgs e)
        {
        }

        private void OnEventNodeCheckStateChanged(object sender, ListControlEventArgs e)
        {
            ITreeNode node = e.Node ;
            if (node == null)
                return;
            // The document's selection is refreshed for every check change. The selection and
            // check events are raised only in checkbox mode.
            InternalDocument.RefreshSelection(node);
            if (CheckboxSelectionMode)
            {
                OnSelectionChanged(EventArgs.Empty);
                OnCheckStateChanged(e);
            }
        }

        private void OnEventNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            OnActiveItemDoubleClick(EventArgs.Empty);
        }

        /// <summary>
        /// Puts the current selection on the clipboard as text plus preview XML. It does nothing
        /// when SetDragAndCopyData returns null.
        /// </summary>
        internal void CopySelection()
        {
            IDataObject dataToCopy = SetDragAndCopyData(_listView.UsedDocument.GetSelection());
            if (dataToCopy == null)
            {
                return;
            }
            Clipboard.SetDataObject(dataToCopy);
        }

        /// <summary>
        /// Supplies the drag payload. An empty or null node list leaves the payload untouched.
        /// </summary>
        private void OnEventNodeDragging(object sender, ListControlDragEventArgs e)
        {
            if (e.DragDropNodes == null || e.DragDropNodes.Count < 1)
            {
                return;
            }
            e.DragDropData = SetDragAndCopyData(e.DragDropNodes);
        }

        /// <summary>
        /// Builds text and PreviewXML data for a set of nodes. It returns null when there are no
        /// nodes or no usable member.
        /// </summary>
        private IDataObject SetDragAndCopyData(ITreeNodeCollection nodes)
        {
            IDataObject dragAndDrop = null;
            if (nodes.Count < 1)
            {
                return null;
            }

            string dragText = null;

            // A single node yields its bare unique name. If that node has no Member data, the
            // result is null.
            if (nodes.Count == 1)
            {
                ITreeNode node = nodes[0];
                MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                if (member != null)
                {
                    dragText = member.UniqueName;
                }
            }
            else
            {
                // Several nodes yield a braced, comma-separated set, so names a and b give "{a,
                // b}". Nodes without Member data are skipped.
                List<string> memberUniqueNames = new List<string>(nodes.Count);
                foreach (ITreeNode node in nodes)
                {
                    MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                    if (member != null)
                    {
                        memberUniqueNames.Add(member.UniqueName);
                    }
                }
                if (memberUniqueNames.Count > 0)
                {
                    int i = 0;
                    StringBuilder memberSet = new StringBuilder(512);
                    memberSet.Append("{");
                    foreach (string uniqueName in memberUniqueNames)
                    {
                        if (i > 0)
                        {
                            memberSet.Append(", ");
                        }
                        memberSet.Append(uniqueName);
                        i++;
                    }
                    memberSet.Append("}");
                    dragText = memberSet.ToString();
                }
            }

            if (dragText != null)
            {
                dragAndDrop = new DataObject(DataFormats.Text, dragText);
            }
            else
            {
                return null;
            }
            #region Big XML

            // The preview XML lists captions for columns from index 2 onward. Each member then
            // gets its unique name and name as attributes plus one Attribute element per column
            // from index 2, so the first two columns are not repeated.
            XmlBuilder xmlResult = new XmlBuilder("Elements");
            xmlResult.AddAttribute("Source", "Preview");
            ITreeNodeExt nodeExtended = nodes[0] as ITreeNodeExt;
            xmlResult.BeginElement("Attributes");
            // The caption count comes from the first node's column count minus the two skipped
            // columns.
            xmlResult.AddAttribute("Count", nodeExtended.ColumnCount - 2);
            for (int i = 2; i < nodeExtended.ColumnCount; i++)
            {
                xmlResult.AddElement("Caption", _header.GetColumnText(i));
            }
            xmlResult.EndElement();

            xmlResult.AddAttribute("Count", nodes.Count);
            foreach (ITreeNodeExt node in nodes)
            {
                MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                if (member != null)
                {
                    xmlResult.BeginElement("Element");
                    xmlResult.AddAttribute("UniqueName", member.UniqueName);
                    xmlResult.AddAttribute("Caption", member.Name);
                    for (int i = 2; i < node.ColumnCount; i++)
                    {
                        xmlResult.AddElement("Attribute", node.GetColumnText(i));
                    }
                    xmlResult.EndElement();
                }
            }
            #endregion
            dragAndDrop.SetData("PreviewXML", xmlResult.Result);
            return dragAndDrop;
        }

        /// <summary>
        /// Stores the new width under the resized column's ID. RefreshColumns later reads widths by
        /// column position.
        /// </summary>
        private void OnEventColumnSized(object sender, ListControlBoxEventArgs e)
        {
            if (_columnsPreferedSizes != null)
            {
                _columnsPreferedSizes.SetPreferedWidth(e.CurrentColumnID, _listView.Columns[e.CurrentColumnID].Width);
            }
        }

        /// <summary>
        /// A show or hide done through the header updates the saved hidden-column list.
        /// </summary>
        private void OnVisibilityChanged(object sender, VisibilityChangedEventArgs e)
        {
            ChangeSavedHiddenColumnState(e.HeaderName, e.Visible);
        }

        private void OnNodeContextMenuRequested(object sender, NodeContextMenuRequestedEventArgs e)
        {
            // The delegate is copied to a local before the null check, and the event is re-raised
            // with this control as sender.
            EventHandler<NodeContextMenuRequestedEventArgs> contextMenu = NodeContextMenuRequested; 
            if (contextMenu != null)
            {
                contextMenu(this, e);
            }
        }

        private void OnNodeContextMenuItemClicked(object sender, NodeContextMenuItemClickedEventArgs e)
        {
            EventHandler<NodeContextMenuItemClickedEventArgs> contextMenu = NodeContextMenuItemClicked;
            if (contextMenu != null)
            {
                contextMenu(this, e);
            }
        }

        private void OnListViewKeyDown(object sender, KeyEventArgs e)
        {
            // The original list-view sender is passed on, not this control.
            EventHandler<KeyEventArgs> listViewKeyDownHandler = ListViewKeyDown;
            if (listViewKeyDownHandler != null)
            {
                ListViewKeyDown(sender, e);
            }
        }
        #region puclic defined methods

        /// <summary>
        /// Creates the width store that RefreshColumns and OnEventColumnSized use. It replaces any
        /// earlier store.
        /// </summary>
        public void ActivateColumnsRegistrySettings(string regPath, string keyName, bool lazySaving)
        {
            _columnsPreferedSizes = new ColumnsPreferedSizes(regPath, keyName, lazySaving);
        }

        /// <summary>
        /// Member shown in the top visible row, or null when that row is missing or has no Member
        /// data.
        /// </summary>
        public MemberData GetFirstVisibleMember()
        {
            ITreeNode node = _listView.FirstVisibleNode;
            if (node != null)
            {
                MemberBrowserDocumentBase.Member member = node.UserData as MemberBrowserDocumentBase.Member;
                if (member != null)
                {
                    return member.ConvertToMemberData();
                }
            }
            return null;
        }

        /// <summary>
        /// Scrolls to the member only when exactly one visible node matches its unique name, and
        /// reports whether it did.
        /// </summary>
        public override bool SetFirstVisibleMember(MemberData member)
        {
            if (member != null)
            {
                IList<ITreeNode> nodes = Document.FindNodes(MemberBrowserBase.GetMembersUniqueNames(new[] { member }));
                if (nodes != null && nodes.Count == 1 && nodes[0].Visible)
                {
                    SetFirstVisibleNode(nodes[0]);
                    return true;
                }
            }
            return false;
        }

        public override void SetFirstVisibleNode(ITreeNode node)
        {
            _listView.FirstVisibleNode = node;
        }

        public void AttachCustomControl(ICustomControl customControl)
        {
            _listView.AttachCustomControl(customControl);
        }

        /// <summary>
        /// True only while the error panel exists and is shown.
        /// </summary>
        public bool IsErrorVisible()
        {
            return _detailedError != null && _detailedError.Visible;
        }

        #endregion
        #region selection saving/restore
        /// <summary>
        /// Checked members captured by SaveSelection. It stays null until SaveSelection runs, so
        /// RestoreSelection must come after it.
        /// </summary>
        IEnumerable<MemberBrowserDocumentBase.CheckedMember> _selectionStack;


        internal void SaveSelection()
        {
            _selectionStack = Document.GetAllCheckedMembers();
        }

        internal void RestoreSelection()
        {
            MemberBrowserDocumentBase.ItemsToCheck memberUniqueNames = new MemberBrowserDocumentBase.ItemsToCheck();
            // Each saved member is checked again with its read-only flag, without expanding
            // branches.
            memberUniqueNames.Add(_selectionStack.Select( x => new MemberBrowserDocumentBase.ItemToCheck(x.UniqueName, x.ReadOnly)));
            SelectItemsWithNoExpand(memberUniqueNames);
        }

        #endregion

        /// <summary>
        /// Top-level member nodes paired with their ChildrenCardinality. Nodes without Member data
        /// are skipped, and the list is empty when the root has no children.
        /// </summary>
        protected IEnumerable<KeyValuePair<ITreeNode, int>> GetRootLevelMembers()
        {
            List<KeyValuePair<ITreeNode, int>> rootMembers = new List<KeyValuePair<ITreeNode, int>>();
            if (_listView.UsedDocument.RootNode.ChildCount > 0)
            {
                INodeCollection childNodes = _listView.UsedDocument.RootNode.GetChilds(false);
                foreach (ITreeNode child in childNodes)
                {
                    MemberBrowserDocumentBase.Member childMember = child.UserData as MemberBrowserDocumentBase.Member;
                    if (childMember != null)
                    {
                        rootMembers.Add(new KeyValuePair<ITreeNode, int>(child, childMember.ChildrenCardinality));
                    }
                }
            }
            return rootMembers;
        }

        #endregion

    }
}
