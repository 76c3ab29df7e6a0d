using System;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;
using System.ComponentModel;
using System.Drawing.Drawing2D;

using Microsoft.Win32;

using QuaneRaControls.Buttons;
using QuaneRaControls.Common;

namespace QuaneRaControls
{
    /// <summary>
    /// Combination of the TreeView and ComboBox in a single control.
    /// </summary>
    public class ListViewCombo: ListViewBase, IListViewCombo, IListViewBase
    {
        //
        // Some implementation notes:
        //
        
        // The Font part is loaded from the current active style.
        
        #region Constants and Fields
        
        // Maximum width of the combo popup window
        internal const int MaxPopupWidth = 500;
        
        // Painting measures
        private readonly PaintingMeasures _paintMeasures;

		// Drop down button
        private readonly ComboButton _button;

        // Special string format holder.
		private readonly StringFormat _textFormat;

        private SubCBTextBox _innerTextBox;

		// Popup view
        private ContainerForm _popupView;

        // Popup view contents
        private ListViewBase _innerView;

        private bool _highlightControl;

        private bool _autoSize;
        private Size _popupSize;

        // Set when allow editing of the selection
        private bool _editable;

        // Set whene AutoAdd mode is selected
        private bool _autoAdd;

        // Set when AutoRename mode is selected
        private bool _autoRename;
        
        // Set when simple combo mode is selected
        private bool _modeSimple;
        
        // Set when to display Icon when selection is editing
        private bool _showNodeIconEdit;
        
        private bool _showVerticalScrollbar;

        private int _icon;
        private ITreeNode _selection;

        private bool _iconPreEditState;

        #endregion
        #region Events
        
        /// <summary>
        /// Occurs when a new node is added when AutoAddNode property is set true.
        /// </summary>
        [Category("Action")]
		[Description("Occurrs each time when new node is added")]
		[Browsable(true)]
		public event EventHandler<ListControlEventArgs> NodeAdded;

		/// <summary>
		/// Event occurs when text is changing e.g. when Return key event is fired by
		/// inner edit control and before text will be committed to the control. This
		/// event is fired in AutoRename and AutoAdd modes too.
		/// </summary>
		/// @par Precondition:
		/// IListBaseDocument.Events property must be set appropriately when using
		/// user defined events.
		[Category("Action")]
		[Description("Occurrs each time when selection text is changing.")]
		[Browsable(true)]
		public event EventHandler<ListControlTextChangingEventArgs> TextChanging;

		/// <summary>
		/// Event occurs when text is changed e.g. when Return key event is fired by
		/// inner edit control and text will be committed to the control. This
		/// event is fired in AutoRename and AutoAdd modes too.
		/// </summary>
		/// @par Precondition:
		/// IListBaseDocument.Events property must be set appropriately when using
		/// user defined events.
		[Category("Action")]
		[Description("Occurrs each time when selection text is changed.")]
		[Browsable(true)]
		public event EventHandler<ListControlTextChangedEventArgs> TextChanged;

		/// <summary>
		/// Occurs when a combo box's drop-down list is displayed.
		/// </summary>
		[Category("Action")]
		[Description("Occurrs when a combo box's drop-down list is displayed.")]
		[Browsable(true)]
		public event EventHandler<EventArgs> DroppingDown;

	    /// <summary>
	    /// Occurs when a combo box's drop-down visibility changed.
	    /// </summary>
	    [Category("Action")]
	    [Description("Occurrs when a combo box's drop-down visibility changed.")]
	    [Browsable(true)]
	    public event EventHandler<ListControlDropDownEventArgs> DropDownChanged;
        #endregion
        #region Construction and Destruction
        
        /// <summary>
        /// Default constructor.
        /// </summary>
        public ListViewCombo()
        {
			_showNodeIconEdit = true;
            _showNodeIconEdit = true;
            _popupSize = ListViewDefaults.PopupSize;
            _icon = -1;
            _autoSize = true;
            _autoAdd = false;
            _autoRename = false;
            _modeSimple = false;
            _paintMeasures = new PaintingMeasures(this);
            _popupView = null;
            _button = new ComboButton(this);
			// The button sits at the right edge inside the border and is ButtonWidth pixels wide,
			// for example 16.
			_button.Rect = new Rectangle(Width - ActiveBorder.Width - PaintingMeasures.ButtonWidth, 
                ActiveBorder.Width, PaintingMeasures.ButtonWidth, Height- 2 * ActiveBorder.Width);
            // Scroll bars belong to the popup list, not to the closed combo.
            VerSB.Visible = false;
            HorSB.Visible = false;
            _showVerticalScrollbar = true;
            _textFormat = new StringFormat();
            _textFormat.LineAlignment = StringAlignment.Center;
            _textFormat.Alignment = StringAlignment.Near;
            _textFormat.FormatFlags = StringFormatFlags.NoWrap|StringFormatFlags.LineLimit;
            _textFormat.Trimming = StringTrimming.EllipsisCharacter;
            // This static event handler holds a reference to the control. Dispose detaches it, so
            // the control can be collected.
            SystemEvents.UserPreferenceChanged += SystemEvents_UserPreferenceChanged;
        }
        
        /// <summary>
        /// Constructor with parameter.
        /// </summary>
        /// <param name="listDoc">ListDocBase instance that will be used as a documnet.</param>
        public ListViewCombo(ListDocBase listDoc): this()
        {
			UsedDocument = listDoc;
			if(listDoc.Events != null && !(listDoc.Events is IEventCallbackCombo))
			    throw new InvalidOperationException(
			        "ListViewCombo document must use IEventCallbackCombo interface for events.");
        }
        
        /// <summary>
        /// Disposes the instance.
        /// </summary>
        protected override void Dispose (bool disposing) 
        {
            if(disposing)
            {
                SystemEvents.UserPreferenceChanged -= SystemEvents_UserPreferenceChanged;
            }
            base.Dispose (disposing);
        }
        #endregion
        #region Overrides

