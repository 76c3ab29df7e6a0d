/*
 * Represents one output column as a leaf node in the database pane tree, wrapping the
 * IOutputColumn its parent passes in. Name, description, clipboard name and text data are all read
 * from that column. It reports no children and builds its context menu and toolbar once per
 * instance. Only the Properties command is passed on to the owning pane.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using Torvodex.Olap.ObjectModel;
using EltaNor.Panes.Events;
using QuaneRaControls;

namespace EltaNor.Panes.DatabasePane.Nodes
{
    internal sealed class Column : PaneObjectBase
    {
        #region Constructors
        /// <summary>
        /// Constructors sets columns and calls parent.
        /// </summary>
        /// <param name="parentPaneObject">Parent pane object.</param>
        /// <param name="column">Column object.</param>
        public Column(PaneObjectBase parentPaneObject, IOutputColumn column)
            : base(parentPaneObject)
        {
            _column = column;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets <see cref="IOutputColumn"/> object.
        /// </summary>
        public override object Object
        {
            get { return _column; }
        }
        
        public override string Description
        {
            get { return _column.Description; }
        }

        public override string Name
        {
            get { return _column.DisplayName; }
        }
        #endregion

        #region PaneObjectBase overrides

        protected override int GetNodeIconIndex(IconType icon)
        {
            // The same index is returned for every IconType value.
            return 291;
        }

        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // Only another Column is compared: by display name, case-sensitively, using the
            // current thread's UI culture. Comparing with any other node kind throws
            // NotImplementedException.
            if (paneObjectBase as Column != null)
            {
                return string.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
            }
            throw new NotImplementedException();
        }

        public override string ClipboardName
        {
            get { return _column.UniqueName; }
        }

        public override object GetData(string format, bool autoConvert)
        {
            // Plain and Unicode text requests both get the unique name rather than the display
            // name, matching ClipboardName. Any other format is left to the base.
            if (format == DataFormats.UnicodeText || format == DataFormats.Text)
            {
                return _column.UniqueName;
            }
            return base.GetData(format, autoConvert);
        }

        protected override int OnGetChildCount()
        { 
            return 0;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // The base gets the first chance. If it declines, only Properties is handled here and
            // every other command returns false.
            if (base.OnCommand(cmdID, position)) return true;

            switch (cmdID)
            {
                case CommandIndexes.Properties:
                    {
                        // The pane receives this node, plus its tree node's UserData as the
                        // current object of a NodeProperties command.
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
                // The container is built once and cached, and no items are added to it here.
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

                    // Default toolbar items are added through the builder after its container is
                    // created and cached, so later reads reuse that container.
                    PaneObjectBase.AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }

		#endregion

        #region Private Members

        private readonly IOutputColumn _column;
        #endregion
    }
}
