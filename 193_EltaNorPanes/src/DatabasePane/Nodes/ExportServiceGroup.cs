/*
 * Wraps an export service group as a node in the database pane tree and exposes the group's
 * display name, description and unique name. Opening the branch adds one child node for each
 * nested group and then one for each service. Sorting places groups by name ahead of services.
 * Commands the base class does not take are handled here: Refresh and Properties. The context menu
 * and toolbar items are built on first access and cached in fields for later reads.
 */
namespace EltaNor.Panes.DatabasePane.Nodes
{
    using System;
    using System.Collections;
    using System.Threading;
    using System.Windows.Forms;
    using QuateTo.Controls;
    using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
    using QuateTo.Tools;
    using Torvodex.Olap.ObjectModel;
    using EltaNor.Common;
    using EltaNor.Controls;
    using EltaNor.Panes.Events;
    using EltaNor.Panes.Resources;
    using TWC = EltaNor.Common;

    internal sealed class ExportServiceGroup : PaneObjectBase
    {
        private readonly IExportServiceGroup _esg;

        public ExportServiceGroup(PaneObjectBase parentPaneObject, IExportServiceGroup esg)
        : base(parentPaneObject)
        {
            _esg = esg;
        }

        /// <summary>
        /// Returns the associated object.
        /// </summary>
        public override object Object
        {
            get
            {
                return _esg;
            }
        }

        public override string Name
        {
            get
            {
                return _esg.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return _esg.Description;
            }
        }

        protected override int GetNodeIconIndex(QuaneRaControls.IconType icon)
        {
            // An expanded or open node gets one icon index, and every other state gets the other.
            if(icon == QuaneRaControls.IconType.Expanded || icon == QuaneRaControls.IconType.Open)
                return 329;
         
            return 330;
        }

        protected override bool OnBranchOpening()
        {
            // The flag is reset in the finally block, so a failure while enumerating Groups or
            // Services does not leave it set.
            Document.Update = true;
            try
            {


                // Nested groups are added before services, so sub-groups are created first when
                // the branch opens.
                foreach (var child in _esg.Groups)
                {
                    AddChild(new ExportServiceGroup(this, child));
                }

                foreach (var child in _esg.Services)
                {
                    AddChild(new ExportService(this, child));
                }
            }
            finally
            {
                Document.Update = false;
            }
            return true;
        }


        // compares the PaneObject with another PaneObject
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            // Two groups compare by Name using the current UI culture, case-sensitively because
            // ignoreCase is false.
            var csg = paneObjectBase as ExportServiceGroup;
            if (csg != null)
            {
                return String.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
            }

            // Against a service the result is always -1, so every group sorts ahead of every
            // service.
            var es = paneObjectBase as ExportService;
            if (es != null)
            {
                return -1; // always below the csg
            }

            // Comparing with any other node type throws instead of returning an order.
            throw new NotImplementedException();
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // The base class gets the command first, and only commands it declines reach the
            // switch below.
            var handled = base.OnCommand(cmdID, position);

            if (handled)
            {
                return true;
            }

            switch (cmdID)
            {
                case CommandIndexes.Refresh:
                    {
                        // Refresh runs in this order: the connection's lists, then the wrapped
                        // group, then this node.
                        Connection.OlapSubSystem.Lists.Refresh();
                        _esg.Refresh();
                        Refresh();
                        return true;
                    }

                case CommandIndexes.Properties:
                    {
                        // Properties are not shown here; the request goes to the parent pane with
                        // the wrapped group as its payload.
                        Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, _esg));
                        return true;
                    }
            }
            return false;
        }

        private ArrayList _contextMenuItems;
        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built on the first enumeration, and later reads reuse the cached
                // list.
                if (_contextMenuItems == null)
                {
                    CreateContextMenu();
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        private System.Collections.Generic.List<ToolStripItem> _toolbarItems;
        protected override IEnumerator ToolbarItems
        {
            get
            {
                if(_toolbarItems == null)
                {
                    CreateToolbar();
                }
                return _toolbarItems.GetEnumerator();
            }
        }

        private void CreateToolbar()
        {
            var f = new ToolbarBuilder();
            _toolbarItems = f.CreateContainer();
            AddDefaultToolbarItems(f, true);
        }

        private void CreateContextMenu()
        {
            var f = new MenuBuilder();
            _contextMenuItems = f.CreateContainer();

            // The context menu holds only Refresh, bound to F5, which is handled by OnCommand.
            f.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.ListRefresh, Keys.F5);
        }

    #region Clipboard

        /// <summary>
        /// Returns a value to be stored on the DataObject. For paste linking and embedding.
        /// </summary>
        public override string ClipboardName
        {
            get
            {
                // The unique name is used instead of the display name, so pasted links identify
                // the group itself.
                return _esg.UniqueName;
            }
        }

	#endregion Clipboard
    }
}
