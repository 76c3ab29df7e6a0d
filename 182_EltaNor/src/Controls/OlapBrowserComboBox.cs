/*
 * Hosts a ListViewCombo and keeps its own text state next to the tree selection, reporting both
 * through the base class's active-item and selection notifications. The shown value is one of
 * three things: a selected tree node with edit mode off, free text with edit mode on, or the
 * custom data item with edit mode and the custom flag both on, whose text comes from
 * CustomDataObject. Choosing the CustomData extra item cancels the node selection and raises
 * CustomDataRequest, and unless a handler cancels, the custom item becomes active. Text changes in
 * the inner combo switch to edit mode, unless they only echo the text already stored in edit mode.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuaneRaControls;
using EltaNor.ObjectModel;

namespace EltaNor.Controls
{
	////////////////////////////////////////////////////////////////////////////

	[ToolboxItem(true)]
	public class OlapBrowserComboBox : OlapBrowserBase
	{
		#region Instance Variables

		/// <summary>
		/// Text of the edit-mode or custom-item state. It is written to the combo by SetEditMode
		/// and SelectCustomDataItem and emptied when a tree node is selected.
		/// </summary>
		private String _selectedText = String.Empty;

		private ListViewCombo _listViewCombo;
		/// <summary>
		/// True while the combo shows free text or the custom item rather than a tree node, and
		/// used with _selectedText to ignore echoed text changes.
		/// </summary>
		private bool _editMode;
		private bool _customDataItemActive;
		private Object _customDataObject;

		#endregion

		#region Events

		public event CancelEventHandler CustomDataRequest;
		#endregion

		#region Public Properties
		[Description("Indicates style of list view's border.")]
		[Browsable(true)]
		[DefaultValue(BorderStyle.FixedSingle)]
		public BorderStyle BorderStyle
		{
			get { return _listViewCombo.BorderStyle; }
			set { _listViewCombo.BorderStyle = value; }
		}

		[Description("Indicates whether list view control uses XP-like "
			+ "appearance and if so what xp-style will be used.")]
		[Browsable(true)]
		[DefaultValue(XPStyle.Gray)]
		public XPStyle Appearance
		{
			get { return _listViewCombo.Appearance; }
			set { _listViewCombo.Appearance = value; }
		}

		[DesignOnly(true)]
		[Browsable(false)]
		public bool TreeLinesForRootItem
		{
			get { return _listViewCombo.TreeLinesForRootItem; }
			set { _listViewCombo.TreeLinesForRootItem = value; }
		}

		[Description("Indicates whether the text in the combo-box "
			+ "is editable.")]
		[Browsable(true)]
		[DefaultValue(false)]
		public bool AllowEdit
		{
			get { return _listViewCombo.AllowEdit; }
			set { _listViewCombo.AllowEdit = value; }
		}

		public bool IsEditMode { get { return _editMode; } }

		[Browsable(false)]
		public String SelectedText
		{
			get { return _selectedText; }
			// Assigning this property enters edit mode with updateData false, which pushes the
			// value into the combo, deselects all items and raises SelectionChanged.
			set { _selectedText = value; SetEditMode(false); }
		}

		public bool IsCustomDataItemActive
		{
			get { return _customDataItemActive; }
		}

		[Browsable(false)]
		public Object CustomDataObject
		{
			get { return _customDataObject; }
			set { _customDataObject = value; }
		}

		public new String Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Both the inner combo and the base Text receive the value so they read the same.
				_listViewCombo.Text = value;
				base.Text = value;
			}
		}

		#endregion

		#region Constructors
		public OlapBrowserComboBox()
			:	base(false, false)
		{
			_listViewCombo = new ListViewCombo();
			_listViewCombo.UsedDocument = Document.ListViewDocument;
			_listViewCombo.Dock = DockStyle.Fill;
			_listViewCombo.CheckBoxes = false;
			_listViewCombo.IconImageList = ImageManager.Singleton.ImageList;
			_listViewCombo.BranchOpening +=
				new EventHandler<ListControlCancelEventArgs>(
					OnEventBranchOpening);
			_listViewCombo.SelectionChanging +=
				new EventHandler<ListControlCancelEventArgs>(
					OnEventSelectionChanging);
			_listViewCombo.SelectionChanged +=
				new EventHandler<ListControlEventArgs>(
					OnEventSelectionChanged);
			_listViewCombo.NodeCheckStateChanged +=
				new EventHandler<ListControlEventArgs>(
					OnEventNodeCheckStateChanged);

			_listViewCombo.TextChanged += OnEventTextChanged;

			this.Controls.Add(_listViewCombo);
		}
		#endregion

		#region Private Methods
		private void SetEditMode(bool updateData)
		{
			// stateChanged is true only when coming from node selection, so ActiveItemChanged
			// fires once per entry into edit mode while SelectionChanged fires on every call.
			bool stateChanged = _editMode != true;

			// _editMode is set before the combo text is written, so if that write raises
			// TextChanged, OnEventTextChanged sees matching text and returns instead of calling
			// back in.
			_editMode = true;
			_customDataItemActive = false;
			// With updateData true, the user's typed text is stored; with false, the stored text
			// is shown in the combo.
			if (updateData)
				_selectedText = _listViewCombo.Text;
			else
				_listViewCombo.Text = _selectedText;
			// The icon is reset and all items are deselected because the text no longer stands for
			// a tree node.
			_listViewCombo.Icon = -1;
			DeselectAllItems();

			if (stateChanged)
				OnActiveItemChanged(EventArgs.Empty);
			OnSelectionChanged(EventArgs.Empty);
		}
		#endregion

		#region Public Methods
		public void SelectCustomDataItem()
		{
			// ActiveItemChanged fires only when switching to the custom item from another state,
			// while SelectionChanged fires on every call.
			bool stateChanged = _customDataItemActive != true;

			// A null CustomDataObject gives empty text, and otherwise its ToString result is
			// shown.
			_selectedText = (_customDataObject != null)
				? _customDataObject.ToString() : String.Empty;
			_customDataItemActive = true;
			_editMode = true;
			_listViewCombo.Text = _selectedText;
			_listViewCombo.Icon = -1;
			DeselectAllItems();

			if (stateChanged)
				OnActiveItemChanged(EventArgs.Empty);
			OnSelectionChanged(EventArgs.Empty);
		}

		public override void Clear()
		{
			base.Clear();
			_selectedText = String.Empty;
			// Edit mode is held on while the combo is emptied, so a TextChanged for the empty text
			// matches _selectedText and is ignored rather than re-entering edit mode.
			_editMode = true;
			_listViewCombo.Text = String.Empty;
			_editMode = false;
			_listViewCombo.Icon = -1;
			_customDataItemActive = false;
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Handlers can set Cancel to stop the custom item from being selected.
		/// </summary>
		protected virtual void OnCustomDataRequest(CancelEventArgs e)
		{
			if (CustomDataRequest != null)
				CustomDataRequest(this, e);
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

		private void OnEventBranchOpening(
			Object sender, ListControlCancelEventArgs e)
		{
			ITreeNode node = e.Node;
			if (node == null)
				return;

			if (node.UserData != null)
				EnterBranch(node);
			else
				Reload();
		}

		private void OnEventSelectionChanging(
			Object sender, ListControlCancelEventArgs e)
		{
			ITreeNode node = e.Node;
			if (node == null)
				return;

			OlapBrowserDocumentBase.IItem item
				= node.UserData as OlapBrowserDocumentBase.IItem;
			if (item != null
				&& item.ExtraItemType == OlapBrowserExtraItems.CustomData)
			{
				CancelEventArgs ce = new CancelEventArgs();
				OnCustomDataRequest(ce);
				// The node selection is cancelled whatever the handler decides, so the CustomData
				// entry never becomes the selected node.
				e.CancelAction = true;
				if (!ce.Cancel)
					SelectCustomDataItem();
			}
		}

		private void OnEventSelectionChanged(
			Object sender, ListControlEventArgs e)
		{
			// Selecting a real node leaves the edit and custom states and clears the stored text.
			_editMode = false;
			_selectedText = String.Empty;
			_customDataItemActive = false;
			OnActiveItemChanged(EventArgs.Empty);
			if (CheckboxSelectionMode == false)
				OnSelectionChanged(EventArgs.Empty);
		}

		private void OnEventNodeCheckStateChanged(
			Object sender, ListControlEventArgs e)
		{
			if (CheckboxSelectionMode)
				OnSelectionChanged(EventArgs.Empty);
		}

		private void OnEventTextChanged(
			Object sender, ListControlTextChangedEventArgs e)
		{
			// For example, after SelectedText = "abc", an echoed "abc" returns here, while a typed
			// "abd" differs and calls SetEditMode(true), which stores "abd".
			if (_editMode && _selectedText == e.NewText)
				return;
			SetEditMode(true);
		}
		#endregion
	}

	////////////////////////////////////////////////////////////////////////////
}
