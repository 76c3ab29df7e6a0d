using System;
using System.Collections;
using System.Windows.Forms;
using QuaneRaControls;
using EltaNor.Common;

namespace EltaNor.Panes.DatabasePane
{
    /// <summary>
    /// The tree view of a database pane (plain or onVision): shows the pane document, hands out
    /// the pane's toolbar and context menu items and answers the help command.
    /// </summary>
    internal abstract class BaseDatabasePaneView : PaneView, IListViewToolbar, ITreeItemToolbar, IListViewLocalMenu, ITreeItemLocalMenu
    {
        protected System.Collections.Generic.List<ToolStripItem> _toolBarItems;
        protected ArrayList _contextMenuItems;

        protected BaseDatabasePaneView(BaseDatabasePane parent, DatabasePaneDocument document)
            : base(parent, document)
        {
            this.BorderStyle = BorderStyle.None;
            this.Dock = DockStyle.Fill;

            base.AttachToolbar(this);
            base.AttachContextMenu(this);

            if (!this.ToolbarVisible)
            {
                this.ToolbarVisible = true;
            }
        }

        /// <summary>
        /// While set, selection changes are not passed on to the pane (a list node sets it while
        /// it reloads).
        /// </summary>
        internal bool SuspendSelection { get; set; }

        protected override void OnSelectionChanging(ListControlCancelEventArgs e)
        {
            if (!SuspendSelection)
            {
                base.OnSelectionChanging(e);
            }
        }

        public virtual bool OnCommand(int itemCmd, int position)
        {
            switch (itemCmd)
            {
                case (int)CommandIndexes.Help:
                    ApplicationContext.ApplicationHelp.Open(HelpIDs.ID_DPHelp);
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The node of the database aliases under the root; the root itself when there is none.
        /// </summary>
        internal ITreeNode GetAliasesNode()
        {
            foreach (ITreeNode node in UsedDocument.RootNode.GetChilds(false))
            {
                if (node.Provider is BridaLor.DatabaseAliases)
                    return node;
            }
            return UsedDocument.RootNode;
        }

        protected abstract IEnumerator ToolbarItems { get; }

        protected abstract IEnumerator ContextMenuItems { get; }

        IEnumerator ITreeItemToolbar.GetEnumerator()
        {
            return ToolbarItems;
        }

        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            return ContextMenuItems;
        }

        #region IListViewLocalMenu Members

        public ControlPart ControlPart
        {
            set { }
        }

        public ITreeNodeCollection Nodes
        {
            set { }
        }

        public int ColumnID
        {
            set { }
        }

        public bool RouteCommand
        {
            get { return false; }
        }

        #endregion
    }
}
