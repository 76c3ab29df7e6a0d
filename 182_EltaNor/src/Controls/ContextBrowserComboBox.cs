/*
 * Single-line combo variant of the context browser: it hosts a ListViewCombo bound to the base
 * document's list model, with checkboxes and node icons turned off. Opening a branch either enters
 * it or, for a node without user data, reloads the tree, and each selection change reports the
 * active item and then, outside checkbox mode, the selection. No SelectionChanging handler is
 * attached, so the read-only and selection-structure checks done in ContextBrowser are not applied
 * by this class.
 */
using System;
using System.Windows.Forms;
using AlnoLix.Tools;
using QuaneRaControls;
using EltaNor.Common;
using System.ComponentModel;

namespace EltaNor.Controls
{
	[ToolboxItem(true)]
	public class ContextBrowserComboBox : ContextBrowserBase
	{
		private ListViewCombo _listViewCombo;

		[Browsable(true), Description("Indicates style of list view's border."),
		DefaultValue(BorderStyle.FixedSingle)]
		public BorderStyle BorderStyle
		{
			get { return _listViewCombo.BorderStyle; }
			set { _listViewCombo.BorderStyle = value; }
		}

		[Browsable(true), Description("Indicates whether list view control uses XP-like appearance and if so what xp-style will be used."),
		DefaultValue(XPStyle.None)]
		public XPStyle Appearance
		{
			get { return _listViewCombo.Appearance; }
			set { _listViewCombo.Appearance = value; }
		}

		[Browsable(false), DefaultValue(SelectionMode.One)]
		public new SelectionMode SelectionMode
		{
			get { return _listViewCombo.SelectionMode; }
			set { _listViewCombo.SelectionMode = value; }
		}

		/// <summary>
		/// Hides the inherited Text so reads and writes go to the combo's text; code holding this
		/// control through a base-class reference uses the inherited member instead.
		/// </summary>
		public new String Text
		{
			get { return _listViewCombo.Text; }
			set { _listViewCombo.Text = value; }
		}

		public ContextBrowserComboBox() : base(false, false)
		{
			//
			//	create list
			//
			_listViewCombo = new ListViewCombo();
			_listViewCombo.UsedDocument = Document.ListViewDocument;
			_listViewCombo.Caption = false;
			_listViewCombo.Dock = DockStyle.Fill;
			_listViewCombo.HorizontalScrollBar = false;
			// TabStop is copied here and kept in step by OnTabStopChanged.
			_listViewCombo.TabStop = TabStop;
			_listViewCombo.CheckBoxes = false;
			_listViewCombo.IconImageList = ImageManager.Singleton.ImageList;
			_listViewCombo.ShowNodeIcon = false;

			// Only these two events are wired; double-clicks and drags in the combo list are not
			// re-raised by this control.
			_listViewCombo.BranchOpening += OnEventBranchOpening;		
			_listViewCombo.SelectionChanged += OnEventSelectionChanged;

			Controls.Add(_listViewCombo);
		}

		/// <summary>
		/// Focus is forwarded to the combo before the base handler runs.
		/// </summary>
		protected override void OnGotFocus(EventArgs e)
		{
			_listViewCombo.Focus();
			base.OnGotFocus(e);
		}

		protected override void OnTabStopChanged(EventArgs e)
		{
			_listViewCombo.TabStop = TabStop;
			base.OnTabStopChanged(e);
		}

		private void OnObserverEventBranchOpening(Object sender, ListDocObserverEventArgs e)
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

		private void OnObserverEventSelectionChanged(Object sender, ListDocObserverEventArgs e)
		{
			OnActiveItemChanged(EventArgs.Empty);

			// on multi selection we do not catch this event.
			// but we need on single one..
			if (CheckboxSelectionMode == false)
				OnSelectionChanged(EventArgs.Empty);
		}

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

		private void OnEventSelectionChanged(Object sender, ListControlEventArgs e)
		{
			OnActiveItemChanged(EventArgs.Empty);

			// on multi selection we do not catch this event.
			// but we need on single one..
			if (CheckboxSelectionMode == false)
				OnSelectionChanged(EventArgs.Empty);
		}
	}
}
