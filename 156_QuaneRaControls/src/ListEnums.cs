using System;

namespace QuaneRaControls
{
    /// <summary>
    /// enumeration for <see cref="IListViewTree.AttachCustomControl(ICustomControl)"/>
    /// </summary>
    public enum ControlPart { None, ColumnHeader, Node, ColumnItem, Caption, ToolBar, Header, Tree };

    #region ListView Behaviour

    /// <summary>
    /// enumeration for <see cref="IListViewBase.HyperLinkMode"/>
    /// </summary>
    public enum HyperLinkMode { None, Hover, Always };

    /// <summary>
    /// enumeration for <see cref="DocViewRelation"/>
    /// </summary>
    public enum DocViewRelation { DocIsShared, ViewIsRegistered };
    #endregion

    #region Node Behaviour

    /// <summary>
    /// Identifies which part of a node a mouse click hit.
    /// </summary>
    public enum ClickArea { None, Expand, CheckBox, Icon, NodeText };

    /// <summary>
    /// enumeration for the check state of a node
    /// </summary>
    public enum CheckboxState { Unchecked, SemiChecked, Checked };

    /// <summary>
    /// enumeration for <see cref="INodeCollection.NodesType"/>
    /// </summary>
    public enum CollectionType { SelectedNodes, LevelNodes, ChildNodes, ChildNodesMultiple, ChildNodesIndex, ChildNodesMultipleIndex, ChildNodesLevel, FoundNodes };

    #endregion

    #region Treeview
    /// <summary>
    /// enumeration for <see cref="IListViewTree.AddSubControl(ColumnType)"/>
    /// </summary>
    /// <remarks>
    /// With design constant of TextEditBox, ComboBox, ExtendedComboBox
    /// </remarks>
    public enum ColumnType
    {
        Text,
        StaticText,
        EditBox,
        EditBoxWithButton,
        PasswordEditBox,
        CheckBox,
        ComboBox,
        ComboBoxWithButton,
        ExtendedComboBox,
        ExtendedComboBoxWithButton,
        Button,
        BrowseButton,
        DateTimeSelector,
        NumericUpDown,
        ColorSelector,
        HyperLink,
        CustomControl,      // The Custom Control
        ComboBoxList = ComboBox,
        EditText = EditBox,
        Label = StaticText,
        Password = PasswordEditBox,
        String = Text,
        StringList = ComboBox,
        TextBox = EditBox,
        // The names the client forms (186) use.
        Combo = ComboBox,
        ctComboBox = ComboBox,
        ctEdit = EditBox,
        Standard = Text,
        Image = 17,
        // The names the client's panes (193) use.
        ButtonText = Button, Font = Text,
        // The names the client's task lists (169) use.
        Normal = Text, IMG = Image
    };

    #endregion


    #region ListDocument


    /// <summary>
    /// enumeration for <see cref="IEventCallbackExt2.DataDropping(ITreeNodeExt2, System.Windows.Forms.IDataObject)"/> and
    /// <see cref="IEventCallbackExt2.NodeDropping(ITreeNodeExt2, System.Windows.Forms.IDataObject)"/>
    /// </summary>
    public enum DragDropPosition { Before, Over, After };

    #endregion

    #region DesignModes

    /// <summary>
    /// Per the document interface only Internal is currently used.
    /// </summary>
    public enum DocDataMode { Internal, External, Data = Internal, ExternalManaged = External, Fill = Internal, Free = Internal, Object = Internal, ScrollData = Internal, Static = Internal, Edit = Internal, Client = Internal, Custom = External, Events = External, ddmManual = External, Local = Internal,
        // The name the client's task list (169) uses.
        UseUserData = Internal };

    /// <summary>
    /// Enumeration for <see cref="IListTreeDocument.NodeEditMode"/>
    /// </summary>
    [Flags()]
    public enum EditMode
    {
        /// <summary>
        /// Values are powers of two so modes combine; 2048 is unused.
        /// </summary>
        None = 0,
        NodeEdit = 1,
        ColumnEdit = 2,
        NodeAdd = 4,
        NodeDelete = 8,
        NodeDragIn = 16,
        NodeDragOut = 32,
        NodeMove = 64,
        AddAsChild = 128,
        AddParentInherit = 256,
        AddExternal = 512,
        AddAndEdit = 1024,
        NodeCopyAndMove = 4096,
        ContinueEditWhenInvalidate = 8192,
        TextBox_EscapeQuits = 16384,
        TextBox_ModeSwitch = 32768,
        UseOnlyWhenSubcontrolVisible = 65536,
        // A list of picked entries: the user may edit and delete them.
        Selection = NodeEdit | NodeDelete,
        // The names the client forms (186) use.
        Edit = NodeEdit,
        ClipboardCopy = 131072,
        SubControlEditOnly = 262144,
        TextEditOnly = 524288,
        Full = NodeEdit | ColumnEdit | NodeAdd | NodeDelete,
        // The names the client's panes (193) use: editing on, label and all-column editing, then
        // their own flags.
        EF_Enabled = NodeEdit, Label = NodeEdit, AllColumns = ColumnEdit,
        DL_RefreshOnChange = 131072, AT_Shortcuts = 262144, AlwaysEdit = 524288,
        // The names the client's task lists (169) use: nodes edited by F2 or double click, columns through their sub-controls.
        F2Key = NodeEdit, DoubleClick = NodeEdit, SingleF2 = NodeEdit, SubControls = ColumnEdit
    }

    #endregion

    /// <summary>
    /// Category names shown in the designer property grid; changing a string moves the property to
    /// another group.
    /// </summary>
    internal static class DesignerCategory
    {
        public const string Appearance = "Appearance";
        public const string SubControls = "SubControls";
        public const string Toolbar = "Toolbar";
        public const string Header = "Header";
        public const string Misc = "Misc";
        public const string SelectionCursor = "Selection & Cursor";
        public const string Columns = "Columns";
        public const string Behavior = "Behavior";
        public const string Caption = "Caption";
        public const string Editing = "Editing";
    }

    /// <summary>
    /// Selects which arrow shape a scroll or combo button draws.
    /// </summary>
    internal enum ArrowButton
    {
        Up,
        Down,
        Left,
        Right,
        Combo
    }
}
