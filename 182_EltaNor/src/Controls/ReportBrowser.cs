/*
 * Three report browser controls derived from ReportBrowserBase. Each wraps an inner list control,
 * a ListViewTree or a ListViewCombo, docked to fill and bound to the base's ListViewDocument, and
 * passes its border and appearance properties through to it. Handlers on the inner control turn
 * its events into base notifications. Opening a branch either enters the node's branch or reloads
 * the browser. A selection change raises an active-item change and, outside checkbox mode, a
 * selection change, while a check-state change raises a selection change only in checkbox mode.
 * ReportBrowserEx adds a toolbar with select-all and deselect-all commands, which is shown or
 * hidden on each reload.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuaneRaControls;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using EltaNor.Controls;
using EltaNor.Controls.Resources;


namespace EltaNor.Controls
{
  [ToolboxItem(true)]
    public class ReportBrowser : ReportBrowserBase
    {
        /// <summary>
        /// This flag is true only while SelectNode runs base.SelectNode, so
        /// OnEventSelectionChanging lets programmatic selections through even when
        /// Document.ReadOnlySelect blocks user selections.
        /// </summary>
        private bool _manualSelect=false;
        private ListViewTree _listView;

        [Category("Appearance")]
    [Description("Indicates style of list view's border.")]
    [DefaultValue(BorderStyle.FixedSingle)]
    [Browsable(true)]

        public BorderStyle BorderStyle
        {
            get { return _listView.BorderStyle; }
            set { _listView.BorderStyle = value; }
        }

        [DefaultValue(XPStyle.SystemDefault)]
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Indicates whether list view control uses XP-like appearance and if so " +
                     "what xp-style will be used.")]
        public XPStyle Appearance
        {
            get { return _listView.Appearance; }
            set { _listView.Appearance = value; }
        }

        [DefaultValue(SelectionMode.One)]
        [Browsable(false)]
        public SelectionMode SelectionMode
        {
            get { return _listView.SelectionMode; }
            set { _listView.SelectionMode = value; }
        }

        /// <summary>
        /// Exposes the inner tree through its interface so subclasses such as ReportBrowserEx can
        /// attach a toolbar and set image lists without touching the private field.
        /// </summary>
        protected IListViewTree ListView
        {
            get { return _listView; }
        }

        public ReportBrowser()
            : base(true, true)
        {
            _listView = new ListViewTree();
            _listView.UsedDocument = ListViewDocument;
            _listView.Caption = false;
            _listView.Dock = DockStyle.Fill;
            _listView.HorizontalScrollBar = false;
            _listView.BorderStyle = BorderStyle.FixedSingle;
            // This is the initial checkbox state; OnCheckboxSelectionModeChanged keeps it in step
            // with CheckboxSelectionMode afterwards.
            _listView.CheckBoxes = CheckboxSelectionMode;
            _listView.BorderColor = SystemColors.ControlDark;
            _listView.IconImageList = ImageManager.Singleton.ImageList;
            _listView.BranchOpening += OnEventBranchOpening;
            _listView.SelectionChanging += OnEventSelectionChanging;
            _listView.SelectionChanged += OnEventSelectionChanged;
            _listView.NodeCheckStateChanged += OnEventNodeCheckStateChanged;
            _listView.NodeDoubleClicked += OnEventNodeDoubleClicked;

            Controls.Add(_listView);
        }

        protected override void SelectNode(ITreeNode node)
        {
            // The finally block clears the flag even if base.SelectNode throws; a flag left set
            // would stop later user selection changes from being cancelled.
            try
            {
                _manualSelect = true;
                base.SelectNode(node);
            }
            finally
            {
                _manualSelect = false;
            }
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // Focus given to the browser is forwarded to the inner list, so keyboard input reaches
            // the control that shows the items.
            _listView.Focus();
            base.OnGotFocus(e);
        }

        protected override void OnCheckboxSelectionModeChanged(EventArgs e)
        {
            _listView.CheckBoxes = CheckboxSelectionMode;
            base.OnCheckboxSelectionModeChanged(e);
        }

       

        /// <summary>
        /// A node carrying UserData is entered with EnterBranch and the handler returns. A node
        /// with null UserData makes the whole browser reload without expanding the root.
        /// </summary>
        private void OnEventBranchOpening(object sender, ListControlCancelEventArgs e)
        {
            ITreeNode node = e.Node;
            if (node == null) return;

            if (node.UserData != null)
            {
                EnterBranch(node);
                return;
            }
            Reload(false);
        }

        private void OnEventSelectionChanging(object sender, ListControlCancelEventArgs e)
        {
            ITreeNode node = e.Node;
            if (node == null) return;

            if (!CheckboxSelectionMode && !_manualSelect && Document.ReadOnlySelect)
            {
                // Cancel the change if selection mode is one item and user tries to change 
                // the item (but not via Select* method!).
                e.CancelAction = true;
            }            
        }

        private void OnEventSelectionChanged(object sender, ListControlEventArgs e)
        {

        // The active item is reported on every selection change. In checkbox mode the selection
        // change itself comes from OnEventNodeCheckStateChanged instead, so it is not raised
        // twice.
        OnActiveItemChanged(EventArgs.Empty);

        if (!CheckboxSelectionMode)

        {

            OnSelectionChanged(EventArgs.Empty);

        }
        }

        private void OnEventNodeCheckStateChanged(object sender, ListControlEventArgs e)
        {
            if (CheckboxSelectionMode)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }


        public event EventHandler ActiveItemDoubleClick;

        protected virtual void OnActiveItemDoubleClick(EventArgs e)
        {
            // The delegate is copied to a local first, so a handler that unsubscribes between the
            // null check and the call cannot cause a null invocation.
            EventHandler handler = ActiveItemDoubleClick;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        private void OnEventNodeDoubleClicked(object sender, ListControlEventArgs e)
        {
            // The event is raised only when the double-clicked node's UserData is the current
            // ActiveItem. A double-click on any other node, or on one whose UserData is not a
            // NodeData, is ignored.
            ReportBrowserDocumentBase.NodeData activeNodeData = ActiveItem;
            if (activeNodeData != null && activeNodeData == e.Node.UserData as ReportBrowserDocumentBase.NodeData)
            {
                this.OnActiveItemDoubleClick(EventArgs.Empty);
            }
        }
    }
  [ToolboxItem(true)]
    public class ReportBrowserComboBox : ReportBrowserBase
    {
        private ListViewCombo _listViewCombo;

    [Category("Appearance")]
    [Description("Indicates style of list view's border.")]
    [Browsable(true)]
    [DefaultValue(BorderStyle.FixedSingle)]
        public BorderStyle BorderStyle
        {
            get { return _listViewCombo.BorderStyle; }
            set { _listViewCombo.BorderStyle = value; }
        }

    [Description("Indicates whether list view control uses XP-like appearance and if so " +
                  "what xp-style will be used.")]
    [DefaultValue(XPStyle.SystemDefault)]
    [Browsable(true)]
    [Category("Appearance")]
        public XPStyle Appearance
        {
            get { return _listViewCombo.Appearance; }
            set { _listViewCombo.Appearance = value; }
        }

       
        public ReportBrowserComboBox()
            : base(false, false)
        {
            // The combo starts in single selection without checkboxes, but
            // OnCheckboxSelectionModeChanged can still switch its checkboxes on later.
            _listViewCombo = new ListViewCombo();
            _listViewCombo.UsedDocument = ListViewDocument;
            _listViewCombo.Dock = DockStyle.Fill;
            _listViewCombo.SelectionMode = SelectionMode.One;
            _listViewCombo.CheckBoxes = false;
            _listViewCombo.IconImageList = ImageManager.Singleton.ImageList;
            _listViewCombo.BranchOpening += OnEventBranchOpening;
            _listViewCombo.SelectionChanged += OnEventSelectionChanged;
            _listViewCombo.NodeCheckStateChanged += OnEventNodeCheckStateChanged;

            Controls.Add(_listViewCombo);
        }

        public override void Reload(bool expandRoot = false)
        {
            // The combo's text is cleared before the base reload, so its edit field does not keep
            // showing the previous selection next to the reloaded items.
            _listViewCombo.Text = string.Empty;
            base.Reload(expandRoot);
        }

        protected override void OnGotFocus(EventArgs e)
        {
            _listViewCombo.Focus();
            base.OnGotFocus(e);
        }

        protected override void OnCheckboxSelectionModeChanged(EventArgs e)
        {
            _listViewCombo.CheckBoxes = CheckboxSelectionMode;
            base.OnCheckboxSelectionModeChanged(e);
        }

        

        /// <summary>
        /// This is the same branch logic as in ReportBrowser: a node with UserData is entered, and
        /// a node without it triggers a reload without expanding the root.
        /// </summary>
        private void OnEventBranchOpening(object sender, ListControlCancelEventArgs e)
        {
            ITreeNode node = e.Node;
            if (node == null) return;

            if (node.UserData != null)
            {
                EnterBranch(node);
                return;
            }
            Reload(false);
        }

        private void OnEventSelectionChanged(object sender, ListControlEventArgs e)
        {
            OnActiveItemChanged(EventArgs.Empty);
            if (!CheckboxSelectionMode)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }

        private void OnEventNodeCheckStateChanged(object sender, ListControlEventArgs e)
        {
            if (CheckboxSelectionMode)
            {
                OnSelectionChanged(EventArgs.Empty);
            }
        }
    }
   [ToolboxItem(true)]
   public class ReportBrowserEx : ReportBrowser, IListViewToolbar, ITreeItemToolbar
    {
        private System.Collections.Generic.List<ToolStripItem> _toolbarButtons;

        /// <summary>
        /// The implicit base constructor runs first, so the inner tree and its event wiring already
        /// exist when the toolbar is attached here.
        /// </summary>
        public ReportBrowserEx()
        {

            ToolbarBuilder builder = new ToolbarBuilder();
            _toolbarButtons = builder.CreateContainer();

            // Each button carries a CommandID value, which the list view later hands back to
            // OnCommand as itemCmd.
            builder.AddButton(CommandID.SelectAll, 423,
                              EltaNor.Controls.Resources.Strings.ReportBrowser_Tooltip_SelectAll);
            builder.AddButton(CommandID.DeselectAll, 300,
                              EltaNor.Controls.Resources.Strings.ReportBrowser_Tooltip_DeselectAll);

            ImageList imgList = ImageManager.Singleton.ImageList;


            ListView.MenuToolbarImageList = imgList ;

            ListView.IconImageList = imgList ;

            // This object is passed as the toolbar source, and the list view reads the buttons
            // through GetEnumerator and sends commands through OnCommand.
            ListView.AttachToolbar(this);
            ListView.ToolbarVisible = true;
        }

        public IEnumerator GetEnumerator()
        {
            return _toolbarButtons.GetEnumerator();
        }

        /// <summary>
        /// The values 0 and 1 must match the ids given to builder.AddButton, because OnCommand
        /// casts the raw integer back to this enum.
        /// </summary>
        private enum CommandID
        {
            SelectAll = 0,
            DeselectAll = 0x01,
        }

        /// <summary>
        /// An id that matches no case does nothing, and position is not used. The method returns
        /// true for every id.
        /// </summary>
        public bool OnCommand(int itemCmd, int position)
        {
            switch ((CommandID)itemCmd)
            {
                case CommandID.SelectAll:
                    SelectAllItems();
                    break;
                case CommandID.DeselectAll:
                    DeselectAllItems();
                    break;
            }
            return true;
        }

        #region Unimplemented ListView IListViewToolbar interfaces
        /// <summary>
        /// These setters drop the values passed to them, and RouteCommand always reports false.
        /// </summary>
        public ControlPart ControlPart { set { } }
        public ITreeNodeCollection Nodes { set { } }
        public bool RouteCommand
        {
            get { return false; }
        }
        public int ColumnID { set { } }
        #endregion // ListView IListViewToolbar Interface

        public override void Reload(bool expandRoot = false)
        {
            // The toolbar is shown only when the document allows selection changes. This is
            // checked again on every reload, before the base reload runs.
            ListView.ToolbarVisible = !Document.ReadOnlySelect;
            base.Reload(expandRoot);
        }
    }
}
