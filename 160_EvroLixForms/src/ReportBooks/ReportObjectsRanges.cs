/*
 * Lists the parameters of a book report in an editable tree grid, one row per report list or point
 * of view, with Show, Editable, Split by or Deliver by checkbox columns and an Elements combo that
 * picks all elements, the current selection, or a custom member selection. LoadContent builds the
 * rows from the book report and, when editing is allowed, adds parameters for report objects and
 * points of view that have none yet. The nested ParameterListEvents handler writes each checkbox
 * and combo change straight into the matching IBookReportParameter and raises OnValueFieldChanged.
 * Custom selections go through a dialog in EditElementSelection; SetCaption and ValidateSelections
 * then rebuild the captions and mark invalid members or levels with cell errors. The toolbar moves
 * rows up and down by swapping Position values, deletes rows whose object no longer exists, and
 * recalculates custom selections.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text;
using System.ComponentModel;
using System.Windows.Forms;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.ObjectModel.bridaLor;
using Torvodex.Olap.ObjectModel;
using EltaNor.OlapObjectModel;

namespace EvroLix.Forms.ReportBooks {
    internal partial class ReportObjectsRanges: EditorControl {
        #region ReportObjectsRanges members

        /// <summary>
        /// Assigned through the BookReport setter; LoadContent, UpdateToolbar and the event handler
        /// all read it.
        /// </summary>
        private IBookReport _bookReport;
        private bool _allowEdit = true;
        private ListViewToolbar<CommandIDs> _toolbar;
        /// <summary>
        /// Indexed by ColumnIDs. Holds the id the tree document returned for each data column; Name
        /// is fixed at 0, the tree's own first column. Every entry is -1 until Initialize fills it,
        /// so any member that looks up a column needs Initialize to have run.
        /// </summary>
        private readonly int[] _columnIDs = new int[5] { -1, -1, -1, -1, -1 };
        /// <summary>
        /// In definition mode the Show and Editable checkbox columns are shown and editable.
        /// Otherwise they are hidden, and AddNode disables or hides each row from those flags
        /// instead.
        /// </summary>
        private bool _definitionMode;
        /// <summary>
        /// Told through OnDeliverByChanged whenever a Deliver by box changes on a bursting
        /// controller.
        /// </summary>
        private ReportSelection _parent;

        /// <summary>
        /// Refresh implicitly takes the value 3. Delete is not listed here because it uses the
        /// shared ListViewCommands.Delete id.
        /// </summary>
        private enum CommandIDs {
            Up = 1,
            Down = 2,
            Refresh
        }

        /// <summary>
        /// Logical columns. Each value is both the index into _columnIDs and the tag passed to
        /// AddDataColumn; the five values 0 to 4 match the array size of 5.
        /// </summary>
        private enum ColumnIDs {
            Name,
            Show,
            Editable,
            SplitBy,
            Elements
        }

        public ReportObjectsRanges() {
            InitializeComponent();
        }

        /// <summary>
        /// Unlike the parameterless constructor, this one does not build the controls itself.
        /// </summary>
        public ReportObjectsRanges(EltaNor.Common.IApplicationConnection connection, bool definitionMode, ReportSelection parent)
            : base(connection) {
            _parent = parent;
            // The setter changes the visibility of the Show and Editable columns, so those columns
            // must already exist from Initialize.
            DefinitionMode = definitionMode;
        }

        #endregion

        #region EditorControl members

        /// <summary>
        /// Builds the controls, adds the four data columns, sets the headers and widths, and
        /// attaches the toolbar. The order matters: the columns must be added to ldRanges before
        /// lvRanges can create header columns from their ids.
        /// </summary>
        protected override void Initialize() {
            base.Initialize();
            InitializeComponent();

            // Rows sort by parameter Position in ascending order. This is the order that MoveUp
            // and MoveDown keep by swapping Position values.
            this.ldRanges.SortingComparer = new ListDocumentComparer<IBookReportParameter>((a, b) => a.Position.CompareTo(b.Position), false);
            this.ldRanges.Events = new ParameterListEvents(this);

            // Name uses the tree's built-in column 0. The other columns get whatever ids
            // AddDataColumn returns, and later lookups go through _columnIDs.
            _columnIDs[(int)ColumnIDs.Name] = 0;
            _columnIDs[(int)ColumnIDs.Show] = ldRanges.AddDataColumn((int)ColumnIDs.Show);
            _columnIDs[(int)ColumnIDs.Editable] = ldRanges.AddDataColumn((int)ColumnIDs.Editable);
            _columnIDs[(int)ColumnIDs.SplitBy] = ldRanges.AddDataColumn((int)ColumnIDs.SplitBy);
            _columnIDs[(int)ColumnIDs.Elements] = ldRanges.AddDataColumn((int)ColumnIDs.Elements);

            lvRanges.UsedDocument = ldRanges;
            lvRanges.IconImageList = ImageManager.Singleton.ImageList;
            lvRanges.MenuToolbarImageList = ImageManager.Singleton.ImageList;

            lvRanges.CaptionText = Resources.Strings.ReportSelection_ReportParameters_Caption;
            lvRanges.Columns[0].HeaderText = Resources.Strings.ReportObjectsRanges_Column_Name;
            // Widths are fractions of the current control width: 30%, 10%, 10%, 10% and 30%. At
            // the designer width of 495 this gives 148, 49, 49, 49 and 148 pixels.
            lvRanges.Columns[0].Width = (int)(0.3 * lvRanges.Width);
            lvRanges.Columns.AddColumn(_columnIDs[(int)ColumnIDs.Show], Resources.Strings.ReportObjectsRanges_Column_Show, (int)(0.1 * lvRanges.Width)).ItemAlignment = HorizontalAlignment.Center;
            lvRanges.Columns.AddColumn(_columnIDs[(int)ColumnIDs.Editable], Resources.Strings.ReportObjectsRanges_Column_Editable, (int)(0.1 * lvRanges.Width)).ItemAlignment = HorizontalAlignment.Center;
            lvRanges.Columns.AddColumn(_columnIDs[(int)ColumnIDs.SplitBy], Resources.Strings.ReportObjectsRanges_Column_SplitBy, (int)(0.1 * lvRanges.Width)).ItemAlignment = HorizontalAlignment.Center;
            lvRanges.Columns.AddColumn(_columnIDs[(int)ColumnIDs.Elements], Resources.Strings.ReportObjectsRanges_Column_Elements, (int)(0.3 * lvRanges.Width));

            _toolbar = new ListViewToolbar<CommandIDs>(OnToolbarCommand);
            _toolbar.Builder.AddButton(ListViewCommands.Delete, (int)Images.IconDelete, Resources.Strings.ReportObjectsRanges_Tooltip_Delete);
            _toolbar.Builder.AddSeparator();
            _toolbar.Builder.AddButton(CommandIDs.Up, (int)Images.IconUp, Resources.Strings.ReportSelection_Tooltip_Up);
            _toolbar.Builder.AddButton(CommandIDs.Down, (int)Images.IconDown, Resources.Strings.ReportSelection_Tooltip_Down);
            _toolbar.Builder.AddSeparator();
            _toolbar.Builder.AddButton(CommandIDs.Refresh, (int)Images.IconRefresh, Resources.Strings.ReportObjectsRanges_Tooltip_Refresh);
            lvRanges.AttachToolbar(_toolbar);
            lvRanges.ToolbarVisible = true;
            // Sets the initial button states. No row is selected yet, so only Refresh can be
            // enabled, and only when a book report is already set.
            UpdateToolbar();
        }

        public bool DefinitionMode {
            get {
                return _definitionMode;
            }
            set {
                _definitionMode = value;
                // Both columns only make sense while defining the book, so they share one switch.
                lvRanges.Columns.GetColumn(_columnIDs[(int)ColumnIDs.Show]).Visible = _definitionMode;
                lvRanges.Columns.GetColumn(_columnIDs[(int)ColumnIDs.Editable]).Visible = _definitionMode;
            }
        }

        public IBookReport BookReport {
            get {
                return _bookReport;
            }
            set {
                // AssignObject decides how the new object is stored. This setter does not reload
                // the rows itself.
                AssignObject(value, o => _bookReport = o);
            }
        }

        public bool AllowEdit {
            get {
                return _allowEdit;
            }
            set {
                _allowEdit = value;
                // Turning editing off sets the edit mode to None. That blocks checkbox and combo
                // edits, and the toolbar is greyed out as well.
                SetEditMode(_allowEdit);
                UpdateToolbar();
            }
        }

        /// <summary>
        /// Rebuilds all rows from _bookReport; this needs a book report to be set. Parameters of
        /// other context types are skipped. Outside read-only mode it also creates missing
        /// parameters in the book report model itself, so loading can change the model.
        /// </summary>
        protected override void LoadContent() {
            ClearContent();
            // The tree was just cleared, so at this point only the column header and visibility
            // change; AddNode sets each row's checkbox itself.
            ResetBookReportType();

            lvRanges.Columns.GetColumn(_columnIDs[(int)ColumnIDs.SplitBy]).HeaderText = _bookReport.Type == BookReportType.BurstingController ? Resources.Strings.ReportObjectsRanges_Column_DeliverBy :
                Resources.Strings.ReportObjectsRanges_Column_SplitBy;
            // Ends up as the highest Position among the listed parameters. For example, positions
            // 3, 1 and 5 give 5, so new parameters get 6, 7 and so on.
            int lastPos = 0;
            foreach (IBookReportParameter parameter in _bookReport.Parameters) {
                if (parameter.ContextID.Type == ContextObjectType.ReportList) {
                    if (lastPos == 0 || parameter.Position > lastPos)
                        lastPos = parameter.Position;
                    // An invalid parameter still gets a greyed row labelled as not existing. Its
                    // Elements cell is plain text, so no selection can be edited on it.
                    if (parameter.IsValid)
                        AddNode(parameter, parameter.ReportObject.Name, true);
                    else {
                        ITreeNodeExt2 node = AddNode(parameter, Resources.Strings.ReportObjectsRanges_ParameterNotExist, false);
                        node.ItemColor = Color.Gray;
                    }
                }
                else if (parameter.ContextID.Type == ContextObjectType.PointOfView) {
                    if (lastPos == 0 || parameter.Position > lastPos)
                        lastPos = parameter.Position;
                    if (parameter.IsValid)
                        AddNode(parameter, parameter.PointOfView.Name.LocalizedText, true);
                    else {
                        ITreeNodeExt2 node = AddNode(parameter, Resources.Strings.ReportObjectsRanges_ParameterNotExist, false);
                        node.ItemColor = Color.Gray;
                    }
                }
            }
            // Every report list of the report definition that has no parameter yet gets one at the
            // end of the order, visible and editable.
            if (!ReadOnly) {
                foreach (EltaNor.ObjectModel.bridaLor.IReportObject reportObject in
                    _bookReport.Report.ReportDefinitionContext.ReportObjects) {
                    if (reportObject.ContextObject.Type == ContextObjectType.ReportList) {
                        // Parameters are looked up by the context object's id; null means the
                        // object has no parameter yet.
                        IBookReportParameter parameter = _bookReport.Parameters[reportObject.ContextObject.ID];
                        if (parameter == null) {
                            parameter = _bookReport.Parameters.Add(reportObject);
                            // Continues after the highest existing position. With lastPos 5, the
                            // first new parameter gets 6.
                            parameter.Position = ++lastPos;
                            parameter.IsVisible = true;
                            parameter.IsEditable = true;
                            AddNode(parameter, reportObject.Name, true);
                        }
                    }
                }
                // Points of view are added only for standard reports, whose Report can be cast to
                // IReport to reach PointOfViews.
                if (_bookReport.Report.Type == ReportType.Standard) {
                    foreach (IPointOfView pointOfView in ((IReport)_bookReport.Report).PointOfViews) {
                        IBookReportParameter parameter = _bookReport.Parameters[pointOfView.ContextObject.ID];
                        if (parameter == null) {
                            parameter = _bookReport.Parameters.Add(pointOfView);
                            parameter.Position = ++lastPos;
                            parameter.IsVisible = true;
                            parameter.IsEditable = true;
                            AddNode(parameter, pointOfView.Name.LocalizedText, true);
                        }
                    }
                }
            }
            // Marks rows whose custom selection refers to members or levels that no longer
            // validate.
            ValidateSelections();
            UpdateToolbar();
        }

        /// <summary>
        /// Always succeeds. The event handlers and the move commands write changes straight into
        /// the parameter objects, so there is nothing left to check or save here.
        /// </summary>
        protected override bool ValidateContent() {
            return true;
        }

        /// <summary>
        /// Always reports success for the same reason: the parameters were already updated as each
        /// edit happened.
        /// </summary>
        protected override bool SaveContent(bool fullSave) {
            return true;
        }

        protected override void ClearContent() {
            ldRanges.RemoveAll();
            UpdateToolbar();
        }
        #endregion

        #region Private members

        /// <summary>
        /// With editing allowed, the flags match the ones the designer sets on ldRanges; otherwise
        /// they are None.
        /// </summary>
        private void SetEditMode(bool allowEdit) {
            ldRanges.NodeEditMode = allowEdit ? EditMode.NodeEdit | EditMode.ContinueEditWhenInvalidate | EditMode.None |
                EditMode.ColumnEdit | EditMode.UseOnlyWhenSubcontrolVisible : EditMode.None;
        }

        /// <summary>
        /// Up and Down report whether rows moved, and only then is OnValueFieldChanged raised.
        /// Refresh recalculates the selections without raising it. The handler always returns true.
        /// </summary>
        private bool OnToolbarCommand(CommandIDs command) {
            bool selChanged = false;
            switch (command) {
                case CommandIDs.Up:
                    selChanged = MoveUp();
                    break;
                case CommandIDs.Down:
                    selChanged = MoveDown();
                    break;
                case CommandIDs.Refresh:
                    RefreshSelections();
                    ValidateSelections();
                    break;
            }
            UpdateToolbar();
            if (selChanged)
                OnValueFieldChanged(this.lvRanges, EventArgs.Empty);
            return true;
        }

        private void UpdateToolbar() {
            // The buttons depend on the active row's parameter; with no active row the parameter
            // is null and the row buttons are disabled.
            ITreeNode activeNode = ldRanges.GetSelection().ActiveNode;
            IBookReportParameter parameter = (activeNode != null) ? ListViewExtender.Data<IBookReportParameter>(activeNode) : null;
            bool enabled = !ReadOnly && _allowEdit && parameter != null;
            // Up needs a valid parameter that is not already first. Down needs a valid parameter
            // that is not last; with a single row, Down stays disabled.
            _toolbar.EnableButton(CommandIDs.Up, enabled && parameter.IsValid && activeNode.Index > 0);
            _toolbar.EnableButton(CommandIDs.Down, enabled && parameter.IsValid &&
                ldRanges.RootNode.ChildCount > 1 && activeNode.Index < ldRanges.RootNode.ChildCount - 1);
            // Only invalid rows, whose object no longer exists, can be deleted. NodeDeleting
            // enforces the same rule.
            _toolbar.EnableButton(ListViewCommands.Delete, enabled && !parameter.IsValid);
            _toolbar.EnableButton(CommandIDs.Refresh, !ReadOnly && _allowEdit && _bookReport != null);
        }

        /// <summary>
        /// Opens the member selection dialog for a parameter's list and, on OK, stores the new
        /// selections and refreshes the row's caption. It returns false when no list exists, when
        /// the dialog is cancelled, or when SetCaption fails; ButtonSubControlClick and
        /// ValidateNodeChange use that to undo the change. The columnId argument is not used.
        /// </summary>
        protected bool EditElementSelection(IBookReportParameter parameter, ITreeNodeExt2 node, int columnId) {
            bool result = false;
            Torvodex.Olap.ObjectModel.IList list = null;
            if (parameter.ContextID.Type == ContextObjectType.ReportList && parameter.ReportObject != null)
                list = parameter.ReportObject.List;
            else if (parameter.ContextID.Type == ContextObjectType.PointOfView && parameter.PointOfView != null)
                list = parameter.PointOfView.List;
            if (list == null) return result;

            // Without a calculated hierarchy for an OLAP or string list, the dialog starts empty
            // instead of showing the stored selections.
            bool isCalcedHierarchyNotNull = true;
            if ((list.Type & ListType.Olap) == ListType.Olap)
                isCalcedHierarchyNotNull = (list as IOlapList).GetCalcedHierarchy() != null;
            else if ((list.Type & ListType.String) == ListType.String)
                isCalcedHierarchyNotNull = (list as Torvodex.Olap.ObjectModel.IStringList).GetCalculatedHierarchy() != null;
            using (SelectElementsForm form = new SelectElementsForm(Connection.Parent, list)) {
                // Existing selections are shown only in custom mode. ButtonSubControlClick
                // switches the mode to Selection before calling, so the stored selections are
                // preloaded there too.
                if (parameter.SelectionMode == ParameterSelectionMode.Selection)
                    if (isCalcedHierarchyNotNull)
                        form.MembersSelection = parameter.Selections;
                // The dialog is owned by the application's main window.
                if (form.ShowDialog(Connection.Parent.MainWindow) == DialogResult.OK) {
                    parameter.Selections = form.MembersSelection;
                    result = SetCaption(parameter, node, list);
                }
            }
            // Revalidates every row, not just this one.
            if (result) ValidateSelections();
            return result;
        }

        /// <summary>
        /// Puts an error on the given column of the node. Member-based selection types get the
        /// invalid-member message and Level gets the invalid-level message; AllMembers, Visible and
        /// Mark add an error with an empty message.
        /// </summary>
        private void AddErrorProvider(ITreeNode node, SelectionType type, ColumnIDs idOfColumn) {
            string errMsg = String.Empty;
            switch(type) {
                case SelectionType.Member:
                case SelectionType.Descendants:
                case SelectionType.ChildrenOf:
                case SelectionType.RangeOverLevels:
                case SelectionType.RangeOnLevel:
                    errMsg = Resources.Strings.MEMBERS_SELECTION_INVALID_MEMBER;
                    break;
                case SelectionType.Level:
                    errMsg = Resources.Strings.MEMBERS_SELECTION_INVALID_LEVEL;
                    break;
                case SelectionType.AllMembers:
                    //Do nothing
                    break;
                case SelectionType.Visible:
                    //Do nothing
                    break;
                case SelectionType.Mark:
                    //Do nothing
                    break;
            }
            (node as ITreeNodeExt2).AddError(_columnIDs[(int)idOfColumn], errMsg);
        }

        /// <summary>
        /// Builds the Elements caption of a row from its custom selections and marks invalid ones.
        /// It returns false only when the list is null, when the row has no combo items (its
        /// Elements cell is text), or when a string list has no hierarchy. A failed validation
        /// still returns true; it only sets error marks.
        /// </summary>
        private bool SetCaption(IBookReportParameter parameter, ITreeNodeExt2 node, Torvodex.Olap.ObjectModel.IList list) {
            if (list == null) return false;
            if (node.GetComboItems(_columnIDs[(int)ColumnIDs.Elements]).Length <= 0)
                return false;

            // AddNode always puts the node's own custom descriptor last, so the caption is written
            // into that descriptor and not into the shared AllElements or Automatic ones.
            ParameterSelectionModeDescriptor desc =
                node.GetComboItems(_columnIDs[(int)ColumnIDs.Elements]).GetValue(node.GetComboItems(_columnIDs[(int)ColumnIDs.Elements]).Length - 1)
                    as ParameterSelectionModeDescriptor;
            bool result = true;
            if (desc != null) {
                // When there are no selections at all, this block is skipped and the caption falls
                // back to the placeholder below.
                if (parameter.Selections != null && parameter.Selections.Selections != null) {
                    StringBuilder selection = new StringBuilder();
                    IListModelScanner scanner = ListModel.GetScanner(parameter.Selections);

                    if ((list.Type & ListType.String) == ListType.String) {
                        Torvodex.Olap.ObjectModel.IStringList dim = (Torvodex.Olap.ObjectModel.IStringList)list;
                        if (dim.Hierarchy == null) return false;
                        Torvodex.Olap.ObjectModel.IStringHierarchy stringHierarchy = null;
                        // The hierarchy is fetched only when there are members to resolve.
                        if (scanner.Members.Count() > 0) stringHierarchy = dim.GetCalculatedHierarchy();
                        foreach (TypedString l in scanner.Members) {
                            result = !list.ValidateMember(l) ? false : result;
                            // A caption that equals its value, ignoring case, is treated as
                            // unresolved. It is replaced by the hierarchy's member caption, or by
                            // the value itself when there is no hierarchy.
                            if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                                if (stringHierarchy != null)
                                    l.Caption = stringHierarchy.GetMemberCaption(l.Value);
                                else
                                    l.Caption = l.Value;
                            }
                        }
                    }
                    if ((list.Type & ListType.Olap) == ListType.Olap) {
                        Torvodex.Olap.ObjectModel.IOlapList dim = list as Torvodex.Olap.ObjectModel.IOlapList;
                        Torvodex.Olap.ObjectModel.IHierarchy hierarchy = null;
                        if (scanner.Members.Count() > 0 || scanner.Levels.Count() > 0)
                            hierarchy = dim.GetCalcedHierarchy();
                        foreach (TypedString l in scanner.Members) {
                            result = !list.ValidateMember(l) ? false : result;
                            if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                                if (hierarchy != null)
                                    l.Caption = hierarchy.GetMemberCaption(l.Value);
                                else
                                    l.Caption = l.Value;
                            }
                        }
                        foreach (TypedString l in scanner.Levels) {
                            // A level counts as invalid when the calculated hierarchy has no level
                            // for it. This calls GetCalcedHierarchy again for each level instead
                            // of using the fetched hierarchy.
                            result = dim.GetCalcedHierarchy().Levels[l] == null ? false : result;
                            if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                                if (hierarchy != null) {
                                    Torvodex.Olap.ObjectModel.ILevel level =
                                    hierarchy.Levels.Where(o => o.UniqueName == l.Value).FirstOrDefault();
                                    if (level != null)
                                        l.Caption = level.DisplayName;
                                }
                                else
                                    l.Caption = l.Value;
                            }
                        }
                    }
                    // Every selection adds its text and "; ". With any invalid member or level,
                    // each selection adds an error for its type; otherwise errors are cleared.
                    foreach (Selection member in parameter.Selections.Selections) {
                        selection.Append(GetText(member) + "; ");
                        if (!result)
                            AddErrorProvider(node, member.SelectionType, ColumnIDs.Elements);
                        else
                            node.RemoveErrors();
                    }
                    desc.Name = selection.ToString();
                }
                // Drops the trailing "; ", so "A; B; " becomes "A; B". A name without it, such as
                // an empty selection list or a skipped block, becomes the "<selection>"
                // placeholder.
                if (desc.Name.EndsWith("; ")) {
                    if (desc.Name.Length > 1)
                        desc.Name = desc.Name.Remove(desc.Name.Length - 2, 2);
                }
                else desc.Name = "<selection>";
                // Long captions are cut: anything over 190 characters keeps its first 180 and gets
                // "...", 183 characters in all.
                if (desc.Name.Length > 190)
                    desc.Name = desc.Name.Substring(0, 180) + "...";
            }
            // Makes the custom descriptor the visible combo item, so the row shows the new
            // caption.
            node.SetComboSelectedItem(_columnIDs[(int)ColumnIDs.Elements], desc);
            return true;
        }

        /// <summary>
        /// Turns one selection into display text. Members use their caption; levels, children,
        /// descendants and both range kinds fill a resource format with captions. Any other type
        /// yields an empty string, which still adds an empty part followed by "; " to the caption.
        /// </summary>
        private string GetText(Selection selection) {
            switch (selection.SelectionType) {
                case SelectionType.Member:
                    return selection.UniqueName.Caption;
                case SelectionType.Level:
                    return String.Format(Resources.Strings.MEMBERS_SELECTION_LEVEL, selection.UniqueName.Caption);
                case SelectionType.ChildrenOf:
                    return String.Format(Resources.Strings.MEMBERS_SELECTION_CHILDREN_OF, selection.UniqueName.Caption);
                case SelectionType.Descendants:
                    return String.Format(Resources.Strings.MEMBERS_SELECTION_DESCENDANTS_OF, selection.UniqueName.Caption);
                case SelectionType.RangeOnLevel:
                    RangeOnLevel rLevelSelection = selection as RangeOnLevel;
                    return String.Format(Resources.Strings.MEMBERS_SELECTION_RANGE_FROM_TO, rLevelSelection.From.MemberUName.Caption, rLevelSelection.To.MemberUName.Caption);
                case SelectionType.RangeOverLevels:
                    RangeOverLevels rMemSelection = selection as RangeOverLevels;
                    return String.Format(Resources.Strings.MEMBERS_SELECTION_RANGE_OVER_LEVELS_FROM_TO, rMemSelection.From.MemberUName.Caption, rMemSelection.To.MemberUName.Caption);
                default:
                    return String.Empty;
            }
        }

        /// <summary>
        /// Appends a row for a parameter at the end of the root and configures its cells. The
        /// parameter is stored as the node's data, where ListViewExtender.Data reads it back. When
        /// allowEditSelections is false, the Elements cell is plain text with no combo.
        /// </summary>
        private ITreeNodeExt2 AddNode(IBookReportParameter parameter, string text, bool allowEditSelections) {
            ITreeNodeExt2 node = (ITreeNodeExt2)ldRanges.RootNode.AddChild(text, false, 0, parameter);

            if (parameter.ContextID.Type == ContextObjectType.ReportList) {
                // A report list whose list depends on another report list gets the Generic_Member
                // icon; otherwise it gets Data_KPI. Invalid parameters are never checked and get
                // Data_KPI.
                bool hasDependencies = false;
                EltaNor.ObjectModel.bridaLor.IReportObject reportObject =
                    parameter.IsValid ? parameter.ReportObject : null;
                if (reportObject != null && reportObject.List != null && reportObject.List.Dependencies != null) {
                    foreach (IContextObject dependency in reportObject.List.Dependencies)
                        if (dependency.Type == ContextObjectType.ReportList) {
                            hasDependencies = true;
                            break;
                        }
                }
                node.SetNodeIcon(hasDependencies ? Images.Generic_Member : Images.Data_KPI);
            }
            else if (parameter.ContextID.Type == ContextObjectType.PointOfView)
                node.SetNodeIcon(Images.Data_PointOfView);

            // Show and Editable are checkboxes only in definition mode; Split by is a checkbox in
            // every mode.
            if (DefinitionMode) {
                node.SetColumnType(_columnIDs[(int)ColumnIDs.Show], ColumnType.CheckBox);
                node.SetColumnType(_columnIDs[(int)ColumnIDs.Editable], ColumnType.CheckBox);
            }
            node.SetColumnType(_columnIDs[(int)ColumnIDs.SplitBy], ColumnType.CheckBox);

            ParameterSelectionModeDescriptor customMembersDesc;
            if (allowEditSelections) {
                node.SetColumnType(_columnIDs[(int)ColumnIDs.Elements], ColumnType.Combo);
                customMembersDesc = new ParameterSelectionModeDescriptor(ParameterSelectionMode.Selection);
                // Each node gets its own custom descriptor, placed last, while the two fixed
                // choices are shared instances. SetCaption relies on both facts.
                node.SetComboItems(_columnIDs[(int)ColumnIDs.Elements], new ParameterSelectionModeDescriptor[] {
                    ParameterSelectionModeDescriptor.AllElements, ParameterSelectionModeDescriptor.Automatic,
                    customMembersDesc });
                // With mode None no combo item is selected. AllElements and Automatic select their
                // shared descriptor, and Selection selects this row's custom one.
                if (parameter.SelectionMode != ParameterSelectionMode.None) {
                    if (parameter.SelectionMode != ParameterSelectionMode.Selection)
                        node.SetComboSelectedItem(_columnIDs[(int)ColumnIDs.Elements], ParameterSelectionModeDescriptor.GetDescriptor(parameter.SelectionMode));
                    else
                        node.SetComboSelectedItem(_columnIDs[(int)ColumnIDs.Elements], customMembersDesc);
                }
            }
            else node.SetColumnType(_columnIDs[(int)ColumnIDs.Elements], ColumnType.Text);

            if (DefinitionMode) {
                node.SetCheckBoxCheck(_columnIDs[(int)ColumnIDs.Show], parameter.IsVisible);
                node.SetCheckBoxCheck(_columnIDs[(int)ColumnIDs.Editable], parameter.IsEditable);
            }
            else {
                // Outside definition mode, the flags act on the row itself: non-editable rows are
                // disabled and invisible ones are hidden.
                node.Disabled = !parameter.IsEditable;
                node.Visible = parameter.IsVisible;
            }
            // The same column means Deliver by for a bursting controller and Split by otherwise,
            // so the check comes from DrivesBursting or from SplitsResult.
            node.SetCheckBoxCheck(_columnIDs[(int)ColumnIDs.SplitBy], _bookReport.Type == BookReportType.BurstingController ? parameter.DrivesBursting :
                                                                                                                      parameter.SplitsResult);
            // Only report lists get a custom caption here; points of view in custom mode keep the
            // default custom text.
            if (parameter.SelectionMode == ParameterSelectionMode.Selection && parameter.ContextID.Type == ContextObjectType.ReportList) {
                EltaNor.ObjectModel.bridaLor.IReportObject reportObject =
                    parameter.IsValid ? parameter.ReportObject : null;
                if (reportObject != null && reportObject.List != null)
                    SetCaption(parameter, node, reportObject.List);
            }
            return node;
        }

        /// <summary>
        /// Shows and renames the Split by column for standard and bursting controller books and
        /// hides it for any other type. It then re-reads the checkbox of every row from the
        /// matching flag. It does nothing without a book report.
        /// </summary>
        public void ResetBookReportType() {
            if (_bookReport == null) return;
            bool splitColumn = false, deliverColumn = false;
            var column = lvRanges.Columns.GetColumn(_columnIDs[(int)ColumnIDs.SplitBy]);
            if (_bookReport.Type == BookReportType.Standard) {
                splitColumn = true;
                column.HeaderText = Resources.Strings.ReportObjectsRanges_Column_SplitBy;
                column.Visible = true;
            }
            else if (_bookReport.Type == BookReportType.BurstingController) {
                deliverColumn = true;
                column.HeaderText = Resources.Strings.ReportObjectsRanges_Column_DeliverBy;
                column.Visible = true;
            }
            else
                column.Visible = false;
            if (splitColumn || deliverColumn) {
                foreach (ITreeNodeExt2 node in ldRanges.RootNode.GetChilds(false)) {
                    IBookReportParameter param = ListViewExtender.Data<IBookReportParameter>(node);
                    if (param != null) {
                        if (deliverColumn)
                            node.SetCheckBoxCheck(_columnIDs[(int)ColumnIDs.SplitBy], param.DrivesBursting);
                        else
                            node.SetCheckBoxCheck(_columnIDs[(int)ColumnIDs.SplitBy], param.SplitsResult);
                    }
                }
            }
        }


        /// <summary>
        /// Report lists take their list from the report object and points of view from the point of
        /// view. It returns null for other types or when that object is missing.
        /// </summary>
        protected Torvodex.Olap.ObjectModel.IList GetList(IBookReportParameter parameter) {
            if (parameter.ContextID.Type == ContextObjectType.ReportList && parameter.ReportObject != null)
                return parameter.ReportObject.List;
            else if (parameter.ContextID.Type == ContextObjectType.PointOfView && parameter.PointOfView != null)
                return parameter.PointOfView.List;
            return null;
        }

        /// <summary>
        /// Also rewrites unresolved member and level captions, like SetCaption. It is called only
        /// for OLAP report objects in CustomMembers mode; a parameter without a list, such as one
        /// whose report object no longer exists, is invalid.
        /// </summary>
        private bool ValidateParameter(IBookReportParameter parameter) {
            bool result = true;
            Torvodex.Olap.ObjectModel.IList list = GetList(parameter);
            if (list == null) return false;
            // The scanner exposes the members and levels referred to by the stored selections.
            IListModelScanner scanner = ListModel.GetScanner(parameter.Selections);

            if ((list.Type & ListType.String) == ListType.String) {
                Torvodex.Olap.ObjectModel.IStringList dim = (Torvodex.Olap.ObjectModel.IStringList)list;
                Torvodex.Olap.ObjectModel.IStringHierarchy stringHierarchy = null;
                if (scanner.Members.Count() > 0) stringHierarchy = dim.GetCalculatedHierarchy();
                foreach (TypedString l in scanner.Members) {
                    result = !list.ValidateMember(l) ? false : result;
                    if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                        if (stringHierarchy != null)
                            l.Caption = stringHierarchy.GetMemberCaption(l.Value);
                        else
                            l.Caption = l.Value;
                    }
                }
            }
            if ((list.Type & ListType.Olap) == ListType.Olap) {
                Torvodex.Olap.ObjectModel.IOlapList dim = list as Torvodex.Olap.ObjectModel.IOlapList;
                Torvodex.Olap.ObjectModel.IHierarchy hierarchy = null;
                if (scanner.Members.Count() > 0 || scanner.Levels.Count() > 0)
                    hierarchy = dim.GetCalcedHierarchy();
                foreach (TypedString l in scanner.Members) {
                    result = !list.ValidateMember(l) ? false : result;
                    if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                        if (hierarchy != null)
                            l.Caption = hierarchy.GetMemberCaption(l.Value);
                        else
                            l.Caption = l.Value;
                    }
                }
                foreach (TypedString l in scanner.Levels) {
                    // As in SetCaption, a level is invalid when the calculated hierarchy has no
                    // matching level.
                    result = dim.GetCalcedHierarchy().Levels[l] == null ? false : result;
                    if (String.Compare(l.Value.ToLower(), l.Caption.ToLower()) == 0) {
                        if (hierarchy != null) {
                            Torvodex.Olap.ObjectModel.ILevel level =
                                hierarchy.Levels.Where(o => o.UniqueName == l.Value).FirstOrDefault();
                            if (level != null)
                                l.Caption = level.DisplayName;
                        }
                        else
                            l.Caption = l.Value;
                    }
                }
            }
            // Captions are rewritten whether or not validation passes.
            return result;
        }

        /// <summary>
        /// Re-checks every report list row in custom mode and sets or clears its Elements errors.
        /// Captions are not rebuilt, but ValidateParameter rewrites unresolved captions in the
        /// selection model. Points of view are not checked.
        /// </summary>
        private void ValidateSelections() {
            foreach (ITreeNodeExt2 node in ldRanges.RootNode.GetChilds(false)) {
                if (node.UserData != null && node.UserData is IBookReportParameter) {
                    IBookReportParameter param = ListViewExtender.Data<IBookReportParameter>(node);
                    if (param != null && param.ContextID != null &&
                            param.ContextID.Type == ContextObjectType.ReportList &&
                            param.SelectionMode == ParameterSelectionMode.Selection) {
                        bool result = ValidateParameter(param);
                        StringBuilder selection = new StringBuilder();
                        foreach (Selection member in param.Selections.Selections) {
                            selection.Append(GetText(member) + "; ");
                            if (!result)
                                AddErrorProvider(node, member.SelectionType, ColumnIDs.Elements);
                            else
                                node.RemoveErrors();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Moves the first active row above its predecessor. The loop stops at the active node,
        /// leaving firstActive as the row before it and index as its slot. If the active row is
        /// first, or none is active, nothing moves. The active row takes the predecessor's Position
        /// and the predecessor gets one more: with positions 4 and 7, the active row becomes 4 and
        /// the predecessor 5.
        /// </summary>
        private bool MoveUp() {
            int index = 0;
            ITreeNode firstActive = null, lastActive = null;
            foreach (ITreeNode node in this.ldRanges.RootNode.GetChilds(true)) {
                if (node.Active) {
                    lastActive = node;
                    break;
                }
                firstActive = node;
                index++;
            }
            if (firstActive == null || lastActive == null) return false;

            IBookReportParameter parFirst = ListViewExtender.Data<IBookReportParameter>(firstActive);
            IBookReportParameter parLast = ListViewExtender.Data<IBookReportParameter>(lastActive);
            int lastPos = parFirst.Position;
            parLast.Position = lastPos;
            parFirst.Position = ++lastPos;

            // With the active node at index 3, it moves to slot 2.
            lastActive.MoveNode(this.ldRanges.RootNode, index - 1);

            return true;
        }

        /// <summary>
        /// Moves the first active row below its successor. The loop finds the active node, then
        /// takes the following node as firstActive and stops, so index is the successor's slot.
        /// With nodes n0, n1 active and n2, index ends at 2. If the active row is last, nothing
        /// moves.
        /// </summary>
        private bool MoveDown() {
            int index = 0;
            ITreeNode firstActive = null, lastActive = null;
            foreach (ITreeNode node in this.ldRanges.RootNode.GetChilds(true)) {
                if (lastActive != null) {
                    firstActive = node;
                    break;
                }
                if (node.Active)
                    lastActive = node;
                index++;
            }
            if (firstActive == null || lastActive == null) return false;

            IBookReportParameter parFirst = ListViewExtender.Data<IBookReportParameter>(firstActive);
            IBookReportParameter parLast = ListViewExtender.Data<IBookReportParameter>(lastActive);
            // The successor takes the active row's Position and the active row gets one more: with
            // positions 3 and 8, the successor becomes 3 and the active row 4.
            int lastPos = parLast.Position;
            parFirst.Position = lastPos;
            parLast.Position = ++lastPos;

            lastActive.MoveNode(this.ldRanges.RootNode, index);

            return true;
        }

        /// <summary>
        /// For each report list row in custom mode, it calculates the members of the selection and
        /// passes the first member's unique name, keyed by the report object's name, to the formula
        /// evaluator for that list's context. It then rebuilds the row's caption. If no members
        /// result, an empty map is passed.
        /// </summary>
        private void RefreshSelections() {
            foreach (ITreeNode node in this.ldRanges.RootNode.GetChilds(false)) {
                IBookReportParameter param = ListViewExtender.Data<IBookReportParameter>(node);
                if (param.ContextID.Type == ContextObjectType.ReportList &&
                       param.SelectionMode == ParameterSelectionMode.Selection) {
                    Dictionary<string, string> selections = new Dictionary<string, string>();
                    SelectionCalculator calc = new SelectionCalculator();
                    List<SimpleMember> members = null;
                    EltaNor.ObjectModel.bridaLor.IReportObject reportObject =
                        param.ReportObject;
                    calc.CalculateMembers(reportObject.List, param.Selections, ref members);
                    if (members.Count > 0)
                        selections.Add(reportObject.Name, members[0].UniqueName);

                    Connection.Parent.FormulaEvaluator.PrepareSelections(
                        reportObject.List.ContextObject, selections);
                    SetCaption(param, node as ITreeNodeExt2, reportObject.List);
                }
            }
        }

        /// <summary>
        /// Combo item for the Elements column. Name is what ToString returns, and it doubles as the
        /// caption of a custom selection.
        /// </summary>
        private class ParameterSelectionModeDescriptor {
            public static readonly ParameterSelectionModeDescriptor AllElements = new ParameterSelectionModeDescriptor(ParameterSelectionMode.AllElements)
            { Name = Resources.Strings.ReportObjectsRanges_Selection_All };
            public static readonly ParameterSelectionModeDescriptor Automatic = new ParameterSelectionModeDescriptor(ParameterSelectionMode.Automatic)
            { Name = Resources.Strings.ReportObjectsRanges_Selection_CurrentSelection };

            public ParameterSelectionMode Mode { get; private set; }
            public string Name { get; set; }

            /// <summary>
            /// Only custom descriptors get a default name here; the two shared instances set theirs
            /// in their initializers.
            /// </summary>
            public ParameterSelectionModeDescriptor(ParameterSelectionMode mode) {
                Mode = mode;
                if (mode == ParameterSelectionMode.Selection)
                    Name = Resources.Strings.ReportObjectsRanges_Selection_Custom;
            }

            /// <summary>
            /// Returns the shared instance for AllElements or Automatic, and null for any other
            /// mode, including Selection.
            /// </summary>
            public static ParameterSelectionModeDescriptor GetDescriptor(ParameterSelectionMode mode) {
                ParameterSelectionModeDescriptor result = null;
                switch (mode) {
                    case ParameterSelectionMode.AllElements:
                        result = AllElements; break;
                    case ParameterSelectionMode.Automatic:
                        result = Automatic; break;
                }
                return result;
            }

            public override string ToString() {
                return Name;
            }
        }

        /// <summary>
        /// Translates tree grid events into parameter changes on the parent control and raises its
        /// change event after edits.
        /// </summary>
        private class ParameterListEvents : ListDocumentEvents<ReportObjectsRanges> {
            public ParameterListEvents(ReportObjectsRanges parent)
                : base(parent) {
            }
            public override void SelectionChanged(ITreeNode newNode) {
                Parent.UpdateToolbar();
            }
            /// <summary>
            /// Invalid parameters, whose object no longer exists, cannot be edited.
            /// </summary>
            public override bool NodeEditing(ITreeNodeExt2 node, int columnID) {
                return ListViewExtender.Data<IBookReportParameter>(node).IsValid;
            }
            /// <summary>
            /// Writes the edited cell back into the parameter. Show and Editable keep the rule that
            /// an editable parameter is also visible: checking Editable also checks Show, and
            /// unchecking Show also unchecks Editable.
            /// </summary>
            public override void NodeEdited(ITreeNodeExt2 node, int columnID) {
                IBookReportParameter param = ListViewExtender.Data<IBookReportParameter>(node);
                if (columnID == Parent._columnIDs[(int)ColumnIDs.Editable]) {
                    param.IsEditable = node.IsCheckBoxChecked(columnID);
                    if (param.IsEditable && !param.IsVisible) {
                        param.IsVisible = true;
                        node.SetCheckBoxCheck(Parent._columnIDs[(int)ColumnIDs.Show], true);
                    }
                }
                else if (columnID == Parent._columnIDs[(int)ColumnIDs.Show]) {
                    param.IsVisible = node.IsCheckBoxChecked(columnID);
                    if (!param.IsVisible && param.IsEditable) {
                        param.IsEditable = false;
                        node.SetCheckBoxCheck(Parent._columnIDs[(int)ColumnIDs.Editable], false);
                    }
                }
                else if (columnID == Parent._columnIDs[(int)ColumnIDs.SplitBy]) {
                    // On a bursting controller the column drives delivery, and the parent
                    // selection is told about the change.
                    if (Parent._bookReport.Type == BookReportType.BurstingController) {
                        param.DrivesBursting = node.IsCheckBoxChecked(columnID);
                        Parent._parent.OnDeliverByChanged();
                    }
                    else
                        param.SplitsResult = node.IsCheckBoxChecked(columnID);
                }
                else if (columnID == Parent._columnIDs[(int)ColumnIDs.Elements]) {
                    ParameterSelectionModeDescriptor desc =
                        node.GetComboSelectedItem(Parent._columnIDs[(int)ColumnIDs.Elements]) as
                            ParameterSelectionModeDescriptor;
                    // Only the two fixed choices are written here. Choosing the custom descriptor
                    // goes through ValidateNodeChange and the selection dialog instead.
                    if (desc.Mode != ParameterSelectionMode.Selection)
                        param.SelectionMode = desc.Mode;
                }
                Parent.OnValueFieldChanged(this, EventArgs.Empty);
            }
            public override bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive) {
                // Deleting is allowed only for invalid parameters, the same rule the toolbar's
                // Delete button uses.
                return !ListViewExtender.Data<IBookReportParameter>(node).IsValid;
            }
            public override void NodeDeleted(ITreeNodeExt2 node) {
                // Removes the parameter from the book report model as well as from the tree.
                ListViewExtender.Data<IBookReportParameter>(node).Delete();
                Parent.OnValueFieldChanged(this, EventArgs.Empty);
            }
            /// <summary>
            /// Button in the Elements cell. It opens the selection dialog, and if the dialog is
            /// cancelled or fails it restores the earlier mode and combo item. OnValueFieldChanged
            /// is raised only on success.
            /// </summary>
            public override void ButtonSubControlClick(ITreeNodeExt2 node, int columnID) {
                if (columnID == Parent._columnIDs[(int)ColumnIDs.Elements]) {
                    IBookReportParameter param = ListViewExtender.Data<IBookReportParameter>(node);
                    ParameterSelectionMode mode = param.SelectionMode;
                    // The mode is switched to Selection first so that EditElementSelection
                    // preloads the stored selections. The combo keeps its current item until the
                    // dialog confirms.
                    if (mode != ParameterSelectionMode.Selection) {
                        ParameterSelectionModeDescriptor current =
                                (ParameterSelectionModeDescriptor)node.GetComboSelectedItem(columnID);
                        param.SelectionMode = ParameterSelectionMode.Selection;
                        node.SetComboSelectedItem(columnID, current);
                    }
                    if (!Parent.EditElementSelection(param, node, columnID)) {
                        if (mode != ParameterSelectionMode.Selection) {
                            param.SelectionMode = mode;
                            node.SetComboSelectedItem(columnID, ParameterSelectionModeDescriptor.GetDescriptor(mode));
                        }
                        return;
                    }
                    Parent.OnValueFieldChanged(this, EventArgs.Empty);
                }
            }

            /// <summary>
            /// Runs before a combo change is applied; newValue is the index of the new item.
            /// Choosing the custom item opens the dialog, and cancelling it rejects the change.
            /// </summary>
            public override bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue) {
                if (columnID == Parent._columnIDs[(int)ColumnIDs.Elements]) {
                    ParameterSelectionModeDescriptor current =
                        (ParameterSelectionModeDescriptor)node.GetComboSelectedItem(columnID);
                    ParameterSelectionModeDescriptor newSelection =
                        (ParameterSelectionModeDescriptor)node.GetComboItems(columnID).GetValue((int)newValue);
                    if (newSelection.Mode == ParameterSelectionMode.Selection) {
                        if (!Parent.EditElementSelection(ListViewExtender.Data<IBookReportParameter>(node), node, (int)newValue))
                            return false;
                    }
                    // Leaving a custom selection for a fixed choice resets the custom descriptor's
                    // name to the default custom text, so the old selection summary is no longer
                    // shown.
                    if (current.Mode == ParameterSelectionMode.Selection) {
                        if (newSelection.Mode != ParameterSelectionMode.Selection)
                            current.Name = Resources.Strings.ReportObjectsRanges_Selection_Custom;
                    }
                }
                return true;
            }
        }
        #endregion
    }
}
