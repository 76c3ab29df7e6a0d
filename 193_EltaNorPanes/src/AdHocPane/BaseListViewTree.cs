/*
 * Accepts drags that carry "UniqueListPath" data and, during the drag, shows a custom cursor that
 * depends on where the pointer sits within a tree row. One static field records which instance is
 * the current drop target: entering or dragging over an instance sets it, and leaving or dropping
 * clears it. Feedback passes each give-feedback event to the recorded target, which chooses the
 * cursor from its own rows.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using QuaneRaControls;

namespace EltaNor.Panes.AdHocPane
{
    public class BaseListViewTree : PaneView
    {
        /// <summary>
        /// Shared by all instances: the instance that last accepted the drag, or null when there is
        /// none.
        /// </summary>
        protected static BaseListViewTree sm_oDropTarget;

        static BaseListViewTree()
        {
        }

        public BaseListViewTree(Pane parent, PaneDocument document)
            : base(parent, document)
        {
        }

        protected override void OnDragEnter(DragEventArgs drgevent)
        {
            // Only data in this format is accepted, and accepting it makes this instance the drop
            // target.
            if (drgevent.Data.GetDataPresent("UniqueListPath"))
            {
                sm_oDropTarget = this;
                drgevent.Effect = DragDropEffects.Copy;
            }
            else
                drgevent.Effect = DragDropEffects.None;
        }

        protected override void OnDragLeave(EventArgs e)
        {
            base.OnDragLeave(e);

            sm_oDropTarget = null;
        }

        protected override void OnDragDrop(DragEventArgs drgevent)
        {
            try
            {
                // An ArgumentNullException from the base drop handler is swallowed so that the
                // target is still cleared below.
                base.OnDragDrop(drgevent);
            }
            catch (ArgumentNullException) { }

            sm_oDropTarget = null;
            drgevent.Effect = DragDropEffects.Copy;
        }

        protected override void OnGiveFeedback(GiveFeedbackEventArgs gfbevent)
        {
            Feedback(gfbevent);
        }

        public virtual void Feedback(GiveFeedbackEventArgs gfbevent)
        {
            if (sm_oDropTarget == null)
                return;

            // When another instance is the target, its OnGiveFeedback runs, and that calls
            // Feedback again with that instance as the target.
            if (sm_oDropTarget != this)
                sm_oDropTarget.OnGiveFeedback(gfbevent);
            else if (gfbevent.Effect == DragDropEffects.Copy
                || gfbevent.Effect == DragDropEffects.Move)
            {
                Point varPtClient = sm_oDropTarget.PointToClient(Cursor.Position);
                Rectangle varRectClient = sm_oDropTarget.ClientRectangle;
                if (varRectClient.Contains(varPtClient))
                {
                    ListViewBase.VisibleNode varVisNode =
                        sm_oDropTarget.GetVisibleNode(varPtClient);
                    if (varVisNode != null)
                    {
                        gfbevent.UseDefaultCursors = false;
                        Cursor[] carrCursors = sm_oDropTarget.DragDropCursors;
                        // Pointer in the top 3 pixels of a row, for example row Y=40 and pointer
                        // Y=41 (offset 1): index 1, 3 or 2 is chosen from the previous node's
                        // level.
                        if (varPtClient.Y - varVisNode.Rect.Y < 3)
                        {
                            INode varPrevNode =
                                varVisNode.Node.GetPreviousNode(true, true);
                            if (varPrevNode == null)
                                Cursor.Current = carrCursors[1];
                            else if (varPrevNode.Level == varVisNode.Node.Level)
                                Cursor.Current = carrCursors[3];
                            else
                                Cursor.Current = carrCursors[2];
                        }
                        else if (varPtClient.Y - varVisNode.Rect.Y >
                            sm_oDropTarget.RowHeight - 3)
                        {
                            INode varNextNode =
                                varVisNode.Node.GetNextNode(true, true);
                            if (varNextNode == null || varNextNode.Level >
                                varVisNode.Node.Level)
                                Cursor.Current = carrCursors[1];
                            else if (varNextNode.Level == varVisNode.Node.Level)
                                Cursor.Current = carrCursors[3];
                            else
                                Cursor.Current = carrCursors[2];
                        }
                        else
                            Cursor.Current = carrCursors[0];

                        // A null entry in DragDropCursors falls back to the default cursors.
                        if (Cursor.Current == null)
                            gfbevent.UseDefaultCursors = true;
                    }
                }
            }
        }

        protected override void OnDragOver(DragEventArgs drgevent)
        {
            Point ptClient = PointToClient(Cursor.Position);
            // Outside the client area the effect is left unchanged.
            if (ClientRectangle.Contains(ptClient))
            {
                if (drgevent.Data.GetDataPresent("UniqueListPath"))
                {
                    sm_oDropTarget = this;
                    // Over the client area the effect is Move, while OnDragEnter sets Copy.
                    drgevent.Effect = DragDropEffects.Move;
                }
                else
                    drgevent.Effect = DragDropEffects.None;
            }
        }
    }
}
