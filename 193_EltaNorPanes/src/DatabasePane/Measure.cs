/*
 * Represents an OLAP dimension as a node in the database pane tree, exposing its name,
 * description, clipboard and drag formats, and its child nodes. When the branch is expanded it
 * adds named sets, calculations, global lists and levels under it. The AddNode command first
 * records which kind of list was chosen, and node adding then creates a global list of that kind
 * on the first hierarchy. Pasting turns list XML back into a list and selects its node. The node
 * listens to the application-wide Lists.Added event from construction until UnsubscribeEvents, and
 * detaches that handler around its own list creation and paste so its own additions do not trigger
 * it.
 */
using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuateTo.Tools;
using AlnoLix.ObjectModel;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.Panes.DatabasePane.Nodes;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using IList = Torvodex.Olap.ObjectModel.IList;

namespace EltaNor.Panes.DatabasePane
{
    internal sealed class Measure : PaneObjectBase
    {
        /// <summary>
        /// The wrapped dimension. Its Parent is the cube and the cube's Parent is the database
        /// alias, and both are used for type checks and for building paths.
        /// </summary>
        private readonly IDimension _dimension;
        /// <summary>
        /// Set by OnCommand from the AddNode position and read by OnNodeAdding, where only
        /// IsServerList asks for a server list. It is not reset after use, and a position that
        /// matches neither case keeps the previous value.
        /// </summary>
        private ListType _demandedListType;
        /// <summary>
        /// Kept after the context menu is first built so its Enabled state can be updated on every
        /// later request.
        /// </summary>
        private ToolStripMenuItem _itemPaste;

        public Measure(PaneObjectBase parentPaneObject, IDimension dimension)
            : base(parentPaneObject)
        {
            _dimension = dimension;

            // The subscription happens only when a Lists collection exists. UnsubscribeEvents
            // removes it, and Paste and OnNodeAdding detach and restore it.
            ILists lists = Document.ApplicationConnection.OlapSubSystem.Lists;
            if (lists != null)
                lists.Added += lists_Added;
        }


        #region Overrides

        public override object Object
        {
            get
            {
                return _dimension;
            }
        }

        /// <summary>
        /// Only the Adding operation is tested, and any other operation returns NotTested. For
        /// Adding, the result depends only on whether the owning database alias has been deleted.
        /// </summary>
        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
        {
            ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;

            switch (operation)
            {
                case ObjectDatabaseExistenceTestOperation.Adding:
                    {
                        IDatabaseAlias databaseAlias = _dimension.Parent.Parent;
                        if (databaseAlias.IsDeleted)
                            result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                        else
                            result = ObjectDatabaseExistenceTestResult.Exists;
                        break;
                    }
            }

            return result;
        }

        public override string Name
        {
            get
            {
                return _dimension.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return _dimension.Description;
            }
        }

