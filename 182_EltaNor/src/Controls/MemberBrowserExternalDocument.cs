/*
 * Extends the member browser document with an observer installed on the list document, so a branch
 * loads its children when the user opens it. It also provides helpers that select members by
 * unique name or select a top-level extra item. Attach and Detach return early when already in the
 * requested state. When the custom-data extra item is about to be selected, the selection change
 * handler raises CustomDataRequest, cancels the change, and clears the selection unless the
 * handler cancelled.
 */
using System.Windows.Forms;
using QuaneRaControls;

namespace EltaNor.Controls
{
    public class MemberBrowserExternalDocument : MemberBrowserDocument
    {
        /// <summary>
        /// Null while detached; Attached reports whether it is set.
        /// </summary>
        ListDocObserver _observer;

        public event System.ComponentModel.CancelEventHandler CustomDataRequest;

        public bool Attached
        {
            get { return !(_observer == null); }
        }

        public MemberBrowserExternalDocument()
        {
            _observer = null;
        }

        public void Attach()
        {
            // The early return keeps repeated calls from adding a second branch-opening handler.
            if (_observer != null) return;
            _observer = new ListDocObserver(ListViewDocument);
            ListViewDocument.Events = _observer;
            _observer.BranchOpeningEvent += this.OnEventBranchOpening;
        }

        public void Detach()
        {
            if (_observer == null) return;

            // The handler is removed before the document's event sink is cleared.
            _observer.BranchOpeningEvent -= this.OnEventBranchOpening;
            
            ListViewDocument.Events = null;
            _observer = null;
        }

        public void SelectItems(string[] uniqueNames)
        {
            // Names not found are skipped; each found node is opened and selected in turn.
            var nodes = FindNodes(uniqueNames);
            foreach (var node in nodes)
                SelectNode(node, true);
        }
        
        public void SelectExtraItem(MemberBrowserExtraItems extraItem)
        {
            // Only top-level nodes are examined, and every one holding the requested item is
            // selected.
            foreach (ITreeNode rootNode in RootNodes)
            {
                if (rootNode.UserData is MemberBrowserExtraItems)
                {
                    var d = (MemberBrowserExtraItems) rootNode.UserData;
                    if (d == extraItem)
                    {
                        SelectNode(rootNode, true);
                    }
                }
            }
        }
        
        protected virtual void OnCustomDataRequest(System.ComponentModel.CancelEventArgs e)
        {
            if (CustomDataRequest != null)
                CustomDataRequest(this, e);
        }
        
        void OnEventBranchOpening(object sender, ListDocObserverEventArgs e)
        // openends new thread!, in this case no problem as no selection or drawing done in this module / class
        {
            // Nodes outside this document are ignored. Loading happens only for a parent with no
            // children yet, under a wait cursor; the previous cursor is restored even if loading
            // throws.
            var node = e.Node;
            if (!ContainsNode(node))
                return;
            
            if (node.IsParent && !node.HasChildren)
            {
                var cur = System.Windows.Forms.Cursor.Current;
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
                try
                {
                    EnterBranch(node);
                }
				finally
                {
                    System.Windows.Forms.Cursor.Current = cur;
                }                
            }
        }

        void OnEventSelectionChanging(object sender, ListDocObserverEventArgs e)
        // openends new thread!, in this case no problem as no selection or drawing done in this module / class
        {
            var node = e.Node;
            if (node == null || node.UserData == null)
                return;

            if (node.UserData is MemberBrowserExtraItems && (MemberBrowserExtraItems)node.UserData == MemberBrowserExtraItems.CustomData)
            {
                // reset, dependent on outcome of user request dialog
                var cancelEventArgs = new System.ComponentModel.CancelEventArgs();
                OnCustomDataRequest(cancelEventArgs);
                // The selection change is always cancelled for the custom-data item. The current
                // selection is cleared only when the handler left Cancel false.
                e.Cancel = true;

                if (!cancelEventArgs.Cancel)
                    DeselectAll();
            }
        }
    }
}
