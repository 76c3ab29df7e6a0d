/*
 * Keeps the views attached to one list document and passes changes on to each of them: dirty
 * flags, suspending and resuming drawing, scrollbar and toolbar refreshes, and branch open and
 * close notifications. The refresh methods act only while the document's Update flag is true.
 * Suspend, resume, DirtyOrder and the Fire methods always run.
 */
using System;
using System.Collections.Generic;

namespace QuaneRaControls
{
    internal class AttachedViews
    {
        /// <summary>
        /// Views in attach order; every broadcast below visits them in this order.
        /// </summary>
        private readonly List<ListViewBase> _views;
        private readonly ListDocBase _document;

        internal AttachedViews(ListDocBase document)
        {
            _document = document;
            _views = new List<ListViewBase>(1);
        }

        public int Count
        {
            get { return _views.Count; }
        }

        /// <summary>
        /// The earliest attached view, or null when no view is attached.
        /// </summary>
        public ListViewBase First
        {
            get
            {
                if (_views.Count > 0)
                {
                    return _views[0];
                }
                return null;
            }
        }

        /// <summary>
        /// Rejects null, and rejects a view already in the list, so each view is attached once; a
        /// newly attached view starts with DirtyView set.
        /// </summary>
        internal void Attach(ListViewBase view)
        {
            if (view == null)
                throw new ArgumentNullException("view", "View must be valid instance");

            if (_views.Contains(view))
                throw new InvalidOperationException("This view is already attached.");

            _views.Add(view);
            view.DirtyView = true;
        }

        /// <summary>
        /// A null view, or one that is not attached, is ignored.
        /// </summary>
        internal void Detach(ListViewBase view)
        {
            if (view != null)
                _views.Remove(view);
        }

        internal int IndexOf(ListViewBase view)
        {
            int index = _views.IndexOf(view);
            return index;
        }

        internal void DirtyOrder(bool value)
        {
            _views.ForEach(view => view.DirtyVisibleNodes = value);
        }

        /// <summary>
        /// While the document allows updates, marks each view's content and its visible-node list
        /// as dirty; otherwise does nothing.
        /// </summary>
        internal void Update()
        {
            if (_document.Update)
            {
                _views.ForEach(view =>
                {
                    view.DirtyView = true;
                    view.DirtyVisibleNodes = true;
                });
            }
        }

        internal void SuspendUpdate()
        {
            _views.ForEach(view => view.SuspendUpdate());
        }

        internal void ResumeUpdate()
        {
            _views.ForEach(view => view.ResumeUpdate());
        }

        /// <summary>
        /// For each view, refreshes the scrollbars first and then scrolls to the selected node;
        /// does nothing when updates are off or no node is given.
        /// </summary>
        internal void UpdateScrollbar(TreeNode selNode, bool opened)
        {
            if (_document.Update && selNode != null)
            {
                _views.ForEach(view =>
                {
                    view.UpdateScrollBars();
                    // The visible index is computed for each view against the document's root,
                    // because each view may invert the hierarchy.
                    int visibleIndex = selNode.GetVisibleIndex((Node)_document.RootNode, view.InvertHierarchy);
                    view.ScrollToNode(selNode, visibleIndex, opened, false);
                });
            }
        }

        internal void UpdateScrollbar()
        {
            if (_document.Update)
            {
                _views.ForEach(view => view.UpdateScrollBars());
            }
        }

        internal void UpdateToolbar()
        {
            if (_document.Update)
            {
                _views.ForEach(view =>
                {
                    ListViewTree tree = view as ListViewTree;
                    if (tree != null)
                    {
                        tree.UpdateToolbar();
                    }
                });
            }
        }

        /// <summary>
        /// One args object goes through every view in turn, so each view sees the cancel flag as
        /// the earlier views left it; the change goes ahead only if the flag is false after the
        /// last view.
        /// </summary>
        internal bool FireBranchOpening(TreeNode node)
        {
            ListControlCancelEventArgs args = new ListControlCancelEventArgs(node);
            _views.ForEach(view => view.OnBranchOpening(args));
            return !args.CancelAction;
        }

        internal void FireBranchOpened(TreeNode node)
        {
            ListControlEventArgs args = new ListControlEventArgs(node);
            _views.ForEach(view => view.OnBranchOpened(args));
        }

        internal bool FireBranchClosing(TreeNode node)
        {
            ListControlCancelEventArgs args = new ListControlCancelEventArgs(node);
            _views.ForEach(view => view.OnBranchClosing(args));
            return !args.CancelAction;
        }

        internal void FireBranchClosed(TreeNode node)
        {
            ListControlEventArgs args = new ListControlEventArgs(node);
            _views.ForEach(view => view.OnBranchClosed(args));
        }
    }
}
