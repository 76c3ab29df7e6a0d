/*
 * Supplies the onVision database pane's view with its command handling, toolbar and context menu.
 * OnCommand lets the base view handle a command first and only then treats the pane options
 * command, asking the used document, taken as a PaneDocument, to set its options. Both item lists
 * are built on first request and cached in the inherited fields, so later requests reuse the same
 * containers.
 */
using System;
using System.Collections;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.DatabasePane.BridaLor
{
    /// <summary>
    /// The tree view of the onVision database pane: the pane options and help buttons.
    /// </summary>
    internal sealed class OnVisionDatabasePaneView : BaseDatabasePaneView
    {
        public OnVisionDatabasePaneView(BaseDatabasePane parent, OnVisionDatabasePaneDocument document)
            : base(parent, document)
        {
        }

        public override bool OnCommand(int itemCmd, int position)
        {
            // The base view gets the first chance. Only commands it does not claim reach the pane
            // options check, and any other command is reported as unhandled with false.
            if (base.OnCommand(itemCmd, position)) return true;
            if (itemCmd != (int)CommandIndexes.DatabasePaneOptions) return false;
            ((PaneDocument)UsedDocument).SetPaneOptions();
            return true;
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                if (_toolBarItems == null)
                {
                    ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                    _toolBarItems = toolbarBuilder.CreateContainer();
                    // The default items come from the static PaneObjectBase helper, filled into
                    // the container created just above.
                    PaneObjectBase.AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolBarItems.GetEnumerator();
            }
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();
                    // The options entry carries the command that OnCommand handles; Help follows a
                    // separator and has its own image.
                    menuBuilder.AddItem(Strings.TI_DP_Options, CommandIndexes.DatabasePaneOptions);
                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(Strings.TI_Help, CommandIndexes.Help, (int)Images.Help);
                }
                return _contextMenuItems.GetEnumerator();
            }
        }
    }
}
