/*
 * Extends a list-view box with a tree of nodes and per-cell editors. Each cell's column type
 * decides what painting draws (a checkbox, color swatch, hyperlink or hosted control) and whether
 * clicks, double clicks or keys open a child editor over the cell: a text box, simple or extended
 * combo, date picker, numeric field, color picker or button. ShowEditingSubControl creates or
 * reuses that editor, fills it from the node and records the cell in _editingNode.
 * HideEditingSubControl reads the value back, validates it and writes it to the node, or cancels
 * the edit. Mouse, keyboard, drag-and-drop, context menu, toolbar or custom header control and
 * clipboard commands all work on the same selection and active-column state, and raise the events
 * declared at the top so callers can cancel or adjust each action.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Tools;
using QuaneRaControls.Common;
using QuaneRaControls.KeyMappings;
using QuaneRaControls.Styles;

namespace QuaneRaControls
{
    using Keys = System.Windows.Forms.Keys;

    /// <summary>
    /// The ListViewTree control has features like ListView, but have some extended features like columns, sub-controls, menu and toolbar.
    /// @n In fact the design of this control is implemented for special database use cases.
    /// </summary>
	public class ListViewTree : ListViewBox, IListViewTree, INodeContainer
	{
	    /// <summary>
	    /// Created once in the constructor with this control as owner and never replaced; the
	    /// InnerControls property hands out this same instance.
	    /// </summary>
	    private readonly InnerControls _innerControls;

        // Stack for special internal usage (circular replacing)
        private readonly Stack _innerCCStack;
        /// <summary>
        /// Holds the hyperlink color itself. HyperLinkColor reads and writes this brush's Color,
        /// and DrawNodeHyperLink paints active links with it, so the brush lives as long as the
        /// control.
        /// </summary>
        private readonly SolidBrush _brushHyperLink;

		/// <summary>
		/// Consulted by OnKeyDown for every key that none of its explicit cases handles; the
		/// command it returns decides whether the base class still sees the key.
		/// </summary>
		private readonly KeyMapping _keyMapping;

        // special sub-controls for editing a node
		private SubTextBox _innerTextBox;
        /// <summary>
        /// Created on first use by CreateInnerButton and shared by all Button, BrowseButton and
        /// "...WithButton" cells, so only one cell can show a button at a time.
        /// </summary>
        private SubButton _innerButton;
        /// <summary>
        /// The simple combo is bound to the private document below. The root children of that
        /// document are rebuilt from the node's combo items every time a ComboBox cell is opened.
        /// </summary>
        private ListViewCombo _innerSimpleCombo;
        private ListDocBase _innerSimpleComboDoc;
        /// <summary>
        /// The extended combo does not own its data; ShowEditingSubControl assigns the document
        /// supplied by the node for the cell each time it opens.
        /// </summary>
        private ListViewCombo _innerLVCombo;
		/// <summary>
		/// Date and numeric editors are created on their first edit and then kept as child
		/// controls, only hidden between edits.
		/// </summary>
		private SubDateTimePicker _innerDateTime; 
        private SubNumericUpDown _innerNumericUpDown;
        /// <summary>
        /// A new picker is created whenever a ColorSelector cell is opened while no picker is
        /// visible. It is shown at screen coordinates below the cell instead of being added to
        /// Controls.
        /// </summary>
        private SubColorPicker _innerColorPicker;
		/// <summary>
		/// Control supplied by the node for the CustomControl cell being edited. It is added to
		/// Controls when editing starts and removed on hide unless _innerCCStack still holds it for
		/// painting.
		/// </summary>
		private Control _innerCustomControl;

        // special sub controls for the control
        private CustomControl _customControl;

        // inner data
		private bool _allowColumnTree;
		/// <summary>
		/// Cell that currently has an open editor. It is set at the end of ShowEditingSubControl
		/// and read by HideEditingSubControl, whose ColumnID decides which editor's value is read
		/// back.
		/// </summary>
		private VisibleNode _editingNode;
		/// <summary>
		/// Copy of the last cell an editor was opened for. A repeated ShowEditingSubControl call
		/// for an equal cell returns true at once without rebuilding the editor;
		/// HideEditingSubControl and a dirty repaint reset it.
		/// </summary>
		private VisibleNode _oldEditingNode = null;

        // Special for menu support
        private ListViewLocalMenu _localMenu;
        /// <summary>
        /// Global menu data set by AttachContextMenu. ShowMenu fills its ControlPart, ColumnID and
        /// Nodes before each display whenever no single-node menu applies.
        /// </summary>
        private IListViewLocalMenu _menuData;

        // Toolbar support
        private ListViewToolbar _toolbar;
        /// <summary>
        /// Global toolbar data set by AttachToolbar. UpdateToolbar falls back to it whenever the
        /// selection is not exactly one node with its own toolbar.
        /// </summary>
        private IListViewToolbar _toolbarData;

        // image list for the toolbar buttons and context menu icons 
        private ImageList _imgListMenuToolbar;

        // Properties
        private bool _enableMenu;

		// drag-and-drop cursor
		private Cursor _dndCursorDefault;
        /// <summary>
        /// The up, down and up-down cursors are loaded in the constructor. The default one is only
        /// set through DragDropCursors, and OnGiveFeedback reverts to system cursors whenever the
        /// chosen cursor is null.
        /// </summary>
        private Cursor _dndCursorUp;
        private Cursor _dndCursorDown;
        private Cursor _dndCursorUpDown;

		// some inner data for drag and drop effects
        private Rectangle _dndRect;
        /// <summary>
        /// Brush used to erase the previously drawn drop marker. It is chosen on each erase: the
        /// row-line brush for a line marker when row lines are drawn, otherwise the style's restore
        /// brush.
        /// </summary>
        private Brush _dndBackBrush;
		/// <summary>
		/// Set when the marked row was active with column 0 selected, so erasing its rectangle
		/// marker also repaints selection and text.
		/// </summary>
		private bool _dndRestoreSelection;
		/// <summary>
		/// Static, so one value is shared by every instance. It names the control the drag
		/// currently hovers: it is set on drag enter and cleared on drag leave or Dispose.
		/// OnGiveFeedback, which runs in the drag source, uses it to hit-test rows and pick cursors
		/// from the target control.
		/// </summary>
		static private ListViewTree _dropTarget;

		/// <summary>
		/// In Hover mode the link is drawn by the mouse-move handlers; in Always mode DrawNodeExtra
		/// draws every enabled hyperlink cell with the link brush while painting.
		/// </summary>
		private HyperLinkMode _hyperLinkMode;
		private bool _underlineHyperLink;

        // Hyperlink support
		private VisibleNode _activeHyperLink;

        // edit by double click:
		private VisibleNode _nodeToEdit;
		/// <summary>
		/// The double-click flag and timer delay single-click editing. OnClick starts the timer and
		/// OnDoubleClick sets the flag; the tick opens the editor only if no double click arrived
		/// in between.
		/// </summary>
		private bool _wasDoubleClick;
        private Timer _dblClickTimer;
		/// <summary>
		/// Set in OnGotFocus when the pointer is inside the client area. OnMouseDown then does not
		/// count the press that gave focus as a second click on an already active cell, and resets
		/// the flag.
		/// </summary>
		private bool _focusedByMouseClick;
        /// <summary>
        /// Logical visibility of the toolbar and custom control. WorkingRectangle, the HeightOf...
        /// properties and UpdateHeader use it to reserve space; the custom control's flag follows
        /// its VisibleChanged event.
        /// </summary>
        private bool _toolbarVisible;
        private bool _customControlVisible;

        // node change validation
        private bool _nodeChangeValid;

        /// <summary>
        /// Set by DeleteNode for each item of the selection loop and copied into every NodeDeleting
        /// event args, so handlers can tell the first and the last node of a multi-node delete.
        /// </summary>
        private bool _isFirstDeleting;
        private bool _isLastDeleting;

		// full row select edit mode
		private bool _fullRowSelEdit;

	    /// <summary>
        /// Event occurs before a node can be edited. 
        /// @n This is the test state before editing a node. The user can stop editing the node by cancelling the action.
        /// </summary>
        public event EventHandler<ListControlTreeCancelEventArgs> NodeEditing;
        /// <summary>
        /// Event occurs after node data are changed.
        /// </summary>
		public event EventHandler<ListControlTreeEventArgs> NodeEdited;
		/// <summary>Raised for a key on the active node (the spreadsheet dialogs (172) use it); clearing DefaultAction stops the control's own handling.</summary>
		public event EventHandler<ListControlSpecialKeyDownEventArgs> NodeSpecialKeyDown;
        /// <summary>
        /// Event occurs after canceling editing a node.
        /// </summary>
        public event EventHandler<ListControlTreeEventArgs> NodeEditCanceled;
        /// <summary>
        /// Event occurs if user adds a new node to the tree. 
        /// @n The new node isn't added and the user can change some parameters for the new node.
        /// </summary>
        public event EventHandler<ListControlAddingEventArgs> NewNodeAdding;
        /// <summary>
        /// Event occurs after node is added to the tree.
        /// @n The user can change default initialized node data.
        /// </summary>
        public event EventHandler<ListControlEventArgs> NewNodeAdded;
        /// <summary>
        /// Event occurs before a node is deleted.
        /// @n This is the test state before deleting a node. The user can stop the deletion action by cancelling it.
        /// </summary>
        public event EventHandler<ListControlDeletingEventArgs> NodeDeleting;
        /// <summary>
        /// Event occurs after a node is deleted.
        /// @n The user can delete associated node data.
        /// </summary>
        public event EventHandler<ListControlEventArgs> NodeDeleted;
        /// <summary>
        /// Event occurs after button click of a sub-button control.
        /// </summary>
		public event EventHandler<ListControlTreeEventArgs> ButtonSubControlClick;
        /// <summary>
        /// Event occurs if node change validation is enabled.
        /// @n During node edit process the change argument to the new value is given to execute an deeper user validation of the new value.</summary>
		public event EventHandler<ListControlValidateEventArgs> ValidateNodeChange;
        /// <summary>
        /// Event occurs if drag-and-drop functionality is enabled and a node is about to drop.
        /// </summary>
        public event EventHandler<ListControlDropEventArgs> NodeDropping;
        /// <summary>
        /// Event occurs if drag-and-drop functionality is performed and nodes are about to drop.
        /// </summary>
        public event EventHandler<ListControlDropEventArgs> DataDropping;
        /// <summary>
        /// Event occurs after drag-and-drop functionality is successfully performed and nodes where dropped.
        /// </summary>
        public event EventHandler<ListControlEventArgs> NodeDropped;
        /// <summary>
        /// Event occurs before a node is copied to the clipboard to give user a possibility to add more information or to stop the copy action.
        /// </summary>
        public event EventHandler<ListControlCopyEventArgs> NodeCopying;
        /// <summary>
        /// Event occurs before a node is pasted from the clipboard to give user a possibility to add more information or to stop the paste action.
        /// </summary>
        public event EventHandler<ListControlPasteEventArgs> DataPasting;

        /// <summary>
        /// The Fire... helpers below raise the public events only when a handler is attached. For
        /// the cancellable ones, the result is true with no handler and otherwise the negation of
        /// CancelAction after all handlers have run on the same args.
        /// </summary>
        internal void FireNodeEdited(ListControlTreeEventArgs e)
        {
            if (NodeEdited != null)
                NodeEdited(this, e);
        }

        /// <summary>
        /// Called before a new node is created. A false result tells the caller not to add the
        /// node.
        /// </summary>
        internal bool FireNewNodeAdding(ListControlAddingEventArgs e)
        {
            bool result = true;

            if (NewNodeAdding != null)
            {
                NewNodeAdding(this, e);
                result = !e.CancelAction;
            }
            return result;
        }

        internal void FireNewNodeAdded(ListControlEventArgs e)
        {
            if (NewNodeAdded != null)
                NewNodeAdded(this, e);
        }

        /// <summary>
        /// recursive is only overwritten when a handler exists; with no handler the caller's value
        /// is kept and the delete goes ahead.
        /// </summary>
        internal bool FireNodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            bool result = true;

            if (NodeDeleting != null)
            {
                var e = new ListControlDeletingEventArgs(node, _isFirstDeleting, _isLastDeleting);
                NodeDeleting(this, e);
                recursive = e.MakeRecursive;
                result = !e.CancelAction;
            }
            return result;
        }

        internal void FireNodeDeleted(ITreeNodeExt2 node)
        {
            if (NodeDeleted != null)
                NodeDeleted(this, new ListControlEventArgs(node));
        }

        private void FireButtonSubControlClick(ListControlTreeEventArgs e)
        {
            if (ButtonSubControlClick != null)
                ButtonSubControlClick(this, e);
        }

        /// <summary>
        /// Used by the node's validation during IsNodeChangeValid. A cancelling handler makes the
        /// edited value invalid, which keeps the editor open in continue-edit mode.
        /// </summary>
        internal bool FireValidateNodeChange(ListControlValidateEventArgs e)
        {
            bool result = true;

            if (ValidateNodeChange != null)
            {
                ValidateNodeChange(this, e);
                result = !e.CancelAction;
            }
            return result;
        }

        /// <summary>
        /// Raised on drag-over moves that change the marker. It only decides whether the target may
        /// be asked about the drop; the effect itself comes from CanDropNodes.
        /// </summary>
        private bool FireNodeDropping(ListControlDropEventArgs e)
        {
            bool result = true;

            if (NodeDropping != null)
            {
                NodeDropping(this, e);
                result = !e.CancelAction;
            }
            return result;
        }

        /// <summary>
        /// Raised once at drop time. A cancel here stops DropNodes and NodeDropped.
        /// </summary>
        private bool FireDataDropping(ListControlDropEventArgs e)
        {
            bool result = true;

            if (DataDropping != null)
            {
                DataDropping(this, e);
                result = !e.CancelAction;
            }
            return result;
        }

        private void FireNodeDropped(ListControlEventArgs e)
        {
            if (NodeDropped != null)
                NodeDropped(this, e);
        }

        /// <summary>
        /// Returns null when no handler is attached; otherwise it returns whatever NodeData the
        /// handlers left in the args.
        /// </summary>
        internal IDataObject FireNodeCopying(ITreeNodeExt2 node)
        {
            IDataObject result = null;

            if (NodeCopying != null)
            {
                var e = new ListControlCopyEventArgs(node);
                NodeCopying(this, e);
                result = e.NodeData;
            }
            return result;
        }

        /// <summary>
        /// Lets handlers veto a paste of the given clipboard data onto the node.
        /// </summary>
        internal bool FireDataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            bool result = true;

            if (DataPasting != null)
            {
                var e = new ListControlPasteEventArgs(node, data);
                DataPasting(this, e);
                result = !e.CancelAction;
            }
            return result;
        }

        /// <summary>
        /// Create an instance of the ListViewTree control.
        /// </summary>
        public ListViewTree()
			: this(null)
		{}

        /// <summary>
        /// Create an instance of the ListViewTree control using a tree document.
        /// </summary>
        /// <param name="document"></param>
		public ListViewTree(ListDocTree document)
			: base(document)
		{
		    // These defaults match the DefaultValue attributes on the corresponding properties
		    // (toolbar hidden, hover links, underline on, full-row edit off), so the designer does
		    // not serialize them.
		    _toolbarVisible = false;
			_allowColumnTree = false;
			_hyperLinkMode = HyperLinkMode.Hover;
			_brushHyperLink = new SolidBrush(ListViewDefaults.HyperlinkColor);
			_underlineHyperLink = true;
			_fullRowSelEdit = false;

		    _localMenu = null;
		    _menuData = null;

            _toolbar = null;
		    _toolbarData = null;
            // Starts as an empty, non-null list; AttachToolbar throws if the property has been set
            // to null before the first toolbar is created.
            _imgListMenuToolbar = new ImageList();

		    _innerCCStack = new Stack();
		    _enableMenu = true;
		    _innerControls = new InnerControls(this);

		    _keyMapping = new KeyMapping(this);

		    // The drag cursors are loaded by resource file name; the default cursor is left unset
		    // here.
		    _dndCursorUp = ResourceManager.LoadCursor(@"dragdrop_up.cur");
		    _dndCursorDown = ResourceManager.LoadCursor(@"dragdrop_down.cur");
		    _dndCursorUpDown = ResourceManager.LoadCursor(@"dragdrop_updown.cur");
		    _dndRect = Rectangle.Empty;

		    // The interval is the system double-click time plus 100 ms, so the tick comes only
		    // after a second click of a double click would have arrived. For example, with a 500
		    // ms double-click time the editor opens 600 ms after the click.
		    _dblClickTimer = new Timer {Interval = SystemInformation.DoubleClickTime + 100};
		    _dblClickTimer.Tick += DoubleClickTimer_Tick;

		    // True means no failed validation is pending. A false value blocks HideAllSubControl
		    // and clicks elsewhere while an edit box is open.
		    _nodeChangeValid = true;
		}

        /// <see cref="M:System.Windows.Forms.Control.Dispose(System.Boolean)" />
        protected override void Dispose(bool disposing)
        {
            // Clears the static drop target if it points here, so another instance's
            // OnGiveFeedback does not hit-test a disposed control.
            if (disposing)
            {
                if (_dropTarget == this)
                    _dropTarget = null;

                // The image list is detached before the menu and toolbar are disposed, so they
                // drop their reference to the list exposed by MenuToolbarImageList.
                if (_localMenu != null)
                {
                    _localMenu.ImageList = null;
                    _localMenu.Dispose();
                    _localMenu = null;
                }
                if (_toolbar != null)
                {
                    _toolbar.ImageList = null;
                    _toolbar.Dispose();
                    _toolbar = null;
                }
                // Unhooked and set to null; OnClick checks for null and then opens the editor
                // directly instead of starting the timer.
                if (_dblClickTimer != null)
                {
                    _dblClickTimer.Tick -= DoubleClickTimer_Tick;
                    _dblClickTimer.Dispose();
                    _dblClickTimer = null;
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Provides access to the inner controls collection.
        /// </summary>
        [Browsable(false)]
        public InnerControls InnerControls
        {
            get {return _innerControls;}
        }

        /// <summary>
        /// Indicate whether sub-columns can have sub-nodes.
        /// </summary>
        [Browsable(false)]
        [System.ComponentModel.DefaultValue(false)]
        public override bool AllowSubColumns
        {
            get { return _allowColumnTree; }
            set {_allowColumnTree = value;}
        }

        /// <summary>
        /// Gets or sets the control style.
        /// </summary>
        /// <remarks>
        /// @copydetails Torvodex::ListControls::XPStyle
        /// </remarks>
        public override XPStyle Appearance
        {
            get {return base.Appearance;}
            set
            {
                // A style change first cancels an open edit with Escape semantics so no value is
                // written, then hides every editor before passing the style on to the extended
                // combo.
                base.Appearance = value;
                if (_editingNode != null)
                    HideEditingSubControl(Keys.Escape);
                HideAllSubControl();

                if (_innerLVCombo != null)
                    _innerLVCombo.Appearance = value;
            }
        }

        /// <summary>
        /// Gets or sets the kind of border that is drawn around a control.
        /// </summary>
        /// <returns>[in,out]The border style for a control.</returns>
        /// <exception cref="T:System.ComponentModel.InvalidEnumArgumentException">The assigned value is not one of the <see cref="T:System.Windows.Forms.BorderStyle"/> values.</exception>
        public override BorderStyle BorderStyle
        {
            set
            {
                // The border changes the client area, so the toolbar or custom control bounds are
                // recomputed.
                base.BorderStyle = value;

                UpdateToolbarOrCustomControlRectangle();
            }
        }

        /// <summary>
        /// Indicate whether selection mark is over entire row.
        /// </summary>
        /// <remarks>
        /// @image html FullRowSelect.png Cells can't selected, changed individually.
        /// If the focused cell is changed, all cell rectangles belongs to the focused node are selected.
        /// </remarks>
		[System.ComponentModel.Description("Indicate whether selection mark is over entire row.")]
        [System.ComponentModel.DefaultValue(false)]
        [Browsable(true)]
		[System.ComponentModel.Category("Selection & Cursor")]
		public override bool FullRowSelect
		{
			set
			{
				// Turning full-row select on closes an open editor first. With Keys.None, edit-box
				// text is committed and every other editor type is cancelled.
				if (value)
					HideEditingSubControl(Keys.None);

				base.FullRowSelect = value;
			}
		}

        /// <summary>
        /// Enables ability to edit cells in full-row select mode
        /// </summary>
		[Browsable(true)]
        [System.ComponentModel.Description("Enables ability to edit cells in full-row select mode")]
        [System.ComponentModel.DefaultValue(false)]
		[System.ComponentModel.Category("Selection & Cursor")]
		public bool FullRowSelectEdit
		{
			get
			{
				return _fullRowSelEdit;
			}
			set
			{
				// Turning full-row edit off moves the active column back to the root column;
				// ActivateColumn maps ID 0 to the root column's ID.
				_fullRowSelEdit = value;
				if (!value)
					ActivateColumn(0);
			}
		}

        /// <summary>
        /// Determines the mode of drawing hyperlink sub-control.
        /// </summary>
		[System.ComponentModel.Description("Determines the mode of drawing hyperlink sub-control.")]
        [System.ComponentModel.DefaultValue(HyperLinkMode.Hover)]
        [Browsable(true)]
		[System.ComponentModel.Category("Appearance")]
		public HyperLinkMode HyperLinkMode
		{
			get
			{
				return _hyperLinkMode;
			}
			set
			{
				// Only a real change marks the view dirty and repaints; assigning the same mode
				// does nothing.
				if (value != _hyperLinkMode)
				{
					_hyperLinkMode = value;
					DirtyView = true;
					InvalidateIfRedraw();
				}
			}
		}

        /// <summary>
        /// Determines the color used for drawing an active hyperlink sub-control.
        /// </summary>
        /// <remarks>
        /// The default color is blue.
        /// </remarks>
		[System.ComponentModel.Description("Determines the color used for drawing an active hyperlink sub-control.")]
		[System.ComponentModel.Category("Appearance")]
        [Browsable(true)]
		public Color HyperLinkColor
		{
			get
			{
				return _brushHyperLink.Color;
			}
			set
			{
				if (value != _brushHyperLink.Color)
				{
					_brushHyperLink.Color = value;
					DirtyView = true;
					InvalidateIfRedraw();
				}
			}
		}

		/// <summary>
		/// The designer finds this pair by name: the color is written only when it differs from the
		/// library default, and Reset restores that default and repaints.
		/// </summary>
		private bool ShouldSerializeHyperLinkColor()
		{
			return _brushHyperLink.Color != ListViewDefaults.HyperlinkColor;
		}

		private void ResetHyperLinkColor()
		{
			_brushHyperLink.Color = ListViewDefaults.HyperlinkColor;
			DirtyView = true;
			InvalidateIfRedraw();
		}

        /// <summary>
        /// Determines whether the text of active hyperlink sub-control will be underlined.
        /// </summary>
		[System.ComponentModel.Description("Determines whether the text of active hyperlink sub-control will be underlined.")]
        [Browsable(true)]
		[System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
		public bool UnderlineHyperLink
		{
			get
			{
				return _underlineHyperLink;
			}
			set
			{
				if (value != _underlineHyperLink)
				{
					_underlineHyperLink = value;
					DirtyView = true;
					InvalidateIfRedraw();
				}
			}
		}

        /// <summary>
        /// Gets the control of the active sub-control.
        /// </summary>
        /// <value>Returns <b>null</b> if the current active node has no sub-control in the active cell rectangle.</value>
        [Browsable(false)]
		public Control ActiveSubControl 
		{
            get
            {
                // Only the text and combo editors are reported here; button, date, numeric and
                // custom editors are returned only by ActiveSubControlInt. The editor is chosen by
                // column type, so it may be hidden or still null if it was never created.
                var col = ActiveColumnID;
                var node = ActiveNode as ITreeNodeExt2;
                if (node != null && col != -1)
                {
                    switch (node.GetColumnType(col))
                    {
                        case ColumnType.ExtendedComboBox:
                        case ColumnType.ExtendedComboBoxWithButton:
                            return _innerLVCombo;
                        case ColumnType.ComboBox:
                        case ColumnType.ComboBoxWithButton:
                            return _innerSimpleCombo;
                        case ColumnType.EditBox:
                        case ColumnType.EditBoxWithButton:
                        case ColumnType.PasswordEditBox:
                            return _innerTextBox;
                    }
                }
                return null;
            }
		}

        /// <see cref="ListViewBase.Caption" />
		public override bool Caption
		{
			set
			{
				// The caption's height moves the toolbar's top edge, which is placed at
				// CaptionControl.Bottom, so the bounds are recomputed. The getter reports the
				// caption control's actual visibility rather than a stored flag.
				base.Caption = value;
                UpdateToolbarOrCustomControlRectangle();
            }
			get { return CaptionControl.IsVisible; }
		}

        /// <summary>
        /// Indicate whether Toolbar is visible.
        /// </summary>
        [System.ComponentModel.Description("Indicate whether Toolbar is visible.")]
        [Browsable(true)]
        [System.ComponentModel.Category("Toolbar")]
        [System.ComponentModel.DefaultValue(false)]
        public bool ToolbarVisible
        {
            get
            {
                // Reading gives false when no toolbar is attached, while writing without
                // AttachToolbar throws.
                if (_toolbar == null)
                    return false;

                return _toolbarVisible;
            }
            set
            {
                if (_toolbar == null) 
                    throw new InvalidOperationException("Toolbar instance not valid.");

                // Showing or hiding changes the working rectangle's height, so visible nodes are
                // recomputed and the header divider is updated. Bounds and buttons only need
                // refreshing when the toolbar becomes visible.
                if (_toolbarVisible != value)
                {
                    _toolbarVisible = value;
                    _toolbar.Visible = _toolbarVisible;
                    DirtyVisibleNodes = true;
                    UpdateHeader();

                    if (value)
                    {
                        UpdateToolbarOrCustomControlRectangle();
                        UpdateToolbar();
                    }
                    InvalidateIfRedraw();
                }
            }
        }

        /// <summary>
        /// Determines whether toolbar and its buttons are enabled or disabled.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [System.ComponentModel.Category("Toolbar")]
        [System.ComponentModel.Description("Determines whether toolbar and its buttons are enabled or disabled.")]
        [Browsable(true)]
		public bool EnableToolbar
		{
			get
			{
                // Reports true when no toolbar exists, matching DefaultValue(true); the setter is
                // ignored until a toolbar is attached.
                if (_toolbar == null)
                    return true;
                return _toolbar.Enabled;
            }
			set
			{
                if (_toolbar != null)
                    _toolbar.Enabled = value;
            }
		}

        /// <summary>
        /// Written by the designer only when a toolbar exists and is disabled.
        /// </summary>
        private bool ShouldSerializeEnableToolbar()
        {
            return _toolbar != null && !_toolbar.Enabled;
        }

        private void ResetEnableToolbar()
        {
            if (_toolbar != null)
                _toolbar.Enabled = true;
        }

        /// <summary>
        /// Represents the image list used to search for icons assigned to listview toolbar buttons or context menu items.
        /// </summary>
        [DefaultValue(null)]
        [System.ComponentModel.Description("Represents the image list used to search for icons assigned to listview toolbar buttons or context menu items.")]
        [Browsable(true)]
        [System.ComponentModel.Category("Appearance")]
        public ImageList MenuToolbarImageList
        {
            // Assigning a new list after AttachToolbar does not reach the existing toolbar, which
            // keeps the list it got on attach.
            get {return _imgListMenuToolbar;}
            set
            {
                _imgListMenuToolbar = value;
            }
        }

        /// <summary>
        /// Determines whether context menu is displayed for list view and its parts.
        /// </summary>
        [System.ComponentModel.Description("Determines whether context menu is displayed for list view and its parts.")]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        [Browsable(true)]
        public bool EnableContextMenu
        {
            get { return _enableMenu; }
            set { _enableMenu = value; }
        }

        /// <summary>
        /// The image list control, from which node and inner control images are taken.
        /// </summary>
        [DefaultValue(null)]
        [System.ComponentModel.Category("SubControls")]
        [Browsable(true)]
        [System.ComponentModel.Description("The image list control, from which node and inner control images are taken.")]
        public override ImageList IconImageList
        {
            get
            {
                return base.IconImageList;
            }
            set
            {
                // Forwarded to the combo editors that already exist. Combos created later copy the
                // list in CreateInnerComboBox and CreateInnerExtendedCombo.
                base.IconImageList = value;
                if (_innerSimpleCombo != null)
                    _innerSimpleCombo.IconImageList = value;
                if (_innerLVCombo != null)
                    _innerLVCombo.IconImageList = value;
            }
        }

        /// <summary>
        /// The cursors for the drag-and-drop operation are exposed by this property.
        /// </summary>
        [Browsable(false)]
        public Cursor[] DragDropCursors
        {
            get
            {
                // Returns null at design time. Otherwise it returns a new four-element array in
                // the order default, up, down, up-down, the same order the setter expects.
                // Assigning null is ignored and any length other than four throws.
                if (this.DesignMode)
                    return null;

                var list = new Cursor[4];
                list[0] = _dndCursorDefault;
                list[1] = _dndCursorUp;
                list[2] = _dndCursorDown;
                list[3] = _dndCursorUpDown;
                return list;
            }
            set
            {
                if (value == null)
                    return;

                if (value.Length != 4)
                    throw new ArgumentOutOfRangeException();

                _dndCursorDefault = value[0];
                _dndCursorUp = value[1];
                _dndCursorDown = value[2];
                _dndCursorUpDown = value[3];
            }
        }

        /// <summary>
        /// Never serialized and Reset does nothing, so the cursors can only be replaced from code
        /// at run time.
        /// </summary>
        private bool ShouldSerializeDragDropCursors()
        {
            return false;
        }

        private void ResetDragDropCursors()
        {}

        internal IListViewToolbar ToolbarData
        {
            get {return _toolbarData;}
        }

		/// <summary>
		/// Gives access to the hot key mapping object.
		/// </summary>
		[Browsable(false)]
		public KeyMapping KeyMapping
		{
			get {return _keyMapping;}
		}

		private Control ActiveSubControlInt
		{
			// Adds the button, date, numeric and custom editors to what ActiveSubControl reports.
			// HideSubControl uses it to find the editor for the active cell's column type.
			get 
			{
				var result = ActiveSubControl;
				if (result != null)
					return result;

			    var node = ActiveNode as ITreeNodeExt2;
				var col = ActiveColumnID;
				if (node == null || col == -1)
					return null;

                switch (node.GetColumnType(col))
                {
                    case ColumnType.BrowseButton:
                    case ColumnType.Button:
                        return _innerButton;
                    case ColumnType.DateTimeSelector:
                        return _innerDateTime;
                    case ColumnType.NumericUpDown:
                        return _innerNumericUpDown;
                    case ColumnType.CustomControl:
                        return _innerCustomControl;
                }
				return null;
			}
		}

        /// <summary>
        /// These internal accessors let other library classes reach the editors created on demand;
        /// each returns null until its editor is first needed.
        /// </summary>
        internal ListViewCombo InnerLVCombo
        {
            get { return _innerLVCombo; }
        }

        internal ListViewCombo InnerSimpleCombo
        {
            get {return _innerSimpleCombo;}
        }

        internal ListDocBase InnerSimpleComboDoc
        {
            get {return _innerSimpleComboDoc;}
        }

        internal SubButton InnerButton
        {
            get { return _innerButton; }
        }

		/// <see cref="M:System.Windows.Forms.Control.OnPaint(System.Windows.Forms.PaintEventArgs)"/>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Painting is skipped while redraw is suspended, or when the clip area lies completely
			// outside WorkingRectangle.
			if (!Redraw)
				return;

			if (!e.Graphics.VisibleClipBounds.IntersectsWith(WorkingRectangle))
				return;

			// Visible nodes are suspended for the paint and resumed at the end. DirtyView is read
			// before base painting, and only when it was set are the cached custom controls
			// released afterwards.
			VNodes.Suspend();
			var dirty = DirtyView;

			base.OnPaint(e);


			if (dirty)
			{
				// On a dirty repaint every cached custom control is unhooked and removed.
				// DrawNodeExtra pushes and re-adds the controls that were drawn in this pass, so
				// controls of rows scrolled away leave Controls. _oldEditingNode is cleared so the
				// next edit request rebuilds its editor.
				while (_innerCCStack.Count > 0)
				{
					var ctrl = _innerCCStack.Pop() as Control;
					ctrl.GotFocus -= InnerCustomControl_GotFocus;
					Controls.Remove(ctrl);
				}
				_oldEditingNode = null;
			}
		    // Runs after every paint that gets this far, hiding editors whose type no longer
		    // matches the active cell.
		    ValidateSubcontrolsOfActiveNode();

			VNodes.Resume(false);
		}

        /// <see cref="T:QuaneRaControls.ListViewBase.DrawSpecialOverrides" />
        protected override void DrawSpecial(Graphics g, VisibleNode vn, IColumnNode column, ref Rectangle rect)
        {
            // If the visible node has an error for the column (the root column when column is
            // null), the icon is drawn 3 px in from the left and rect is narrowed by its width
            // plus 3. For example, a 16 px icon moves the text 19 px to the right.
            IColumnNode pColumn = column ?? RootColumn[0];

            Error error;
            if (!vn.Errors.TryGet(pColumn.ID, out error)) return;

            error.Location = new Point(rect.X + 3, rect.Y);
            error.OnPaint(g);
            rect.X += error.ImageSize.Width + 3;
            rect.Width -= (error.ImageSize.Width + 3);
        }

        /// <see cref="T:QuaneRaControls.ListViewBase.DrawCellOverrides" />
        internal override bool DrawNodeExtra(Graphics g, TreeNodeExt node, ColumnNode column, ref Rectangle rect)
        {
            // Returns false when the cell content is fully drawn here (active hyperlinks in Always
            // mode and custom-control cells). Returns true when the caller should still draw the
            // text in the possibly narrowed rect.
            bool enabled = IsNodeEnabled(node, column != null ? column.ID : 0);
            var node2 = node as TreeNodeExt2;

            switch (node2.GetColumnType(column.ID))
            {
                case ColumnType.CheckBox:
                    // get the size of dynamic images
                    Size imgSize = VNodes.CheckBoxImageSize;
                    // calculate the x-position level
                    int imgX;
                    // Left alignment puts the box 1 px inside the cell and right alignment 1 px
                    // from the right edge; centring uses integer halves. For example, a 100 px
                    // cell at x=0 with a 13 px box gives 0 + 50 - 6 = 44. Vertically the box is
                    // centred in the row height plus one.
                    if (column.ItemAlignment == HorizontalAlignment.Left)
                    {
                        imgX = rect.Left + 1;
                    }
                    else if (column.ItemAlignment == HorizontalAlignment.Right)
                    {
                        imgX = rect.Right - imgSize.Width - 1;
                    }
                    else
                    {
                        imgX = rect.Left + rect.Width / 2 - (imgSize.Width / 2);
                    }
                    VisibleNode vn = VNodes.Get(node);
                    // A new InnerCheckBox is built for each paint and reads its state from the
                    // node through CheckStateProvider, so it keeps no state of its own; the text
                    // rect then starts after the box.
                    var cb = new InnerCheckBox(vn, new CheckStateProvider(node2, column.ID));
                    cb.Location = new Point(imgX, rect.Top + ( RowHeight + 1 - imgSize.Height ) / 2);
                    ActiveStyle.DrawCheckBox(g, cb);
                    rect.X += imgSize.Width;
                    rect.Width -= imgSize.Width;
                    break;
                case ColumnType.ColorSelector: // display the color selection
                    if (enabled)
                    {
                        // The swatch is inset 2 px, height-4 wide and height-5 tall. For example,
                        // a 20 px row gives a 16x15 box at (left+2, top+2), and the text rect then
                        // starts 18 px further right. Disabled cells get no swatch.
                        var rectBox = new Rectangle(rect.Left + 2, rect.Top + 2, rect.Height - 4, rect.Height - 5);
                        g.FillRectangle(new SolidBrush(node2.GetColorComboSelection(column.ID)), rectBox);
                        g.DrawRectangle(SystemPens.GrayText, rectBox);
                        rect.X = rect.X + rectBox.Width + 2;
                        rect.Width = rect.Width - rectBox.Width - 2;
                    }
                    break;
                case ColumnType.HyperLink: // display the hyperlink
                    // The visible node's ColumnID is switched to this column because
                    // DrawNodeHyperLink takes the column from it, and it is restored afterwards so
                    // the node's own column is not changed by painting.
                    if (_hyperLinkMode == HyperLinkMode.Always)
                    {
                        if (enabled)
                        {
                            VisibleNode vn1 = VNodes.Get(node);
                            int colIDTmp = vn1.ColumnID;
                            vn1.ColumnID = column.ID;
                            DrawNodeHyperLink(g, vn1, true, rect);
                            vn1.ColumnID = colIDTmp;
                            return false;
                        }
                    }
                    break;
                case ColumnType.CustomControl:
                    // Each visible custom control is pushed onto _innerCCStack and added to
                    // Controls once; the Contains check stops duplicates across repaints. It is
                    // then laid over the cell and sent behind the other child controls. The false
                    // result means no text is drawn for a custom-control cell, enabled or not.
                    if (enabled)
                    {
                        Control cc;
                        bool visible;
                        node2.GetCustomSubControl(column.ID, out cc, out visible);
                        if (visible)
                        {
                            if (!_innerCCStack.Contains(cc))
                            {
                                _innerCCStack.Push(cc);
                                cc.GotFocus += InnerCustomControl_GotFocus;
                                Controls.Add(cc);
                            }
                            cc.Location = rect.Location;
                            cc.Size = rect.Size;
                            cc.Visible = true;
                            cc.SendToBack();
                            cc.Invalidate();
                        }
                        else
                        {
                            cc.Visible = false;
                            cc.Invalidate();
                        }
                    }
                    return false;
            }
            return true;
        }

        /// <see cref="T:QuaneRaControls.ListViewBase.DrawSelectionOverrides" />
        internal override bool DrawSelection(Graphics g, TreeNode node, ColumnNode column, bool forced, ref Rectangle rect)
        {
            // The result, named cutted, tells DrawNodeExtra to call DrawSubControl next. The
            // switch only applies to the active cell of an active column. For combo, button,
            // hyperlink and custom-control cells nothing is drawn unless forced: DrawSubControl
            // then shows the editor and calls back with forced set only when no editor could be
            // shown.
            bool cutted = false;

            if (node.Active && column.Active)
            switch (((ITreeNodeExt2) node).GetColumnType(column.ID))
            {
                case ColumnType.ComboBox:
                case ColumnType.ComboBoxWithButton:
                case ColumnType.ExtendedComboBox:
                case ColumnType.ExtendedComboBoxWithButton:
                case ColumnType.Button:
                case ColumnType.HyperLink:
                case ColumnType.CustomControl:
                    if (forced == false) return true;
                    break;
                case ColumnType.DateTimeSelector:
                case ColumnType.ColorSelector:
                    // The selection stops 15 px short of the right edge; DrawSubControl draws the
                    // 15 px arrow button there.
                    rect.Width = rect.Width - 15;
                    cutted = true;
                    break;
                case ColumnType.NumericUpDown:
                    cutted = true;
                    break;
                case ColumnType.BrowseButton:
                    // if the node has no text, then don't draw an active border
                    if (((ITreeNodeExt2) node).GetColumnText(column.ID).Length == 0)
                        return true;
                    cutted = true;
                    break;
                case ColumnType.EditBoxWithButton:
                    cutted = true;
                    break;
            }

            base.DrawSelection(g, node, column, forced, ref rect);

            return cutted;
        }

        /// <see cref="T:QuaneRaControls.ListViewBase.DrawCellOverrides" />
        internal override void DrawNodeExtra(Graphics g, TreeNode node, ColumnNode column, Rectangle rect)
        {
            // Paints one cell in this order: selection, active frame, sub-control, extra content
            // and finally text. rect2 keeps the full rectangle because DrawSelection may shrink
            // rect by 15 px, while the button and arrow are placed from the full width.
            Rectangle rect2 = rect;     // Rectangle for editing the node
            bool doDraw = true;
            bool cutted = false;

            // use the root column if no column is available
            if (column == null)
                column = (ColumnNode)RootColumn[0];

            // Draw selection ?
            if (IsNodeSelected(node, 0))
                cutted = DrawSelection(g, node, column, false, ref rect);

            // Draw node border	
            if (node.Active)
            {
                // The active frame goes around the active column's cell, or around every cell of
                // the active row in full-row mode.
                if (column.Active || FullRowSelect)
                    ActiveStyle.DrawActiveNodeFrame(g, new DrawInfo(this, node, column), rect);
            }

            // DrawSelection only runs for selected nodes, so sub-controls are shown only on a
            // selected, active cell of an active column.
            if (cutted)
                doDraw = DrawSubControl(g, node as TreeNodeExt, column, ref rect2);

            if (doDraw && DrawNodeExtra(g, node as TreeNodeExt, column, ref rect))
                DrawNodeText(g, node, column, rect, null);
        }

        /// <see cref="T:QuaneRaControls.ListViewBase.DrawCellOverrides" />
        internal override bool DrawSubControl(Graphics g, TreeNodeExt node, ColumnNode column, ref Rectangle rect)
        {
            // Returns false when an editor covers the cell and no text should be drawn. Combo
            // cells open their combo from here during painting; if ShowEditingSubControl refuses,
            // the selection is drawn forced and the text is drawn after all.
            bool selectionDrawn = false;
            bool doDraw = true;
            var node2 = (TreeNodeExt2)node;

            switch (node2.GetColumnType(column.ID))
            {
                case ColumnType.EditBoxWithButton: // text and button
                    ShowInnerButton(node2, column, ref rect);
                    break;
                case ColumnType.ComboBox:
                case ColumnType.ExtendedComboBox:
                    selectionDrawn = !ShowEditingSubControl(node, column.ID);
                    doDraw = false;
                    break;
                case ColumnType.DateTimeSelector:
                case ColumnType.ColorSelector:
                    // The arrow is 15 px wide at the right edge, matching the 15 px DrawSelection
                    // removed from the selection.
                    LVGlobals.DrawArrowButton(g, new Rectangle(rect.Right - 15, rect.Top, 15, rect.Height),
                        ArrowButton.Combo, Appearance, ButtonState.Normal, false);
                    break;
                case ColumnType.ComboBoxWithButton:
                case ColumnType.ExtendedComboBoxWithButton:
                    ShowInnerButton(node2, column, ref rect);
                    selectionDrawn = !ShowEditingSubControl(node, column.ID);
                    doDraw = false;
                    break;
                case ColumnType.Button:
                    ShowInnerButton(node2, column, ref rect);
                    doDraw = false;
                    break;
                case ColumnType.BrowseButton:
                    ShowInnerButton(node2, column, ref rect);
                    break;
            }

            if (selectionDrawn)
            {
                DrawSelection(g, node, column, true, ref rect);
                doDraw = true;
            }
            return doDraw;
        }

        internal override void DrawNodeText(Graphics g, TreeNode node, ColumnNode column, Rectangle rect, string differentText)
        {
            // Only TreeNodeExt2 nodes can be painted by this control; any other node type throws.
            var node2 = node as TreeNodeExt2;
            if (node2 == null)
                throw new ArgumentException("Invalid node");

            // use the root column if no column is available
            IColumnNode tmpColumn = column ?? RootColumn[0];

            // Password cells show a fixed ten asterisks whatever the stored text, so neither the
            // content nor its length is drawn.
            if (node2.GetColumnType(tmpColumn.ID) == ColumnType.PasswordEditBox)
            {
                base.DrawNodeText(g, node, column, rect, new string('*', 10));
                return;
            }
            base.DrawNodeText(g, node, column, rect, null);
        }

		#region Message Handler

		/// <see cref="System.Windows.Forms.Control.WndProc" />
		protected override void WndProc(ref System.Windows.Forms.Message msg)
		{
			// ProcessingEvent is set around the node's validation in IsNodeChangeValid, so focus
			// changes caused by a validation handler do not reach this control's focus handling
			// while validation runs.
			if (ProcessingEvent)
			{
                // Windows message WM_KILLFOCUS
                if (msg.Msg == 0x08)
                    return;

                // Windows message WM_SETFOCUS
                if (msg.Msg == 0x07)
                    return;
			}

			base.WndProc(ref msg);
		}

		/// <see cref="M:System.Windows.Forms.Control.OnGotFocus(System.EventArgs)"/>
		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);

		    // A focus gain with the pointer inside the control is treated as a mouse click, so
		    // OnMouseDown does not treat that same press as a click on an already active cell.
		    if (ClientRectangle.Contains(MousePosition))
				_focusedByMouseClick = true;

			var list = UsedDocument.GetSelection();
			if (list == null || list.Count == 0)
			{
				if (UsedDocument != null && UsedDocument.RootNode.ChildCount > 0)
				{
				    // Perhaps none of columns is visible
				    foreach (IColumnNode column in Columns) 
						if (column.Visible)
						{
							break;
						}
				}
			}
		}

        /// <see cref="ListViewBase.OnMouseWheelOverrides" />
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            // Scrolling moves rows under an open editor, so the edit is cancelled with Escape
            // semantics first and no value is written.
            HideEditingSubControl(Keys.Escape);
            base.OnMouseWheel(e);
        }

        /// <summary>
        /// @copydetails ListViewBase::OnMouseDownOverrides()
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
			// Click-to-edit requires that the cell was already selected and active before this
			// press. That earlier state is captured in nodeWasActivated and nodeColumnWasActive
			// before the base class changes the selection. A press that just gave the control
			// focus never counts as such a second click.
			var vn = GetVisibleNode(e.Location);
			var clickArea = vn?.ClickArea ?? ClickArea.None;

            var nodeWasActivated = false;
            var nodeColumnWasActive = false;
			if (!FullRowSelect || FullRowSelectEdit)
			{
				if (!_focusedByMouseClick && vn != null && vn.ColumnID != -1)
				{
					nodeWasActivated = IsNodeSelected(vn.Node, vn.ColumnID);
					nodeColumnWasActive = ActiveColumnID == vn.ColumnID;
				}
			}
            _focusedByMouseClick = false;

            // if single click, if editing is ongoing, don't pass event to base class to avoid reordering columns
			if (_innerTextBox == null || _innerTextBox.Visible == false)
				base.OnMouseDown(e);

            // Presses outside any row end after base processing, as do presses during column
            // resizing and on disabled cells.
            if (vn == null) return;

                // no node activation if we are in the middle of column resizing
			if (IsResizingColumn) return;

            if (vn.ColumnID != -1 && !IsNodeEnabled(vn.Node, vn.ColumnID)) return;

            // Any pending single-click edit and double-click flag from an earlier press are
            // dropped on each new press.
            _nodeToEdit = null;
			_wasDoubleClick = false;

			if (FullRowSelect && !FullRowSelectEdit) return;

            if (vn.ColumnID != -1)
            {
                int colID = vn.ColumnID;
                // Open editors are closed first, which commits edit-box text. If that text failed
                // validation the edit box stays open and the click goes no further, keeping the
                // user in the invalid cell.
                HideAllSubControl();
                if (_innerTextBox != null && _innerTextBox.Visible && !_nodeChangeValid)
                {
                    return;
                }

                vn.ColumnID = colID;
                var node = (TreeNodeExt2)vn.Node;
                var type = node.GetColumnType(colID);

                // In a link sub-control the node is not changed, we only move focus and trigger the link
                if (type == ColumnType.HyperLink)
                {
                  // Hyperlink cells are not selected. The node gets SubControlClick,
                  // ButtonSubControlClick is raised, and the hand cursor from hovering is reset.
                  node.SubControlClick(colID);
                  FireButtonSubControlClick(new ListControlTreeEventArgs(node, colID, clickArea));
                  Cursor = Cursors.Default;
                }
                // check sub-controls to activate it for editing
                else if (colID > 0)
                {
                    // For non-root columns, a checkbox hit toggles the box, and every selected
                    // checkbox cell follows when this cell is among them. A plain left click on an
                    // already selected, active cell of an editable type only records _nodeToEdit,
                    // and the editor opens from OnClick after the double-click delay. Other plain
                    // left clicks select the cell; Ctrl+left is handled in OnMouseUp.
                    switch (clickArea)
                    {
                        case ClickArea.CheckBox:
                            UpdateCheckBoxStateInSelection(node, colID);
                            break;
                        case ClickArea.Icon:
                        case ClickArea.NodeText:
                            switch (e.Button)
                            {
                                case MouseButtons.Left:
                                    if (ModifierKeys != Keys.Control)
                                    {
                                        if (IsNodeSelected(node, colID) && nodeWasActivated && node.Active && nodeColumnWasActive)
                                        {
                                            if (type == ColumnType.EditBox ||
                                                type == ColumnType.EditBoxWithButton ||
                                                type == ColumnType.PasswordEditBox ||
                                                type == ColumnType.ColorSelector ||
                                                type == ColumnType.DateTimeSelector ||
                                                type == ColumnType.NumericUpDown)
                                            {
                                                _nodeToEdit = new VisibleNode(vn) {ClickArea = clickArea};
                                            }
                                            else if (SelectNode(node, colID, false))
                                                DirtyView = true;
                                        }
                                        else if (SelectNode(node, colID, false))
                                            DirtyView = true;
                                    }
                                    break;
                                case MouseButtons.Right:
                                    // A right click on a selected cell only activates it, so a
                                    // multi-selection survives for the context menu opened in
                                    // OnMouseUp; otherwise the cell is selected.
                                    if (IsNodeSelected(node, colID))
                                    {
                                        ActivateNode(node, colID);
                                        DirtyView = true;
                                    }
                                    else if (SelectNode(node, colID, false))
                                        DirtyView = true;
                                    break;
                            }
                            break;
                    }
                }
                else if (colID == 0)
                {
                    // Column ID 0 only supports edit-box editing, under the same already-active
                    // conditions as the other columns.
                    if (nodeWasActivated && e.Button == MouseButtons.Left && clickArea == ClickArea.NodeText &&
                        IsNodeSelected(node, 0) && node.Active && ActiveColumnID == 0 && type == ColumnType.EditBox)
                    {
                        _nodeToEdit = new VisibleNode(vn) {ClickArea = clickArea};
                    }
                }
                // The click area captured at the start is still passed to NodeClicked, while the
                // visible node's own value is cleared.
                vn.ClickArea = ClickArea.None;
                OnNodeClicked(new ListControlTreeEventArgs(node, colID, clickArea));
            }
        }

		/// <see cref="M:System.Windows.Forms.Control.OnMouseUp(System.Windows.Forms.MouseEventArgs)" />
		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);

            switch (e.Button)
            {
                // The menu opens on button release, and only inside the node area, not over the
                // caption, header or toolbar strip.
                case MouseButtons.Right:  // the context menu is requested
                    // only open if the mouse was on the working rectangle
                    if (WorkingRectangle.Contains(e.X, e.Y))
                        ShowMenu(ControlPart.Node, new Point(e.X, e.Y));
                    break;
                // Ctrl+left outside the root column toggles the cell's membership in the
                // selection; a newly selected cell is scrolled into view.
                case MouseButtons.Left:   // select node if the user has pressed the control key
                    var vn = GetVisibleNode(e.Location);
                    if (vn != null && ModifierKeys == Keys.Control && vn.ColumnID != RootColumnID)
                    {
                        var node = (TreeNode)vn.Node;
                        if (IsNodeSelected(node, vn.ColumnID))
                            node.DeselectColumn(new[] {vn.ColumnID}, this);
                        else
                        {
                            SelectNode(node, vn.ColumnID, false);
                            UsedDocument.EnsureSelectionVisible();
                        }
                    }
                    break;
            }
		}

		/// <see cref="M:System.Windows.Forms.Control.OnMouseLeave(System.EventArgs)"/>
		protected override void OnMouseLeave(EventArgs e)
		{
			// In Hover mode the link is repainted in its normal state with a temporary Graphics,
			// which is disposed right away.
			base.OnMouseLeave(e);
			if (_activeHyperLink != null)
			{
                // draw normal state
				if (_hyperLinkMode == HyperLinkMode.Hover)
				{
                    Graphics g = GetLVGraphics(null);
				    DrawNodeHyperLink(g, _activeHyperLink, false, Rectangle.Empty);
				    g.Dispose();
				}
				_activeHyperLink = null;
			}
		}

        /// <summary>
        /// @copydetails ListViewBase::OnMouseMoveOverrides
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            // Skipped in full-row mode and while resizing columns, so hyperlinks get no hover
            // effect in those modes.
            base.OnMouseMove(e);

            // no click area checking if full row selection is on or column resizing is ongoing
			if (FullRowSelect || IsResizingColumn) 
				return;

            Point pt = new Point(e.X, e.Y);
            if (WorkingRectangle.Contains(pt))
            {
                Graphics g = null;

                // check for hyperlink
                VisibleNode vn = GetVisibleNode(pt);
                // At most one link is active. Leaving it repaints it in normal state and restores
                // the default cursor. Equals is checked against the hit-tested node, so moving
                // within the same link cell changes nothing.
                if (_activeHyperLink != null && !_activeHyperLink.Equals(vn))
                {
                    // draw normal state
                    if (_hyperLinkMode == HyperLinkMode.Hover)
                    {
                        g = GetLVGraphics(null);
                        DrawNodeHyperLink(g, _activeHyperLink, false, Rectangle.Empty);
                    }
                    _activeHyperLink = null;
                    Cursor = Cursors.Default;
                }

                // Entering an enabled HyperLink cell stores a copy of the visible node, paints it
                // active in Hover mode and shows the hand cursor. One Graphics is created on
                // demand and shared by both repaints.
                if (vn != null && vn.ColumnID != -1 && !vn.Equals(_activeHyperLink) && !vn.Node.Disabled &&
                    ((ITreeNodeExt2)vn.Node).GetColumnType(vn.ColumnID) == ColumnType.HyperLink)
                {
                    _activeHyperLink = new VisibleNode(vn);

                    // draw active state
                    if (_hyperLinkMode == HyperLinkMode.Hover)
                    {
                        if (g == null)
                            g = GetLVGraphics(null);
                        DrawNodeHyperLink(g, _activeHyperLink, true, Rectangle.Empty);
                    }
                    Cursor = Cursors.Hand;
                }

                if (g != null)
                    g.Dispose();
            }
        }

        /// <summary>
        /// An empty r means the rectangle is computed from the column, as for hover repaints;
        /// painting from DrawNodeExtra passes the cell rectangle.
        /// </summary>
        private void DrawNodeHyperLink(Graphics g, VisibleNode visibleNode, bool active, Rectangle r)
        {
            if (visibleNode != null && visibleNode.ColumnID > -1)
            {
                var node = (ITreeNodeExt2) visibleNode.Node;
                IColumnNode column = GetColumn(visibleNode.ColumnID);

                // determine coordinates to draw
                if (r.IsEmpty)
                    r = GetColumnRectangle(visibleNode.ColumnID);

                // In the root column the left edge moves to the node's text start plus 1, so
                // indentation and expand images are not painted over. For example, r.X=0 and
                // TextX=40 shrink the width by 41 and set X to 41.
                if (visibleNode.ColumnID == RootColumn[0].ID)
                {
                    r.Width -= Math.Abs(r.X - visibleNode.TextX - 1);
                    r.X = visibleNode.TextX + 1;
                }

                // draw the background between the label to the expand images
                ActiveStyle.DrawBackground(g, new DrawInfo(this, node, column), r);

                // Active links use the hyperlink brush and inactive ones the normal text brush. An
                // underlined font is created only for an active link with underlining on, and is
                // disposed after drawing.
                SolidBrush brush = active ? _brushHyperLink : GetNodeTextBrush(node, column);

                bool dispose = false;
                var font = GetNodeFont(node, column);
                if (_underlineHyperLink)
                {
                    if (active)
                    {
                        dispose = true;
                        font = new Font(font, FontStyle.Underline);
                    }
                }
                TextRenderer.DrawText(g, node.GetColumnText(column.ID), font, r, brush.Color, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter);

                if (dispose)
                    font.Dispose();
            }
        }

		#endregion

		#region Key Event Handler

		/// <summary>
		/// @copydetails ListViewBase::OnKeyDownOverrides
		/// </summary>
		protected override void OnKeyDown(KeyEventArgs e)
		{
			// OnKeyDownBase runs first and can mark the key handled. Then NodeSpecialKeyDown gets
			// the key together with the active cell; columnID stays -1 when there is no active
			// node.
			if (Document == null) return;

			OnKeyDownBase(e);
			if (e.Handled) return;

			var node = ActiveNode as TreeNodeExt2;
			int columnID = -1;
			if (node != null)
				columnID = ActiveColumnID;
			if (node != null && NodeSpecialKeyDown != null)
			{
				var args = new ListControlSpecialKeyDownEventArgs(node, columnID, e.KeyCode);
				NodeSpecialKeyDown(this, args);
				if (!args.DefaultAction) return;
			}

			switch (e.KeyCode)
			{
				case Keys.Up:
				case Keys.Down:
                    // Check if combo dropdown button is pressed
					if (e.KeyCode == Keys.Down && e.Alt)
					{
						if (node != null)
						{
						    ColumnType type = node.GetColumnType(ActiveColumnID);
							if (type == ColumnType.ComboBox || type == ColumnType.ComboBoxWithButton)
							{
								ShowEditingSubControl(node, ActiveColumnID);
								_innerSimpleCombo.ShowPopupView();
							}
							else if (type == ColumnType.ExtendedComboBox || type == ColumnType.ExtendedComboBoxWithButton)
							{
								ShowEditingSubControl(node, ActiveColumnID);
								_innerLVCombo.ShowPopupView();
							}
						}
						return;
					}
					// Plain Up and Down close all editors before the base class moves the active
					// row; without an active node nothing happens.
					if (node != null)
					{
						HideAllSubControl();
						base.OnKeyDown(e);
					}
					break;
				case Keys.Left:
                {
                    // In the root column, Left goes to the base class when Ctrl is held, in
                    // full-row mode, or when the root cell is selected. Otherwise the previous
                    // visible column of the same node becomes active (with Ctrl) or selected.
                    HideAllSubControl();
                    // If left key is pressed in root column then pass event to base class
                    if (columnID == RootColumnID)
                        if (e.Control || FullRowSelect || IsNodeSelected(node, RootColumn[0].ID))
                        {
                            base.OnKeyDown(e);
                            return;
                        }

                    var cn = GetColumn(columnID) as ColumnNode;
                    var leftColumn = cn?.GetPreviousNode(true, true) as ColumnNode;
                    if (leftColumn != null)
                    {
                        if (ModifierKeys == Keys.Control)
                            ActivateNode(node, leftColumn.ID);
                        else
                        {
                            SelectNode(node, leftColumn.ID,
                                ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control);
                        }

                        // If the new column starts left of the view, with a negative Left, the
                        // view scrolls by that offset minus the line width. For example, Left =
                        // -30 with a 1 px line scrolls by -31.
                        int beginColumnX = VColumns[leftColumn.ID].Left;
                        if (beginColumnX < 0)
                            HorSB.ScrollBy(beginColumnX - ColumnLineWidth);
                    }
                    break;
                }
                case Keys.Right:
                {
                    // In the root column, Right goes to the base class when Ctrl is held, in
                    // full-row mode, or when only the outline is visible; otherwise the next
                    // visible column is taken.
                    HideAllSubControl();
                    // If right key is pressed in root column then pass event to base class 
                    if (columnID == RootColumnID)
                        if (e.Control || FullRowSelect || OnlyOutlineVisible)
                        {
                            base.OnKeyDown(e);
                            return;
                        }

                    ColumnNode column = GetColumn(columnID) as ColumnNode;
                    if (column != null)
                    {
                        ColumnNode rightColumn = column.GetNextNode(true, true) as ColumnNode;
                        if (rightColumn != null)
                        {
                            if (ModifierKeys == Keys.Control)
                                ActivateNode(node, rightColumn.ID);
                            else
                                SelectNode(node, rightColumn.ID,
                                    ModifierKeys == Keys.Shift || ModifierKeys == Keys.Control);

                            int beginColumnNodeX = VColumns[rightColumn.ID].Left;
                            if (beginColumnNodeX + rightColumn.AdaptedWidth > WorkingRectangle.Right)
                            {
                                if (rightColumn.AdaptedWidth > WorkingRectangle.Width)
                                    HorSB.ScrollBy(beginColumnNodeX - WorkingRectangle.X);
                                else
                                    HorSB.ScrollBy(beginColumnNodeX + rightColumn.AdaptedWidth +
                                                   ColumnLineWidth - WorkingRectangle.Right);
                            }
                        }
                    }
                }
                    break;
                case Keys.Space:
                    // Perhaps selection is modified, so we have to give base class the chance to process this event
                    if (FullRowSelect)
                    {
                        base.OnKeyDown(e);
                        return;
                    }
                    // With an active cell: a selected root cell lets the base class handle Space,
                    // Ctrl+Space selects the active cell, and otherwise the active checkbox is
                    // toggled, together with the other selected checkbox cells when the cell is
                    // among them.
                    if (node != null && columnID >= 0)
                    {
                        var selected = IsNodeSelected(node, 0);

                        // If selected and root col is active, give base class the chance to process this event
                        if (selected)
                            base.OnKeyDown(e);

                        // also update sub nodes selected
                        else if (e.Control)
                            SelectNode(node, ActiveColumnID, true);

                        // Update the checkboxes of selected multiple columns
                        else
                            UpdateCheckBoxStateInSelection(null, -1);
                    }
                    break;
                case Keys.Apps:
                    // The Apps key opens the menu just below the active node's text, or at the
                    // top-left of the node area when no row is visible.
                    VisibleNode visibleNode = GetVisibleNode(ActiveNode);
                    if (visibleNode != null)
                        ShowMenu(ControlPart.Node,
                            new Point(visibleNode.TextX, visibleNode.Rect.Top + RowHeight + 1));
                    else
                        ShowMenu(ControlPart.Node, WorkingRectangle.Location);
                    break;
                default:
                    // Any other key goes through the key mapping; only when the mapped command
                    // reports it unhandled does the base class process the key.
                    var command = _keyMapping.Get(e.KeyData);
                    var handled = command.Execute();
                    if (handled)
                        return;

                    base.OnKeyDown(e);
                    break;
            }
		}

		#endregion

		#region DragDrop event handler

        /// <see cref="M:System.Windows.Forms.Control.OnResize(System.EventArgs)"/>
        protected override void OnResize(EventArgs e)
        {
            // The working width changes, so the toolbar or custom control is stretched again.
            base.OnResize(e);
            UpdateToolbarOrCustomControlRectangle();
        }

		/// <see cref="M:System.Windows.Forms.Control.OnDragEnter(System.Windows.Forms.DragEventArgs)"/>
		protected override void OnDragEnter(DragEventArgs e)
		{
			base.OnDragEnter(e);
			// Records this instance as the current drop target for OnGiveFeedback in whichever
			// control started the drag.
			_dropTarget = this;
		}

		/// <see cref="M:System.Windows.Forms.Control.OnDragLeave(System.EventArgs)"/>
		protected override void OnDragLeave(EventArgs e)
		{
			base.OnDragLeave(e);
		    _dropTarget = null;
			
            // The old marker area is inflated by 2 px so the invalidated region covers the pen
            // outline drawn at its edges.
            if (_dndRect.IsEmpty == false)
			{
				// remove old drawing area
				_dndRect.Inflate(2, 2);
				Invalidate(_dndRect);
				_dndRect = Rectangle.Empty;
				_dndRestoreSelection = false;
			}
		}

		/// <see cref="M:System.Windows.Forms.Control.OnDragOver(System.Windows.Forms.DragEventArgs)"/>
		protected override void OnDragOver(DragEventArgs e)
		{
            // get point of mouse location
            Point pt = PointToClient(new Point(e.X, e.Y));

            // get visible node under this cursor
            VisibleNode vn = GetVisibleNode(pt);
            // The pointer's offset within the row decides the drop position: less than 3 px from
            // the top is Before, more than RowHeight-3 is After, otherwise Over. Before and After
            // target the row's parent and use a line marker; Over targets the row itself with a
            // full-height rectangle. For example, with RowHeight 18, offsets 0-2 are Before, 16-17
            // After and 3-15 Over.
            TreeNode node = (vn != null) ? (TreeNode) vn.Node : null;
			var targetNode = (TreeNodeExt2)node;
			var pos = DragDropPosition.Over;

			// calculate a drawing rectangle for the drag und drop operation
			Rectangle rect = WorkingRectangle;
		    var drawInfo = new DrawInfo(this, node);

			// Check data before continue
  			if (!CanDropData(e.Data, targetNode))
  			{
                // no drop possible
  				e.Effect = DragDropEffects.None;
  				base.OnDragOver(e);
  				return;
  			}

			Graphics g = GetLVGraphics(null);

			// dndRect stays empty when the pointer is over empty space. If it equals the marker
			// already drawn, the method returns before redrawing or raising NodeDropping, so the
			// handler only runs when the marker moves.
			Rectangle dndRect = Rectangle.Empty;
			if (vn != null)
			{
			    int height = 0;     // Draw drop dnd markers
                targetNode = (TreeNodeExt2)node.Parent;
                if ((pt.Y - vn.Rect.Top) < 3)
                {
                    // position is before the node
                    pos = DragDropPosition.Before;
                    dndRect.Y = RowLinesWidth > 0 ? vn.Rect.Top - 1 : vn.Rect.Top;

                }
                else if ((pt.Y - vn.Rect.Top) > (RowHeight - 3))
                {
                    // position is after the node
                    pos = DragDropPosition.After;
                    dndRect.Y = vn.Rect.Bottom;
                }
                else
                {
                    // position is over the node
                    pos = DragDropPosition.Over;
                    dndRect.Y = vn.Rect.Top;
                    height = RowHeight - 1;
                    targetNode = (TreeNodeExt2)vn.Node;
                }
				dndRect.X = vn.TextX + 1;
				// The marker runs from the text start to the outline's right edge, corrected for
				// horizontal scroll and 2 px and widened by the active border width.
				dndRect.Width = OutlineWidth - vn.TextX - HorSB.Position - 1 - 1 + ActiveBorder.Width;
			    dndRect.Height = height;

                // calculate the node text size of the node
                if (FullRowSelect == false && OnlyOutlineVisible)
                {
                    // When only the outline is shown and full-row select is off, the marker is
                    // clipped to the node's text width.
                    int w = node.GetTextWidth(g, ActiveStyle, drawInfo);
                    if (w < dndRect.Width)
                        dndRect.Width = w;
                }
            }
			else if (rect.Contains(pt))
			{
				// pt is in an empty node area
				targetNode = (TreeNodeExt2)Document.RootNode;
			}

            // check rectangle for invalidate
            if (_dndRect.Equals(dndRect))
            {
                // no process
                g.Dispose();
                return;
            }

			// refresh old drawing area
			base.OnDragOver(e);
			g.SetClip(rect);

            // unpaint the marker from the old position, if one set
            if (_dndRect.Width != 0)
			{
				// A line marker over drawn row lines is erased with the row-line brush so the grid
				// line reappears; other markers are erased with the style's restore brush. A
				// rectangle over an active selected row also repaints selection and text.
				if (_dndRect.Height == 0 && RowLinesWidth > 0)
					_dndBackBrush = AbstractVisualStyle.ViewRowLinesPen.Brush;
				else
					_dndBackBrush = ActiveStyle.GetDragDropBackgroundRestoreBrush(drawInfo);

				using (var backPen = new Pen(_dndBackBrush))
				{
					if (_dndRect.Height == 0)
						g.DrawLine(backPen, _dndRect.Left, _dndRect.Top, _dndRect.Right, _dndRect.Top);
					else
					{
						Rectangle drawArea = Rectangle.Empty;

						// paint the old background
						g.DrawRectangle(backPen, _dndRect);

						if (_dndRestoreSelection)
						{
							drawArea.X = _dndRect.Left;
							drawArea.Y = _dndRect.Top;
							drawArea.Width = _dndRect.Width + ActiveBorder.Width;
							drawArea.Height = _dndRect.Height + 1;
							ActiveStyle.DrawSelection(g, drawInfo, drawArea);

							drawArea.X = _dndRect.Left;
							drawArea.Y = _dndRect.Top;
							drawArea.Width = _dndRect.Width + ActiveBorder.Width;
							drawArea.Height = _dndRect.Height;
							ActiveStyle.DrawText(g, drawInfo, drawArea);
						}
					}
				}
			}
			// Reset after the erase, then recomputed for the new marker.
			_dndRestoreSelection = false;

            // calculate the new marker position
            if (!dndRect.IsEmpty)
			{
				// Remembers whether the new rectangle lies on an active node with column 0
				// selected, so the next erase can repaint its selection.
				if (node != null)
					_dndRestoreSelection = node.Active && node.SelectedColumns.Contains(0);
			}
			_dndRect = dndRect;

            // paint the marker on the new position
            if (!_dndRect.IsEmpty)
            {
              // Height 0 marks a Before or After position and is drawn as a line; Over positions
              // are drawn as a rectangle.
              if (_dndRect.Height == 0)
                g.DrawLine(SystemPens.MenuText, _dndRect.Left, _dndRect.Top, _dndRect.Right, _dndRect.Top);
              else
                g.DrawRectangle(SystemPens.MenuText, _dndRect);
            }

            g.Dispose();

			// give the informations to the user and allow him to stop this drag operation
			e.Effect = DragDropEffects.None;
			// The effect stays None unless a target exists and NodeDropping is not cancelled; then
			// the target's CanDropNodes decides, with Ctrl choosing Copy over Move. The root node,
			// Level -1, is reported as a null parent.
			if (targetNode != null)
			{
                ITreeNodeExt2 parent = targetNode.Level != -1 ? targetNode : null;
                ITreeNodeExt2 position = node as ITreeNodeExt2;
				var args = new ListControlDropEventArgs(parent, e.Data, position, pos);
				FireNodeDropping(args);
				if (args.CancelAction == false)
				{
					bool result = targetNode.CanDropNodes(e.Data);
                    bool copy = ModifierKeys == Keys.Control;
                    e.Effect = result ? (copy ? DragDropEffects.Copy : DragDropEffects.Move) : DragDropEffects.None;
                }
            }
        }

        /// <see cref="M:System.Windows.Forms.Control.OnDragDrop(System.Windows.Forms.DragEventArgs)"/>
        protected override void OnDragDrop(DragEventArgs e)
        {
            // refresh old drawing area
			base.OnDragDrop(e);
	
			// remove the marker from the old position, if one set
            _dndRect = Rectangle.Empty;

            // get the target where the data are to drop
			Point pt = PointToClient(new Point(e.X, e.Y));
            // The same 3 px zones as in OnDragOver. realNode is the row under the pointer, or the
            // root for empty space; targetNode becomes its parent for Before and After.
            VisibleNode nodeVis = GetVisibleNode(pt);
            TreeNodeExt2 targetNode, realNode;
			DragDropPosition posType = DragDropPosition.Over;
            if (nodeVis != null)
            {
            	realNode = targetNode = (TreeNodeExt2) nodeVis.Node;
                if ((pt.Y - nodeVis.Rect.Top) < 3)
			    {
					targetNode = (TreeNodeExt2)realNode.Parent;
					posType = DragDropPosition.Before;
				}
                else if ((pt.Y - nodeVis.Rect.Top) > (RowHeight - 3))
                {
					targetNode = (TreeNodeExt2) realNode.Parent;
					posType = DragDropPosition.After;
				}
            }
			else
				realNode = targetNode = (TreeNodeExt2) Document.RootNode;

			// The drop check uses the row under the pointer, not the parent chosen for Before and
			// After.
			if (CanDropData(e.Data, realNode))
			{
				var parent = targetNode.Level != -1 ? targetNode : null;
				var position = nodeVis != null ? nodeVis.Node as ITreeNodeExt2 : null;
				var args = new ListControlDropEventArgs(parent, e.Data, position, posType);
				if (FireDataDropping(args))
				{
					// realNode is opened during the drop and its previous open state restored
					// afterwards. expandRecursive is true only for Over drops and drops on empty
					// space. The source is removed unless Ctrl is held, and the last argument is
					// false only for Before.
					bool old = realNode.Opened;
					realNode.Opened = true;
					bool expandRecursive = (realNode == targetNode);
					bool removeSource = (ModifierKeys != Keys.Control);
					realNode.DropNodes(e.Data, expandRecursive, removeSource, posType != DragDropPosition.Before);
					FireNodeDropped(new ListControlEventArgs(parent, nodeVis?.ClickArea ?? ClickArea.None));
					realNode.Opened = old;
				}
			}
		}

		/// <see cref="M:System.Windows.Forms.Control.OnGiveFeedback(System.Windows.Forms.GiveFeedbackEventArgs)"/>
		protected override void OnGiveFeedback(GiveFeedbackEventArgs e)
		{
			// This runs in the control that started the drag; with no hovered target recorded, the
			// source itself is used for hit-testing and cursors.
			base.OnGiveFeedback(e);

			// Find correct drop target in whole application, because perhaps drag begin was initiated in an other instance
			if (_dropTarget == null)
				_dropTarget = this;

			// Special cursors are only used while the effect is Copy or Move and the pointer is
			// over a row of the target control.
			if (e.Effect == DragDropEffects.Copy || e.Effect == DragDropEffects.Move)
			{
				// get mouse position on screen
				Point pt = _dropTarget.PointToClient(MousePosition);

				Rectangle rect = _dropTarget.ClientRectangle;
				if (rect.Contains(pt))
				{
					// find the visible node under mouse pointer
					VisibleNode node = _dropTarget.GetVisibleNode(pt);
					if (node != null)
					{
						// show special mouse cursor
						e.UseDefaultCursors = false;

						// check the position whether show drag before, after or beneath
						if ((pt.Y - node.Rect.Top) < 3)
						{
							// mouse position is ont he before node area -> show cursor up OR (if previous is sibling) up and down 
							INode prevNode = node.Node.GetPreviousNode(true, true);
							// In the top zone: no previous node shows the up cursor, a previous
							// node on the same level shows up-down, and a shallower previous node
							// shows down.
							if (prevNode == null)
								Cursor.Current = _dropTarget._dndCursorUp;
							else if (prevNode.Level == node.Node.Level)
								Cursor.Current = _dropTarget._dndCursorUpDown;
							else
								Cursor.Current = _dropTarget._dndCursorDown;
						}
						else if ((pt.Y - node.Rect.Top) > (RowHeight - 3))
						{
							// mouse position is ont he after node area -> show cursor down OR (if next is sibling) up and down
							INode nextNode = node.Node.GetNextNode(true, true);
							// In the bottom zone: no next node, or a deeper next node (a child),
							// shows up; a next node on the same level shows up-down; a shallower
							// one shows down.
							if (nextNode == null || nextNode.Level > node.Node.Level)
								Cursor.Current = _dropTarget._dndCursorUp;
							else if (nextNode.Level == node.Node.Level)
								Cursor.Current = _dropTarget._dndCursorUpDown;
							else
								Cursor.Current = _dropTarget._dndCursorDown;
						}
						else 
							// mouse position is over the node -> show cursor default
							Cursor.Current = _dropTarget._dndCursorDefault;

						// Null happens when a cursor was never assigned, as for the default cursor
						// unless DragDropCursors set it.
						if (Cursor.Current == null)
							e.UseDefaultCursors = true;
					}
				}
			}
		}

        /// <summary>
        /// Accepts an ITreeNodeExt2 array or a single ITreeNodeExt2 from the data object; anything
        /// else, or an empty array, cannot be dropped.
        /// </summary>
        private bool CanDropData(IDataObject data, ITreeNodeExt2 targetNode)
        {
            ITreeNodeExt2[] nodeList;
            if (data.GetDataPresent(typeof(ITreeNodeExt2[])))
                nodeList = data.GetData(typeof(ITreeNodeExt2[])) as ITreeNodeExt2[];
            else if (data.GetDataPresent(typeof(ITreeNodeExt2)))
                nodeList = new[] {data.GetData(typeof(ITreeNodeExt2)) as ITreeNodeExt2};
            else
                nodeList = null;

            // Every dragged node must be a TreeNodeExt2, otherwise the check throws
            // InvalidCastException. Any node that equals the target, or for which
            // IsChildNode(targetNode) is true, rejects the whole drop.
            bool canDrop = (nodeList != null) && (nodeList.Length > 0);
            
			if (canDrop)
            {
                foreach (ITreeNodeExt2 node in nodeList)
                {
                    var node2 = node as TreeNodeExt2;
                    if (node2 == null)
                        throw new InvalidCastException();

                    // cancel if target node is a child of drag-and-drop node
                    if (node2.IsChildNode(targetNode))
                    {
                        canDrop = false;
                        break;
                    }

                    if (node2 == targetNode)
                    {
                        canDrop = false;
                        break;
                    }
                }
            }
            return canDrop;
        }

		#endregion

		#region Mouse Event handling

        /// <summary>
        /// @copydetails ListViewBase::EditNode
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            // Single-click editing only applies in single-selection mode, on an enabled node, when
            // the press hit the node text. The editor is deferred by the timer; after Dispose the
            // timer is null and the editor opens at once.
            base.OnClick(e);
            if (_nodeToEdit != null && SelectionMode == SelectionMode.One &&
                !_nodeToEdit.Node.Disabled &&
                _nodeToEdit.ClickArea == ClickArea.NodeText)
            {
                if (_dblClickTimer != null)
                    _dblClickTimer.Start();
                else
                {
                    ShowEditingSubControl(_nodeToEdit.Node, _nodeToEdit.ColumnID);
                }
            }
        }

        private void DoubleClickTimer_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first so it fires only once per click.
            _dblClickTimer.Stop();
            if ((_wasDoubleClick == false) && (_nodeToEdit != null))
            {
                ShowEditingSubControl(_nodeToEdit.Node, _nodeToEdit.ColumnID);
            }
        }

        /// <see cref="M:System.Windows.Forms.Control.OnDoubleClick(System.EventArgs)"/> 
        protected override void OnDoubleClick(EventArgs e)
        {
			// The flag is set before anything else, so a pending timer tick from the first click
			// will not open an editor.
			_wasDoubleClick = true;
			// double click fires the left mouse button
			if (LastMouseDown != MouseButtons.Left) return;

			VisibleNode vn = GetVisibleNode(LastClickLocation);
            if (vn != null)
            {
                if (vn.ClickArea == ClickArea.NodeText || vn.ClickArea == ClickArea.Icon)
                {
                    var node = (TreeNodeExt2) vn.Node;

                    OnNodeDoubleClicked(new ListControlTreeEventArgs(node, vn.ColumnID, vn.ClickArea));

                    // The node returns a command. EditNode on the active cell opens its editor and
                    // stops there if it opened; None stops without further handling. In all other
                    // cases, including a refused editor, the base double-click handling runs.
                    var result = node.OnDoubleClick();
                    int columnId = ActiveColumnID;

                    // Test the command
                    if (node.Active && vn.ColumnID == columnId)
                    {
                        if ((result == ListViewCommands.EditNode) && IsNodeEnabled(node, columnId))
                        {
                            if (ShowEditingSubControl(node, vn.ColumnID))
                                return;
                        }
                        else if (result == ListViewCommands.None)
                            return;
                    }
                    base.OnDoubleClick(new ListControlMouseEventArgs(vn));
                }
			}
        }

		#endregion

		#region NodeEditing (Key-/Mouse-Event) Handler

		#region OnFire... methods

		/// <summary>
		/// With no handler attached the result is true; otherwise it is the negation of
		/// CancelAction.
		/// </summary>
		bool FireNodeEditing(ListControlTreeCancelEventArgs e)
		{
			bool result = true;

			if (NodeEditing != null)
			{
				NodeEditing(this, e);
				result	= !e.CancelAction;
			}

			return result;
		}

		private void FireNodeEditCanceled(ListControlTreeEventArgs e)
		{
		    NodeEditCanceled?.Invoke(this, e);
		}

		#endregion

		#region Private methods
        /// <summary>
        /// Show the subcontrol to edit the node.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="columnID"></param>
        private bool ShowEditingSubControl(ITreeNode node, int columnID)
		{
			// Returns false for a null node, a negative column, or a node that is not among the
			// visible rows. True means an editor is open for the cell, possibly from an earlier
			// call.
			if ((node == null) || columnID < 0) 
                return false;
            VisibleNode vn = GetVisibleNode(node);
			if (vn == null) 
                return false;
			// The column is stored on the visible node because _editingNode and _oldEditingNode
			// are copied from it at the end.
			vn.ColumnID = columnID;
            var tmp = (TreeNodeExt2)node;
            ColumnType type = tmp.GetColumnType(columnID);

            // cancel editing conidtions for special column types
            switch (type)
            {
                case ColumnType.StaticText:
                case ColumnType.Text:
                case ColumnType.Button:
                case ColumnType.BrowseButton:
                case ColumnType.HyperLink:
                    return false;
            }

            // if a new node is selected, then changes 
		    if ((type == ColumnType.ComboBox) || (type == ColumnType.ComboBoxWithButton))
			{
				// A combo that is not visible invalidates _oldEditingNode, so the early return
				// below cannot leave a closed combo on a cell the control considers open.
				if (!(_innerSimpleCombo != null && _innerSimpleCombo.Visible))
					_oldEditingNode = null;
			}

			if ((type == ColumnType.ExtendedComboBox) || (type == ColumnType.ExtendedComboBoxWithButton))
			{
                if (!(_innerLVCombo != null && _innerLVCombo.Visible))
					_oldEditingNode = null;
			}

 			// Painting calls this for every visible combo cell on each repaint; this check returns
 			// before any event or rebuild when the same cell is already open.
 			if (vn.Equals(_oldEditingNode)) return true;

		    // Both NodeEditing handlers and the node's CanEditColumn can refuse the edit.
		    if (FireBeforeEditing(tmp, columnID) == false)
				return false;

			if (VColumns.Count == 0)
				return false;

			ColumnNode columnNode = (ColumnNode)GetColumn(columnID);
			Rectangle columnRect = VColumns[columnID].Rect;
			Rectangle rect = new Rectangle(columnRect.X, columnRect.Y + vn.Rect.Top, 0, vn.Rect.Height);
			bool isRootColumn = (columnID == RootColumnID);
			bool isLastColumn = IsLastColumn(columnNode);
			// The node text width plus the width of an "M" is the room the edit box starts with,
			// leaving space for one more character.
			int textSize = ActiveStyle.GetTextWidth(GetNodeText(tmp) + "M", new DrawInfo(this, tmp));

			// scroll horizontal to make the whole editing area visible
			if (isRootColumn && vn.TextX > 0)
			{
				// When the root text plus that room runs past the view, the view scrolls right by
				// the overflow, but never by more than TextX. columnRect and TextX are then
				// shifted by the distance actually scrolled, since the scrollbar may clamp. For
				// example, TextX 60, textSize 200 and view width 220 give an overflow of 40 and a
				// scroll of 40.
				if (vn.TextX + textSize > WorkingRectangle.Width && HorSB.Visible)
				{
					int val = Math.Min (vn.TextX, vn.TextX + textSize - WorkingRectangle.Width);
					int oldPosition = HorSB.Position;
					HorSB.ScrollBy (val);
                    val = HorSB.Position - oldPosition;
					columnRect.X -= val;
					vn.TextX -= val;
				}
			}
			
			if (!isRootColumn)
			{
				// For other columns, the view scrolls when the column is wider than the working
				// area's width minus its X offset; the distance actually scrolled moves columnRect
				// left.
				int right = columnRect.Width - (WorkingRectangle.Width - WorkingRectangle.X);
				if (right > 0 && columnRect.X > 0 && HorSB.Visible)
				{
			        int oldPosition = HorSB.Position;
			        HorSB.ScrollBy(right);
                    right = HorSB.Position - oldPosition;
					columnRect.X -= right;
				}
			}
			
			// set the size of the control
			if (isRootColumn)
				rect.X = Math.Max(0, vn.TextX) + 1;
			else if (columnRect.X >= 0)
				rect.X = columnRect.X;

			// Root and last column: the width is the text width capped at the view. Root but not
			// last: from the text start to the column's end. Other columns: the column width
			// clipped at the view's right edge, for example X 300, width 150 and right edge 400
			// give 100.
			if (isRootColumn && isLastColumn)
				rect.Width = Math.Min (textSize, WorkingRectangle.Width);
			else if (isRootColumn)
				rect.Width = Math.Min(columnNode.AdaptedWidth, WorkingRectangle.Width) + columnRect.X - Math.Max(0, vn.TextX) - 1;
			else
				rect.Width = Math.Min(columnRect.Width, WorkingRectangle.Right - rect.X);

            // Consider error images
            Error error;
            // An error icon in the cell pushes the editor right by the icon width plus 3 px,
            // matching DrawSpecial.
            if (vn.Errors.TryGet(columnID, out error))
            {
                rect.X += error.ImageSize.Width + 3;
                rect.Width -= (error.ImageSize.Width + 3);
            }

			// show the subcontrol
		    Control innerControl = null;
			// The button is placed first because ShowInnerButton narrows rect by its width,
			// leaving the editor the space to its left.
			if (type == ColumnType.EditBoxWithButton || type == ColumnType.ComboBoxWithButton || type == ColumnType.ExtendedComboBoxWithButton)
				ShowInnerButton(tmp, columnNode, ref rect);

			switch (type)
			{
				case ColumnType.EditBox:
				case ColumnType.EditBoxWithButton:
				case ColumnType.PasswordEditBox:
                    // The text box is created once; its EndEditing event calls
                    // HideEditingSubControl with the ending key, which commits or cancels. A
                    // reused box has its text cleared first.
                    if (_innerTextBox == null)
                    {
                        _innerTextBox = new SubTextBox(this);
                        _innerTextBox.TabStop = false;
                        _innerTextBox.EndEditing += HideEditingSubControl;
                        Controls.Add(_innerTextBox);
                    }
                    else
                        _innerTextBox.Text = String.Empty;
                    // The width limits are set before StartNewEdit. The minimum is the text room
                    // capped by the space right of the editor, and the maximum runs from the text
                    // start to the view's right edge.
                    _innerTextBox.IsFixedWidth = (columnID != RootColumnID || !isLastColumn);
                    _innerTextBox.MinWidth = Math.Min(textSize, WorkingRectangle.Width - rect.X) - 1;
                    _innerTextBox.MaxWidth = WorkingRectangle.Width - vn.TextX - 1;
                    _innerTextBox.AutoSize = false;
                    _innerTextBox.UseSystemPasswordChar = type == ColumnType.PasswordEditBox;
                    _innerTextBox.StartNewEdit();
                    innerControl = _innerTextBox;
					break;
				case ColumnType.ComboBoxWithButton:
				case ColumnType.ComboBox:
					CreateInnerComboBox();
					_innerSimpleCombo.ItemFontColor = GetNodeTextBrush(tmp, columnNode).Color;
					_innerSimpleCombo.ItemFont = GetNodeFont(tmp, columnNode);
				    // The private document is refilled: children are removed, and one child is
				    // added per combo item using ToString. The child at the selection index is
				    // selected by counting selIndex down to zero, so index 2 selects the third
				    // item and -1 selects none.
				    ITreeNode root = _innerSimpleComboDoc.RootNode;
				    root.RemoveChilds(false);
                    int selIndex = tmp.GetComboSelection(columnID);
                    foreach (object itemEntry in tmp.GetComboItems(columnID))
                    {
                        ITreeNode itemNode = root.AddChild(itemEntry.ToString());
                        if (selIndex-- == 0)
                            itemNode.Selected = true;
                    }
                    innerControl = _innerSimpleCombo;
                    break;
                case ColumnType.ExtendedComboBox:
                case ColumnType.ExtendedComboBoxWithButton:
                    CreateInnerExtendedCombo();
                    IListBaseDocument usedDocument;
                    bool autoEdit, autoAdd;
                    // Editing in the extended combo is allowed when the cell allows renaming or
                    // adding. The stored selection is a node ID, looked up in the supplied
                    // document.
                    tmp.GetComboBoxExtControlData(columnID, out usedDocument, out autoEdit, out autoAdd);
                    _innerLVCombo.UsedDocument = usedDocument;
                    _innerLVCombo.AllowEdit = autoEdit ? true : autoAdd;
                    _innerLVCombo.AutoAddNode = autoAdd;
                    _innerLVCombo.AutoRenameNode = autoEdit;
					int selNodeID = tmp.GetComboSelection(columnID);
					var node1 = usedDocument?.GetNode(selNodeID);

					var citem = usedDocument as ListDocBase;
					// For documents not in external data mode the stored node is selected without
					// raising selection events. Without a matching node, the combo shows no icon
					// and empty text.
					if (citem != null && citem.DataMode != DocDataMode.External)
					    citem.SelectNodeNoFire(selNodeID, true, true);

					if (node1 != null)
                        _innerLVCombo.Icon = node1.StandardIcon;
                    else
                    {
                        _innerLVCombo.Icon = -1;
                        _innerLVCombo.Text = String.Empty;
                    }
					innerControl = _innerLVCombo;
					break;

                case ColumnType.DateTimeSelector:
                    if (_innerDateTime == null)
                    {
                        _innerDateTime = new SubDateTimePicker(this);
                        Controls.Add(_innerDateTime);
                    }
                    // The range and format are set before the value; the standard picker rejects a
                    // value outside its current range.
                    DateTime minDate, maxDate;
                    DateTimePickerFormat dateTimeFormat;
                    tmp.GetDateTimeControlData(columnID, out minDate, out maxDate, out dateTimeFormat);
                    _innerDateTime.MinDate = minDate;
                    _innerDateTime.MaxDate = maxDate;
                    _innerDateTime.Format = dateTimeFormat;
                    _innerDateTime.Value = tmp.GetDateTimeSelection(columnID);
					innerControl = _innerDateTime;
					break;
                case ColumnType.NumericUpDown:
                    if (_innerNumericUpDown == null)
                    {
                        _innerNumericUpDown = new SubNumericUpDown(this);
                        Controls.Add(_innerNumericUpDown);
                    }
                    // Increment and limits are applied before the value, for the same range check
                    // in the numeric control.
                    decimal minValue, maxValue, increment;
                    tmp.GetNumericControlData(columnID, out minValue, out maxValue, out increment);
                    _innerNumericUpDown.Increment = increment;
                    _innerNumericUpDown.Minimum = minValue;
                    _innerNumericUpDown.Maximum = maxValue;
                    _innerNumericUpDown.Value = tmp.GetNumericSelection(columnID);
					innerControl = _innerNumericUpDown;
					break;
                case ColumnType.ColorSelector:
                    // A second request while the picker is open only closes it. Otherwise a new
                    // picker is filled with the cell's colors and shown below the cell.
                    // innerControl stays null, so the common placement below is skipped.
                    if (_innerColorPicker != null && _innerColorPicker.Disposing == false && _innerColorPicker.Visible)
                        _innerColorPicker.Hide();
                    else
                    {
                        _innerColorPicker = new SubColorPicker(this);
                        var tmpColors = tmp.GetComboItems(columnID);
                        Color[] colors = new Color[tmpColors.Length];
                        tmpColors.CopyTo(colors, 0);
                        _innerColorPicker.Colors = colors;
                        _innerColorPicker.Location = PointToScreen(new Point(rect.X, rect.Bottom));
                        _innerColorPicker.Show();
                    }
					break;
                case ColumnType.CustomControl:
                    bool visible;
                    // The node supplies the control; a null control refuses the edit.
                    tmp.GetCustomSubControl(columnID, out _innerCustomControl, out visible);
					if (_innerCustomControl != null)
					{
						Controls.Add(_innerCustomControl);
						innerControl = _innerCustomControl;
					}
					else
						return false;
					break;
            }
		    // Common placement for every in-cell editor: the edited rectangle, the style font, the
		    // cell's text, then visible.
		    if (innerControl != null)
            {
                innerControl.Location = rect.Location;
                innerControl.Size = rect.Size;
                innerControl.Font = ActiveStyle.Font;
                innerControl.Text = tmp.GetColumnText(columnID);
                innerControl.Visible = true;
                innerControl.Invalidate();

                // Text editors select all text and take focus; date, numeric and custom editors
                // take focus. Combos are left without focus.
                switch (type)
                {
                    case ColumnType.EditBox:
                    case ColumnType.EditBoxWithButton:
                    case ColumnType.PasswordEditBox:
                        _innerTextBox.SelectAll();
                        _innerTextBox.Focus();
                        break;
                    case ColumnType.DateTimeSelector:
                    case ColumnType.NumericUpDown:
                    case ColumnType.CustomControl:
                        innerControl.Focus();
                        break;
                }
            }

            // Both records are copies of the visible node, so later hit-testing cannot change
            // them.
            _editingNode = new VisibleNode(vn);
            _oldEditingNode = new VisibleNode(vn);
            return true;
		}

		/// <summary>
		/// Accept the changes of the sub-control to the node.
		/// </summary>
		internal void HideEditingSubControl(Keys key)
		{
			// The key decides the outcome: Escape cancels, and Keys.None cancels everything except
			// edit boxes, whose text is committed. Return commits combo, date, numeric, color and
			// custom editors; Space toggles a checkbox; arrows on button cells move the active
			// cell. _oldEditingNode is cleared at entry so the next show always rebuilds.
			bool clearEditNode = true;
			_oldEditingNode = null;

			// If we are not in editing mode or node data are invalid, then return
			if ((_editingNode == null) || (_editingNode.ColumnID < 0))
			{
				_editingNode = null;
				return;
			}

			var node = _editingNode.Node as TreeNodeExt2;
			if (node == null)
			{
				_editingNode = null;
				return;
			}

            // update data record only if a special key was pressed or if the sub control is not an edit box
			object value = null;
		    Rectangle displayRect = Rectangle.Empty;

			// search for changed data from the sub-control
            ColumnType type = node.GetColumnType(_editingNode.ColumnID);
			// isCancelKey is true for Escape, or for Keys.None on any type other than the three
			// edit-box types.
			bool isCancelKey =
				((key == Keys.Escape) || ((key == Keys.None)
				 && (type != ColumnType.EditBox && type != ColumnType.EditBoxWithButton && type != ColumnType.PasswordEditBox)))	 ;
		    // With the document's ContinueEditWhenInvalidate flag set, non-text editors stay open
		    // after a commit, and an editor whose value failed validation stays open as well.
		    bool isContinueEdit = ((((ListDocTree)Document).NodeEditMode & EditMode.ContinueEditWhenInvalidate) ==
		                           EditMode.ContinueEditWhenInvalidate);

			switch (type)
			{
                case ColumnType.EditBoxWithButton:
				case ColumnType.EditBox:
				case ColumnType.PasswordEditBox:
					// The box is read only when it is still visible and the key is not a cancel
					// key. For edit boxes _editingNode is not cleared at the end of the method;
					// only the successful commit path clears it.
					if (!isCancelKey && _innerTextBox != null && _innerTextBox.Visible)
					{
						value = _innerTextBox.Text;
						displayRect = _innerTextBox.DisplayRectangle;
					}
					clearEditNode = false;
					break;
				case ColumnType.CheckBox:
					// Space writes the inverse of the current check state; SetCheckBoxState relies
					// on this to toggle a cell.
					if (key == Keys.Space) 
						value = !node.IsCheckBoxChecked(_editingNode.ColumnID);
					break;
				case ColumnType.ComboBoxWithButton:
				case ColumnType.ComboBox:
    			    if (key == Keys.Return)
					{
						// The stored value of a simple combo is the index of the first selected
						// item in the private document.
						var list = _innerSimpleComboDoc.GetSelection();
						if (list.Count > 0)
							value = list[0].Index;
						displayRect = _innerSimpleCombo.DisplayRectangle;
					}
					break;
				case ColumnType.ExtendedComboBox:
				case ColumnType.ExtendedComboBoxWithButton:
					if (key == Keys.Return)
					{
						// The stored value of an extended combo is the ID of the first selected
						// node in its document.
						var list = _innerLVCombo.UsedDocument.GetSelection();
						if (list.Count > 0)
							value = list[0].ID;
					}
					displayRect = _innerLVCombo.DisplayRectangle;
					break;
				case ColumnType.Button: 
				case ColumnType.BrowseButton: 
					// Button cells carry no value; arrow keys are passed to OnKeyDown, which moves
					// the active cell.
					switch (key)
					{
						case Keys.Left:
						case Keys.Up:
						case Keys.Right:
						case Keys.Down:
							// side effect: HideEditingSubControl will be evoked again
							OnKeyDown(new KeyEventArgs(key));
							break;
					}
					break;
				case ColumnType.ColorSelector: 
					// The color picker's DisplayRectangle is read on every path of this case, so
					// it must exist whenever a ColorSelector cell is being edited.
					if (key == Keys.Return)			
						value = _innerColorPicker.SelectedColor;
					displayRect = _innerColorPicker.DisplayRectangle;
					break;
                case ColumnType.DateTimeSelector:
			    {
			        if (key == Keys.Return)
					value = _innerDateTime.Value;
					displayRect = _innerDateTime.DisplayRectangle;
					break;
			    }
			    case ColumnType.NumericUpDown:
                {
                    if (key == Keys.Return)
                        value = _innerNumericUpDown.Value;
					displayRect = _innerNumericUpDown.DisplayRectangle;
					break;
			    }
			    case ColumnType.CustomControl:
                {
                    // The custom control is removed from Controls and forgotten here, whether or
                    // not a value is written.
                    if (_innerCustomControl != null)
				    {
					    if (key == Keys.Return)
						    value = _innerCustomControl.Text;
					    displayRect = _innerCustomControl.DisplayRectangle;
					    _innerCustomControl.Visible = false;
					    Controls.Remove(_innerCustomControl);
					    _innerCustomControl = null;
				    }
				    break;
			    }
			}
			// Reset before deciding; only a failed validation below leaves it false.
			_nodeChangeValid = true;
			
			if (isCancelKey)
				FireNodeEditCanceled(new ListControlTreeEventArgs(node, _editingNode.ColumnID, ClickArea.None));
			else if (value != null)
			{
				// Validation may replace the value through ref before it is stored. On success
				// _editingNode is cleared before SetNewValue is called, so the control no longer
				// reports an edit in progress while the node handles the change.
				_nodeChangeValid = IsNodeChangeValid(ref value);
				if (_nodeChangeValid)
				{
					int columnID = _editingNode.ColumnID;
					_editingNode = null;
					node.SetNewValue(columnID, value);

					ListDocBox list = (ListDocBox)Document;
					// When the list is sorted by this column, or SortColumnID is -1, the edited
					// node's siblings are re-sorted. If the node then falls outside the visible
					// rows, the view scrolls to it.
					if (list.SortingOrder != SortOrder.None)
					{
						if ((list.SortColumnID == columnID) || (list.SortColumnID == -1))
						{
							((TreeNode)node.Parent).SortChildNodes(false, true);
                            DirtyView = true;
                            DirtyVisibleNodes = true;
                            if (VNodes.Get(node) == null)
                                ScrollToNode(node, -1, false, true);
						}
					}
					
					_nodeChangeValid = true;

					// After a commit, edit boxes are hidden in every mode; other editors are
					// hidden unless continue-edit mode is on.
					if (!isContinueEdit || type == ColumnType.EditBox || type == ColumnType.EditBoxWithButton || type == ColumnType.PasswordEditBox)
						HideSubControl(type);

					if (displayRect.IsEmpty)
						DirtyView = true;
					else
						Invalidate(displayRect);

					// NodeEdited is raised through the node, and focus returns to the list itself.
					node.FireNodeEdited(this, columnID);
					_editingNode = null;
					Focus();
					return;
				}
			}

			// Reached after a cancel, a missing value or a failed validation. The editor stays
			// open only when validation failed and continue-edit mode is on, which leaves
			// _nodeChangeValid false and blocks HideAllSubControl and clicks on other cells.
			if (_nodeChangeValid || isCancelKey || (!isContinueEdit))
				HideSubControl(type);
			
			if (displayRect.IsEmpty)
				DirtyView = true;
			else
			{
				DirtyView = true;
				Invalidate (displayRect);
			}
			
			if (clearEditNode)
				_editingNode = null;
		}

        /// <summary>
        /// The editor to hide is picked by the active cell's column type, and the shared button is
        /// hidden only for "...WithButton" types.
        /// </summary>
        private void HideSubControl(ColumnType type)
        {
            // A custom control still held by _innerCCStack stays in Controls because painting owns
            // it; other custom controls are removed.
            Control innerControl = ActiveSubControlInt;
            if (innerControl == null)
                return;

            innerControl.Visible = false;
            if (type == ColumnType.ExtendedComboBoxWithButton ||
                type == ColumnType.ComboBoxWithButton ||
                type == ColumnType.EditBoxWithButton)
            {
                if (_innerButton != null)
                    _innerButton.Visible = false;
            }
            else if (type == ColumnType.CustomControl)
            {
                // save memory, if the custom control are not in cache
                if (!_innerCCStack.Contains(_innerCustomControl))
                    Controls.Remove(_innerCustomControl);
                _innerCustomControl = null;
            }
        }

		/// <summary>
		/// The NodeEditing cancel flag is read from the args directly, then the node's own
		/// CanEditColumn check follows.
		/// </summary>
		private bool FireBeforeEditing(TreeNodeExt2 node, int columnID)
		{
            ListControlTreeCancelEventArgs e = new ListControlTreeCancelEventArgs(node, columnID);

			FireNodeEditing(e);
			
			if (e.CancelAction)
				return false;

            if (!node.CanEditColumn(columnID))
				return false;

			return true;
		}

        internal override void HideAllSubControl()
        {
            // first try to hide active edit box, so that text writing is possible before hiding all subcontrols
            if (_editingNode != null)
            {
                // If that commit failed validation, nothing else is hidden, so the invalid editor
                // stays in front of the user.
                HideEditingSubControl(Keys.None);
                if (_nodeChangeValid == false)
                    return;
            }

            // Each editor that exists and is visible is hidden; the color picker is left to
            // ValidateSubcontrolsOfActiveNode.
            if (_innerButton != null)
                if (_innerButton.Visible)
                    _innerButton.Visible = false;

            if (_innerSimpleCombo != null)
                if (_innerSimpleCombo.Visible)
                    _innerSimpleCombo.Visible = false;

            if (_innerLVCombo != null)
                if (_innerLVCombo.Visible)
                    _innerLVCombo.Visible = false;

            if (_innerTextBox != null)
                if (_innerTextBox.Visible)
                    _innerTextBox.Visible = false;

            if (_innerDateTime != null)
                if (_innerDateTime.Visible)
                    _innerDateTime.Visible = false;

            if (_innerNumericUpDown != null)
                if (_innerNumericUpDown.Visible)
                    _innerNumericUpDown.Visible = false;

            // Custom controls are forgotten here, and are removed from Controls unless painting
            // still caches them.
            if (_innerCustomControl != null)
                if (_innerCustomControl.Visible)
                {
                    _innerCustomControl.Visible = false;
                    // save memory, if the custom control are not in cache
                    if (!_innerCCStack.Contains(_innerCustomControl))
                        Controls.Remove(_innerCustomControl);
                    _innerCustomControl = null;
                }
        }
        #endregion

        #region Sub-controls event handlers

        /// <summary>
        /// Both combos share these handlers. The commit is queued with BeginInvoke, so it runs
        /// after the combo's current event processing returns.
        /// </summary>
        private void InnerSimpleCombo_SelectionChanged(object sender, ListControlEventArgs e)
		{
            BeginInvoke(new NodeEndEditingDelegate(HideEditingSubControl), Keys.Return);
		}

		/// <summary>
		/// Typed text commits at once with Return semantics.
		/// </summary>
		private void InnerSimpleCombo_TextChanged(object sender, ListControlTextChangedEventArgs e)
		{
			HideEditingSubControl(Keys.Return);
		}

		/// <summary>
		/// Closing the dropdown returns focus to the list; a cancelled dropdown cancels the edit.
		/// </summary>
		private void InnerSimpleCombo_DropDownChanged(object sender, ListControlDropDownEventArgs e)
		{
			if (e.Opened == false)
				Focus();
			if (e.Cancelled)
				HideEditingSubControl(Keys.Escape);
		}

		/// <summary>
		/// A hosted control getting focus selects the cell under its location.
		/// </summary>
		private void InnerCustomControl_GotFocus(object sender, EventArgs e)
		{
			var ctrl = sender as Control;
			VisibleNode vn = GetVisibleNode(ctrl.Location);

			// save from recursion
			if (!IsNodeSelected(vn.Node, vn.ColumnID))
			{
				// The other editors are closed, the active node is deactivated and the old
				// selection cleared before the cell is selected; Update repaints synchronously.
				HideAllSubControl();
				if (ActiveNode != null)
					ActiveNode.Active = false;
				Document.GetSelection().Selected = false;
			    SelectNode(vn.Node, vn.ColumnID, true);
				Update();
			}
		}

		/// <summary>
		/// Creates the shared button on first use and takes font and text color from the cell.
		/// </summary>
		private void ShowInnerButton(TreeNodeExt2 node, ColumnNode column, ref Rectangle rect)
		{
			if (_innerButton == null)
				CreateInnerButton();

			_innerButton.Font = GetNodeFont(node, column);
			_innerButton.TextBrush = GetNodeTextBrush(node, column);
			// A Button cell is covered completely by a button showing the cell text.
			if (node.GetColumnType(column.ID) == ColumnType.Button)
			{
				_innerButton.Size = rect.Size;
				_innerButton.Location = rect.Location;
				_innerButton.Text = node.GetColumnText(column.ID);
			}
			else
			{
				// Other types get a "..." button at the right edge, as wide as CalculateWidth but
				// never wider than the cell, and rect shrinks by that width. For example, a 120 px
				// cell with a 20 px button leaves 100 px for the editor.
				int size = SubButton.CalculateWidth(rect);
				_innerButton.Size = new Size((size <= rect.Width) ? size : rect.Width, rect.Height);
				_innerButton.Location = new Point(rect.Right - _innerButton.Width, rect.Top);
				_innerButton.Text = @"...";
				rect.Width -= _innerButton.Width;
			}
			_innerButton.Visible = true;
			_innerButton.SendToBack();
		}

		/// <summary>
		/// The click is applied to the active cell, with the same vetoes as editing: NodeEditing
		/// handlers and CanEditColumn.
		/// </summary>
		private void InnerButton_MouseClick(object sender, EventArgs e)
		{
			// get visible node and active column
			var vn = GetVisibleNode(ActiveNode);
			int columnID = ActiveColumnID;

            // Only perform and event if all tests are ok
            if (vn == null || columnID < 0)
                return;

            // Get correct node
            var node = vn.Node as TreeNodeExt2;
            if (node == null)
                return;

            // Test for editing perhibition
            var cT = new ListControlTreeCancelEventArgs(node, columnID);
            // A cancelling NodeEditing handler stops the click before the node or
            // ButtonSubControlClick sees it.
            FireNodeEditing(cT);
            if (cT.CancelAction) return;

            if (!node.CanEditColumn(columnID))
                return;

            // If control was not canceled then fire event
            node.SubControlClick(columnID);
            FireButtonSubControlClick(new ListControlTreeEventArgs(node, columnID, vn.ClickArea));
		}

        #endregion

		#endregion

		#region Column handling and drawing

        /// <see cref="M:QuaneRaControls.ListViewBase.WorkingRectangle"/>
        internal override Rectangle WorkingRectangle
		{
			get
			{
				// The heights of a visible custom control and a visible toolbar are taken off the
				// top when they fit. For example, base height 300 with a 25 px toolbar gives Y+25
				// and height 275. AttachToolbar and AttachCustomControl throw if the other is
				// already attached.
				Rectangle result = base.WorkingRectangle;
				if (_customControl != null && _customControlVisible && result.Height >= _customControl.Height)
				{
					result.Y += _customControl.Height;
					result.Height -= _customControl.Height;
				}
				if (_toolbar != null && _toolbarVisible && result.Height >= _toolbar.Height)
				{
					result.Y += _toolbar.Height;
					result.Height -= _toolbar.Height;
				}
				return result;
			}
		}

        internal int HeightOfToolbar
        {
            // Zero when no toolbar is attached or it is hidden.
            get {return (IsToolbarVisible == false) ? 0 : _toolbar.Height;}
        }

        internal int HeightOfCustomControl
        {
            get
            {
                if (_customControl == null || _customControlVisible == false)
                    return 0;
                return _customControl.Height;
            }
        }

        /// <summary>
        /// Indicates whether the tree toolbar is available and visible.
        /// </summary>
        protected bool IsToolbarVisible
        {
            get {return (_toolbar != null) && _toolbarVisible;}
        }

		#endregion

		#region Node and column handling

		#region List view node handling

		/// <see cref="M:QuaneRaControls.ListViewBase.GetVisibleNode"/>
		protected override VisibleNode GetVisibleNode(Point pt)
		{
		    // ColumnID starts at -1. The root column, or any point in full-row mode without
		    // full-row edit, maps to the root column's ID; otherwise the column is found by x
		    // position. A negative x returns null.
		    VisibleNode vn = base.GetVisibleNode(pt);
			if (vn == null) return null;

			vn.ColumnID = -1;
			if (IsInRootColumn(pt.X) || (FullRowSelect && !FullRowSelectEdit))
                // we are in a ListView node, but not in a central column
				vn.ColumnID = RootColumn[0].ID;
			else if (!FullRowSelect || (FullRowSelect && FullRowSelectEdit))
			{
                // if the node is a TreeNode, then check for central columns
				if (pt.X < 0) return null;

			    // Finds the visible column whose rectangle contains x, with the left edge
			    // inclusive and the right edge exclusive.
			    foreach (VisibleColumn c in VColumns)
				{
					// we are in a column rectangle if we pass this check
					Rectangle rect = c.Rect;
					if (rect.X <= pt.X && pt.X < rect.Right)
					{
						vn.ColumnID = c.Id;
                        var node2 = (ITreeNodeExt2) vn.Node;
                        if (node2.GetColumnType(vn.ColumnID) != ColumnType.CheckBox) break;

                        // else check for left/right checkbox
					    var imageRect = Rectangle.Empty;

					    ColumnNode column = (ColumnNode)GetColumn(vn.ColumnID);

				        // For checkbox cells the box position is recomputed as DrawNodeExtra
				        // places it, shifted by any error icon width. Only an x strictly inside
				        // the box counts as a CheckBox hit.
				        int beginX = 0;
                        Error error;
                        if (vn.Errors.TryGet(column.ID, out error))
				        {
                             beginX += error.ImageSize.Width;
				        }

						// For centred boxes, the free width after the error icon is halved: with a
						// 100 px cell at x 0, no icon and a 13 px box, the box spans 43 to 56.
						int width = VNodes.CheckBoxImageSize.Width;
					    if (column.ItemAlignment == HorizontalAlignment.Left)
					        imageRect.X = beginX + rect.Left + 1;
					    else if (column.ItemAlignment == HorizontalAlignment.Right)
					        imageRect.X = rect.Right - width - 1;
					    else
					        imageRect.X = rect.Left + beginX + (((rect.Width - beginX) - width) / 2);
						imageRect.Width = width;

                        // check whether mouse is hitted
                        if (pt.X > imageRect.Left && pt.X < imageRect.Right)
                            vn.ClickArea = ClickArea.CheckBox;
						break;
					}
				}
			}
			return vn;
		}

        /// <see cref="M:QuaneRaControls.ListViewBase.IsNodeSelected"/>
        protected override bool IsNodeSelected(ITreeNode node, int columnID)
        {
            // Column ID 0 is mapped to the root column's ID. In full-row mode any selected node
            // counts as selected in every column.
            if (columnID == 0)
                columnID = RootColumn[0].ID;

            var node2 = node as ITreeNodeExt2;
            if (node2 == null || !node2.Selected)
                return false;

            // test for multiple select column
            return node2.SelectedColumns.Contains(columnID) || FullRowSelect;
        }

        /// <see cref="M:QuaneRaControls.ListViewBase.IsNodeEnabled"/>
        protected override bool IsNodeEnabled(ITreeNode node, int columnID)
        {
            // For backwards compatibility we convert obsolete id 0 to active root column id
            if (columnID == 0)
                columnID = RootColumn[0].ID;

            // Call base method
            return base.IsNodeEnabled(node, columnID);
        }
        #endregion

        #region Column handling

        /// <see cref="M:QuaneRaControls.ListViewBase.IsColumnActive"/>
        protected override bool IsColumnActive(int columnID)
        {
            var column = RootColumn.GetColumn(columnID) as ColumnNode;
			return column != null && column.Active;
		}

        /// <see cref="M:QuaneRaControls.ListViewBase.SelectNode"/>
		protected override bool SelectNode(ITreeNode node, int columnID, bool forceActive)
		{
			// Column ID 0 is mapped to the root column's ID.
			if (columnID == 0)
				columnID = RootColumn[0].ID;	// convert obsolete column id

			// After a successful selection, full-row edit also activates the column, and the
			// toolbar is refreshed for the new selection.
			if (base.SelectNode (node, columnID, forceActive))
			{
                // If this is a full row select and the columns are editable, then activate the column
                if (FullRowSelect && FullRowSelectEdit)
                    ActivateColumn(columnID);

			    UpdateToolbar();
                return true;
			}
			return false;
		}

        internal override int MaxWidthOfOutline
        {
            get
            {
                int maxWidth = base.MaxWidthOfOutline;
                foreach (VisibleNode vn in VNodes)
                {
                    Error error;
                    if (vn.Errors.TryGet(RootColumn[0].ID, out error))
                        maxWidth += error.ImageSize.Width;
                }
                return maxWidth;
            }
        }
        protected override SolidBrush GetNodeTextBrush(ITreeNode node, IColumnNode column)
        {
            // A non-empty ItemColor on the node replaces the style's text color with a new brush.
            Color c = ((TreeNodeExt2) node).ItemColor;
            SolidBrush result = c.IsEmpty ? base.GetNodeTextBrush(node, column) : new SolidBrush(c);
            return result;
        }

        protected override Font GetNodeFont(ITreeNode node, IColumnNode column)
        {
            // A new font is created only when the node's font style differs from the base font's
            // style.
            FontStyle style = ((TreeNodeExt2) node).ItemFontStyle;
            Font result = base.GetNodeFont(node, column);

            if (result.Style != style)
                result = new Font (result, style);

            return result;
        }

        /// <see cref="M:QuaneRaControls.ListViewBase.ActivateColumn"/>
        internal override void ActivateColumn(int columnID)
        {
            // Exactly the column with the matching ID becomes active and every other column
            // inactive; an unknown ID leaves all inactive.
            if (columnID == 0)
                columnID = RootColumn[0].ID;

            foreach (IColumnNode node in Columns)
                node.Active = (node.ID == columnID);
        }

        internal override bool IsColumnEnabled(int columnID)
        {
            // An unknown column ID counts as disabled.
            foreach (IColumnNode tmp in Columns)
            {
                if (tmp.ID != columnID) continue;
                return !tmp.Disabled;
            }
            return false;
        }

        protected override int ActiveColumnID
        {
            get
            {
                // The first column that is both visible and active; -1 when none is, for example
                // when the active column is hidden.
                int result = -1;
                foreach (IColumnNode tmp in Columns)
                    if (tmp.Visible && tmp.Active)
                    {
                        result = tmp.ID;
                        break;
                    }
                return result;
            }
        }

        protected override void UpdateHeader(bool invalidate = false)
        {
            base.UpdateHeader(invalidate);

			// With a toolbar or custom control attached, the header shows a divider while either
			// is visible. With neither attached, the divider is left as the base set it.
			if (HeaderControl != null)
			{
				if (_toolbar != null || _customControl != null)
					HeaderControl.Divider = ((_toolbar != null && _toolbarVisible) ||
								(_customControl != null && _customControlVisible));
			}
        }
        #endregion
        #endregion

        #region Properties

        internal ITreeNode CurrentEditNode
        {
            get { return _editingNode == null ? null : _editingNode.Node; }
        }

        /// <see cref="ListViewBase.Active" />
        public override bool Focused
        {
            // Focused also counts focus inside the child editors, so the list stays "focused"
            // while a cell is being edited.
            get { return IsFocused; }
        }

        /// <see cref="M:QuaneRaControls.ListViewBase.IsFocused"/>
        protected override bool IsFocused
        {
            get
            {
                // Checks the list itself and then each editor that exists; an open combo dropdown
                // counts as focused too.
                if (base.Focused == true)
                    return true;
                if (_innerTextBox != null)
                    if (_innerTextBox.Focused == true)
                        return true;
                if (_innerButton != null)
                    if (_innerButton.Focused == true)
                        return true;
                if (_innerSimpleCombo != null)
                    if (_innerSimpleCombo.Focused == true || _innerSimpleCombo.DroppedDown == true)
                        return true;
                if (_innerColorPicker != null)
                    if (_innerColorPicker.Focused == true)
                        return true;
                if (_innerDateTime != null)
                    if (_innerDateTime.Focused == true)
                        return true;
                if (_innerLVCombo != null)
                    if (_innerLVCombo.Focused == true || _innerLVCombo.DroppedDown == true)
                        return true;
                if (_innerNumericUpDown != null)
                    if (_innerNumericUpDown.Focused == true)
                        return true;
                return false;
            }
        }
        protected override bool ShowToolTip(VisibleNode vn)
        {
            // Password cells get no tooltip; the tooltip node is cleared and the tooltip
            // deactivated, so one left from another cell disappears as well.
            if (vn.ColumnID >= 0)
            {
                var type = ((ITreeNodeExt2) vn.Node).GetColumnType(vn.ColumnID);
                if (type == ColumnType.PasswordEditBox)
                {
                    // never show tool tip
                    ToolTipNode = null;
                    ToolTip.Active = false;
                    return false;
                }
            }
            return base.ShowToolTip(vn);
        }

        /// <summary>
        /// Returns true if any checkbox changed.
        /// </summary>
        private bool UpdateCheckBoxStateInSelection(ITreeNodeExt2 hitNode, int hitColumnId)
        {
            var selection = Document.GetSelection();
            var activeNode = (TreeNodeExt2) selection.ActiveNode;
            // A null hit node means the key came from the keyboard, so the active node and active
            // column are used.
            if (hitNode == null)
            {
                // modified by keyboard
                hitNode = activeNode;
                hitColumnId = ActiveColumnID;
            }

            if (hitNode.GetColumnType(hitColumnId) != ColumnType.CheckBox)
                return false;

            bool result = false;

            // The new state is the inverse of the hit cell's state.
            CheckboxState newState = (hitNode.IsCheckBoxChecked(hitColumnId) ? CheckboxState.Unchecked : CheckboxState.Checked);
            bool colIsSelected = IsColumnSelected(selection, hitNode, hitColumnId);
            // If the hit cell is part of the selection, every selected checkbox cell of every
            // selected node is set to that state, skipping cells that already have it. For
            // example, clicking one unchecked cell among three selected checked ones checks only
            // that one. Otherwise only the hit cell changes.
            if (colIsSelected)
            {
                foreach (TreeNodeExt2 node in selection)
                    foreach (int colId in node.SelectedColumns.ToList())
                        if (node.GetColumnType(colId) == ColumnType.CheckBox)
                        {
                            CheckboxState currentState = (node.IsCheckBoxChecked(colId) ? CheckboxState.Checked : CheckboxState.Unchecked);
                            if (currentState != newState)
                                result |= SetCheckBoxState(node, colId, newState);
                        }
            }
            else
                result |= SetCheckBoxState(hitNode, hitColumnId, newState);
            return result;
        }

        /// <summary>
        /// The state is changed by a full edit cycle, so NodeEditing and CanEditColumn can still
        /// veto it.
        /// </summary>
        private bool SetCheckBoxState(ITreeNodeExt2 node, int colId, CheckboxState newState)
        {
            if (node == null)
                return false;

            bool result = false;
            // HideEditingSubControl with Space writes the inverse of the current value, so the
            // cell is toggled; callers only pass cells whose state differs from newState.
            if (node.GetColumnType(colId) == ColumnType.CheckBox)
                if (ShowEditingSubControl(node, colId))
                {
                    HideEditingSubControl(Keys.Space);
                    result = true;
                }
            return result;
        }

        /// <summary>
        /// Returns false for an empty or null selection, a null node or column -1.
        /// </summary>
        private static bool IsColumnSelected(ITreeNodeCollection list, ITreeNodeExt2 node, int colId)
        {
            if (list == null || list.Count == 0 || node == null || colId == -1)
                return false;

            bool result = false;
            // The node is looked up in the selection by ID, and its selected columns are checked
            // for the column.
            var n = list.GetNode(node.ID);
            if (n != null)
                result = ((ITreeNodeExt2) n).SelectedColumns.Contains(colId);
            return result;
        }

        #endregion

        #region Menu and toolbar methods

        /// <summary>
        /// This container reports itself as not dynamic and its LockCount ignores writes and reads
        /// false.
        /// </summary>
        bool INodeContainer.IsDynamic
        {
            get
            {
                return false;
            }
        }

        bool INodeContainer.LockCount
        {
            get
            {
                return false;
            }
            set
            {
            }
        }

        /// <summary>
        /// The menu control is created on the first call; later calls only replace the menu data.
        /// </summary>
        public void AttachContextMenu(IListViewLocalMenu menuData)
        {
            if (_localMenu == null)
                _localMenu = new ListViewLocalMenu(this);
            _menuData = menuData;
        }

        /// <summary>
        /// A toolbar cannot coexist with a custom control.
        /// </summary>
        public void AttachToolbar(IListViewToolbar toolbarData)
        {
            if (_customControl != null)
                throw new InvalidOperationException("Toolbar cannot be used together with custom control.");
            // The first call creates the toolbar hidden, with the image list and data, and places
            // it below the caption; later calls only swap the data.
            if (_toolbar == null)
            {
                if (_imgListMenuToolbar == null)
                    throw new InvalidOperationException();
               _toolbar = new ListViewToolbar();
               Controls.Add(_toolbar);
               _toolbar.ImageList = _imgListMenuToolbar;
               _toolbar.ToolbarData = toolbarData;
               _toolbarVisible = false;
               _toolbar.Visible = _toolbarVisible;
               UpdateToolbarOrCustomControlRectangle();
            }
            _toolbarData = toolbarData;
            // Global toolbar data starts as the ToolBar part with no nodes and no column until
            // UpdateToolbar fills it from the selection.
            if (toolbarData != null)
            {
                toolbarData.ControlPart = ControlPart.ToolBar;
                toolbarData.Nodes = null;
                toolbarData.ColumnID = -1;

                _toolbar.ToolbarData = toolbarData;
                _toolbar.RefreshButtons();
            }
        }

        /// <summary>
        /// Keeps the logical visibility in step with the hosted control, then recomputes rows,
        /// repaints and updates the header divider.
        /// </summary>
        private void CustomControl_VisibleChanged(object sender, EventArgs e)
        {
            _customControlVisible = ((Control) sender).Visible;
            DirtyVisibleNodes = true;
            DirtyView = true;
            UpdateHeader();
        }

        /// <summary>
        /// A custom control cannot coexist with a toolbar.
        /// </summary>
        public void AttachCustomControl(ICustomControl control)
        {
            if (_toolbar != null)
                throw new InvalidOperationException("Custom control cannot be used together with toolbar.");
            // Any previous custom control is removed and unhooked; passing null only detaches it.
            if (_customControl != null)
            {
                Controls.Remove(_customControl);
                _customControl.VisibleChanged -= CustomControl_VisibleChanged;
                _customControl = null;
            }
            if (control != null)
            {
                _customControl = new CustomControl(control);
                // The first placement sits above the working area by the header height and spans
                // its width; resizing later moves it to just below the caption.
                _customControl.Location = new Point(WorkingRectangle.X, WorkingRectangle.Y - HeightOfHeader);
                _customControl.Size = new Size(WorkingRectangle.Width, control.Height);
                _customControlVisible = control.Visible;
                _customControl.Visible = _customControlVisible;
                Controls.Add(_customControl);
	            _customControl.VisibleChanged += CustomControl_VisibleChanged;
            }
            DirtyVisibleNodes = true;
            UpdateHeader();
       }

        /// <summary>
        /// Focuses the list and opens the editor for the active cell, if that cell allows one.
        /// </summary>
        public void PerformEdit()
        {
            Focus();
            ShowEditingSubControl(ActiveNode, ActiveColumnID);
        }

        public void ExecuteCommand(ListViewCommands command)
        {
            HandleInternalCommands(command);
        }

        #region Perform commands

        /// <summary>
        /// The active node and active column are the target. With no active node and an empty
        /// selection, the root node and the first visible column are used instead.
        /// </summary>
        private void AddNode()
        {
            var node = ActiveNode as TreeNodeExt2;
            int colID = -1;
            ITreeNodeCollection list = Document.GetSelection();
            // When there is an active node, its active column is used, even if that is -1; the add
            // is skipped for a negative column.
            if (node != null)
                colID = ActiveColumnID;
            else if (list.Count == 0)
            {
                node = Document.RootNode as TreeNodeExt2;
                foreach (IColumnNode column in Columns)
                    if (column.Visible)
                    {
                        colID = column.ID;
                        break;
                    }
            }

            if (node != null && colID >= 0)
            {
                TreeNodeExt2 tmp = node;
                // When CanAddNode returns true, the view scrolls to the first selected node if the
                // rows exceed the visible count, and with AddNodeAndEdit the active cell opens for
                // editing.
                if (tmp.CanAddNode(this, colID))
                {
                    // if we need additional space, scroll before focus set
                    if (Document.VisibleCount > GetVisibleRowCount(true))
                    {
                        list = Document.GetSelection();
                        ScrollToNode(list[0] as TreeNode, -1, true, false);
                    }
                    Update();
                    UpdateToolbar();
                    if (((ListDocTree)Document).AddNodeAndEdit)
                      ShowEditingSubControl(ActiveNode, colID);
                }
                else if (ModifierKeys == Keys.Shift)
                {
                    // When the add is refused and Shift is held, a button-type active cell gets a
                    // simulated click of the shared button.
                    var type = node.GetColumnType(ActiveColumnID);
                    if (_innerButton != null)
                    {
                        if (type == ColumnType.Button || type == ColumnType.BrowseButton ||
                            type == ColumnType.ComboBoxWithButton || type == ColumnType.EditBoxWithButton ||
                            type == ColumnType.ExtendedComboBoxWithButton)
                            InnerButton_MouseClick(this, new EventArgs());
                    }
                }
            }
        }

        /// <summary>
        /// Requires a selectable, enabled active node and column.
        /// </summary>
        private void EditNode()
        {
            // activate and edit the node
            var node = ActiveNode as TreeNodeExt2;
            var column = RootColumn.GetColumn(ActiveColumnID);
            if (node != null && column != null &&
                node.IsSelectable && !node.Disabled &&
                column.IsSelectable && !column.Disabled)
            {
                // The node and column are selected first, then the list is focused and the editor
                // opened.
                node.Selected = true;
                node.SelectedColumns.Add(column.ID);

                Focus();
                ShowEditingSubControl(node, column.ID);
            }
        }

        /// <summary>
        /// Runs only with an active node and column, and works on the whole selection.
        /// </summary>
        private void DeleteNode()
        {
            var node = ActiveNode as TreeNodeExt2;
            int colID = -1;
            if (node != null)
                colID = ActiveColumnID;

            if (node != null && colID >= 0)
            {
                ITreeNodeCollection list = Document.GetSelection();
                // The selection is walked by index. Each item gets the first and last flags for
                // NodeDeleting, and its own Delete decides whether it goes.
                for (int i = 0; i < list.Count; i++)
                {
                    _isFirstDeleting = i == 0;
                    _isLastDeleting = i == (list.Count - 1);
                    var item = (TreeNodeExt2) list[i];
                    if (item.Delete(this))
                    {
                        DirtyView = true;
                        UpdateToolbar();
                    }
                }
                DirtyView = true;
            }
        }

        /// <summary>
        /// Only two command values are acted on: the integer values of the Help and Refresh
        /// commands, which HandleInternalCommands passes here.
        /// </summary>
        private void RefreshOrShowHelp(int cmdID)
        {
            if (cmdID != -8 && cmdID != -7)
                return;

            var node = ActiveNode as TreeNodeExt2;
            int colID = -1;
            if (node != null)
                colID = ActiveColumnID;

            ITreeNodeCollection list = Document.GetSelection();

            // The active node's own menu receives the command first, or its toolbar when it has no
            // menu.
            if (node != null)
            {
                if (node.LocalMenu != null)
                {
                    node.LocalMenu.ColumnID = colID;
                    node.LocalMenu.OnCommand(cmdID, -1);
                }
                else if (node.Toolbar != null)
                {
                    node.Toolbar.ColumnID = colID;
                    node.Toolbar.OnCommand(cmdID, -1);
                }
            }

            // Then the global menu data, or the global toolbar data without it, receives the
            // command with the current selection. The part is Node when something is selected and
            // None otherwise.
            if (_menuData != null)
            {
                _menuData.ColumnID = colID;
                _menuData.Nodes = list;
                _menuData.ControlPart = (list.Count > 0) ? ControlPart.Node : ControlPart.None;
                _menuData.OnCommand(cmdID, -1);
            }
            else if (_toolbarData != null)
            {
                _toolbarData.ColumnID = colID;
                _toolbarData.Nodes = list;
                _toolbarData.ControlPart = (list.Count > 0) ? ControlPart.Node : ControlPart.None;
                _toolbarData.OnCommand(cmdID, -1);
            }
        }
        #endregion

        /// <summary>
        /// Shows the list view context menu.
        /// </summary>
        /// <param name="part"></param>
        /// <param name="p"></param>
        internal override void ShowMenu(ControlPart part, Point p)
        {
            // ignore, if no menu is assigned
            if (!_enableMenu) return;

            // new instance of menu strip
            if (_localMenu != null)
            {
                // Prevent circular show from inner-inner 
                ContextMenuStrip oldMenu = ContextMenuStrip;
                
                // Show default context menu if no tree menu is available
                ContextMenuStrip = _localMenu;
                // ContextMenuStrip is temporarily set to the tree's menu while the menu is built
                // and restored afterwards. MenuData is cleared first so a source from an earlier
                // display is never reused.
                _localMenu.MenuData = null;

                // For nodes: with no selection the global data is used as Caption; a single
                // selected node with its own menu uses that menu with the active column; otherwise
                // the global data gets the whole selection.
                if (part == ControlPart.Node)
                {
                    ITreeNodeCollection list = Document.GetSelection();
                    if (list.Count == 0)
                    {
                        // use global menu if no node is selected
                        _menuData.ControlPart = ControlPart.Caption;
                        _menuData.ColumnID = -1;
                        _menuData.Nodes = TreeNodeCollection.Empty;
                        _localMenu.MenuData = _menuData;
                    }
                    else
                    {
                        var item = (TreeNodeExt2)list[0];
                        ITreeItemLocalMenu data = item.LocalMenu;
                        if (list.Count == 1 && data != null)
                        {
                            // use node context menu
                            data.ColumnID = ActiveColumnID;
                            _localMenu.MenuData = data;
                        }
                        else
                        {
                            // use global menu
                            _menuData.ControlPart = ControlPart.Node;
                            _menuData.ColumnID = -1;
                            _menuData.Nodes = list;
                            _localMenu.MenuData = _menuData;
                        }
                    }
                }
                else if (part == ControlPart.ColumnHeader)
                {
                    // use global menu and consider column
                    _menuData.ControlPart = part;
                    // For the column header, the global data gets the column under the point, or
                    // -1 between columns.
                    VisibleColumn column = VColumns.GetColumnAt(p);
                    _menuData.ColumnID = (column != null) ? column.Id : -1;
                    _menuData.Nodes = TreeNodeCollection.Empty;
                    _localMenu.MenuData = _menuData;
                }
                else // - no tree node and no column header
                {
                    // use global menu
                    _menuData.ControlPart = part;
                    _menuData.ColumnID = -1;
                    _menuData.Nodes = TreeNodeCollection.Empty;
                    _localMenu.MenuData = _menuData;
                }

                // The menu is only built and shown when one of the branches gave it data.
                if (_localMenu.MenuData != null)
                    _localMenu.Construct(p);

                // Without a tree menu, a plain ContextMenuStrip is shown at the point instead.
                ContextMenuStrip = oldMenu;
            }
            else if (ContextMenuStrip != null)
                // This is the default - call fo the standard context menu
                ContextMenuStrip.Show(this, p);
        }

        /// <summary>
        /// Uses the same priority as ShowMenu: a single selected node's own toolbar, then the
        /// global data with the selection, then the global data with nothing selected. With none of
        /// these, the toolbar is disabled and not refreshed.
        /// </summary>
        internal void UpdateToolbar()
        {
            if (_toolbar != null)
            {
                ITreeNodeCollection list = Document.GetSelection();
                if (list != null && list.Count > 0)
                {
                    var node = (TreeNodeExt2)list[0];
                    ITreeItemToolbar data = node.Toolbar;
                    if (list.Count == 1 && data != null)
                    {
                        data.ColumnID = ActiveColumnID;
                        _toolbar.ToolbarData = data;
                    }
                    else if (_toolbarData != null)
                    {
                        _toolbarData.ControlPart = ControlPart.Node;
                        _toolbarData.ColumnID = -1;
                        _toolbarData.Nodes = list;
                        _toolbar.ToolbarData = _toolbarData;
                    }
                    _toolbar.Enabled = true;
                }
                else if (_toolbarData != null)
                {
                    _toolbarData.ControlPart = ControlPart.None;
                    _toolbarData.ColumnID = -1;
                    _toolbarData.Nodes = null;
                    _toolbar.ToolbarData = _toolbarData;
                    _toolbar.Enabled = true;
                }
                else
                {
                    _toolbar.Enabled = false;
                    return;
                }

                if (_toolbar.ToolbarData != null)
                    _toolbar.RefreshButtons();
            }
        }

        private void UpdateToolbarOrCustomControlRectangle()
        {
            if (_toolbar != null || _customControl != null)
            {
                var r = WorkingRectangle;
                // The strip sits right below the caption and spans the working width plus the
                // vertical scrollbar.
                int width = r.Width + WidthOfVerticalSB;

                if (_toolbar != null)
                    _toolbar.SetBounds(r.Left, CaptionControl.Bottom, width, _toolbar.Height);
                else if (_customControl != null)
                    _customControl.SetBounds(r.Left, CaptionControl.Bottom, width, _customControl.Height);
            }
        }

        /// <summary>
        /// Returns false for commands it does not know and true for all others, whether or not the
        /// command changed anything.
        /// </summary>
        internal bool HandleInternalCommands(ListViewCommands command)
        {
            switch (command)
            {
                // Add a new empty node
                case ListViewCommands.AddNode:
                    AddNode();
                    break;

                // edit the active node and column
                case ListViewCommands.EditNode:
                    EditNode();
                    break;

                // remove from list
                case ListViewCommands.RemoveNode:
                    DeleteNode();
                    break;
                
                // Expands the node
                case ListViewCommands.ExpandNode:
                    // Each selected node is toggled, and the columns are updated once afterwards.
                    var selection = Document.GetSelection();
                    foreach (TreeNodeExt2 node in selection) 
                        ToggleExpandNode(node, false);
                    UpdateColumns();
                    break;

                // Handle copy of node data
                case ListViewCommands.CopyNode:
                    TreeNodeExt2 nodeForCopy = ActiveNode as TreeNodeExt2;
                    if (nodeForCopy != null)
                    {
                        // Copy and cut differ only in the flag passed to the node's GetNodeData; a
                        // null result leaves the clipboard untouched.
                        IDataObject data = nodeForCopy.GetNodeData(this, false);
                        if (data != null)
                            Clipboard.SetDataObject(data);
                    }
                    break;
                case ListViewCommands.CutNode:
                    TreeNodeExt2 nodeForCut = ActiveNode as TreeNodeExt2;
                    if (nodeForCut != null)
                    {
                        IDataObject data = nodeForCut.GetNodeData(this, true);
                        if (data != null)
                            Clipboard.SetDataObject(data);
                    }
                    break;
                case ListViewCommands.PasteNode:
                    TreeNodeExt2 nodeForPaste = ActiveNode as TreeNodeExt2;
                    if (nodeForPaste != null)
                    {
                        // The active node's PasteData decides whether the clipboard data is
                        // accepted; on success the node is refreshed and the view repainted.
                        IDataObject data = Clipboard.GetDataObject();
                        if (data != null && nodeForPaste.PasteData(this, data))
                        {
                            nodeForPaste.Refresh();
                            UpdateToolbar();
                            DirtyView = true;
                        }
                    }
                    break;
                
                // show help for the node or refresh the node content
                case ListViewCommands.Help:
                case ListViewCommands.Refresh:
                    // The command's integer value is passed on as the command ID.
                    RefreshOrShowHelp((int)command);
                    break;
                default:
                    return false;
            }
            return true;
        }
        #endregion

        #region Virtual methods

        /// <summary>
        /// The combo is created hidden and reused. Its events are shared with the extended combo.
        /// </summary>
        internal void CreateInnerComboBox()
        {
            if (_innerSimpleCombo == null)
            {
                _innerSimpleCombo = new ListViewCombo();
                _innerSimpleCombo.SelectionChanged += InnerSimpleCombo_SelectionChanged;
                _innerSimpleCombo.TextChanged += InnerSimpleCombo_TextChanged;
                _innerSimpleCombo.DropDownChanged += InnerSimpleCombo_DropDownChanged;
                _innerSimpleCombo.Appearance = Appearance;
                _innerSimpleCombo.BorderColor = SystemColors.ControlDark;
                // Simple-combo mode is used with a private document owned by this control.
                _innerSimpleCombo.SimpleComboMode= true;
                _innerSimpleComboDoc = new ListDocBase();
                _innerSimpleCombo.UsedDocument = _innerSimpleComboDoc;
                _innerSimpleCombo.TabStop = false;
                _innerSimpleCombo.IconImageList = IconImageList;
                // The combo cannot take focus by tab or by click, so keyboard focus stays in the
                // list while it is shown.
                _innerSimpleCombo.SetStyle(ControlStyles.Selectable, false);
                _innerSimpleCombo.UpdateStyles();
                Controls.Add(_innerSimpleCombo);
                _innerSimpleCombo.Visible = false;
            }
        }

        /// <summary>
        /// The extended combo is created once and hidden; its document is assigned for each edit in
        /// ShowEditingSubControl.
        /// </summary>
        internal void CreateInnerExtendedCombo()
        {
            if (_innerLVCombo == null)
            {
                _innerLVCombo = new ListViewCombo();
                _innerLVCombo.ItemFont = ActiveStyle.Font;
                // Uses the same selection, text and dropdown handlers as the simple combo, so both
                // commit through HideEditingSubControl.
                _innerLVCombo.SelectionChanged += InnerSimpleCombo_SelectionChanged;
                _innerLVCombo.TextChanged += InnerSimpleCombo_TextChanged;
                _innerLVCombo.DropDownChanged += InnerSimpleCombo_DropDownChanged;
                _innerLVCombo.Appearance = Appearance;
                _innerLVCombo.BorderColor = SystemColors.ControlDark;
                _innerLVCombo.IconImageList = IconImageList;
                Controls.Add(_innerLVCombo);
                _innerLVCombo.Visible = false;
            }
        }

        /// <summary>
        /// The shared button is created once and forwards clicks to InnerButton_MouseClick.
        /// </summary>
        internal void CreateInnerButton()
        {
            if (_innerButton == null)
            {
                _innerButton = new SubButton(this);
                _innerButton.MouseClick += InnerButton_MouseClick;
                Controls.Add(_innerButton);
            }
        }

        #endregion

        #region Editing nodes

        #region Support properties

        internal bool NodeChangeValid
        {
			get {return _nodeChangeValid;}
        }

        /// <summary>
        /// Notifies user to validade the change of node. This event must be three-state: Beginning, changing and ending.
        /// At ending state always validade, if the change is in a valid range or has valid pattern.
        /// </summary>
        private bool IsNodeChangeValid(ref object newValue)
		{
			// Returns false while another validation is running, which stops re-entrant
			// validation.
			if (ProcessingEvent) return false;
			
			if ((_editingNode == null) || (_editingNode.ColumnID < 0))
			{
				_editingNode = null;
				return false;
			}

			var node = _editingNode.Node as TreeNodeExt2;
			if (node == null)
			{
				_editingNode = null;
				return false;
			}

			bool result = true;

            // ProcessingEvent is set around the node's ValidateChange, which also makes WndProc
            // drop focus messages during the call.
            ProcessingEvent = true;
            result = node.ValidateChange(this, _editingNode.ColumnID, ref newValue);
            ProcessingEvent = false;

			return result;
		}
        #endregion

        /// <summary>
        /// Skipped at design time and without a document.
        /// </summary>
        private void ValidateSubcontrolsOfActiveNode()
        {
            if (DesignMode || Document == null) return;

                // find corrent internal subcontrol and item set
                ITreeNodeExt2 node = ActiveNode as ITreeNodeExt2;
                var type = ColumnType.StaticText;
                // With no active cell the type stays StaticText, which matches no editor, so every
                // visible editor is hidden.
                if (node != null && ActiveColumnID >= 0)
                    type = node.GetColumnType(ActiveColumnID);

                // check inner controls for node editing
                if (_innerTextBox != null)
                    if (_innerTextBox.Visible)
                        if (type != ColumnType.EditBox && type != ColumnType.EditBoxWithButton && type != ColumnType.PasswordEditBox)
                            _innerTextBox.Visible = false;

                if (_innerButton != null)
                    if (_innerButton.Visible)
                        if (type != ColumnType.BrowseButton && type != ColumnType.Button &&
                            type != ColumnType.ComboBoxWithButton && type != ColumnType.EditBoxWithButton &&
                            type != ColumnType.ExtendedComboBoxWithButton)
                            _innerButton.Visible = false;

                if (_innerSimpleCombo != null)
                    if (_innerSimpleCombo.Visible)
                        if (type != ColumnType.ComboBox && type != ColumnType.ComboBoxWithButton)
                            _innerSimpleCombo.Visible = false;

                if (_innerLVCombo != null)
                    if (_innerLVCombo.Visible)
                        if (type != ColumnType.ExtendedComboBox && type != ColumnType.ExtendedComboBoxWithButton)
                            _innerLVCombo.Visible = false;

                if (_innerDateTime != null)
                    if (_innerDateTime.Visible)
                        if (type != ColumnType.DateTimeSelector)
                            _innerDateTime.Visible = false;

                if (_innerNumericUpDown != null)
                    if (_innerNumericUpDown.Visible)
                        if (type != ColumnType.NumericUpDown)
                            _innerNumericUpDown.Visible = false;

                // Unlike HideAllSubControl, this also hides the color picker when the active cell
                // is not a color cell.
                if (_innerColorPicker != null)
                    if (_innerColorPicker.Visible)
                    if (type != ColumnType.ColorSelector)
                            _innerColorPicker.Visible = false;
        }
        #endregion

        #region CheckStateProvider

        /// <summary>
        /// Lets InnerCheckBox read a cell's state from the node on demand, so the box never keeps a
        /// copy of the state.
        /// </summary>
        private class CheckStateProvider : InnerCheckBox.ICheckStateProvider
        {
            private readonly ITreeNodeExt2 _node;
            private readonly int _columnId;

            public CheckStateProvider(ITreeNodeExt2 node, int columnId)
            {
                _node = node;
                _columnId = columnId;
            }

            /// <summary>
            /// Only the two states Checked and Unchecked are reported.
            /// </summary>
            public CheckState GetState()
            {
                return _node.IsCheckBoxChecked(_columnId) ? CheckState.Checked : CheckState.Unchecked;
            }
        }
        #endregion

        #region Overloads for editor
        /// <summary>
        /// Explicit interface members that forward Visible and Enabled to the control's own
        /// properties.
        /// </summary>
        bool IListViewBase.Visible
        {
            get {return Visible;}
            set {Visible = value;}
        }

        bool IListViewBase.Enabled
        {
            get { return Enabled; }
            set { Enabled = value; }
        }
        #endregion

    }
}
