/*
 * Tree browser over context objects that hosts a ListViewBase bound to the base document's list
 * model and turns its events into the base class's behaviour. Branch openings enter the node's
 * branch or reload the tree, selection changes are filtered by read-only and structure rules in
 * single-selection mode, and change notifications come from SelectionChanged in single mode but
 * from check-state changes in checkbox mode. Double-clicks and drags are re-raised with this
 * control as sender.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using EltaNor.Common;
using EltaNor.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace EltaNor.Controls
{
	[ToolboxItem(true)]
	public class ContextBrowser : ContextBrowserBase
	{
		private ListViewBase _listView = null;

		public event EventHandler ActiveItemDoubleClick = null;

		/// <summary>
		/// Fires when the user drags a node in the browser.
		/// </summary>
		public event EventHandler<ListControlDragEventArgs> NodeDragging = null;

		[Browsable(true), Description("Indicates style of the list view's border."),
		Category("Appearance"), DefaultValue(BorderStyle.FixedSingle)]
		public BorderStyle BorderStyle
		{
			get { return _listView.BorderStyle; }
			set { _listView.BorderStyle = value; }
		}

		[Browsable(true), Description("Indicates whether list view control uses XP-like appearance and if so what xp-style will be used."),
		Category("Appearance"), DefaultValue(XPStyle.None)]
		public XPStyle Appearance
		{
			get { return _listView.Appearance; }
			set { _listView.Appearance = value; }
		}

		[Browsable(false), DefaultValue(SelectionMode.One)]
		public new SelectionMode SelectionMode
		{
			get { return _listView.SelectionMode; }
			set { _listView.SelectionMode = value; }
		}

		public ContextBrowser() : base(true, true)
		{
			//
			//	create inner list view, dock it and add it to anchor panel
			//
			_listView = new ListViewBase();
			_listView.UsedDocument = Document.ListViewDocument;			
			_listView.Caption = false;
			_listView.Dock = DockStyle.Fill;
			_listView.HorizontalScrollBar = false;
			// TabStop and checkbox mode are copied once here and kept in step by the two change
			// overrides below.
			_listView.TabStop = TabStop;
			_listView.BorderStyle = BorderStyle.FixedSingle;
			_listView.CheckBoxes = CheckboxSelectionMode;
			_listView.BorderColor = SystemColors.ControlDark;
			
			_listView.BranchOpening += OnEventBranchOpening;
			_listView.SelectionChanging += OnEventSelectionChanging;
			_listView.SelectionChanged += OnEventSelectionChanged;
			_listView.NodeCheckStateChanged += OnEventNodeCheckStateChanged;
			_listView.NodeDoubleClicked += OnEventNodeDoubleClicked;
			_listView.NodeDragging += ListViewNodeDragging;

			Controls.Add(_listView);
		}

		/// <summary>
		/// Re-raises the inner list's drag with this control as sender and the original args
		/// unchanged.
		/// </summary>
		void ListViewNodeDragging(object sender, ListControlDragEventArgs e)
		{
			if (NodeDragging != null)
				NodeDragging(this, e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			_listView.Focus();
			base.OnGotFocus(e);
		}

		protected override void OnTabStopChanged(EventArgs e)
		{
			_listView.TabStop = TabStop;
			base.OnTabStopChanged(e);
		}

		protected override void OnCheckboxSelectionModeChanged(EventArgs e)
		{		
			_listView.CheckBoxes = CheckboxSelectionMode;
			base.OnCheckboxSelectionModeChanged(e);
		}

		protected virtual void OnActiveItemDoubleClick(EventArgs e)
		{
			if (ActiveItemDoubleClick != null)
				ActiveItemDoubleClick(this, e);
		}

		/// <summary>
		/// A node without user data has no backing object yet, so the whole tree is reloaded
		/// instead of entering the branch; a null node is ignored.
		/// </summary>
		private void OnEventBranchOpening(Object sender, ListControlCancelEventArgs e)
		{
			ITreeNode node = e.Node;

			if (node == null) return;

			if (node.UserData != null)
			{
				EnterBranch(node);
			}
			else
			{
				// Obejct is not created. So refresh the tree...
				Reload();
			}
		}

		private void OnEventSelectionChanging(Object sender, ListControlCancelEventArgs e)
		{
			ITreeNode node = e.Node;

			if (node == null) return;

			// In checkbox mode every change is allowed and reported later through
			// NodeCheckStateChanged.
			if (CheckboxSelectionMode)
			{
				// the contextbrowser behaves differently for multi selection...
				// we do not cancel the events...
				// instead we catch all events to update...
			}
			else
			{
				// depending on seletion structure
				// the user may has not the permission to select the determined item				
				if (Document.ReadOnlySelect)
				{
					e.CancelAction = true;
					return;
				}

				// Nodes whose user data is not NodeData stay selectable.
				ContextBrowserDocumentBase.NodeData nodeData = node.UserData as ContextBrowserDocumentBase.NodeData;

				if (nodeData != null)
				{
					// The change is cancelled when the item type shares no flag bit with the
					// selection structure mode; e.g. a mode of binary 011 and an item type of
					// binary 100 AND to 0, so that item cannot be selected.
					if ((Document.SelectionStructureMode & nodeData.ItemType) == 0)
						e.CancelAction = true;
				}
			}
		}

		private void OnEventSelectionChanged(Object sender, ListControlEventArgs e)
		{
			// The active item is reported in both modes, before the selection check.
			OnActiveItemChanged(EventArgs.Empty);			

			// on multi selection we do not catch this event.
			// but we need on single one..
			if (CheckboxSelectionMode == false)
				OnSelectionChanged(EventArgs.Empty);
		}

		private void OnEventNodeCheckStateChanged(Object sender, ListControlEventArgs e)
		{
			// only handled by multiselection...

			if (CheckboxSelectionMode)
				OnSelectionChanged(EventArgs.Empty);
		}

		private void OnEventNodeDoubleClicked(Object sender, ListControlEventArgs e)
		{
			ContextBrowserDocumentBase.NodeData nodeData = 
				e.Node != null ? e.Node.UserData as ContextBrowserDocumentBase.NodeData : null;

			if (nodeData == null) return;

			// ActiveItemDoubleClick fires only if the clicked node's object is the same reference
			// as ActiveItem, so a double-click on a node that did not become active raises
			// nothing.
			IContextObject activeItem = ActiveItem;
			if (activeItem != null && activeItem == nodeData.ContextObject)
				OnActiveItemDoubleClick(EventArgs.Empty);
		}
	}
}
