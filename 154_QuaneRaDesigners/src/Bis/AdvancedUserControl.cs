/*
 * Shows a list's properties as a two-column tree (caption in column 0, editable value in column 1)
 * grouped under General, Advanced and List category rows, and writes each edit back into the data
 * provider's ListModel. SetDataProvider must be called before Reload, because the first Reload
 * builds the rows with LazyCreateTable, which reads the provider's formula permission and
 * application type. Reload then fills combo items and values from the model and validates them.
 * User edits arrive through OnNodeEdited and OnButtonSubControlClick, which update the model,
 * re-validate the affected row and raise change events. Every helper reaches rows through the
 * shared _nodes dictionary, so nothing that indexes it may run before the table exists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaneRa.Designers.Resources;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel;

using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;

namespace QuaneRa.Designers.Bis
{
    /// <summary>
    /// Пользовательский элемент, отображающий свойства списка
    /// </summary>
    public partial class AdvancedUserControl : ListDesignerPaneUserControl
    {
        #region Constructors

        /// <summary>
        /// Конструктор
        /// </summary>
        public AdvancedUserControl()
        {
            // Must run first: it creates lvAdvanced and wires the tree's edit, button, selection
            // and branch-closing events to the handlers below.
            this.InitializeComponent();

            // Column editing with sub-controls enabled lets the combo, extended combo and
            // button-edit cells configured in LazyCreateTable be used.
            this._docAdvanced = new ListDocTree(DocDataMode.Internal, 1) {
                NodeEditMode = EditMode.ColumnEdit, AllowSubControls = true };
            // The tree starts with one column; the column added below becomes column 1, which
            // every value accessor in this class reads and writes.
            this.lvAdvanced.UsedDocument = this._docAdvanced;
            this.lvAdvanced.FitLastColumn = true;
            this.lvAdvanced.ColumnLines = true;
            this.lvAdvanced.FullColumnLines = false;
            this.lvAdvanced.RowLinesMode = RowLinesMode.Full;
            this.lvAdvanced.InitialIndent = 0;
            this.lvAdvanced.TreeLinesForRootItem = false;
            this.lvAdvanced.ShowNodeIcon = false;

            // Добавляем еще одну колонку в представление.
            this.lvAdvanced.Columns.AddColumn(1);

            // Browser whose list document fills the ExportService drop-down; it is created once,
            // while its OLAP subsystem and structure context are assigned on each Reload.
            this._exportServiceBrowser = new OlapBrowserExternalDocument(false) {
                ExtraItems = OlapBrowserExtraItems.FormulasGroup,
                FolderStructureMode = OlapStructureMode.None,
                StructureMode = OlapStructureMode.Cube | OlapStructureMode.Alias,
                SelectionStructureMode = OlapStructureMode.Cube,
                ShowUniqueNames = false
            };

            this._exportServiceBrowser.Attach();
        }

        #endregion

        #region Public properties

        /// <summary>
        /// Получает признак, который определяет, есть ли ограниченные ошибки в списке.
        /// </summary>
        public override bool HasErrors
        {
            // Returns true at the first row reporting errors; rows not implementing ITreeNodeExt2
            // are skipped, and an empty tree before the first Reload yields false.
            get
            {
                foreach (INode n in this._docAdvanced.RootNode.GetChilds(true))
                {
                    ITreeNodeExt2 tn = n as ITreeNodeExt2;
                    if (tn != null && tn.HasErrors)
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Получает признак, который определяет, есть ли ограниченные ошибки, связанные с источником.
        /// </summary>
        public bool HasLocationErrors
        {
            get
            {
                // Looks only at the two General rows; both must exist, otherwise the dictionary
                // indexer throws KeyNotFoundException.
                return this._nodes[Node.Alias].HasErrors || this._nodes[Node.ExportService].HasErrors;
            }
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Устанавливает связь с DataProvider.
        /// </summary>
        /// <param name="dataProvider">Провайдер данных.</param>
        public void SetDataProvider(DataProvider dataProvider)
        {
            // Only stores the reference; Reload and LazyCreateTable dereference it, so it must be
            // set before them.
            this._dataProvider = dataProvider;
        }

        /// <summary>
        /// Предварительная выгрузка пути для проектирования.
        /// </summary>
        public void Unload()
        {
            // Only hides the tree; rows, values and the model stay untouched, and Reload shows the
            // tree again.
            this.lvAdvanced.Visible = false;
        }

        /// <summary>
        /// Полная перепостроение модели проектирования, обычно используется при переключении контроллера.
        /// </summary>
        public void Reload()
        {
            if (!this.lvAdvanced.Visible)
            {
                this.lvAdvanced.Visible = true;
            }

            // Таблица создается "по требованию" для оптимизации.
            if (!this._tableCreated)
            {
                // Built once per control, so AllowFormulas and ApplicationType are read from the
                // provider present at the first Reload; later providers do not change column types
                // or hidden rows.
                this.LazyCreateTable();
            }

            // Clears every row's errors so the validations below start from a clean state after a
            // provider switch.
            this.RemoveErrorProviders();

            // The Alias combo lists the edit-formula caption first when formulas are allowed, then
            // each connected OlapRelational alias; with formulas allowed and two such aliases it
            // has three items, the caption at index 0.
            List<object> aliasItems = new List<object>();
            if (this._dataProvider.AllowFormulas)
            {
                aliasItems.Add(DataManagerBase.EditFormulaCaption);
            }
            foreach (IDatabaseAlias alias in this._dataProvider.ApplicationConnection.OlapSubSystem.DatabaseAliases)
            {
                if (alias.Connected && alias.Type == DatabaseAliasType.OlapRelational)
                {
                    aliasItems.Add(alias);
                }
            }
            this._nodes[Node.Alias].SetComboItems(1, aliasItems);

            // Subsystem, then structure context, then Reload, so the browser lists services of the
            // provider's current alias.
            this._exportServiceBrowser.OlapSubSystem = this._dataProvider.ApplicationConnection.OlapSubSystem;
            this._exportServiceBrowser.SetStructureContext(this._dataProvider.Alias);
            this._exportServiceBrowser.Reload();

            // Values are written before ValidateGeneralProperties, because that method may
            // overwrite the ExportService text when the alias is null.
            this.SetNodeValue(Node.Alias, this._dataProvider.ListModel.Alias.Caption);
            this.SetNodeValue(Node.ExportService, GetCurrentExportServiceCaption());
            this.ValidateGeneralProperties();

            this.ReloadPaging();
            this.ReloadRowLimit();
            
            // The flags map true to combo index 0 (Yes) and false to index 1 (No).
            this.SetComboEnabledFlag(Node.RowNumberAsIndex, this._dataProvider.ListModel.RowNumberAsIndex.Value);
            this.SetComboEnabledFlag(Node.ShowColumnsNames, this._dataProvider.ListModel.ShowColumnNames.Value);
            this.SetNodeValue(Node.Description, this._dataProvider.ListModel.Comment);
            this.SetNodeValue(Node.Version, this._dataProvider.ListModel.Version);
        }

        #endregion

        #region Event handlers

        /// <summary>
        /// Level-0 rows are the category headers and are never selectable.
        /// </summary>
        private void OnSelectionChanging(object sender, ListControlCancelEventArgs controlCancelEventArgs)
        {
            // Заблокируем выбор корневых узлов.
            if (controlCancelEventArgs.Node.Level == 0)
            {
                controlCancelEventArgs.CancelAction = true;
                return;
            }

            // Moving the selection into column 0 is refused too, so only value cells take focus.
            ListControlSelectionChangingEventArgs changingEventArgs = controlCancelEventArgs as ListControlSelectionChangingEventArgs;
            if (changingEventArgs != null && changingEventArgs.NewColumnID == 0)
            {
                controlCancelEventArgs.CancelAction = true;
            }
        }

        /// <summary>
        /// Every collapse is cancelled, keeping the tree fully expanded after LazyCreateTable.
        /// </summary>
        private void OnBranchClosing(object sender, ListControlCancelEventArgs e)
        {
            e.CancelAction = true;
        }

        /// <summary>
        /// Finds the edited row by reference comparison with _nodes entries; each branch writes one
        /// model property, and RaiseChanged runs at the end unless an alias or export-service
        /// formula dialog was cancelled.
        /// </summary>
        private void OnNodeEdited(object sender, ListControlTreeEventArgs e)
        {
            if (e.Node == this._nodes[Node.EnablePaging])
            {
                // Turning paging on re-reads the text still held in the PageSize cell, so the
                // earlier value returns; turning it off clears its error, disables the cell and
                // sets the model value to null.
                if (this.GetComboEnabledFlag(Node.EnablePaging))
                {
                    this._nodes[Node.PageSize].Disabled = false;
                    this._dataProvider.ListModel.PageSize = _dataProvider.GetTypedString(this.GetNodeValue(Node.PageSize));
                    this.ValidatePageSize();
                }
                else
                {
                    this.RemoveErrorProvider(Node.PageSize);
                    this._nodes[Node.PageSize].Disabled = true;
                    this._dataProvider.ListModel.PageSize = null;
                }
            }
            else if (e.Node == this._nodes[Node.PageSize])
            {
                this._dataProvider.ListModel.PageSize = _dataProvider.GetTypedString(this.GetNodeValue(Node.PageSize));
                this.ValidatePageSize();
            }
            else if (e.Node == this._nodes[Node.EnableRowLimit])
            {
                // Same on/off handling as paging, applied to the row limit.
                if (this.GetComboEnabledFlag(Node.EnableRowLimit))
                {
                    this._nodes[Node.RowLimit].Disabled = false;
                    this._dataProvider.ListModel.RowLimit = _dataProvider.GetTypedString(this.GetNodeValue(Node.RowLimit));
                    this.ValidateRowLimit();
                }
                else
                {
                    this.RemoveErrorProvider(Node.RowLimit);
                    this._nodes[Node.RowLimit].Disabled = true;
                    this._dataProvider.ListModel.RowLimit = null;
                }
            }
            else if (e.Node == this._nodes[Node.RowLimit])
            {
                this._dataProvider.ListModel.RowLimit = _dataProvider.GetTypedString(this.GetNodeValue(Node.RowLimit));
                this.ValidateRowLimit();
            }
            else if (e.Node == this._nodes[Node.Description])
            {
                this._dataProvider.ListModel.Comment = this.GetNodeValue(Node.Description);
            }
            else if (e.Node == this._nodes[Node.ShowColumnsNames])
            {
                // The Yes/No combo index is converted to a bool by GetComboEnabledFlag.
                this._dataProvider.ListModel.ShowColumnNames = this.GetComboEnabledFlag(Node.ShowColumnsNames);
            }
            else if (e.Node == this._nodes[Node.RowNumberAsIndex])
            {
                this._dataProvider.ListModel.RowNumberAsIndex = this.GetComboEnabledFlag(Node.RowNumberAsIndex);
            }
            else if (e.Node == this._nodes[Node.Alias])
            {
                // A false result means the formula dialog was cancelled, so validation and both
                // change events are skipped.
                if (!this.HandleChangedAlias())
                {
                    // Если пользователем было отменено редактирование, будет принудительный reload.
                    return;
                }
                this.ValidateGeneralProperties();
                this.RaiseGeneralPropertyChanged();
            }
            else if (e.Node == this._nodes[Node.ExportService])
            {
                // Same cancellation rule as for the alias.
                if (!this.HandleChangedExportService())
                {
                    // Если пользователем было отменено редактирование, будет принудительный reload.
                    return;
                }
                this.ValidateGeneralProperties();
                this.RaiseGeneralPropertyChanged();
            }

            this.RaiseChanged();
        }

        /// <summary>
        /// Only PageSize gets a button, and only when formulas are allowed (EditBoxWithButton in
        /// LazyCreateTable).
        /// </summary>
        private void OnButtonSubControlClick(object sender, ListControlTreeEventArgs e)
        {
            if (e.Node == this._nodes[Node.PageSize])
            {
                // Кавычки добавлять не нужно.
                string value = String.Empty;
                // The dialog is prefilled with the current formula; a plain value such as "50"
                // opens it empty.
                if (this._dataProvider.ListModel.PageSize.Type == ValueType.Formula)
                {
                    value = this._dataProvider.ListModel.PageSize.Caption;
                }

                string output;
                // On confirmation the output is typed by the provider, shown as its Caption,
                // validated, and reported through RaiseChanged.
                if (this._dataProvider.GetCustomValue(value, out output, true))
                {
                    this._dataProvider.ListModel.PageSize = this._dataProvider.GetTypedString(output);

                    this.SetNodeValue(Node.PageSize, this._dataProvider.ListModel.PageSize.Caption);

                    this.ValidatePageSize();

                    this.RaiseChanged();
                }
            }
        }

        #endregion

        #region Event private handlers

        /// <summary>
        /// An IExportService picked in the browser is stored as a plain value (UniqueName with
        /// DisplayName as caption); any other pick, such as the formulas group, opens the
        /// custom-value dialog instead.
        /// </summary>
        private bool HandleChangedExportService()
        {
            if (this._exportServiceBrowser.ActiveItem is IExportService)
            {
                IExportService exportServiceItem = this._exportServiceBrowser.ActiveItem as IExportService;
                if (exportServiceItem == null)
                {
                    throw new InvalidOperationException();
                }
                this._dataProvider.ListModel.ExportService = new TypedString(exportServiceItem.UniqueName, ValueType.Value);
                this._dataProvider.ListModel.ExportService.Caption = exportServiceItem.DisplayName;
            }
            else
            {
                // Restores the current caption first, so a cancelled dialog leaves the previous
                // value visible.
                this.SetNodeValue(Node.ExportService, this.GetCurrentExportServiceCaption());

                string exportServiceValue, output;
                // Plain values prefill the dialog with an empty string; formulas prefill it with
                // their caption.
                exportServiceValue =
                    this._dataProvider.ListModel.ExportService.Type == ValueType.Value
                    ? String.Empty
                    : this._dataProvider.ListModel.ExportService.Caption;

                if (!this._dataProvider.GetCustomValue(exportServiceValue, out output, true))
                {
                    return false;
                }
                this.SetNodeValue(Node.ExportService, output);
                this._dataProvider.ListModel.ExportService = this._dataProvider.GetTypedString(output);
            }
            return true;
        }

        /// <summary>
        /// Reads the chosen combo text; a case-insensitive match with the edit-formula caption
        /// opens the dialog, any other text such as an alias name is stored directly.
        /// </summary>
        private bool HandleChangedAlias()
        {
            string value = this._nodes[Node.Alias].GetColumnText(1);
            if (String.Compare(DataManagerBase.EditFormulaCaption, value, true) == 0)
            {
                // Shows the old caption again before the dialog, so cancelling returns false with
                // the previous alias still displayed.
                this.SetNodeValue(Node.Alias, this._dataProvider.ListModel.Alias.Caption);
                // Кавычки добавлять не нужно.
                string aliasValue;
                aliasValue =
                    this._dataProvider.ListModel.Alias.Type == ValueType.Value
                    ? String.Empty
                    : this._dataProvider.ListModel.Alias.Caption;

                if (!this._dataProvider.GetCustomValue(aliasValue, out value, true))
                {
                    return false;
                }
                // The dialog output replaces value, so the shared assignment below stores the
                // formula.
                this.SetNodeValue(Node.Alias, value);
            }

            this._dataProvider.ListModel.Alias = this._dataProvider.GetTypedString(value);
            return true;
        }

        #endregion

        #region Service methods

        /// <summary>
        /// A formula shows its own caption; otherwise the provider's resolved service supplies the
        /// display name, and the model caption is the fallback when none resolves.
        /// </summary>
        private string GetCurrentExportServiceCaption()
        {
            string result;
            if (this._dataProvider.ListModel.ExportService.Type == ValueType.Formula)
            {
                result = this._dataProvider.ListModel.ExportService.Caption;
            }
            else
            {
                IExportService exportService = this._dataProvider.ExportService;
                if (exportService != null)
                {
                    result = exportService.DisplayName;
                }
                else
                {
                    result = this._dataProvider.ListModel.ExportService.Caption;
                }
            }
            return result;
        }

        private void LazyCreateTable()
        {
            // Rows are registered with Dictionary.Add, so a second run would throw on duplicate
            // keys; the _tableCreated flag keeps this to one call.
            this._docAdvanced.RootNode.RemoveChilds(false);

            // Category rows sit under the root; property rows are then added beneath their
            // category through the Node-keyed AddNode overload, which needs the parent registered
            // first.
            this.AddNode(this._docAdvanced.RootNode, Strings.LIST_CATEGORY_GENERAL, Node.GeneralCategory);
            this.AddNode(this._docAdvanced.RootNode, Strings.AdvancedCategoryCaption, Node.AdvancedCategory);
            this.AddNode(this._docAdvanced.RootNode, Strings.LIST_CATEGORY_LIST, Node.ListCategory);

            this.AddNode(Node.GeneralCategory, Strings.LIST_PROPERTY_ALIAS, Node.Alias);
            this.AddNode(Node.GeneralCategory, Strings.ExportServiceProperty, Node.ExportService);

            // Category rows get the control background and bold text to stand apart from property
            // rows.
            this.ModifyNode(
                delegate(ITreeNodeExt2 node) { 
                    node.BackgroundStyle = SystemBrushes.Control; node.ItemFontStyle = FontStyle.Bold; 
                }, Node.GeneralCategory, Node.AdvancedCategory, Node.ListCategory);

            this._nodes[Node.Alias].SetColumnType(1, ColumnType.Combo);

            // The ExportService cell drops down the browser's list document, so its selection ends
            // up in the browser's ActiveItem read by HandleChangedExportService.
            this._nodes[Node.ExportService].SetColumnType(1, ColumnType.ExtendedComboBox);
            this._nodes[Node.ExportService].SetComboBoxExtControlData(
                1, this._exportServiceBrowser.ListViewDocument, false, false);

            this.AddNode(Node.AdvancedCategory, Strings.EnablePagingProperty, Node.EnablePaging);
            this.AddNode(Node.AdvancedCategory, Strings.PageSizeProperty, Node.PageSize);
            this.AddNode(Node.AdvancedCategory, Strings.ShowColumnsNamesProperty, Node.ShowColumnsNames);
            this.AddNode(Node.AdvancedCategory, Strings.RowNumberAsIndexProperty, Node.RowNumberAsIndex);
            this.AddNode(Node.AdvancedCategory, Strings.UseRowLimitProperty, Node.EnableRowLimit);
            this.AddNode(Node.AdvancedCategory, Strings.RowLimitProperty, Node.RowLimit);

            // Each flag row gets Yes at index 0 and No at index 1, the order SetComboEnabledFlag
            // and GetComboEnabledFlag rely on.
            this.ModifyNode(
                delegate(ITreeNodeExt2 node) {
                    node.SetColumnType(1, ColumnType.Combo);
                    node.SetComboItems(1, new[] { Strings.YesComboValue, Strings.NoComboValue });
                },
                Node.EnablePaging, Node.ShowColumnsNames, Node.RowNumberAsIndex, Node.EnableRowLimit);
            
            // The formula button appears only when formulas are allowed; RowLimit is always a
            // plain string cell.
            this._nodes[Node.PageSize].SetColumnType(
                1, this._dataProvider.AllowFormulas ? ColumnType.EditBoxWithButton : ColumnType.String);
            this._nodes[Node.RowLimit].SetColumnType(1, ColumnType.String);

            this.AddNode(Node.ListCategory, Strings.LIST_PROPERTY_COMMENT, Node.Description);
            this.AddNode(Node.ListCategory, Strings.LIST_PROPERTY_VERSION, Node.Version);
            // Version is shown read-only; no edit branch writes it back.
            this._nodes[Node.Version].Disabled = true;

            this._nodes[Node.Description].SetColumnType(1, ColumnType.String);

            // Decorator applications hide the paging rows and StepReporting hides
            // ShowColumnsNames; the rows still exist and Reload still fills them.
            if (this._dataProvider.ApplicationType == ApplicationType.Decorator)
            {
                this._nodes[Node.EnablePaging].Visible = false;
                this._nodes[Node.PageSize].Visible = false;
            }

            if (this._dataProvider.ApplicationType == ApplicationType.StepReporting)
            {
                this._nodes[Node.ShowColumnsNames].Visible = false;
            }

            this._exportServiceBrowser.ShowExtraItems = this._dataProvider.AllowFormulas;

            // Expands every category once; OnBranchClosing then keeps them open.
            this._docAdvanced.RootNode.ExpandChildren();

            this._tableCreated = true;
        }

        /// <summary>
        /// Paging counts as on when PageSize is a formula or its caption parses to a positive int:
        /// "25" turns it on, while "0" or "" turn it off and disable the cell.
        /// </summary>
        private void ReloadPaging()
        {
            bool pagingEnabled = false;
            this.SetNodeValue(Node.PageSize, this._dataProvider.ListModel.PageSize.Caption);
            if (this._dataProvider.ListModel.PageSize.Type == ValueType.Formula)
            {
                pagingEnabled = true;
                // Only formulas are validated here; a disabled plain value shows no error.
                this.ValidatePageSize();
            }
            else
            {
                int rowsOnPage;
                if (Int32.TryParse(this._dataProvider.ListModel.PageSize.Caption, out rowsOnPage) && rowsOnPage > 0)
                {
                    pagingEnabled = true;
                }
            }

            this.SetComboEnabledFlag(Node.EnablePaging, pagingEnabled);
            this._nodes[Node.PageSize].Disabled = !pagingEnabled;
        }

        /// <summary>
        /// Mirrors ReloadPaging, except zero counts as valid: a caption of "0" turns the row limit
        /// on.
        /// </summary>
        private void ReloadRowLimit()
        {
            bool rowLimitEnabled = false;
            this.SetNodeValue(Node.RowLimit, this._dataProvider.ListModel.RowLimit.Caption);
            if (this._dataProvider.ListModel.RowLimit.Type == ValueType.Formula)
            {
                rowLimitEnabled = true;
                this.ValidateRowLimit();
            }
            else
            {
                int rowLimit;
                if (Int32.TryParse(this._dataProvider.ListModel.RowLimit.Caption, out rowLimit) && rowLimit >= 0)
                {
                    rowLimitEnabled = true;
                }
            }
            this.SetComboEnabledFlag(Node.EnableRowLimit, rowLimitEnabled);
            this._nodes[Node.RowLimit].Disabled = !rowLimitEnabled;
        }

        /// <summary>
        /// Both errors are cleared first; with no resolved alias the export service cannot be
        /// chosen, so its row is disabled and shows the stored caption.
        /// </summary>
        private void ValidateGeneralProperties()
        {
            this.RemoveErrorProvider(Node.Alias);
            this.RemoveErrorProvider(Node.ExportService);
            if (this._dataProvider.Alias == null)
            {
                this.AddErrorProvider(Node.Alias);
                this.DisableNode(Node.ExportService);
                this.SetNodeValue(Node.ExportService, this._dataProvider.ListModel.ExportService.Caption);
            }
            else
            {
                this.EnableNode(Node.ExportService);
                // With an alias present, an error is added when the provider resolves no export
                // service.
                if (this._dataProvider.ExportService == null)
                {
                    this.AddErrorProvider(Node.ExportService);
                }
            }
        }

        /// <summary>
        /// Accepts only a Caption that parses to a non-negative int; unlike ValidatePageSize it has
        /// no formula branch, so a formula caption that is not a number gets an error.
        /// </summary>
        private void ValidateRowLimit()
        {
            int rowLimit;
            if (Int32.TryParse(this._dataProvider.ListModel.RowLimit.Caption, out rowLimit) && rowLimit >= 0)
            {
                this.RemoveErrorProvider(Node.RowLimit);
            }
            else
            {
                this.AddErrorProvider(Node.RowLimit);
            }
        }

        /// <summary>
        /// Formulas are checked with IsValidVariableUniqueName; plain values must parse to an int
        /// above zero, so "0" or "abc" add an error.
        /// </summary>
        private void ValidatePageSize()
        {
            bool success;
            if (this._dataProvider.ListModel.PageSize.Type == ValueType.Formula)
            {
                success = this._dataProvider.IsValidVariableUniqueName(this._dataProvider.ListModel.PageSize.Value);
            }
            else 
            {
                int pageSize;
                success = Int32.TryParse(this._dataProvider.ListModel.PageSize.Value, out pageSize) && pageSize > 0;
            }

            if (success)
            {
                this.RemoveErrorProvider(Node.PageSize); 
            }
            else
            {
                this.AddErrorProvider(Node.PageSize);
            }
        }

        #endregion

        #region User interface node helper methods

        /// <summary>
        /// Keys of _nodes; each member is registered exactly once in LazyCreateTable.
        /// </summary>
        private enum Node { GeneralCategory, ListCategory, AdvancedCategory,
            Alias, ExportService,
            EnablePaging, PageSize, Description, Version,
            RowNumberAsIndex, ShowColumnsNames, EnableRowLimit, RowLimit
        }

        private enum Column { Caption, Value }

        private void DisableNode(Node nodeId)
        {
            this._nodes[nodeId].Disabled = true;
        }

        private void EnableNode(Node nodeId)
        {
            this._nodes[nodeId].Disabled = false;
        }

        /// <summary>
        /// Resolves the parent through _nodes, so the parent must already be added.
        /// </summary>
        private void AddNode(Node parent, string text, Node category)
        {
            this.AddNode(this._nodes[parent], text, category);
        }

        private void AddNode(ITreeNode parent, string text, Node category)
        {
            // Throws InvalidCastException when the new child lacks ITreeNodeExt2, then registers
            // it under its key.
            ITreeNodeExt2 tn = parent.AddChild(text) as ITreeNodeExt2;
            if (tn == null)
            {
                throw new InvalidCastException();
            }
            this._nodes.Add(category, tn);
        }

        private delegate void NodeActionDelegate(ITreeNodeExt2 node);

        /// <summary>
        /// Applies the action to the listed rows in order; an unregistered key throws
        /// KeyNotFoundException.
        /// </summary>
        private void ModifyNode(NodeActionDelegate action, params Node[] nodes)
        {
            foreach (Node nodeId in nodes)
            {
                action(this._nodes[nodeId]);
            }
        }

        private void SetNodeValue(Node nodeId, string value)
        {
            // Column 1 is the value column for all accessors below.
            this._nodes[nodeId].SetColumnText(1, value);
        }

        private void SetComboEnabledFlag(Node nodeId, bool enabled)
        {
            // True selects index 0 (Yes), false index 1 (No).
            this._nodes[nodeId].SetComboSelection(1, enabled ? 0 : 1);
        }

        private bool GetComboEnabledFlag(Node nodeId)
        {
            // Any selection other than index 0, including none, reads as false.
            return (this._nodes[nodeId].GetComboSelection(1) == 0);
        }

        private string GetNodeValue(Node nodeId)
        {
            return this._nodes[nodeId].GetColumnText(1);
        }

        private void RemoveErrorProvider(Node node)
        {
            this._nodes[node].RemoveErrors();
        }

        /// <summary>
        /// Attaches the error to column 0 with the model's current value formatted into the
        /// message; only these four rows have messages, others throw ArgumentOutOfRangeException.
        /// </summary>
        private void AddErrorProvider(Node node)
        {
            switch (node)
            {
                case Node.PageSize:
                    this._nodes[Node.PageSize].AddError(0, String.Format(
                        Strings.InvalidPageSizeMessage, this._dataProvider.GetTypedStringValue(
                            this._dataProvider.ListModel.PageSize)));
                    break;

                case Node.RowLimit:
                    this._nodes[Node.RowLimit].AddError(0, String.Format(
                        Strings.InvalidRowLimitMessage, this._dataProvider.GetTypedStringValue(
                            this._dataProvider.ListModel.RowLimit)));
                    break;

                case Node.Alias:
                    this._nodes[Node.Alias].AddError(0, String.Format(
                        Strings.InvalidAliasErrorMessage, this._dataProvider.GetTypedStringValue(
                            this._dataProvider.ListModel.Alias)));
                    break;

                case Node.ExportService:
                    this._nodes[Node.ExportService].AddError(0, String.Format(
                        Strings.InvalidExportServiceErrorMessage,
                        this._dataProvider.GetTypedStringValue(this._dataProvider.ListModel.ExportService)));
                    break;

                default:
                    throw new ArgumentOutOfRangeException("node");
            }
        }

        #endregion

        #region Service methods

        private void RaiseGeneralPropertyChanged()
        {
            // Copying the handler to a local before the null check keeps an unsubscribe between
            // the check and the call from leaving a null delegate.
            EventHandler<EventArgs> eh = GeneralPropertyChanged;
            if (eh != null)
                eh(this, new EventArgs());
        }

        private void RemoveErrorProviders()
        {
            // The foreach casts each child; a child without ITreeNodeExt2 would throw
            // InvalidCastException, whereas HasErrors skips such children.
            foreach (ITreeNodeExt2 tn in this._docAdvanced.RootNode.GetChilds(true))
            {
                tn.RemoveErrors();
            }
        }

        /// <summary>
        /// Raised only after a completed alias or export-service edit, in addition to RaiseChanged.
        /// </summary>
        public event EventHandler<EventArgs> GeneralPropertyChanged;

        #endregion

        #region Design service members

        private readonly ListDocTree _docAdvanced;
        /// <summary>
        /// Filled only by AddNode during LazyCreateTable and never cleared.
        /// </summary>
        private readonly Dictionary<Node, ITreeNodeExt2> _nodes = new Dictionary<Node, ITreeNodeExt2>();
        private readonly OlapBrowserExternalDocument _exportServiceBrowser;
        
        private DataProvider _dataProvider;
        /// <summary>
        /// Set at the end of LazyCreateTable and never reset, so the table is built at most once.
        /// </summary>
        private bool _tableCreated;

        #endregion
    }
}