        /// <summary>
        /// The cached selection is refreshed from the document only when the view is dirty and the
        /// popup is closed. While the list is open, the shown item stays fixed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs pe)
        {
			if(DirtyView && !DroppedDown)
		    {
		        if(UsedDocument != null)
		        {
		            ITreeNodeCollection selection = UsedDocument.GetSelection();
		            _selection = selection.Count > 0 ? selection[0] : null;
		        }
		        else
		        {
		            _selection = null;
		        }
		    }

		    Graphics graphics = pe.Graphics;

		    ActiveStyle.DrawBackground(graphics, this);

		    // The text area excludes the drop-down button on the right.
		    Rectangle itemRectangle = new Rectangle(PaintingMeasures.TextSpacingLeft, 0, 
				ClientRectangle.Width - _button.Width, ClientRectangle.Height);

		    if(Enabled && Focused)
		    {
		        Rectangle focusRect;
		        // The classic look first paints a 2-pixel window-colour frame, then draws the
		        // dotted focus frame one pixel inside it.
		        if(Appearance == XPStyle.Classic)
		        {
		            focusRect = new Rectangle(PaintMeasures.SelectionSpacingHorz, PaintMeasures.SelectionSpacingVert, 
	                    ClientRectangle.Width - _button.Width - 2 * PaintMeasures.SelectionSpacingHorz, 
	                    ClientRectangle.Height - 2*PaintMeasures.SelectionSpacingVert);
		            Pen windowPen = new Pen(Color.FromKnownColor(KnownColor.Window), 2);
                    graphics.DrawRectangle(windowPen, focusRect);
                    focusRect.Inflate(-1, -1);
		            windowPen.Dispose();
		        }
		        else
		        {
		            focusRect = new Rectangle(PaintMeasures.SelectionSpacingHorz, PaintMeasures.SelectionSpacingVert, 
	                    ClientRectangle.Width - _button.Width - 2 * PaintMeasures.SelectionSpacingHorz, 
	                    ClientRectangle.Height - 2*PaintMeasures.SelectionSpacingVert);
		        }
                // Width and height are reduced by one because DrawRectangle draws one pixel beyond
                // the given size.
                focusRect.Width--;
		        focusRect.Height--;
                Pen pen = new Pen(SystemBrushes.Control);
                pen.DashStyle = DashStyle.Dot;
                graphics.DrawRectangle(pen, focusRect);
		        pen.Dispose();
		    }

		    _button.IsHighlighted = _highlightControl;
		    _button.Paint(graphics);

		    ActiveBorder.Draw(graphics, ClientRectangle, _highlightControl);

		    if(_selection != null)
		    {
		        // With ShowNodeIcon the node's own icon is used. Otherwise the Icon property is
		        // used, but the drawing test below still requires ShowNodeIcon, so that icon is
		        // not drawn here.
		        int icon = -1;
				if(ShowNodeIcon)
				{
                    icon = _selection.StandardIcon;
				}
				else if(_icon != -1)
				{
					icon = _icon;
				}

				// An icon index outside the image list is ignored, and the text then starts at the
				// left spacing.
				if(ShowNodeIcon && icon.InBounds(0, IconImageList.Images.Count - 1))
		        {
		            itemRectangle.X += PaintingMeasures.IconSpacingLeft;

		            Image image = IconImageList.Images[icon];

			        int imageXPos = itemRectangle.Left;
			        int imageYPos = itemRectangle.Top + (itemRectangle.Height - IconImageList.ImageSize.Height) / 2;
			        if(Enabled)
			        {
                        graphics.DrawImage(image, imageXPos, imageYPos);
			        }
			        else
			        {
                        ControlPaint.DrawImageDisabled(graphics, image, imageXPos, imageYPos, SystemColors.Control);
			        }

			        // The text is shifted past the icon. For example, a 16-pixel image with 3
			        // pixels on each side moves the text 22 pixels right in total.
			        itemRectangle.X += (IconImageList.ImageSize.Width + PaintingMeasures.IconSpacingRight);
		            itemRectangle.Width -= (IconImageList.ImageSize.Width + PaintingMeasures.IconSpacingRight);
		        }
		        ActiveStyle.DrawText(graphics, new DrawInfo(this, _selection), itemRectangle);
		    }
		    else
		    {
		        ActiveStyle.DrawText(graphics, new DrawInfo(this), itemRectangle);
		    }
		    // Clearing the flag after drawing keeps the cached selection until something marks the
		    // view dirty again.
		    DirtyView = false;
        }
        
        protected override void OnMouseDown(MouseEventArgs e)
        {
			if(!Visible || e.Button!=MouseButtons.Left)
			{
			    base.OnMouseDown(e);
			    return;
			}

			// A click on the button opens the popup. Dragging is disabled while the button is
			// pressed, and OnMouseUp turns it back on.
			if(IsPointInButton(new Point(e.X, e.Y)))
			{
	            DragDisable = true;
	            _button.IsPushed = true;
	            base.OnMouseDown(e);
	            ShowPopupView();
			}
			else
			{
	            base.OnMouseDown(e);
	            // A click on the text area starts editing. EditSelectionText returns at once when
	            // AllowEdit is false.
	            EditSelectionText();
			}
        }
        
        /// <summary>
        /// Releasing any button clears the pushed state. Only the button area is repainted.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            _button.IsPushed = false;
            DragDisable = false;

			Invalidate(_button.Rect);
            base.OnMouseUp(e);
        }
        