        /// <summary>
        /// Compares display names case-sensitively under the current UI culture. Comparing against
        /// any pane object that is not a Measure throws NotImplementedException.
        /// </summary>
        public override int CompareTo(EltaNor.Panes.PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is Measure)
            {
                return string.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);
            }
            else
                throw new NotImplementedException();
        }

        public override string ClipboardName
        {
            get { return _dimension.UniqueName; }
        }

        /// <summary>
        /// Returns the same fixed image index whatever icon type is asked for.
        /// </summary>
        protected override int GetNodeIconIndex(IconType icon)
        {
            return 191;
        }

        #region IDataObject Members

        public override bool GetDataPresent(string format)
        {
            return GetDataPresent(format, false);
        }

        /// <summary>
        /// The pane drag-and-drop format is offered in every application type except Diagram. The
        /// text, measure unique name and list path formats are offered in all of them, and any
        /// other format is left to the base class.
        /// </summary>
        public override bool GetDataPresent(string format, bool autoConvert)
        {
            if ((this.ApplicationContext.ApplicationInfo.Type != ApplicationType.Diagram)
                && (format == CustomDataFormats.PaneDaDDataFormat))
                return true;

            if ((format == DataFormats.UnicodeText) ||
                (format == DataFormats.Text) ||
                (format == CustomDataFormats.MeasureUniqueName) ||
                (format == CustomDataFormats.UniqueListPath))
                return true;

            return base.GetDataPresent(format, autoConvert);
        }

        public override string[] GetFormats()
        {
            return GetFormats(false);
        }
        /// <summary>
        /// Takes the base formats and appends the measure name, list path and pane drag formats,
        /// then copies the StringCollection into a plain array.
        /// </summary>
        public override string[] GetFormats(bool autoConvert)
        {
            System.Collections.Specialized.StringCollection formats = new System.Collections.Specialized.StringCollection();
            formats.AddRange(base.GetFormats(autoConvert));
            formats.Add("MeasureUniqueName");
            formats.Add(CustomDataFormats.UniqueListPath);
            formats.Add(CustomDataFormats.PaneDaDDataFormat);
            string[] temp = new string[formats.Count];
            formats.CopyTo(temp, 0);
            return temp;
        }
        public override object GetData(string format)
        {
            return GetData(format, false);
        }
        /// <summary>
        /// Text formats are answered before the base class is consulted. For any other format a
        /// non-null base result wins over the custom formats below, and formats not handled here
        /// give null.
        /// </summary>
        public override object GetData(string format, bool autoConvert)
        {
            if ((format == DataFormats.UnicodeText) || (format == DataFormats.Text))
                return _dimension.UniqueName;

            object result = base.GetData(format, autoConvert);

            if (result != null)
                return result;

            // Builds a pipe-separated path from the alias ID and the unique names of the cube, the
            // dimension and the first hierarchy, then ends it with two more separators. For
            // example, alias A, cube C, dimension D and hierarchy H give "A|C|D|H||".
            if (format == CustomDataFormats.UniqueListPath)
            {
                IDimension dimension = _dimension;
                ICube cube = dimension.Parent;
                IDatabaseAlias databaseAlias = cube.Parent;
                IHierarchy hierarchy = dimension.Hierarchies[0];

                StringBuilder uniquePath = new StringBuilder();
                uniquePath.Append(databaseAlias.ID);
                {
                    uniquePath.Append('|');
                    uniquePath.Append(cube.UniqueName);
                }
                {
                    uniquePath.Append('|');
                    uniquePath.Append(dimension.UniqueName);
                }
                {
                    uniquePath.Append('|');
                    uniquePath.Append(hierarchy.UniqueName);
                }
                uniquePath.Append('|');
                uniquePath.Append('|');

                return uniquePath.ToString();
            }

            // Joins the unique names of the alias, cube and dimension with the drag-format
            // separator, then passes the result through CustomDataFormats.Encode.
            if (format == CustomDataFormats.PaneDaDDataFormat)
            {
                StringBuilder data = new StringBuilder();
                data.Append(_dimension.Parent.Parent.UniqueName);
                data.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
                data.Append(_dimension.Parent.UniqueName);
                data.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
                data.Append(_dimension.UniqueName);

                return CustomDataFormats.Encode(data.ToString());
            }

            return null;
        }
        #endregion

        protected internal override bool CanCopy
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Children are added in a fixed order: named sets, then calculations, then global lists,
        /// then levels. The calculations node and each list node get a new Dimension wrapper
        /// parented to ParentPaneObject instead of to this node.
        /// </summary>
        protected override bool OnBranchOpening()
        {
            IHierarchy hierarchy = _dimension.Hierarchies[0];

            AddChild(new NamedSets(this, _dimension.Sets));

            // Calculations are left out for spreadsheet and relational-resident aliases and for
            // virtual dimensions.
            if ((_dimension.Parent.Parent.Type != DatabaseAliasType.SpreadSheet) && (_dimension.IsVirtual == false) && (_dimension.Parent.Parent.Type != DatabaseAliasType.RelationalResident))
                AddChild(new Calculations(new Hierarchy(new Dimension(ParentPaneObject, _dimension), hierarchy), hierarchy, hierarchy.Calculations));

            foreach (IList list in hierarchy.Lists)
            {
                // In the Diagram application, server lists are skipped, and so are lists whose
                // model contains a formula. The model is checked for null first.
                if ((this.Document.ApplicationContext.ApplicationInfo.Type == ApplicationType.Diagram) && (list.Type.HasFlag(ListType.IsServerList) || ((list.Model != null) && (list.Model.GetContainsFormula()))))
                    continue;
                // Only global lists become child nodes. Each one's Deleted event is hooked so that
                // OnListDeleted can remove its node later.
                if (((list.Type & ListType.IsGlobalList) == ListType.IsGlobalList))
                {
                    IGlobalList globalList = (IGlobalList)list;
                    globalList.Deleted += OnListDeleted;
                    AddChild(ListFactory.CreateList(new Hierarchy(new Dimension(ParentPaneObject, _dimension), hierarchy), globalList));
                }
            }
            // SPR50013 start
            if ((_dimension.Parent.Parent.Type != DatabaseAliasType.OnSQL)
                || (_dimension.Parent.Parent.Driver != ProviderDriver.ODBCBridge)) // SPR50013 end
            foreach (ILevel level in hierarchy.Levels)
            {
                // Levels are added unless the alias is of type OnSQL and also uses the ODBCBridge
                // driver.
                AddChild(new Level(this, level));
            }

            return true;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // AddNode only records whether a client or server list was requested, using the
            // position. It returns false, and the list itself is created in OnNodeAdding.
            if (cmdID == CommandIndexes.AddNode)
            {
                if (position == (int)NewListPositions.NewServerListClient)
                    _demandedListType = ListType.IsClientList;
                else if (position == (int)NewListPositions.NewServerList)
                    _demandedListType = ListType.IsServerList;
                return false;
            }

            // The base class handles every other command first, and only commands it does not
            // handle reach the switch below.
            if (base.OnCommand(cmdID, position) == true)
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Refresh:
                    // Reloads the lists and the dimension before redrawing the view, so the view
                    // shows the reloaded data.
                    RefreshInternal();
                    Refresh();
                    return true;

                case CommandIndexes.Properties:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, m_treeNode.UserData));
                    return true;

                case CommandIndexes.Open:
                    // Preview always opens the first hierarchy of the dimension.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodePreview, _dimension.Hierarchies[0]));
                    return true;
            }
            return false;
        }

        protected internal override void Paste()
        {
            Paste(_copyPasteManager.Paste(PanesDataFormats.OlapList));
        }

        protected internal override void Import(IDataObject data)
        {
            Paste(_copyPasteManager.Import(data, PanesDataFormats.OlapList));
        }

        /// <summary>
        /// Import is allowed only when the alias provider reports IsODBO.
        /// </summary>
        protected internal override bool CanImport
        {
            get
            {
                return
                    _dimension.Parent.Parent.Provider.IsODBO;
            }
        }

        /// <summary>
        /// Does nothing when the XML is null or empty, when it has no ProjectList element, or when
        /// the dimension has no default hierarchy. The list is pasted onto the default hierarchy,
        /// looked up by unique name, and not onto index 0 as elsewhere.
        /// </summary>
        private void Paste(string xml)
        {
            if (string.IsNullOrEmpty(xml) == false)
            {
                XmlLoader xmlLoader = new XmlLoader(xml, false);
                if (xmlLoader.SelectElement("ProjectList"))
                {
                    IHierarchyBase hierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
                    if (hierarchy != null)
                    {
                        IList list = null;

                        // 1. suspend events for lists
                        ILists lists = null;
                        // The finally block reattaches lists_Added even if PasteList throws, so
                        // the node keeps receiving list additions afterwards.
                        try
                        {
                            lists = Document.ApplicationConnection.OlapSubSystem.Lists;
                            if (lists != null)
                                lists.Added -= lists_Added;

                            // 2. paste
                            list = _copyPasteManager.PasteList(xmlLoader, hierarchy, Connection.OlapSubSystem, Connection.CommonSubSystem, Document.ParentPane.OnRefreshGlobalVariables, Document.ParentPane.OnRefreshStringHierarchies, ApplicationContext);
                        }
                        finally
                        {
                            // 3. resume events
                            if (lists != null)
                                lists.Added += lists_Added;
                        }

                        // 4. refresh collection
                        RefreshInternal();

                        // 5. refresh view
                        Refresh();

                        // 6. seek for pasted list
                        if (list != null)
                        {
                            // The search runs after both refreshes so that the new list's node can
                            // already be among the children. The node is selected and scrolled
                            // into view only if it, its tree node and the document all exist.
                            PaneObjectBase item = this.FindChildByInternalObject(list);
                            if ((item != null) && (item.TreeNode != null) && (Document != null))
                            {
                                Document.SelectNode(item.TreeNode.ID);
                                Document.EnsureSelectionVisible();
                            }
                        }
                    }
                }
            }
        }

        protected internal override bool CanPaste
        {
            get
            {
                return _copyPasteManager.CanPaste(PanesDataFormats.OlapList);
            }
        }

        protected override bool OnDataPasting()
        {
            // Performs the paste itself, then returns false.
            Paste();
            return false;
        }

        /// <summary>
        /// Uses the non-short-circuit &amp;=, so the dimension is refreshed even when the list
        /// refresh fails. The result is true only when both refreshes succeed.
        /// </summary>
        protected override bool RefreshInternal()
        {
            bool result = true;

            result &= _dimension.Hierarchies[0].Lists.Refresh();
            result &= _dimension.Refresh();

            return result;
        }

        /// <summary>
        /// Refuses to add a node when the first hierarchy's list collection lacks Insert
        /// permission, or when the alias has been deleted; in the second case it also warns the
        /// user. Otherwise it creates a global list named after the hierarchy's display name.
        /// </summary>
        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = null;

            IHierarchy hierarchy = _dimension.Hierarchies[0];

            if (hierarchy.Lists.Permission.HasFlag(AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == false)
                return false;

            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Adding, new object[] { m_treeNode.Text });
                return false;
            }

            IGlobalList list = null;
            ILists lists = Document.ApplicationConnection.OlapSubSystem.Lists;
            try
            {
                lists = Document.ApplicationConnection.OlapSubSystem.Lists;
                if (lists != null)
                {
                    lists.Added -= lists_Added;

                    // The last argument asks for a server list only when the recorded list type is
                    // IsServerList, so a client request or the default value gives a non-server
                    // list.
                    list = lists.AddGlobalList(hierarchy.DisplayName, hierarchy, _demandedListType == ListType.IsServerList);
                }
            }
            finally
            {
                if (lists != null)
                    lists.Added += lists_Added;
            }

            // Hooks Deleted the same way as in OnBranchOpening, so this node's list children are
            // all removed the same way on deletion.
            list.Deleted += OnListDeleted;

            // The out item data is the tree data of the new child, which the caller can select or
            // edit.
            itemData = AddChild(ListFactory.CreateList(new Hierarchy(new Dimension(ParentPaneObject, _dimension), hierarchy), list));
            return true;
        }

        protected override void UnsubscribeEvents()
        {
            ILists lists = Document.ApplicationConnection.OlapSubSystem.Lists;
            if (lists != null)
                lists.Added -= lists_Added;
        }

        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
            // Detaches the Deleted handler that was attached when the list child was created.
            if (child is List)
                ((IGlobalList)((List)child).Object).Deleted -= OnListDeleted;
        }

        /// <summary>
        /// The sender is the deleted list itself, and it is used as the key to find and remove the
        /// matching child.
        /// </summary>
        internal void OnListDeleted(object sender, EventArgs e)
        {
            RemoveChildByInternalObject(sender);
        }

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built once and cached. The enabled states of the new-list items are
                // worked out only on that first build.
                if (_contextMenuItems == null)
                {
                    bool isNewSNL;
                    bool isNewCNL;
                    ListItemHelpers.GetListItemsEnableStatus(_dimension, Document.ApplicationContext.ApplicationInfo.Type, out isNewSNL, out isNewCNL);

                    MenuBuilder builder = new MenuBuilder();

                    _contextMenuItems = builder.CreateContainer();
                    builder.BeginSubMenu(Strings.MI_New);
                    {
                        // Outside Diagram, separate server and client list items are offered. In
                        // Diagram, a single global-list item uses the server-list enable flag, and
                        // every one of these items issues AddNode.
                        if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.Diagram)
                        {
                            builder.AddItem(Strings.MI_OP_Lists_NewServerList, (ListViewCommands)CommandIndexes.AddNode, imageIndex: EltaNor.Common.Images.NewServerList, shortcut: GetNewItemShortcut()).Enabled = isNewSNL; // SPR50045
                            builder.AddItem(Strings.MI_OP_Lists_NewClientList, (ListViewCommands)CommandIndexes.AddNode, imageIndex: (int)EltaNor.Common.Images.NewClientList).Enabled = isNewCNL;
                        }
                        else
                        {
                            builder.AddItem(Strings.MI_OP_Lists_NewGlobalList, (ListViewCommands)CommandIndexes.AddNode, imageIndex: EltaNor.Common.Images.NewServerList, shortcut: GetNewItemShortcut()).Enabled = isNewSNL; // SPR50045
                        }
                    }
                    builder.EndSubMenu();
                    builder.AddSeparator();
                    {
                        builder.AddItem(Strings.MI_Preview, CommandIndexes.Open, (int)Images.OpenHierarchy);
                    }
                    builder.AddSeparator();
                    builder.AddItem(Strings.MI_Copy, ListViewCommands.Copy, imageIndex: EltaNor.Common.Images.Copy, shortcut: Keys.C | Keys.Control);
                    _itemPaste = builder.AddItem(Strings.MI_Paste, ListViewCommands.Paste, imageIndex: EltaNor.Common.Images.PanesDocumentPasteImage, shortcut: Keys.V | Keys.Control);
                    builder.AddSeparator();
                    builder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, imageIndex: EltaNor.Common.Images.Refresh, shortcut: Keys.F5);
                }
                // Unlike the new-list items, the paste item is re-evaluated against the clipboard
                // each time the menu is requested.
                _itemPaste.Enabled = _copyPasteManager.CanPaste(PanesDataFormats.OlapList);
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is cached like the context menu, and its new-list buttons follow the
                // same Diagram and non-Diagram split.
                if (_toolbarItems == null)
                {
                    bool isNewSNL;
                    bool isNewCNL;
                    ListItemHelpers.GetListItemsEnableStatus(_dimension, Document.ApplicationContext.ApplicationInfo.Type, out isNewSNL, out isNewCNL);

                    ToolbarBuilder builder = new ToolbarBuilder();

                    _toolbarItems = builder.CreateContainer();

                    if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.Diagram)
                    {
                        builder.AddButton(CommandIndexes.AddNode, (int)Images.NewServerList, Strings.TI_DP_Lists_NewServerList).Enabled = isNewSNL;
                        builder.AddButton(CommandIndexes.AddNode, (int)Images.NewClientList, Strings.TI_DP_Lists_NewClientList).Enabled = isNewCNL;
                    }
                    else
                        builder.AddButton(CommandIndexes.AddNode, (int)Images.NewServerList, Strings.TI_DP_Lists_NewGlobalList).Enabled = isNewSNL;
                    builder.AddSeparator();
                    builder.AddButton(CommandIndexes.Open, (int)Images.OpenHierarchy, Strings.TI_ShowHierarchy);
                    builder.AddSeparator();
                    AddCopyPasteToToolbar(builder, ListViewCommands.Paste);
                    PaneObjectBase.AddDefaultToolbarItems(builder, true);
                }
                // Called on every request, after the cached toolbar exists, so the copy and paste
                // buttons can be updated each time.
                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        #endregion

        private void lists_Added(object sender, ListEventArgs e)
        {
            // Refreshes the node only when it has a tree node and the added list's calculated
            // hierarchy is the dimension's default hierarchy. Lists added anywhere else in the
            // application are ignored.
            IHierarchyBase hierarchy = _dimension.Hierarchies[_dimension.DefaultHierarchyUniqueName];
            
            if ((m_treeNode != null) && ((e.Object as IOlapList).GetCalcedHierarchy() == hierarchy))
                Refresh();
        }
    }
}
