/*
 * Shows the dimensions of an alias that belong to no cube as a folder node in the database pane.
 * Opening the branch adds one Dimension child per unassigned dimension, and refresh, properties
 * and open commands are passed to the pane. The node sorts after cubes, and its menu and toolbar
 * are built once and then cached.
 */
using System.Collections;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Controls;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.ViewExecutor.ViewObjectModel;
using EltaNor.Common;

namespace EltaNor.Panes.DatabasePane
{
    using EltaNor.ObjectModel;

    internal class UnassignedDimensions : PaneObjectBase
    {
        public UnassignedDimensions(PaneObjectBase parentPaneObject, IAleaDatabaseAlias alea)
            : base(parentPaneObject)
        {
            _alea = alea;
        }

        #region Public properties
        public override object Object
		{
			get
			{
				// Hands out the alias's UnassignedDimensions collection itself, which
				// OnBranchOpening also enumerates.
				return _alea.UnassignedDimensions;
			}
		}

		public override string Name
		{
			get
			{
				return Strings.DP_UnassignedDimensionsName;
			}
		}

		public override string Description
		{
			get
			{
				return Strings.Description_UnassignedDimensions;
			}
		}
        #endregion

        #region Public methods
        public override int CompareTo(PaneObjectBase paneObjectBase)
		{
			// Any Cube sorts before this node; comparing with anything else throws, so only cube
			// siblings are expected.
			if (paneObjectBase is Cube)
			{
				return 1;
			}
			throw new System.NotSupportedException();        
		}
		#endregion
		
		#region Protected methods
        protected override int GetNodeIconIndex(IconType icon)
        {
            // Unassigned dimension
            if (icon == IconType.Close || icon == IconType.Open)
                return IconCatalog.DimensionFolder;
            // Any icon request other than Open or Close falls back to the closed folder.
            return IconCatalog.DimensionFolderClosed;
        }
        
		protected override bool OnBranchOpening()
		{
			foreach (IDimension dim in _alea.UnassignedDimensions)
			{
				// Each child Dimension is created with this node's parent pane object and true,
				// yet added under this node.
				base.AddChild(new Dimension(base.ParentPaneObject, dim, true));
			}
			return true;
		}

		protected override bool OnCommand(CommandIndexes cmdID, int position)
		{
			if (base.OnCommand(cmdID, position)) return true;

			switch (cmdID)
			{
				case CommandIndexes.Refresh:
					Refresh();
					break;

				case CommandIndexes.Properties:
					// The properties request carries the tree node's UserData, while Open below
					// sends the unassigned-dimension collection itself.
					Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
					break;
				case CommandIndexes.Open:
					this.Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeOpen, _alea.UnassignedDimensions));
					break;
				default:
					return false;
			}
			return true;
		}

		protected override ListViewCommands OnNodeDoubleClick()
		{
			if (ApplicationContext.ApplicationInfo.Type == ApplicationType.EditorMode)
			{
				// In editor mode Open is raised first, but the base double-click result is still
				// returned either way.
				OnCommand(CommandIndexes.Open, 0);
			}
			return base.OnNodeDoubleClick();
		}

		protected override IEnumerator ContextMenuItems
		{
			get
			{
				if (_contextMenuItems == null)
				{
					MenuBuilder menuBuilder = new MenuBuilder();
					_contextMenuItems = menuBuilder.CreateContainer();
					// The context menu offers only Refresh; Properties and Open are reached
					// through other command paths.
					menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, System.Windows.Forms.Keys.F5);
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

                    // Toolbar content comes from the base default items with the flag set to true,
                    // where Attribute passes false.
                    AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
        #endregion

        #region Private members
        IAleaDatabaseAlias _alea;
        #endregion
    }
}