        /// <summary>
        /// Wheel up moves to the previous selectable node, and wheel down to the next one.
        /// Non-selectable nodes are skipped. At either end the selection stays as it is.
        /// </summary>
        protected override void OnMouseWheel(MouseEventArgs e)
        {
            if(e.Delta > 0)
            {
                ITreeNode node = _selection != null && _selection.GetPreviousNode(true, false) is ITreeNode ? (ITreeNode)_selection.GetPreviousNode(true, false) : null;
				while(node != null && !node.IsSelectable)
				    node = node.GetPreviousNode(true, false) as ITreeNode;
				if(node != null)
					SelectNode(node, 0, true);
			}
			else if(e.Delta < 0)
			{
			    INode node;
			    // With no selection, wheel down selects the first node after the root. An empty
			    // tree instead reports the drop-down as closed.
			    if(_selection == null)
			    {
			        if(Document.RootNode.ChildCount == 0)
			            OnDropDownChanged(new ListControlDropDownEventArgs(false, false));
			        if(Document.RootNode.ChildCount > 0)
			        {
			            node = Document.RootNode.GetNextNode(true, false);
			            SelectNode(node as ITreeNode, 0, true);
		                return;
					}
				}

                node = _selection != null ? _selection.GetNextNode(true, false) : null;
				while(node != null && !(node as TreeNode).IsSelectable)
				    node = node.GetNextNode(true, false);

				if(node != null)
					SelectNode(node as ITreeNode, 0, true);
			}
			else
			{
	            // A zero delta is left to the base class.
	            base.OnMouseWheel(e);
			}
        }
        
        protected override void OnMouseEnter (EventArgs e)
        {
            base.OnMouseEnter (e);
            if(_highlightControl == false)
            {
                _highlightControl = true;
				DirtyView = true;
			}
		}
        
        protected override void OnMouseLeave (EventArgs e)
        {
            base.OnMouseLeave (e);
            // The highlight stays on while the popup or the editor is visible, because the pointer
            // leaving the control does not end them.
            if(_popupView == null || _popupView.Visible == false)
                if(_innerTextBox == null || !_innerTextBox.Visible)
                {
                    _highlightControl = false;
                    DirtyView = true;
                }
        }
        
        /// <summary>
        /// Return, Escape and Tab without Alt are not input keys. Tab and dialog handling in the
        /// form therefore stay in effect, and Return and Escape are handled by the editor.
        /// </summary>
        protected override bool IsInputKey (Keys keyData)
        {
			if((keyData & Keys.Alt) == 0)
			{
			    switch(keyData & Keys.KeyCode)
			    {
			        case Keys.Return:
			        case Keys.Escape:
			        case Keys.Tab:
			            return false;
			    }
			}

	        return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
			// While the popup is open, all keys go to the base class. Arrow navigation here
			// applies only while the popup is closed.
			if(_popupView == null || _popupView.Visible == false)
			{
			    switch(e.KeyCode)
			    {
			        case Keys.Right:
			            base.OnKeyDown(e);
		            	break;
	                case Keys.Down:
    		        {
                        // Alt+Down opens the popup. A plain Down moves to the next selectable
                        // node.
                        if(e.Alt)
                        {
                            ShowPopupView();
                        }
                        else
                        {
						    INode node;
						    // Same rule as the wheel: with no selection the first node is taken,
						    // and an empty tree reports the drop-down as closed.
						    if(_selection == null)
						    {
						        if(Document.RootNode.ChildCount == 0)
						            OnDropDownChanged(new ListControlDropDownEventArgs(false, false));
						        if(Document.RootNode.ChildCount > 0)
						        {
						            node = Document.RootNode.GetNextNode(true, false);
						            SelectNode(node as ITreeNode, 0, true);
		                            return;
						        }
						    }

                            node = _selection != null ? _selection.GetNextNode(true, false) : null;
                            while(node != null && !(node as TreeNode).IsSelectable)
                                node = node.GetNextNode(true, false);

                            // Unlike the wheel, this passes null to SelectNode when no further
                            // selectable node exists.
                            SelectNode(node as ITreeNode, 0, true);
                        }
		                break;
		            }
	                case Keys.Up:
    		        {
                        // Alt+Up closes the popup if it exists. A plain Up moves to the previous
                        // selectable node.
                        if(e.Alt)
                        {
                            if(_popupView != null)
                                _popupView.ClosePopup(true);
		                    break;
		                }

                        INode node = _selection != null ? _selection.GetPreviousNode(true, false) : null;
                        while(node != null && !(node as TreeNode).IsSelectable)
						    node = node.GetPreviousNode(true, false);

                        SelectNode(node as ITreeNode, 0, true);
                        break;
	                }
                    case Keys.F2:
                        EditSelectionText();
                        break;
                    // Escape moves focus to the parent control and leaves the combo.
                    case Keys.Escape:
                        Parent.Focus();
                        base.OnKeyDown(e);
                        break;
                    default:
    	                base.OnKeyDown(e);
	                    break;
                }
			}
			else
			{
	            base.OnKeyDown(e);
			}
        }
        
        /// <summary>
        /// The base class may call this before the constructor has created the painting measures,
        /// so the method returns until they exist.
        /// </summary>
        protected override void OnSizeChanged (EventArgs e)
        {
            base.OnSizeChanged (e);
            if(PaintMeasures == null)
                return;
            _button.Rect = new Rectangle(Width - ActiveBorder.Width - PaintingMeasures.ButtonWidth, 
                ActiveBorder.Width, PaintingMeasures.ButtonWidth, Height- 2 * ActiveBorder.Width);
            // The popup is never narrower than the combo.
            if(_popupSize.Width < Width)
                _popupSize.Width = Width;
            if(_innerTextBox != null)
            {
                // The editor is resized to the area left of the button, after the border and the
                // optional icon space.
                int offset = PaintMeasures.SelectionSpacingHorz + (ShowNodeIcon && ShowNodeIconEdit ?
                    IconImageList.ImageSize.Width + 
                    PaintingMeasures.IconSpacingLeft + PaintingMeasures.IconSpacingRight : 
                    0);
	            _innerTextBox.Size = new Size(ClientRectangle.Width - 2 * ActiveBorder.Width - _button.Width - offset, 
	                    ClientRectangle.Height - 2 * ActiveBorder.Width);
            }
        }

