/*
 * Tree-list control that displays a pane's content, fills its parent and draws icons, menus and
 * toolbars from one shared image list. Focus, selection and key events are forwarded to the owning
 * Pane<TCommand>, and the pane can veto a selection change. Enter opens the current selection, and
 * Ctrl+D asks the active node's provider to duplicate itself.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuaneRaControls;
using System.Drawing;
using EltaNor.Controls;
using EltaNor.Common;

namespace EltaNor.Panes
{
    public class PaneView<TCommand> : ListViewTree where TCommand : struct
    {
        /// <summary>
        /// Owner that receives all forwarded focus, selection and key events.
        /// </summary>
        protected Pane<TCommand> pane;

        public PaneView(Pane<TCommand> thePane) 
        {
            this.pane = thePane;    
            this.Dock = DockStyle.Fill; 
            this.BackColor = SystemColors.Window;
            this.BorderStyle = BorderStyle.None;
            this.Caption = false;
            this.IconImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
            // Icons and menu/toolbar images come from the same singleton image list.
            this.MenuToolbarImageList = EltaNor.Controls.ImageManager.Singleton.ImageList;
        }

        protected override void OnGotFocus(EventArgs e)
        {
            base.OnGotFocus(e);
            this.pane.FireGotFocus();
        }

        protected override void OnLostFocus(EventArgs e)
        {
            base.OnLostFocus(e);
            this.pane.FireLostFocus();
        }

        protected override void OnSelectionChanging(ListControlCancelEventArgs e)
        {
            base.OnSelectionChanging(e);
            // The base handler runs first; when the pane returns false, the selection change is
            // cancelled.
            e.CancelAction = !this.pane.FireSelectionChanging(e.Node);
        }
        protected override void OnSelectionChanged(ListControlEventArgs e)
        {
            base.OnSelectionChanged(e);
            this.pane.FireSelectionChanged(e.Node);
        }
        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter opens the selection whatever modifiers are held. The key is always passed on
            // to the base handler afterwards.
            switch (e.KeyCode)
            {
                case System.Windows.Forms.Keys.Enter :
                    this.pane.OpenSelection();
                    break;
                case System.Windows.Forms.Keys.D:
                    // Ctrl+D duplicates the active node only when its provider supports
                    // duplication; nothing happens when there is no active node.
                    if ((Control.ModifierKeys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control && this.ActiveNode != null)// CTRL+D
                    {
                        ITreeItemDuplicateEvents provider = this.ActiveNode.Provider as ITreeItemDuplicateEvents;
                        if(provider != null)
                            provider.InvokeDuplicateOperation();
                    }
                    break;
                default:
                    break;
            }
            base.OnKeyDown(e);
        }
    }
}
