/*
 * Acts as the root of the plain database pane, listing the connection's database aliases as its
 * children. Opening the branch first runs the base class's opening and stops if that fails. Only
 * then does it read the OLAP subsystem's aliases, skip those of type PredefinedOnQubit, and wrap
 * each of the rest in a DatabaseAlias node bound to the pane document. AddNewAlias lets callers
 * insert an alias node directly, and the Refresh menu and default toolbar are built on first
 * request and cached.
 */
using System;
using System.Collections;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.DatabasePane.Plain
{
    /// <summary>
    /// The root node of the plain database pane: the common object store. Opening it logs in;
    /// its children are the database aliases of the connection.
    /// </summary>
    internal sealed class CommonObjectStore : CommonObjectStoreBase
    {
        public CommonObjectStore(PaneDocument paneDocument)
            : base(paneDocument)
        {
        }

        public bool AddNewAlias(DatabaseAlias alias)
        {
            // Success is judged by AddChild returning a non-null node; a null result is reported
            // as false.
            return AddChild(alias) != null;
        }

        protected override PaneDocument Document
        {
            get { return _paneDocument; }
        }

        protected override bool OnBranchOpening()
        {
            // The base opening must succeed before Connection is read here, so the alias loop
            // never runs when it fails.
            if (!base.OnBranchOpening()) return false;
            // Only aliases of type PredefinedOnQubit are filtered out; every other type becomes a
            // child.
            foreach (IDatabaseAlias databaseAlias in Connection.OlapSubSystem.DatabaseAliases.Where(x => x.Type != DatabaseAliasType.PredefinedOnQubit))
            {
                AddChild(new DatabaseAlias(Document, databaseAlias));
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
                    ToolbarBuilder toolbarBuilder = new ToolbarBuilder();
                    _toolbarItems = toolbarBuilder.CreateContainer();
                    AddDefaultToolbarItems(toolbarBuilder, true);
                }
                return _toolbarItems.GetEnumerator();
            }
        }
    }
}