        protected override void OnEnter(EventArgs e)
        {
            base.OnEnter(e);
            _highlightControl = true;
            DirtyView = true;
            return;
        }
        
        protected override void OnLeave (EventArgs e)
        {
            base.OnLeave (e);
            _highlightControl = false;
            DirtyView = true;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            Highlight = true;
            DirtyView = true;
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            Highlight = false;
            DirtyView = true;
        }
        
        protected override void OnEnabledChanged (EventArgs e)
        {
            base.OnEnabledChanged (e);
            _button.IsDisabled = !Enabled;
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
        }
        /// <summary>
        /// Returns false when a handler rejects the change. The handler's NewText replaces the text
        /// passed in.
        /// </summary>
        protected bool OnTextChanging(ListControlTextChangingEventArgs e, ref string text)
        {
            bool allow = true;

		    if(e != null && TextChanging != null)
		    {
				TextChanging(this, e);
		        text = e.NewText;
		        allow = e.AllowAction;
			}
		    return allow;
        }

        protected void OnTextChanged(ListControlTextChangedEventArgs e)
        {
		    if(TextChanged != null)
				TextChanged(this, e);
        }

        protected void OnNodeAdded(ListControlEventArgs e)
        {
		    if(NodeAdded != null)
				NodeAdded(this, e);
        }
        
        internal void OnDropDownChanged(ListControlDropDownEventArgs e)
        {
		    if(DropDownChanged != null)
				DropDownChanged(this, e);
        }
        #endregion
        #region Properties

        /// <summary>
        /// Designer and new instances use the combo size, not the list view size.
        /// </summary>
        protected override Size DefaultSize
        {
            get
            {
                return ListViewDefaults.ComboSize;
            }
        }

        /// <summary>
		/// Gets or sets the text displayed in the control.
		/// </summary>
        /// @implements QuaneRaControls.ListViewBase::Text
        public override string Text
        {
            get
            {
                return base.Text;
            }
            set
            {
                // Setting Text clears the icon and the cached selection, so the control shows
                // plain text until a node is selected again.
                base.Text = value;
                Icon = -1;
                _selection = null;
                if (_innerTextBox != null)
                {
                    _innerTextBox.Text = value;
                }
            }
        }

        /// @copydoc QuaneRaControls.ListViewBase::BorderStyle
        public override BorderStyle BorderStyle
        {
            get { return base.BorderStyle; }
            set
            {
            	// The border width changes the button and editor layout, so the size logic runs
            	// again.
            	base.BorderStyle = value;
                OnSizeChanged(EventArgs.Empty);
            }
        }

