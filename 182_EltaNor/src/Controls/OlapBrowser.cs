/*
 * Hosts a list view that fills the control and shows the document's list-view document, and passes
 * border, appearance and selection mode straight through to it. List view events are turned into
 * the base class's notifications. Opening a branch either enters that node's branch or reloads
 * everything when the node has no user data. Selection changes raise the active-item notification,
 * and they raise selection-changed only outside checkbox mode, where check-state changes raise it
 * instead. A flag set around SelectNode lets selections made through that method pass even when
 * the document's ReadOnlySelect would cancel them.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using QuaneRaControls;
using EltaNor.ObjectModel;

namespace EltaNor.Controls
{
	////////////////////////////////////////////////////////////////////////////

	[ToolboxItem(true)]
	public class OlapBrowser : OlapBrowserBase
	{
		#region Instance Variables
		/// <summary>
		/// Set only while SelectNode runs, so OnEventSelectionChanging lets through any selection
		/// change raised during that call.
		/// </summary>
		private bool _manualSelect;
		private ListViewBase _listView;
		#endregion

		#region Public Properties
		[Description("Indicates style of list view's border.")]
		[Browsable(true)]
		[DefaultValue(BorderStyle.FixedSingle)]
		public BorderStyle BorderStyle
		{
			get { return _listView.BorderStyle; }
			set { _listView.BorderStyle = value; }
		}

		[Description("Indicates whether list view control uses XP-like "
			+ "appearance and if so what xp-style will be used.")]
		[DefaultValue(XPStyle.Gray)]
		[Browsable(true)]
		public XPStyle Appearance
		{
			get { return _listView.Appearance; }
			set { _listView.Appearance = value; }
		}

		[Browsable(false)]
		[DefaultValue(SelectionMode.One)]
		public SelectionMode SelectionMode
		{
			get { return _listView.SelectionMode; }
			set { _listView.SelectionMode = value; }
		}
		#endregion

		#region Constructors
		public OlapBrowser()
			:	base(true, true)
		{
			_listView = new ListViewBase();
			_listView.UsedDocument = Document.ListViewDocument;
			_listView.Caption = false;
			_listView.Dock = DockStyle.Fill;
			_listView.HorizontalScrollBar = false;
			// Checkbox visibility starts from the base mode, and OnCheckboxSelectionModeChanged
			// keeps it in step afterwards.
			_listView.CheckBoxes = CheckboxSelectionMode;
			_listView.IconImageList = ImageManager.Singleton.ImageList;
			_listView.BranchOpening +=
				new EventHandler<ListControlCancelEventArgs>(
					OnEventBranchOpening);
			_listView.SelectionChanging +=
				new EventHandler<ListControlCancelEventArgs>(
					OnEventSelectionChanging);
			_listView.SelectionChanged +=
				new EventHandler<ListControlEventArgs>(
					OnEventSelectionChanged);
			_listView.NodeCheckStateChanged +=
				new EventHandler<ListControlEventArgs>(
					OnEventNodeCheckStateChanged);

			this.Controls.Add(_listView);
		}
		#endregion

		#region Protected Methods
		protected override void SelectNode(ITreeNode node)
		{
			try
			{
				// The finally block clears the flag even if base.SelectNode throws, so later
				// selections are not left exempt from ReadOnlySelect.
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
			// Focus moves to the inner list view so that keyboard input reaches the list.
			_listView.Focus();
			base.OnGotFocus(e);
		}

		protected override void OnCheckboxSelectionModeChanged(EventArgs e)
		{
			_listView.CheckBoxes = CheckboxSelectionMode;
			base.OnCheckboxSelectionModeChanged(e);
		}
		#endregion

		#region Event Handlers
		private void OnEventBranchOpening(
			Object sender, ListControlCancelEventArgs e)
		{
			ITreeNode node = e.Node;
			if (node == null)
				return;

			// A node carrying UserData is entered as a branch, and a node without it causes a full
			// Reload.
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
			// In checkbox mode, and for calls made through SelectNode, selection changes are never
			// cancelled here.
			if (CheckboxSelectionMode || _manualSelect)
				return;
			if (Document.ReadOnlySelect)
				e.CancelAction = true;
		}

		private void OnEventSelectionChanged(
			Object sender, ListControlEventArgs e)
		{
			OnActiveItemChanged(EventArgs.Empty);
			// In checkbox mode, selection-changed comes from OnEventNodeCheckStateChanged instead,
			// so each change is reported once.
			if (CheckboxSelectionMode == false)
				OnSelectionChanged(EventArgs.Empty);
		}

		private void OnEventNodeCheckStateChanged(
			Object sender, ListControlEventArgs e)
		{
			if (CheckboxSelectionMode)
				OnSelectionChanged(EventArgs.Empty);
		}

		#endregion
	}

	////////////////////////////////////////////////////////////////////////////
}
