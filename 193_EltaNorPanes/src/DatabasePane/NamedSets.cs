/*
 * Shows a dimension's named sets as a folder in the database pane tree, with fixed resource
 * strings for its name and description. Its children are created only when the branch opens:
 * OnBranchOpening wraps each set of the held ISets in a Set node whose parent is this folder. The
 * folder icon switches between opened and closed according to the icon type asked for. The Refresh
 * menu and the default toolbar are built on first request and cached.
 */
using System;
using System.Collections;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.DatabasePane
{
    /// <summary>
    /// The folder node of a dimension's named sets; its children are the sets.
    /// </summary>
    internal sealed class NamedSets : PaneObjectBase
    {
        private readonly ISets _sets;

        public NamedSets(PaneObjectBase parentPaneObject, ISets sets)
            : base(parentPaneObject)
        {
            _sets = sets;
        }

        public override object Object
        {
            get { return _sets; }
        }

        public override string Name
        {
            get { return Strings.Name_NamedSets; }
        }

        public override string Description
        {
            get { return Strings.Description_NamedSets; }
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            // Both the plain open state and the open-while-dropping state use the opened folder.
            // Every other icon type gets the closed folder.
            if (icon == IconType.Open || icon == IconType.OpenDrop)
                return (int)Images.FolderOpened;

            return (int)Images.FolderClosed;
        }

        protected override bool OnBranchOpening()
        {
            // Each set becomes a child in the enumeration order of _sets. An empty collection
            // leaves the folder without children, and the method still returns true.
            foreach (ISet set in _sets)
            {
                AddChild(new Set(this, set));
            }
            return true;
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();
                    menuBuilder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, (int)Images.Refresh, Keys.F5);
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
                    ToolbarBuilder builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();
                    AddDefaultToolbarItems(builder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
    }
}
