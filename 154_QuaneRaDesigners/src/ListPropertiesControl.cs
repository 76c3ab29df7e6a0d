/*
 * Shows the properties of a string list model as an editable two-level tree and writes user edits
 * back into that model. Populate reads the public properties of StringListModelProperties by
 * reflection. PropertyStringsAttribute places each property under a bold group row, and
 * PropertyTypeAttribute picks its editor. Each edit reaches SetNode, either from NodeEdited or
 * from the hierarchy drop-down's text change. SetNode writes the value through the same
 * reflection, refreshes the cell and revalidates the model's hierarchy name. A validation failure
 * leaves an error on the StringHierarchy row, and the data manager's error count picks it up. The
 * data manager's list events trigger a rebuild.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;
using QuaneRaControls;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.FormulaEditor;
using EltaNor.Common;
using EltaNor.Controls;
using ValueType = QuaneRa.Executor.ListObjectModel.ValueType;
using SortOrder = QuaneRaControls.SortOrder;

namespace QuaneRa.Designers
{

    /// <summary>
    /// Acts as the callback target of its own tree document. Only NodeEdited and SelectionChanging
    /// carry logic; the other callbacks accept or ignore the event.
    /// </summary>
    internal class ListPropertiesControl : UserControl, IEventCallbackExt2, IEventCallbackExt, IEventCallback
    {
        /// <summary>
        /// One column, Value = 1. Enum.GetValues gives a length of 1, which becomes the document's
        /// column count.
        /// </summary>
        private enum ColumnId { Value = 1 }        
        private IContainer _components;
        /// <summary>
        /// Supplies the list model and connection, and raises the events that rebuild the tree.
        /// </summary>
        private DataManagerBase _dataManager;
        private ListViewTree _treeProperties;
        /// <summary>
        /// Group rows have no UserData. Each property row stores its PropertyInfo in UserData, and
        /// SetNode, RefreshNodeTextValue and GetEditedNode depend on that.
        /// </summary>
        private ListDocTree _docProperties;
        /// <summary>
        /// Lists the string hierarchy unique names that feed the combo box editor of hierarchy
        /// properties.
        /// </summary>
        private ListDocBase _docStringHierarchies;

        // Unused, only for deisgner
        private ListPropertiesControl() { }

        /// <summary>
        /// The document, the tree and the hierarchy list are built before InitializeComponent,
        /// because InitializeComponent sets properties on _treeProperties and adds it to Controls.
        /// </summary>
        public ListPropertiesControl(DataManagerBase someDataManager)
        {
            _dataManager = someDataManager;
            _dataManager.ListSet += OnDataManagerListSet;
            _dataManager.ListSetFailed += OnDataManagerListSetFailed;
            _dataManager.GetErrorsCount += OnDataManagerGetErrorsCount;

            ImageList imageList = ImageManager.Singleton.ImageList;

            // Passes the enum length, 1, as the column count.
            _docProperties = new ListDocTree(DocDataMode.Internal, Enum.GetValues(typeof(ColumnId)).Length);
            _docProperties.NodeEditMode = EditMode.ColumnEdit;
            _docProperties.AllowSubControls = true;
            // Routes tree callbacks such as NodeEdited and SelectionChanging to this control.
            _docProperties.Events = this;

            _treeProperties = new ListViewTree();
            _treeProperties.UsedDocument = _docProperties;            
            _treeProperties.Columns.AddColumn((int)ColumnId.Value);            
            _treeProperties.RowLinesMode = RowLinesMode.Rows;

            _docStringHierarchies = new ListDocBase();
            // The observer reports text changes in the hierarchy list, and OnEventTextChanging
            // turns them into property edits.
            var observer = new ListDocObserver(_docStringHierarchies);
            observer.TextChangingEvent += OnEventTextChanging;
            _docStringHierarchies.Events = observer;
            
            InitializeComponent();
        }

        /// <summary>
        /// Adds at most one to the counter, however many rows carry errors, because only the
        /// document's HasErrors flag is checked.
        /// </summary>
        private void OnDataManagerGetErrorsCount(object sender, ErrorsCounterEventArgs e)
        {
            if (_docProperties.HasErrors)
            {
                ++e.Counter;
            }
        }

        /// <summary>
        /// A failed list set is handled like a successful one, so the tree is rebuilt from whatever
        /// model the data manager now holds.
        /// </summary>
        private void OnDataManagerListSetFailed(object sender, ErrorEventArgs e)
        {
            OnDataManagerListSet(sender, new EventArgs());
        }

        /// <summary>
        /// Rebuilds the tree, then expands the root's children so the property rows under each
        /// group are visible.
        /// </summary>
        private void OnDataManagerListSet(object sender, EventArgs e)
        {
            Populate();
            _docProperties.RootNode.ExpandChildren();
        }
        
        /// <summary>
        /// Returns null when nothing is selected or when the active node is not an ITreeNodeExt2.
        /// </summary>
        private ITreeNodeExt2 GetActiveNode()
        {
            ITreeNodeCollection selectedNodes = _docProperties.GetSelection();
            if (selectedNodes != null && selectedNodes.Count > 0)
            {
                return selectedNodes.ActiveNode as ITreeNodeExt2;
            }
            return null;
        }

        /// <summary>
        /// Cancels the change in the hierarchy list itself, so its entries stay as loaded. The
        /// chosen text is instead applied to the selected property row; with no selection, nothing
        /// is written.
        /// </summary>
        private void OnEventTextChanging(object sender, ListDocObserverTextEventArgs e)
        {
            e.Allow = false;
            ITreeNodeExt2 selected = GetActiveNode();
            if (selected == null)
            {
                return;
            }
            SetNode(selected, e.Text);
        }

        /// <summary>
        /// Reads the property again through reflection. A string shows as is, and a TypedString
        /// shows its Caption. Any other type leaves the cell unchanged. Node UserData must be a
        /// PropertyInfo.
        /// </summary>
        private static void RefreshNodeTextValue(ITreeNodeExt node, StringListModelProperties stringListModelProperties)
        {
            PropertyInfo property = node.UserData as PropertyInfo;
            if (property.CanRead)
            {
                if (property.PropertyType == typeof(string))
                {
                    string propertyValue = property.GetValue(stringListModelProperties, null) as string;
                    node.SetColumnText((int)ColumnId.Value, propertyValue);
                }
                else if (property.PropertyType == typeof(TypedString))
                {
                    TypedString propertyValue = property.GetValue(stringListModelProperties, null) as TypedString;
                    node.SetColumnText((int)ColumnId.Value, propertyValue.Caption);
                }
            }
        }

        private void Clear()
        {
            _docProperties.RemoveAll();
            _docStringHierarchies.RemoveAll();
        }
        
        /// <summary>
        /// Builds the tree only when the data manager holds a list model and is a
        /// StringDataManager; otherwise the tree stays empty after Clear. Each property with a
        /// PropertyStringsAttribute gets one row under its group. A PropertyTypeAttribute then sets
        /// that row's editor and initial text.
        /// </summary>
        private void Populate()
        {
            Clear();
            if (_dataManager.IsListModel() && _dataManager is StringDataManager)
            {
                // Fills the hierarchy list first, since combo box rows created below point at it.
                ListPropertiesHelper.PopulateListWithStringHierarchiesUniqueNames(_dataManager.ApplicationConnection, _docStringHierarchies);

                StringListModelProperties stringListModelProperties = new StringListModelProperties(_dataManager as StringDataManager);
                var properties = stringListModelProperties.GetType().GetProperties();
                ITreeNodeExt2 itm = null;
                ITreeNodeExt2 group = null;
                foreach (var property in properties)
                {
                    var attributes = property.GetCustomAttributes(typeof(PropertyStringsAttribute), true);
                    foreach (var attribute in attributes)
                    {
                        var propertyStringsAttribute = attribute as PropertyStringsAttribute;
                        if (propertyStringsAttribute != null)
                        {
                            // Groups are looked up by localized name, so properties sharing a
                            // group name share one group. For example, two properties in group
                            // "General" give one bold row with two children.
                            group = (ITreeNodeExt2)_docProperties.RootNode.GetChild(ListPropertiesHelper.GetLocalizedString(propertyStringsAttribute.GroupName));
                            if (group == null)
                            {
                                group = (ITreeNodeExt2)_docProperties.RootNode.AddChild(ListPropertiesHelper.GetLocalizedString(propertyStringsAttribute.GroupName));
                                group.ItemFontStyle |= FontStyle.Bold;
                                group.BackgroundStyle = SystemBrushes.Control;
                            }
                            // The row is kept in itm so the type-attribute loop below can
                            // configure it. That loop therefore depends on the strings loop having
                            // run first for the same property.
                            itm = (ITreeNodeExt2)group.AddChild(ListPropertiesHelper.GetLocalizedString(propertyStringsAttribute.DisplayName));
                            itm.UserData = property;
                        }    
                    }

                    attributes = property.GetCustomAttributes(typeof(PropertyTypeAttribute), true);
                    foreach (var attribute in attributes)
                    {
                        var propertyTypeAttribute = attribute as PropertyTypeAttribute;
                        if (propertyTypeAttribute != null)
                        {
                            switch (propertyTypeAttribute.PropertyType)
                            {
                                case PropertyTypes.StringHierarchiesComboBox:
                                    // Hierarchy properties get an extended combo box whose items
                                    // come from _docStringHierarchies.
                                    itm.SetColumnType((int)ColumnId.Value, ColumnType.ExtendedComboBox);
                                    itm.SetComboBoxExtControlData((int)ColumnId.Value, _docStringHierarchies, true, false);
                                    break;
                                case PropertyTypes.NormalString:
                                    // Plain strings get an edit box, which is made read-only when
                                    // the property has no setter.
                                    itm.SetColumnType((int)ColumnId.Value, ColumnType.EditBox);
                                    if (!property.CanWrite)
                                    {
                                        itm.ReadOnly = true;
                                    }
                                    break;
                            }
                            // Same display rule as RefreshNodeTextValue: a string as is, a
                            // TypedString by Caption.
                            if (property.CanRead)
                            {
                                if (property.PropertyType == typeof(string))
                                {
                                    string propertyValue = property.GetValue(stringListModelProperties, null) as string;
                                    itm.SetColumnText((int)ColumnId.Value, propertyValue);
                                }
                                else if (property.PropertyType == typeof(TypedString))
                                {
                                    TypedString value = property.GetValue(stringListModelProperties, null) as TypedString;
                                    itm.SetColumnText((int)ColumnId.Value, value.Caption);
                                }
                            }
                        }
                    }
                }                
            }            
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            _components = new System.ComponentModel.Container();

            SuspendLayout();

            _treeProperties.AllowDrop = false;
            _treeProperties.AllowSubColumns = false;
            _treeProperties.Caption = false;
            _treeProperties.CheckBoxes = true;
            _treeProperties.Dock = DockStyle.Fill;
            _treeProperties.FitLastColumn = true;
            _treeProperties.HorizontalScrollBar = true;
            _treeProperties.InvertHierarchy = false;
            _treeProperties.Location = new Point(0, 0);
            _treeProperties.Name = "_treeProperties";
            _treeProperties.RowHeight = 17;
            _treeProperties.Text = "lvProperties";
            _treeProperties.TreeLinesForRootItem = false;
            _treeProperties.FullColumnLines = false;
            _treeProperties.Indent = 0;
            Name = "ListPropertiesControl";
            Size = new Size(300, 250);
            Controls.Add(_treeProperties);
            ResumeLayout(false);
        }
        #endregion

        /// <summary>
        /// Asks the formula parser for a unique name for the caption in the list context. A
        /// non-empty result means the caption is a formula.
        /// </summary>
        private bool ParseFormulaCaption(string caption, out string uniqueName)
        {
            uniqueName = _dataManager.ApplicationConnection.Parent.FormulaParser.ToUniqueName(caption, _dataManager.ListContext);
            return !string.IsNullOrEmpty(uniqueName);
        }

        /// <summary>
        /// Writes an edited caption into the model. It skips rows without a PropertyInfo and
        /// properties without a setter. A string property takes the caption directly. A TypedString
        /// property either opens the formula dialog, when the caption is the edit-formula entry, or
        /// is classified by ParseFormulaCaption. For example, "Sales" that the parser does not
        /// resolve becomes Type Value, with Value and Caption both "Sales". Every path that writes
        /// ends with a refresh of the cell and a revalidation.
        /// </summary>
        private void SetNode(ITreeNodeExt2 node, string caption)
        {
            if (_dataManager == null || !_dataManager.IsListModel() || !(node.UserData is PropertyInfo))
            {
                return;
            }
            
            string uniqueName = caption;
            PropertyInfo property = node.UserData as PropertyInfo;
            if (_dataManager is StringDataManager && property.CanWrite)
            {
                // Builds a fresh wrapper over the current data manager each call; all reads and
                // writes below go through it.
                var stringListModelProperties = new StringListModelProperties(_dataManager as StringDataManager);
                if (property.PropertyType == typeof(string))
                {
                    property.SetValue(stringListModelProperties, uniqueName, null);
                }
                else if (property.PropertyType == typeof(TypedString)) 
                {
                    // Starts from a default TypedString. If the dialog returns OK with no entries,
                    // this default is what gets written.
                    TypedString value = new TypedString(); 

                    if (uniqueName == DataManagerBase.EditFormulaCaption)
                    {
                        using (CustomDataDialog dlg = new CustomDataDialog(_dataManager.ApplicationConnection))
                        {
                            dlg.Context = _dataManager.ListContext;
                            dlg.EnabledTabVariables = _dataManager.AllowVariables;
                            dlg.ShowListBox(false);
                            dlg.Text = Resources.Strings.CAPTION_CUSTOMDLG_FORMULA;

                            // Pre-fills the dialog with the current formula, but only when the
                            // stored value is already a formula.
                            if (property.CanRead)
                            {
                                var typedUniqueName = property.GetValue(stringListModelProperties, null) as TypedString;
                                if (typedUniqueName.Type == ValueType.Formula)
                                {
                                    CustomDataCollection col = new CustomDataCollection();
                                    col.Add(typedUniqueName.FormulaUName, typedUniqueName.Caption, CustomDataType.Formula);
                                    dlg.CustomDataCollection = col;
                                }
                            }

                            // Clears the cell before the dialog opens. On OK, the refresh at the
                            // end fills it again; on cancel, RefreshNodeTextValue does.
                            node.SetColumnText((int)ColumnId.Value, string.Empty);
                            if (dlg.ShowDialog(_dataManager.ApplicationContext.MainWindow) == DialogResult.OK)
                            {
                                if (dlg.CustomDataCollection.Count > 0)
                                {
                                    ICustomData data = dlg.CustomDataCollection[0];
                                    value.Type = ValueType.Formula;
                                    value.Value = data.ID;
                                    value.Caption = data.Text;
                                }
                            }
                            else
                            {
                                // On cancel, nothing is written: the cell shows the stored value
                                // again and validation runs once more.
                                RefreshNodeTextValue(node, stringListModelProperties);
                                var test = property.GetValue(stringListModelProperties, null) as TypedString;
                                // ValidateContent checks ListModel.HierarchyUName, not its
                                // argument.
                                ValidateContent((string)test);
                                return;
                            }
                        }
                    }
                    else
                    {
                        string formulaUniqueName;
                        if (ParseFormulaCaption(uniqueName, out formulaUniqueName))
                        {
                            value.Type = ValueType.Formula;
                            value.Value = formulaUniqueName;
                            value.Caption = uniqueName;
                        }
                        else
                        {
                            value.Type = ValueType.Value;
                            value.Value = uniqueName;
                            value.Caption = uniqueName;
                        }
                    }
                    property.SetValue(stringListModelProperties, value, null);
                }
                RefreshNodeTextValue(node, stringListModelProperties);
                ValidateContent((string)(property.GetValue(stringListModelProperties, null) as TypedString));
            }
        }

        /// <summary>
        /// Searches all descendants for the row bound to the readable property named
        /// "StringHierarchy". It throws InvalidOperationException when Populate has not created
        /// that row.
        /// </summary>
        private ITreeNodeExt2 GetEditedNode()
        {
            foreach (ITreeNodeExt2 node in _docProperties.RootNode.GetChilds(true))
            {
                if (node.UserData != null)
                {
                    PropertyInfo property = node.UserData as PropertyInfo;
                    if (property.CanRead && property.Name.CompareTo("StringHierarchy") == 0)
                    {
                        return node;
                    }
                }                
            }
            throw new System.InvalidOperationException();
        }
        
        /// <summary>
        /// Removes errors from every row, so only the latest validation result is shown.
        /// </summary>
        private void ClearErrors()
        {
            foreach (ITreeNodeExt2 node in _docProperties.RootNode.GetChilds(true))
            {
                node.RemoveErrors();
            }
        }
              
        /// <summary>
        /// Marks the StringHierarchy row when the model's hierarchy unique name is not a valid
        /// string hierarchy. The message shows the evaluated name, and the error then counts
        /// through OnDataManagerGetErrorsCount.
        /// </summary>
        private void ValidateContent(string uniqueName)
        {
            ClearErrors();
            if (!IsHierarchy())
            {
                GetEditedNode().AddError((int)ColumnId.Value, 
                    string.Format(Resources.Strings.ERROR_HIERARCHY_NOT_EXIST_NAME, EvaluateTypedString(ListModel.HierarchyUName)));
            }
        }

        /// <summary>
        /// Null gives an empty string. Any type other than Value is evaluated from FormulaUName,
        /// and a Value returns its Caption.
        /// </summary>
        private string EvaluateTypedString(TypedString value)
        {
            if (value == null)
            {
                return string.Empty;
            }

            if (value.Type != QuaneRa.Executor.ListObjectModel.ValueType.Value)
            {
                return CalculateFormula(value.FormulaUName);
            }
            else
            {
                return value.Caption;
            }            
        }
        
        /// <summary>
        /// Null when there is no data manager or list, or when the model is not a StringListModel.
        /// </summary>
        private StringListModel ListModel
        {
            get
            {
                if (_dataManager != null && _dataManager.List != null)
                {
                    return _dataManager.List.Model as StringListModel;
                }
                return null;
            }
        }
        
        private string CalculateFormula(string formula)
        {
            return _dataManager.ApplicationConnection.Parent.FormulaEvaluator.Calculate(formula, _dataManager.ListContext);
        }
        
        /// <summary>
        /// A plain value is checked as is. Otherwise its Value is evaluated as a formula in the
        /// list context, and the result is checked against the connection.
        /// </summary>
        private bool IsHierarchy()
        {
            var formula = ListModel.HierarchyUName.Type == ValueType.Value ?
                ListModel.HierarchyUName.Value : CalculateFormula(ListModel.HierarchyUName.Value);
            return ListPropertiesHelper.IsValidStringHierarchyUniqueName(_dataManager.ApplicationConnection, formula);
        }

        #region IEventCallback Members

        /// <summary>
        /// Commits an edit box change by passing the Value column's text to SetNode.
        /// </summary>
        public void NodeEdited(ITreeNodeExt2 node, int columnID)
        {
            SetNode(node, node.GetColumnText((int)ColumnId.Value));
        }
        
        /// <summary>
        /// Only rows with UserData, that is property rows, can be selected; group rows are refused.
        /// </summary>
        public bool SelectionChanging(ITreeNode newNode)
        {
            return newNode.UserData != null;
        }

        public void SelectionChanged(ITreeNode newNode)
        {
        }
      
        public IListBaseDocument Sender
        {
            set {}
        }
 
        public void ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {            
        }
               
        /// <summary>
        /// The remaining callbacks allow the action by returning true, or do nothing, unless noted.
        /// </summary>
        public bool DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            return true;
        }

        public void NodeAdded(ITreeNodeExt2 node)
        {
        }

        public bool NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;
            return true;
        }

        public void NodeDeleted(ITreeNodeExt2 node)
        {
        }

        public bool NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            return true;
        }

        public void NodeDropped(ITreeNodeExt2 node)
        {
        }

        public bool NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return true;
        }

        public bool NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return true;
        }

        public void NodeMoved(ITreeNodeExt2 node)
        {
        }

        public bool NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return true;
        }

        public bool ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return true;
        }

        public void ColumnSized(int idColumn)
        {            
        }

        public void ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = true;
        }

        public void ColumnSorted(int idColumn, SortOrder sortOrder)
        {            
        }

        public void ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = true;
        }

        public void BranchClosed(ITreeNode node)
        {
        }

        public void BranchClosing(ITreeNode node)
        {
        }

        public void BranchOpened(ITreeNode node)
        {
        }

        public void BranchOpening(ITreeNode node)
        {
        }

        /// <summary>
        /// Reports no dynamically loaded children.
        /// </summary>
        public int NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        public void NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
        {
        }

        public string NeedTooltip(ITreeNode node)
        {
            return string.Empty;
        }

        public void NodeDragged(ITreeNodeCollection nodes)
        {            
        }

        public IDataObject NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        public void NodeCheckStateChanged(ITreeNode node)
        {
        }

        /// <summary>
        /// Refuses pasting into the tree.
        /// </summary>
        public bool DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            return false;
        }

        /// <summary>
        /// Returns null, so no copy data is produced for a row.
        /// </summary>
        public IDataObject NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        #endregion
    }
}