        /// @copydoc QuaneRaControls.ListViewBase::ItemFont
        public override Font ItemFont
        {
            get { return base.ItemFont; }
            set
            {
                base.ItemFont = value;
                OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets / Sets the appearance; the border style follows the selected appearance.
        /// </summary>
        public override XPStyle Appearance
        {
            get { return base.Appearance; }
            set
            {
                base.Appearance = value;
                // Classic appearance uses a 3D border, and other styles use a single border.
                BorderStyle = value == XPStyle.Classic
                                  ? BorderStyle.Fixed3D
                                  : BorderStyle.FixedSingle;
                OnSizeChanged(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Sets the fallback appearance and updates the border style.
        /// </summary>
        public override XPStyle AppearanceFallback
        {
            set
            {
                base.AppearanceFallback = value;
                UpdateBorderStyle();
            }
        }

        /// <summary>
        /// Gets / Sets the document displayed by the control.
        /// </summary>
        /// <remarks>
        /// A ListDocBase document must use IEventCallbackCombo for its events.
        /// </remarks>
        public override IListBaseDocument UsedDocument
        {
            get
            {
                return base.UsedDocument;
            }
            // A ListDocBase whose events do not implement IEventCallbackCombo is rejected, because
            // the Fire methods cast Document.Events to that interface.
            set
            {
                ListDocBase listDoc = value as ListDocBase;
                if(listDoc != null && listDoc.Events != null && !(listDoc.Events is IEventCallbackCombo))
                    throw new InvalidOperationException(
                        "ListViewCombo document must use IEventCallbackCombo interface for events.");
                base.UsedDocument = value;
                // An existing popup view always shows the same document as the combo.
                if(_innerView != null)
                    _innerView.UsedDocument = value;
                if(listDoc != null)
                {
                    // The shown item is taken from the document's first selected node.
                    ITreeNodeCollection selection = listDoc.GetSelection();
                    _selection = selection.Count > 0 ? selection[0] : null;
                }
            }
        }
        
        /// <summary>
        /// Gets the size of the dropdown part. Setting it changes only the dropdown height.
        /// </summary>
        [Browsable(false)]
        public Size DropDownSize
        {
            get
            {
                return _popupSize;
            }
            set
            {
                // Only the height is taken. The width is set by automatic sizing or by
                // OnSizeChanged.
                DropDownHeight = value.Height;
            }
        }

        private bool ShouldSerializeDropDownSize()
        {
            return _popupSize != ListViewDefaults.PopupSize;
        }

        private void ResetDropDownSize()
        {
            _popupSize = ListViewDefaults.PopupSize;
        }

        /// <summary>
        /// Gets / Sets the height of the dropdown part.
        /// </summary>
        /// <remarks>
        /// DropDownHeight property sets the user defined dropdown height of the control. 
		/// An exception will be thrown when the height is set to negative value or when it does not fit on the screen.
        /// Setting DropDownHeight to 0 returns the control to its default computed height, 
        /// 10 * ItemHeight + 2 * borderwidth. So, for default (automatic) computed height, set 
        /// the DropDownHeight to 0.
        /// </remarks>
        [Category("Appearance")]
		[Description("Represents the user defined height of the popup part of the combo control.")]
		[DefaultValue(0)]
		[Browsable(true)]
        public int DropDownHeight
        {
            get
            {
                return _popupSize.Height;
            }
            set
            {
                // The height must be non-negative, and together with the combo height it must fit
                // the primary screen's working area. For example, with a working height of 1040
                // and a combo of 21, any value above 1019 throws.
                if(value < 0)
					throw new ArgumentOutOfRangeException("value", string.Format(
						"DropDownHeight cannot be negative: {0}", value));
				int maxHeight = Screen.PrimaryScreen.WorkingArea.Height;
				if(value + Height > maxHeight)
					throw new ArgumentOutOfRangeException("value", string.Format(
						"DropDownHeight cannot be greater than screen height: {0} > {1}", 
						value, maxHeight));
                // Zero switches back to automatic sizing when the popup opens. Any other value
                // keeps the set height.
                _autoSize = (value == 0);
                _popupSize.Height = value;
            }
        }
        /// <summary>
        /// Gets value indicating whether the ListViewCombo is dropped-down.
        /// </summary>
        [Browsable(false)]
        public bool DroppedDown
        {
            get
            {
                return _popupView != null && _popupView.Visible;
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether the user can edit the selection text 
		/// in the ListViewCombo control.
		/// </summary>
		/// <value>The default is false.</value>
        [DefaultValue(false)]
		[Category("Editing")]
		[Description("")]
		[Browsable(true)]
        public bool AllowEdit
        {
            get
            {
                return _editable;
            }
            set
            {
                _editable = value;
            }
        }

        /// <summary>
        /// Gets / Sets value indicating whether we automatically add a new node when the user finishes editing of  the new name.
        /// </summary>
        /// <remarks>
        /// When the property is true and AutoRenameNode is false, a new node is added to the root node when return is pressed.
        /// An event notifies the user callback object.
		/// </remarks>
		/// @see IListBaseDocument, ITreeNode, INode.AddNode
		[DefaultValue(false)]
		[Description("")]
		[Category("Editing")]
		[Browsable(true)]
		public bool AutoAddNode
        {
            get
            {
                return _autoAdd;
            }
            set
            {
                _autoAdd = value;
            }
        }

        /// <summary>
        /// Gets/Sets whether text is renamed when changed i.e. whether the text of selected node is changed.
        /// </summary>
        /// <remarks>
        /// When return is pressed and exactly one node is selected, the selected node is renamed. AutoRenameNode takes 
		/// precedence over AutoAddNode; when both are true, the selected node is renamed.
		/// </remarks>
		[Browsable(true)]
		[Description("")]
		[Category("Editing")]
		[DefaultValue(false)]
		public bool AutoRenameNode
        {
            get
            {
                return _autoRename;
            }
            set
            {
                _autoRename = value;
            }
        }
        
        /// <summary>
        /// Gets / Sets whether the control works in simple combo mode.
        /// </summary>
        /// <remarks>
		/// In SimpleComboMode tree lines for root items are not displayed.
		/// </remarks>
		[Category("Appearance")]
		[Description("")]
		[Browsable(true)]
		[DefaultValue(false)]
        public bool SimpleComboMode
        {
            get
            {
                return _modeSimple;
            }
            set
            {
                // Simple mode turns off root tree lines on both the combo and an existing popup
                // view. Turning it off does not restore them.
                SimpleMode = value;
                _modeSimple = value;
                if(value)
                {
                    TreeLinesForRootItem = false;
                }
                if(_innerView != null)
                {
                    _innerView.SimpleMode = value;
                    if(value)
                    {
                        _innerView.TreeLinesForRootItem = false;
                    }
                }
            }
        }

		/// <summary>
		/// Gets / Sets whether icons will be displayed.
		/// </summary>
		/// <remarks>
		/// If icon is visible it will be drawn in front of the selection in the ListViewCombo or inner view when popup
		/// is shown.
		/// </remarks>
		[DefaultValue(true)]
		[Category("Appearance")]
		[Description("Using of IconImageList can be disabled when set to false.")]
		[Browsable(true)]
		public override bool ShowNodeIcon
        {
            get
            {
                return base.ShowNodeIcon;
            }
            set
            {
                base.ShowNodeIcon = value;
                if(_popupView != null)
                    _popupView.ShowNodeIcon = value;
                DirtyView = true;
            }
        }

        /// <summary>
        /// Gets / Sets whether icons are visible during editing of the selected text.
        /// </summary>
        /// <remarks>
        /// If icon is visible it will be drawn in the ListViewCombo in front of the selection editing control. Only node 
		/// icons are displayed during editing.
		/// </remarks>
        [Browsable(true)]
		[Description("Show or hide icon when editing selection of combo with AlowEdit property set to true")]
		[Category("Appearance")]
	    [DefaultValue(true)]
        public bool ShowNodeIconEdit
        {
            get
            {
                return _showNodeIconEdit;
            }
            set
            {
                _showNodeIconEdit = value;
            }
        }

		/// <summary>
		/// Gets / Sets the additional icon for the Combo control. 
		/// </summary>
		/// If ShowNodeIcon is false, an image from IconImageList will be used, else event
		/// if accessed this property will not be used.
		[Browsable(true)]
		[DefaultValue(-1)]
		[Description("")]
		[Category("Appearance")]
        public int Icon
        {
            get
            {
                return _icon;
            }
            set
            {
                _icon = value;
                DirtyView = true;
            }
        }

        /// @copydoc QuaneRaControls.ListViewBase::VerticalScrollBar
        [Description("Indicate whether vertical scrollbar will be displayed.")]
        [Browsable(true)]
        [Category("Misc")]
        [DefaultValue(true)]
        public override bool VerticalScrollBar
        {
            get
            {
                // Reports true until a popup exists. The set value is applied when the popup is
                // created.
                return _popupView == null || _popupView.VerticalScrollBar;
            }
            set
            {
                _showVerticalScrollbar = value;
            }
        }
        #endregion

        #region Border style reset handle.

        private void SystemEvents_UserPreferenceChanged(object sender, UserPreferenceChangedEventArgs e)
        {
            if (e.Category == UserPreferenceCategory.VisualStyle)
            {
                this.UpdateBorderStyle();
            }
        }

        private void UpdateBorderStyle()
        {
            // Only the System style without visual style support falls back, and the border then
            // follows the fallback style.
            if(ActiveStyle.Name == XPStyle.System
                && !VisualStyleRenderer.IsSupported)
            {
                this.BorderStyle = ActiveStyle.FallbackStyle == XPStyle.Classic
                                       ? BorderStyle.Fixed3D
                                       : BorderStyle.FixedSingle;
            }
        }

        #endregion

        #region Internal interface

        #region Implementation details
 
        private bool IsPointInButton(Point pt)
		{
		    // When editing is not allowed, the whole control acts as the button, so any left click
		    // opens the popup. When editing is allowed, only the button area does.
		    return !_editable || _button.Contains(pt);
		}
		#endregion
		
		#region ListViewCombo interface

		internal bool Highlight
		{
			get 
			{
			    return _highlightControl;
			}
		    set
		    {
			    // The highlight changes only when the pointer is outside the control. Focus
			    // changes therefore never remove the hover highlight.
			    if(!ClientRectangle.Contains(PointToClient(Control.MousePosition)))
			    {
					_highlightControl = value;
				    DirtyView = true;
		        }
		    }
		}
		
		internal bool AutoSize
		{
		    get
		    {
		        return _autoSize;
		    }
		}

        /// <summary>
        /// Return a reference to the painting measure objec.
        /// </summary>
        private PaintingMeasures PaintMeasures
        {
            get
            {
                return _paintMeasures;
            }
        }
        /// <summary>
        /// Show the popup on the ListViewCombo control.
        /// </summary>
        internal void ShowPopupView()
        {
			// The popup form is created on first drop-down and again after it was disposed. Events
			// are connected only at creation, so each inner view is subscribed once.
			if(_popupView == null || _popupView.IsDisposed)
			{
				_popupView = new ContainerForm(this);
				// The popup is owned by the containing form, so it stays above that form.
				_popupView.Owner = FindForm();

				_popupView.ShowNodeIcon = ShowNodeIcon;
				_popupView.VerticalScrollBar = _showVerticalScrollbar;

                _innerView = _popupView.PopupView;
			    ConnectEvents();

				_innerView.UsedDocument = Document;
				_innerView.SimpleMode = _modeSimple;
	            _innerView.TabStop = false;
			}

			// Display settings are copied on every drop-down, so changes made while the popup was
			// closed reach the inner view.
			SynchronizeInnerView();
			// In automatic size mode the width is the inner view's optimal width, clamped between
			// the combo width and MaxPopupWidth. For example, 620 becomes 500, and 80 on a
			// 120-wide combo becomes 120.
			if(_autoSize)
			{
				int width = _popupView.PopupView.GetOptimalWidth();
				if(width > MaxPopupWidth)
					width = MaxPopupWidth;
				if(width < Width)
					width = Width;
				
				// Ten rows are shown by default. In simple mode the count is capped at the number
				// of root children, so 3 roots give 3 rows. With 0 roots the count is 0, leaving
				// only the border height.
				int count = 10;
				if(SimpleComboMode)
					count = Math.Min(count, Document != null ? Document.RootNode.ChildCount : 1);
				else
					count = Math.Max(count, 1);

				// For example, 10 rows of 16 pixels with a border of 1 give a height of 162.
				int height = count * ItemHeight + 2 * ActiveBorder.Width;
				_popupSize = new Size(width, height);
			}
			
			if(_innerTextBox != null && _innerTextBox.Visible)
				_innerTextBox.Hide();
			_highlightControl = true;

            // The popup opens just below the combo's client area. UpdatePosition then adjusts that
            // position.
            _popupView.Location = PointToScreen(new Point(ClientRectangle.Left, ClientRectangle.Bottom));
            _popupView.Size = _popupSize;
            _popupView.UpdatePosition();
            _popupView.PopupView.Focus();
		    _innerView.UpdateScrollBars();
		    // DroppingDown is raised before the popup is shown, so handlers can still change the
		    // tree.
		    FireDroppingDown();
		    _popupView.Show();
		    if(Document != null)
		    {
		        // Scrolls to the active node, if one exists, so it is visible when the list opens.
		        _innerView.ScrollToNode((TreeNode) Document.GetNode(delegate(ITreeNode n){ return n.Active; } ));
		    }

        }

        /// <summary>
        /// Starts node text editing.
        /// </summary>
        private void EditSelectionText()
        {
            // Without AllowEdit, clicks and F2 never start editing.
            if(!_editable)
                return;

            // The editor is created once, on first use, and kept as a child control for later
            // edits.
            if(_innerTextBox == null)
            {
                _innerTextBox = new SubCBTextBox(this);
            	_innerTextBox.BorderStyle = BorderStyle.None;
	            _innerTextBox.Font = ActiveStyle.Font;
	            _innerTextBox.TabStop = false;
                Controls.Add(_innerTextBox);
            }

            // The popup and the editor are never shown together. Opening one hides the other.
            if(_popupView != null && _popupView.Visible)
                _popupView.Hide();
            
            // The node icon is hidden while the editor is visible and restored by EndEdit.
            _iconPreEditState = ShowNodeIcon;
            ShowNodeIcon = false;
		    _highlightControl = true;

            int offset = PaintMeasures.SelectionSpacingHorz + (ShowNodeIcon && ShowNodeIconEdit ?
                IconImageList.ImageSize.Width +
                PaintingMeasures.IconSpacingLeft + PaintingMeasures.IconSpacingRight :
                0);

			// The editor is centred vertically on the font height. For example, a height of 21 and
			// a font height of 13 place its top at 4.
			_innerTextBox.Location = new Point(ActiveBorder.Width + offset - 1, 
                (Height - _innerTextBox.Font.Height) / 2);
			_innerTextBox.Size = new Size(ClientRectangle.Width - 2 * ActiveBorder.Width - _button.Width - offset, 
                    ClientRectangle.Height - 2 * ActiveBorder.Width);
            // The editor starts from the current Text with everything selected, so typing replaces
            // it.
            _innerTextBox.Text = Text;
            _innerTextBox.BorderStyle = BorderStyle.None;
            _innerTextBox.Visible = true;
            _innerTextBox.SelectAll();
            _innerTextBox.Focus();
        }

        /// <summary>
		/// Ends editing of the control selection. 
        /// </summary>
        internal void EndEdit(Keys key)
        {
            // With no editor or no document there is nothing to commit, so editing just ends.
            // Later steps read Document.GetSelection and Document.Events, which need a document.
            if(_innerTextBox == null || Document == null)
            {
                EndEdit();
                return;
            }
            
            // An unchanged text ends editing without raising TextChanging or TextChanged. This
            // holds whichever key ended the edit.
            if(string.Compare(_innerTextBox.Text, Text) == 0) // comparison of the original text with edited one.
            {
                EndEdit();
                return;
            }

            // Keys other than Return and Escape leave the editor open and change nothing.
            if(key == Keys.Return)
            {
				string newText = _innerTextBox.Text;
				// Handlers of TextChanging may rewrite newText or reject it. When rejected, the
				// editor stays open with the typed text, and neither the rename nor the add
				// happens.
				if(FireTextChanging(ref newText)) // Handlers may change or reject the new text.
				{
					// Setting Text also resets Icon to -1 and clears the cached selection, as the
					// Text setter shows.
					Text = newText;
				    // AutoRenameNode is tested first, so it wins when both modes are set. A rename
				    // happens only when exactly one node is selected; with none or several, only
				    // the combo Text changes.
				    if(_autoRename)
				    {
                        ITreeNodeCollection coll = Document.GetSelection();
				        if(coll.Count == 1)
				            coll[0].Text = newText;
				    }
				    else if(_autoAdd) // Auto add node
				    {
				        // The new node always goes under the root node. The old selection is
				        // cleared before the new node becomes selected and active, so it is the
				        // only selected node.
				        ITreeNode node = Document.RootNode.AddChild(newText);
				        ITreeNodeCollection coll = Document.GetSelection();
				        coll.Selected = false;
				        node.Selected = true;
				        node.Active = true;
				        FireNodeAdded(node);
				    }
				    // TextChanged is raised after the rename or add, so handlers see the updated
				    // tree. It is raised even when neither mode is set.
				    FireTextChanged();
                    EndEdit();
				}
            }
            else if(key == Keys.Escape)
            {
                EndEdit();
            }
            
            return;
        }
        
        /// <summary>
        /// Ends the text editing.
        /// </summary>
        private void EndEdit()
        {
            // Focus returns to the combo before the editor hides, so keyboard input stays with
            // this control.
            Focus();
			
			// Restores the icon setting saved when editing began. EditSelectionText must run
			// before this, or the saved value is stale.
			ShowNodeIcon = _iconPreEditState;
			
            _innerTextBox.Hide();
            Highlight = false;
        }
        #endregion
        #endregion

        #region Internal virtual interface
        
        /// <summary>
        /// A selection copies the node's text and icon into the combo. A null node clears only the
        /// cached selection, because Text is not set in that case.
        /// </summary>
        internal override void OnSelectionChanged(ITreeNode node)
        {
            if(node != null)
            {
                Text = node.Text;
                Icon = node.StandardIcon;
            }

            _selection = node;
            base.OnSelectionChanged(node);
        }

        /// <summary>
        /// Any point maps to the selected node's text, or to no node when nothing is selected.
        /// </summary>
        protected override VisibleNode GetVisibleNode(Point pt)
        {
            return _selection != null ? new VisibleNode(this, _selection) { ClickArea = ClickArea.NodeText } : null;
        }
		
        /// <summary>
        /// The combo itself has no scrolling list area.
        /// </summary>
        internal override Rectangle WorkingRectangle
        {
        	get 
			{
				return Rectangle.Empty;
			}
        }

        /// <summary>
        /// Dirty flags are passed on to the popup view, so both redraw together.
        /// </summary>
        internal override bool DirtyView
        {
            set
            {
                base.DirtyView = value;
                if(_innerView != null)
                    _innerView.DirtyView = value;
            }
        }
        
        internal override bool DirtyVisibleNodes
        {
            set
            {
                base.DirtyVisibleNodes = value;
                if(_innerView != null)
                    _innerView.DirtyVisibleNodes = value;
            }
        }
        #endregion
        
        #region Inner view bindings synchronization and events handling
        private void SynchronizeInnerView()
        {
            // Redraw is turned off while the settings are copied, so the popup repaints once at
            // the end.
            _innerView.Redraw = false;

			_innerView.AllowTooltips = AllowTooltips;

			_innerView.Appearance = Appearance;

			// The popup border colour follows the appearance: black for the classic look, gray
			// otherwise.
			_innerView.BorderColor = Appearance == XPStyle.Classic ? Color.Black : Color.Gray;
            
		                _innerView.SelectionColor = SelectionColor;
		
                        _innerView.CursorStyle = CursorStyle;
                        _innerView.CursorColor = CursorColor;
                        
						_innerView.ItemFont = ActiveStyle.Font;

                        _innerView.ItemFontColor = ItemFontColor;
                        _innerView.ItemFontColorSelected = ItemFontColorSelected;
                        _innerView.AutoFitRow = AutoFitRow;
                        
                        // A fixed row height is copied only when rows do not fit automatically.
                        if(!AutoFitRow)
                            _innerView.RowHeight = RowHeight;
                        
                        _innerView.Indent = Indent;
                        _innerView.TreeLines = TreeLines;
                        _innerView.TreeLinesColor = TreeLinesColor;
                        _innerView.TreeLinesForRootItem = TreeLinesForRootItem;

                        _innerView.CheckBoxes = CheckBoxes;

                        _innerView.SimpleMode = _modeSimple;
                        
                        _innerView.ShowNodeIcon = ShowNodeIcon;
                        _innerView.IconImageList = IconImageList;
                        _innerView.Redraw = true;
        }
        
        /// <summary>
        /// Events from the inner view are raised again as this control's events, so users subscribe
        /// to the combo only.
        /// </summary>
        private void ConnectEvents()
		{
		    _innerView.SelectionChanging += View_SelectionChanging;
            _innerView.BranchOpening +=  View_BranchOpening;
            _innerView.BranchOpened += View_BranchOpened;
            _innerView.BranchClosing += View_BranchClosing;
            _innerView.BranchClosed += View_BranchClosed;
		    _innerView.NeedToolTip += View_NeedToolTip;
		    _innerView.NodeCheckStateChanged += InnerView_NodeCheckStateChanged;
		}
		
        private void View_SelectionChanging (object sender, ListControlCancelEventArgs e)
        {
            OnSelectionChanging(e);
        }

        private void View_BranchOpening (object sender, ListControlCancelEventArgs e)
        {
            OnBranchOpening(e);
        }

        private void View_BranchOpened (object sender, ListControlEventArgs e)
        {
            OnBranchOpened(e);
        }

        private void View_BranchClosing (object sender, ListControlCancelEventArgs e)
        {
            OnBranchClosing(e);
        }

        private void View_BranchClosed (object sender, ListControlEventArgs e)
        {
            OnBranchClosed(e);
        }

        private void View_NeedToolTip (object sender, ListControlToolTipEventArgs e)
        {
            OnNeedToolTip(e);
        }

        private void InnerView_NodeCheckStateChanged (object sender, ListControlEventArgs e)
        {
            OnNodeCheckStateChanged(e);
        }
		#endregion

        #region ListViewCombo Events overloads

        private bool FireTextChanging(ref string newText)
        {
            bool allow = true;

			// Control handlers run first. Only if they allow the change is the document callback
			// asked, and it may also change or reject the text.
			if(OnTextChanging(new ListControlTextChangingEventArgs(newText), ref newText))
			{
				IEventCallbackCombo eventHandler = Document.Events as IEventCallbackCombo;
				if(eventHandler != null)
					allow = eventHandler.TextChanging(ref newText);
			}
			else
				allow = false;
			return allow;
        }

        private void FireTextChanged()
        {
			// TextChanged carries the committed Text, after any change made by the handlers.
			OnTextChanged(new ListControlTextChangedEventArgs(Text));
			IEventCallbackCombo eventHandler = Document.Events as IEventCallbackCombo;
			if(eventHandler != null)
				eventHandler.TextChanged(Text);
        }

        private void FireNodeAdded(ITreeNode node)
        {
			OnNodeAdded(new ListControlEventArgs(node));
			IEventCallbackCombo eventHandler = Document.Events as IEventCallbackCombo;
			if(eventHandler != null)
				eventHandler.NodeAdded(node);
        }
        
        private void FireDroppingDown()
        {
		    if(DroppingDown != null)
				DroppingDown(this, EventArgs.Empty);
        }
        #endregion

        #region IListViewBase implementation

        public new void SetStyle(ControlStyles flag, bool value)
        {
            base.SetStyle(flag, value);
        }

        public new void UpdateStyles()
        {
            base.UpdateStyles();
        }

        bool IListViewBase.Visible
        {
            get
            {
                return Visible;
            }
            set
            {
                Visible = value;
            }
        }

        bool IListViewBase.Enabled
        {
            get
            {
                return Enabled;
            }
            set
            {
                Enabled = value;
            }
        }
        #endregion
        
        /// <summary>
        /// Painting dimensions class.
        /// </summary>
        private class PaintingMeasures
        {
            private readonly ListViewCombo _combo;

            /// <summary>
            /// Initializes class members members.
            /// </summary>
            internal PaintingMeasures(ListViewCombo combo)
            {
                _combo = combo;
            }
        
            /// <summary>
            /// Returns the size of the spacing between the icon and left item border.
            /// </summary>
            internal static int IconSpacingLeft { get { return 3; } }

            /// <summary>
            /// Returns the size of the spacing between the icon and right item border.
            /// </summary>
            internal static int IconSpacingRight { get { return 3; } }

            /// <summary>
            /// Returns the spacing between the left border and the text of the item.
            /// </summary>
			internal static int TextSpacingLeft { get { return 1; } }

            /// <summary>
            /// Returns the spacing between the left and right of the control and select rectangle.
            /// </summary>
            internal int SelectionSpacingHorz
            {
                get
                {
                    if(_combo.Appearance == XPStyle.Classic)
                        return _combo.BorderStyle != BorderStyle.Fixed3D ? 1 : 2;
                    return 1;
                }
            }

            /// <summary>
            /// Returns the spacing between the top and bottom of the control and select rectangle.
            /// </summary>
            internal int SelectionSpacingVert
            {
                get
                {
                    if(_combo.Appearance == XPStyle.Classic)
                        return _combo.BorderStyle != BorderStyle.Fixed3D ? 1 : 2;
                    return 1;
                }
            }
			/// <summary>
			/// Gets the drop down button width.
			/// </summary>
			internal static int ButtonWidth
			{
				get { return 16; }
			}
        }
    }
}
