/*
 * Shows a folder node in the database pane that lists the connection's database aliases, leaving
 * out those of type PredefinedOnQubit. Child DatabaseAlias nodes are created when the branch
 * opens, one per remaining model alias. Refresh reloads the alias collection, each alias that is
 * not deleted, the report catalog and the project, then rebuilds the branch. Adding a new alias
 * goes through a modal EditDatabaseAliasForm; the new node is found by refreshing this folder and
 * searching its children, not by returning item data. The context menu and toolbar are built once
 * and cached, and their New entry is enabled only when the collection grants Insert permission.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.Forms;
using EltaNor.Forms.EditDatabaseAlias;
using EltaNor.Panes.Events;
using AlnoLix.ObjectModel;
using Images = EltaNor.Common.Images;

namespace EltaNor.Panes.DatabasePane.BridaLor
{
    internal sealed class DatabaseAliases : PaneObjectBase
    {
        readonly PaneDocument _paneDocument;

        /// <summary>
        /// The base receives null as its parent object, so the document and connection come from
        /// the PaneDocument passed in here.
        /// </summary>
        public DatabaseAliases(PaneDocument paneDocument)
            : base(null)
        {
            _paneDocument = paneDocument;
        }

        /// <summary>
        /// Returns true when AddChild produced item data for the alias, and false when it returned
        /// null.
        /// </summary>
        public bool AddNewAlias(DatabaseAlias alias)
        {
            return AddChild(alias) != null;
        }

        /// <summary>
        /// Always returns -1, so this folder sorts ahead of any sibling it is compared with.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            return -1;
        }

        protected override bool OnBranchOpening()
        {
            // If the base refuses to open the branch, no children are added.
            if (!base.OnBranchOpening()) return false;
            // Aliases of type PredefinedOnQubit never get a node here; every other alias gets one,
            // in collection order.
            foreach (
                var databaseAlias in
                    Connection.OlapSubSystem.DatabaseAliases.Where(
                        x => x.Type != DatabaseAliasType.PredefinedOnQubit))
            {
                AddChild(new DatabaseAlias(Document, databaseAlias));
            }

            return true;
        }

        public override object Object
        {
            get { return Connection.OlapSubSystem.DatabaseAliases; }
        }

        protected override PaneDocument Document
        {
            get { return _paneDocument; }
        }

        protected override bool OnCommand(CommandIndexes cmd, int position)
        {
            if (base.OnCommand(cmd, position)) return true;
            switch (cmd)
            {
                case CommandIndexes.Refresh:
                    {
                        // The model is reloaded first, then Refresh rebuilds the tree nodes from
                        // it.
                        RefreshInternal();
                        Refresh();
                    }
                    return true;

                case CommandIndexes.Properties:
                    // Properties is not handled here; it goes to the parent pane with this node's
                    // user data.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
                    return true;

                case CommandIndexes.DbTypes:
                    {
                        // The dialog is modal and owned by the main window; the command counts as
                        // handled whatever the dialog result.
                        var form = new DatabaseTypesForm(Connection);
                        if (form.ShowDialog(Connection.Parent.MainWindow) != DialogResult.OK)
                            return true;
                    }
                    return true;
            }

            return false;
        }

        protected override bool RefreshInternal()
        {
            // The collection is refreshed before the loop so that new aliases are included, and
            // refreshed again after it; deleted aliases are skipped by the per-alias refresh.
            Connection.OlapSubSystem.DatabaseAliases.Refresh();
            foreach (var databaseAlias in
                Connection.OlapSubSystem.DatabaseAliases.Where(x => !x.IsDeleted))
            {
                databaseAlias.Refresh();
            }
            Connection.OlapSubSystem.DatabaseAliases.Refresh();
            Connection.ReportCatalog.Refresh();
            Connection.Project.Refresh();

            return true;
        }

        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;
            // Without Insert permission on the alias collection, no form is shown and false is
            // returned.
            if ((Connection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
                return false;
            try
            {
                var editDatabaseAliasForm = new EditDatabaseAliasForm(Connection);

                // On cancel, the alias collection and the project are reloaded before false is
                // returned.
                if (editDatabaseAliasForm.ShowDialog(ApplicationContext.MainWindow) != DialogResult.OK)
                {
                    Connection.OlapSubSystem.DatabaseAliases.Refresh();
                    Connection.Project.Refresh();
                    return false;
                }
                // On OK, this node is refreshed and opened, and the child whose internal object is
                // the form's DatabaseAlias is selected. False is returned on every path, so the
                // caller never adds item data itself.
                Refresh();
                TreeNode.Opened = true;
                var newPaneObjectBase = FindChildByInternalObject(editDatabaseAliasForm.DatabaseAlias);
                if (newPaneObjectBase != null)
                    Document.SelectNode(newPaneObjectBase.TreeNode.ID, true, 0);

                return false;
            }
            catch (Exception)
            {
                // An exception from the form also reloads the collection and the project, then it
                // is rethrown unchanged.
                Connection.OlapSubSystem.DatabaseAliases.Refresh();
                Connection.Project.Refresh();
                throw;
            }
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built only on first access and cached in _contextMenuItems. The New
                // item's enabled state comes from the Insert permission at that moment and is not
                // recomputed later.
                if (_contextMenuItems == null)
                {
                    var menuBuilder = new MenuBuilder();
                    _contextMenuItems = menuBuilder.CreateContainer();

                    menuBuilder.BeginSubMenu(Resources.Strings.MI_New);
                    // The New alias entry raises ListViewCommands.Custom1, the same command the
                    // toolbar's New button raises.
                    var item = menuBuilder.AddItem(
                            Resources.Strings.MI_OP_Project_NewDatabaseAlias,
                            Enum.ToObject(typeof(ListViewCommands), (int)ListViewCommands.Custom1),
                            Images.New,
                            GetNewItemShortcut());
                    item.Enabled = (Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;

                    menuBuilder.EndSubMenu();

                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(Resources.Strings.TI_DP_DbTypes,
                                        CommandIndexes.DbTypes);

                    menuBuilder.AddSeparator();
                    menuBuilder.AddItem(
                        Resources.Strings.MI_Refresh,
                        CommandIndexes.Refresh,
                        Images.Refresh,
                        Keys.F5);
                }
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is cached like the context menu, and its New button is enabled by
                // the same Insert check.
                if (_toolbarItems == null)
                {
                    var builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();

                    var item = builder.AddButton(
                        (Enum)Enum.ToObject(typeof(ListViewCommands), (int)ListViewCommands.Custom1),
                        (int)Images.New,
                        Resources.Strings.TI_DP_Project_NewDatabaseAlias);
                    item.Enabled = (Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;

                    builder.AddSeparator();
                    AddDefaultToolbarItems(builder, true);
                }

                return _toolbarItems.GetEnumerator();
            }
        }

        protected override IApplicationConnection Connection
        {
            // Connection and ApplicationContext both come from the PaneDocument given to the
            // constructor.
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override IApplicationContext ApplicationContext
        {
            get { return _paneDocument.ApplicationConnection.Parent; }
        }

        #region Overridables

        public override string Name
        {
            get { return Resources.Strings.Name_DatabaseAliases; }
        }

        public override string Description
        {
            get { return Resources.Strings.Description_DatabaseAliases; }
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            // The same folder icon is returned for every icon state, whether open or closed.
            return (int)Images.FolderAliases;
        }

        #endregion
    }
}
