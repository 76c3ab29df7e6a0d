/*
 * Provides the folder node that groups an IOutputColumns collection in the database pane tree. Its
 * label is a localized string, it sorts ahead of its siblings, and its child count is the
 * collection's count. Column children are created when the branch opens, one per entry. When its
 * tree node is attached, the node's visibility follows a user setting read from the current
 * connection's report catalog.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using EltaNor.Common;
using Torvodex.Olap.ObjectModel;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using QuaneRaControls;

namespace EltaNor.Panes.DatabasePane.Nodes
{
    /// <summary>
    /// Derived from <see cref="PaneObjectBase"/>. Used as placeholder.
    /// </summary>
    internal sealed class Columns : PaneObjectBase
    {
        #region Constructors
        /// <summary>
        /// Constructors sets columns and calls parent.
        /// </summary>
        /// <param name="parentPaneObject">Parent pane object.</param>
        /// <param name="columns">Columns object.</param>
        public Columns(PaneObjectBase parentPaneObject, IOutputColumns columns)
            : base(parentPaneObject)
        {
            _columns = columns;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets <see cref="IOutputColumns"/> object.
        /// </summary>
        public override object Object
        {
            get { return _columns; }
        }

        public override string Name
        {
            get { return Strings.Columns; }
        }
        #endregion

        #region PaneObjectBase overrides

        protected override int GetNodeIconIndex(IconType icon)
        {
            // Closed and Opened share one index, and Leaf and Minus share another. Any other
            // IconType value throws ArgumentOutOfRangeException.
            switch (icon)
            {
                case IconType.Closed:
                case IconType.Opened:
                    return 41;
                case IconType.Leaf:
                case IconType.Minus:
                    return 43;
            }
            throw new ArgumentOutOfRangeException("icon");
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // The argument is ignored, so this node compares as smaller than any sibling,
            // including another Columns node.
            return -1; // sorted first
        }

        public override string ClipboardName
        {
            get { return Strings.Columns; }
        }

        public override object GetData(string format, bool autoConvert)
        {
            // Text requests return the localized folder label, the same value as Name and
            // ClipboardName. Other formats go to the base.
            if (format == DataFormats.UnicodeText || format == DataFormats.Text)
            {
                return Strings.Columns;
            }
            return base.GetData(format, autoConvert);
        }

        protected override int OnGetChildCount()
        {
            // The count is taken from the collection itself, before any Column children are built
            // in OnBranchOpening.
            return _columns.Count;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // As in Column, Properties is handled only after the base declines, and it is
            // forwarded to the pane with this node's UserData.
            if (base.OnCommand(cmdID, position)) return true;

            switch (cmdID)
            {
                case CommandIndexes.Properties:
                    {
                        Document.ParentPane.OnCommand(this,
                            new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));

                        return true;
                    }
            }
            return false;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();

                    _contextMenuItems = menuBuilder.CreateContainer();
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                if (_toolbarItems == null)
                {
                    ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                    _toolbarItems = toolbarBuilder.CreateContainer();

                    PaneObjectBase.AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }

        protected override bool OnBranchOpening()
        {
            // One Column child is added per entry, in the collection's enumeration order. True is
            // returned even when the collection is empty.
            foreach (IOutputColumn column in _columns)
            {
                AddChild(new Column(this, column));
            }

            return true;
        }

        protected override void OnSetTreeNode(ITreeNodeExt2 treeNode)
        {
            base.OnSetTreeNode(treeNode);
            // Visibility is set after the base handling, so the node is hidden whenever
            // ShowBisColumnsInOlapPane is false. Connection must not be null here, since the
            // setting is read through its report catalog.
            treeNode.Visible = Connection.ReportCatalog.UserSettings.ShowBisColumnsInOlapPane;
        }
        #endregion

        #region Private Members

        private readonly IOutputColumns _columns;
        #endregion
    }
}
