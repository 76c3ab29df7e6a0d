/*
 * List view used inside a ContainerForm popup. Hovering moves the selection to the node under the
 * pointer. A click on a node's text or icon, Enter, or Alt with Up or Down commits the selection
 * and closes the popup, while Escape restores the earlier selection and closes it. InitSelection
 * records the selection present when the popup opens in _oldSelection, and PerformSelection either
 * commits the first selected node to the parent view or restores that recorded node. _selected
 * tells whether a commit happened, and _expanding stops an expand click from committing on the
 * mouse-up that follows.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls {
	internal sealed class PopupListView: ListViewBase {

		ITreeNode _oldSelection;
		bool _selected;
		bool _expanding;

		public PopupListView(ListDocBase listDoc): base(listDoc) {
			_oldSelection = null;
			_selected = false;
			_expanding = false;

			CaptionControl.IsVisible = false;
			HorizontalScrollBar = false;

			Dock = DockStyle.Fill;
			BorderStyle = BorderStyle.FixedSingle;
			TabStop = false;
			SetStyle(ControlStyles.Selectable, false);
		}

		private ContainerForm ContainerForm {
			get { return Parent as ContainerForm; }
		}

		/// <summary>
		/// Replaces the base selection logic: it clears the current selection and active node, then
		/// marks the node selected and active and scrolls it into view. It returns false only for a
		/// null node.
		/// </summary>
		protected override Boolean SelectNode(ITreeNode node, Int32 columnID, Boolean forceActive) {
			if(node == null) return false;

			var sel = Document.GetSelection();
			sel.Selected = false;

			var activeNode = sel.ActiveNode;
			if(activeNode != null) activeNode.Active = false;

			node.Selected = true;
			node.Active = true;
			Document.EnsureNodeVisible(node.ID);
			return true;
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			if(e.X >= (ClientSize.Width - ActiveBorder.Width))
				return;
			var node = GetVisibleNode(new Point(e.X, e.Y));
			if(node != null && !IsNodeSelected(node.Node, 0)) {
				SelectNode(node.Node, 0, true);
				DirtyView = true;
			}
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			var node = GetVisibleNode(new Point(e.X, e.Y));
			bool autoSizeChanged = false;
			if((node != null) && (node.ClickArea == ClickArea.Expand)) {
				_expanding = true;
				if(ContainerForm.ParentView.AutoSize)
					autoSizeChanged = true;
			}
			base.OnMouseDown(e);
			// After the base expands the node, the popup is widened to the optimal width capped at
			// 500, but only when that width exceeds the parent view's width. For example, an
			// optimal width of 620 becomes 500 and is applied if the parent view is narrower than
			// that.
			if(autoSizeChanged) {
				Int32 width = GetOptimalWidth();
				if(width > 500)
					width = 500;
				if((width > ContainerForm.ParentView.Width) && (width != Width)) {
					Parent.Width = width;
					ContainerForm.UpdatePosition();
				}
			}
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			if((e.Button == MouseButtons.Left)) {
				VisibleNode visibleNode = GetVisibleNode(new Point(e.X, e.Y));
				if(visibleNode != null) {
					if((visibleNode.ClickArea == ClickArea.NodeText) || (visibleNode.ClickArea == ClickArea.Icon)) {
						if(!_expanding && PerformSelection(true))
							ContainerForm.ClosePopup(false);
					}
				}
			}
			_expanding = false;
		}

		protected override void OnKeyDown(KeyEventArgs e) {
			switch(e.KeyCode) {
				case Keys.Escape:
					PerformSelection(false);
					ContainerForm.ClosePopup(true);
					break;
				case Keys.Enter:
					if(PerformSelection(true))
						ContainerForm.ClosePopup(false);
					else {
						var sel = Document.GetSelection();
						if(sel.Count > 0) {
							// When nothing could be committed, Enter collapses an opened first
							// selected node or expands a closed one by replaying Left or Right.
							if(sel[0].Opened)
								base.OnKeyDown(new KeyEventArgs(Keys.Left));
							else
								base.OnKeyDown(new KeyEventArgs(Keys.Right));
						}
					}
					break;
				case Keys.Up:
				case Keys.Down:
					if(e.Alt) {
						ITreeNodeCollection sel = Document.GetSelection();
						if(sel.Count > 0) {
							TreeNode node = (TreeNode)sel[0];
							if((node.Visible) && node.IsSelectable) {
								PerformSelection(true);
								ContainerForm.ClosePopup(false);
							}
						}
					} else
						base.OnKeyDown(e);
					break;
				default:
					base.OnKeyDown(e);
					break;
			}
		}

		protected override void VerSB_Scroll(object sender, ScrollEventArgs e) {
			base.VerSB_Scroll(sender, e);
			UpdateScrollBars();
		}

		private Boolean PerformSelection(Boolean makeSelect) {
			if(Document == null) return true;

			ITreeNodeCollection sel = Document.GetSelection();
			Boolean cancelSelection = !makeSelect;
			ITreeNode newNode = null;
			// With makeSelect true but an empty selection, neither branch runs and the call
			// reports success.
			if(makeSelect && (sel.Count > 0)) {
				_selected = true;
				newNode = sel[0];
				sel[0].Selected = false;
				sel[0].Active = false;
				if(base.SelectNode(sel[0], 0, true))
					ContainerForm.ParentView.OnSelectionChanged(sel[0]);
				else
					cancelSelection = true;
			}

			if(cancelSelection) {
				sel.Selected = false;
				if(ActiveNode != null) ActiveNode.Active = false;
				if(_oldSelection != null)
					newNode = _oldSelection;
				if(newNode != null) {
					newNode.Selected = true;
					newNode.Active = true;
				}
				_selected = false;
			}
			return !cancelSelection;
		}

		public override IListBaseDocument UsedDocument {
			get {
				return Document;
			}
			set {
				ListDocBase doc = value as ListDocBase;
				if(doc != Document) {
					Document = doc;
					DirtyVisibleNodes = true;
					InvalidateIfRedraw();
				}
			}
		}

		public Boolean PerformSelection() {
			if(!_selected)
				PerformSelection(false);
			return _selected;
		}

		public void InitSelection() {
			if(Document == null) return;

			ITreeNodeCollection sel = Document.GetSelection();
			_oldSelection = null;
			_selected = false;
			// More than one selected node leaves the selection as it is, with nothing remembered.
			// With no selected node, the first visible node is highlighted but not remembered.
			if(sel.Count == 1) {
				_oldSelection = sel[0];
				base.SelectNode(_oldSelection, 0, true);
			} else if(sel.Count == 0) {
				ITreeNode node = Document.GetFirstVisibleNode(false);
				if(node != null) {
					node.Selected = true;
					node.Active = true;
				}
			}
		}
	}
}
