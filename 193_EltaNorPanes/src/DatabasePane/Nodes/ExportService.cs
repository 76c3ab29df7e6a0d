/*
 * Shows one export service as a tree node in the database pane and keeps its child nodes,
 * commands, menu, toolbar and clipboard data in step with the wrapped service object. Opening the
 * branch builds the child nodes (columns, parameters and the service's lists) and subscribes to
 * each list's Deleted event. UnsubscribeEventsForChild removes that subscription again when a
 * child goes away. The Open, Properties and NewAdhocReport commands are forwarded to the parent
 * pane. New lists come from the add command or from pasted or imported XML, and both paths first
 * pass CanAddList's permission and existence checks.
 */
using System;
using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.Controls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Panes.Events;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using QuaneRaControls;
using EltaNor.Panes.DatabasePane.Nodes.List;
using EltaNor.WindowsHooks;
using EltaNor.Panes.UtilityPane;


namespace EltaNor.Panes.DatabasePane.Nodes
{
    internal sealed class ExportService : PaneObjectBase
    {
        #region Private Fields

        /// <summary>
        /// The wrapped service; Object, Name, Description and ClipboardName all read straight from
        /// it, and every child list is created or pasted under it.
        /// </summary>
        private readonly IExportService _es;

        /// <summary>
        /// Kept after the context menu is built so its enabled state can be recomputed each time
        /// the menu is requested.
        /// </summary>
        private ToolStripMenuItem _itemPaste;

        /// <summary>
        /// Kept after the toolbar is built so its enabled state can be recomputed each time the
        /// toolbar is requested.
        /// </summary>
        private ToolStripButton _btnPaste;

        #endregion

        #region Constructor

        public ExportService(PaneObjectBase parentPaneObject, IExportService es)
            : base(parentPaneObject)
        {
            _es = es;
        }

        #endregion

        #region PaneObjectBase Members

        public override Object Object
        {
            get
            {
                return _es;
            }
        }

        public override String Name
        {
            get
            {
                return _es.DisplayName;
            }
        }

        public override String Description
        {
            get
            {
                return _es.Description;
            }
        }

        /// <summary>
        /// Returns the same index whatever icon type is asked for.
        /// </summary>
        protected override Int32 GetNodeIconIndex(IconType icon)
        {
            return 328;
        }

        /// <summary>
        /// Builds the children in a fixed order: the Columns node, then the Parameters node, then
        /// one BisList node per list, skipping null entries.
        /// </summary>
        protected override Boolean OnBranchOpening()
        {
            Document.Update = true;

            try
            {
                AddChild(new Columns(this, _es.Columns));

                AddChild(new Parameters(this, _es.Parameters));

                foreach (IGlobalBISList list in _es.Lists)
                {
                    if (list != null)
                    {
                        // In the Adhoc application type, a list whose model contains a formula
                        // gets no node and no Deleted subscription; in other types every non-null
                        // list is shown.
                        if (!(Document.ApplicationContext.ApplicationInfo.Type == ApplicationType.Adhoc &&
                              list.Model != null && list.Model.GetContainsFormula()))
                        {
                            // Subscribing before the child is added means a later Deleted event
                            // can remove this node through RemoveChildByInternalObject, with the
                            // list itself as the sender.
                            RegisterListEvents(list);
                            AddChild(new BisList(this, list));
                        }
                    }
                }
            }
            finally
            {
                Document.Update = true;
            }

            return true;
        }

        private void RegisterListEvents(IGlobalList list)
        {
            list.Deleted += OnListDeleted;
        }

        private void OnListDeleted(object sender, EventArgs e)
        {
            RemoveChildByInternalObject(sender);
        }

        /// <summary>
        /// Other export services are ordered by name, case-sensitively, under the current UI
        /// culture; an export service against a group returns 1, so it sorts after groups when
        /// sorting is ascending.
        /// </summary>
        public override Int32 CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is ExportService)
            {
                return String.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);
            }

            if (paneObjectBase is ExportServiceGroup)
            {
                return 1;
            }

            // This else-block can't exist
            throw new InvalidOperationException();
        }

        protected override Boolean OnCommand(CommandIndexes cmdID, Int32 position)
        {
            // The base class gets the command first, and a command it handles is not processed
            // again here.
            if (base.OnCommand(cmdID, position))
            {
                return true;
            }

            switch (cmdID)
            {
                // R e f r e s h
                case CommandIndexes.Refresh:
                    // Refresh runs in this order: the connection's global list collection, then
                    // the service, then this node.
                    Connection.OlapSubSystem.Lists.Refresh();
                    _es.Refresh();
                    Refresh();
                    return true;

                case CommandIndexes.Open:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodePreview, _es));
                    return true;

                case CommandIndexes.Properties:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, _es));
                    return true;

                case CommandIndexes.NewAdhocReport:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NewAdhocReport, _es));
                    return true;
            }

            return false;
        }

        protected internal override void Paste()
        {
            // Reads clipboard content in the BisList format and hands the XML to the shared
            // Paste(String) path.
            Paste(_copyPasteManager.Paste(PanesDataFormats.BisList));
        }

        protected internal override void Import(IDataObject data)
        {
            // Same path as Paste(), but the XML comes from a dropped or imported data object.
            Paste(_copyPasteManager.Import(data, PanesDataFormats.BisList));
        }

        protected internal override bool CanImport
        {
            // Importing is allowed exactly when a new list could be added here.
            get { return CanAddList(); }
        }

        private void Paste(String xml)
        {
            // A null or empty string means there was nothing in the BisList format, so nothing is
            // changed.
            if (String.IsNullOrEmpty(xml))
            {
                return;
            }

            XmlLoader loader = new XmlLoader(xml, false);

            // Only XML whose ProjectList element can be selected is pasted; any other content is
            // ignored.
            if (loader.SelectElement(CopyPasteNames.ProjectList))
            {
                Torvodex.Olap.ObjectModel.IList pastedList = _copyPasteManager.PasteList(loader, _es, Connection.OlapSubSystem, Connection.CommonSubSystem,
                                    Document.ParentPane.OnRefreshGlobalVariables,
                                    Document.ParentPane.OnRefreshStringHierarchies,
                                    ApplicationContext);

                // Both refreshes run before the lookup below, so the pasted list already has a
                // child node when it is searched for.
                RefreshInternal();

                Refresh();

                // If the paste produced no list, or no matching child is found, the selection is
                // left as it was.
                if (pastedList != null)
                {
                    PaneObjectBase addedChild = FindChildByInternalObject(pastedList);
                    if (addedChild != null && addedChild.TreeNode != null && Document != null)
                    {
                        Document.SelectNode(addedChild.TreeNode.ID);
                        Document.EnsureSelectionVisible();
                    }
                }
            }
        }

        protected override Boolean OnDataPasting()
        {
            Paste();
            return false;
        }

        protected override ListViewCommands OnNodeDoubleClick()
        {
            // In the Adhoc application type a double-click starts a new adhoc report through
            // OnCommand; in every type the default list view command is returned.
            if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Adhoc)
            {
                OnCommand(CommandIndexes.NewAdhocReport, 0);
            }

            return ListViewCommands.Default;
        }

        /// <summary>
        /// Undoes the subscription made in RegisterListEvents, and only for BisList children whose
        /// object is an IGlobalList.
        /// </summary>
        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
            BisList bisList = child as BisList;
            if (bisList != null)
            {
                IGlobalList globalList = bisList.Object as IGlobalList;
                if (globalList != null)
                {
                    globalList.Deleted -= OnListDeleted;
                }
            }
        }

        protected override Boolean OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            // Both out values start as null, so every false return leaves them null.
            itemData = null;
            parent = null;

            if (!CanAddList())
            {
                return false;
            }

            TreeNode.Opened = true;

            // The new global list takes the service's display name and is attached to this
            // service.
            IGlobalList globalList = Connection.OlapSubSystem.Lists.AddGlobalList(_es.DisplayName, _es);

            // A null result shows the cannot-add warning and cancels the add.
            if (globalList == null)
            {
                ApplicationContext.Messages.Warning(Resources.Strings.MB_Message_CannotAddList);
                return false;
            }

            RegisterListEvents(globalList);

            // The node is built by ListFactory, and the returned item data is handed back to the
            // caller.
            itemData = AddChild(ListFactory.CreateList(this, globalList));
            return true;
        }

        #endregion

        #region Contextmenu, Toolbar

        protected override IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built once and then cached; the New BIS list item's enabled state is
                // computed only at that point.
                if (_contextMenuItems == null)
                {
                    CreateContextMenu();
                }

                // Recomputed on every read. Because CanPaste calls CanAddList, a read can show the
                // nonexistent-object warning when the parent alias is deleted.
                _itemPaste.Enabled = CanPaste;

                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is built once and cached, like the context menu, while the paste
                // button's state is refreshed on every read.
                if (_toolbarItems == null)
                {
                    CreateToolbar();
                }

                // S e t   S t a t e
                _btnPaste.Enabled = CanPaste;

                return _toolbarItems.GetEnumerator();
            }
        }

        private void CreateToolbar()
        {
            ToolbarBuilder tbb = new ToolbarBuilder();
            _toolbarItems = tbb.CreateContainer();

            // In the Adhoc application type the new adhoc report button comes first, followed by
            // its own separator.
            if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Adhoc)
            {
                tbb.AddButton(CommandIndexes.NewAdhocReport, (int)Images.NEW_ADHOC, Resources.Strings.TI_NewAdhocReport);
                tbb.AddSeparator();
            }

            ToolStripButton btnNewBisList = tbb.AddButton(ListViewCommands.NewBisList, (int)Images.NEW_BISLIST, Resources.Strings.TI_DP_NewBisList);
            // Evaluated only when the toolbar is first built.
            btnNewBisList.Enabled = CanAddList();
            tbb.AddSeparator();

            _btnPaste = tbb.AddButton(ListViewCommands.Paste, (int)Images.PASTE, Resources.Strings.TI_Paste);

            tbb.AddSeparator();

            AddDefaultToolbarItems(tbb, true);
        }

        private void CreateContextMenu()
        {
            MenuBuilder mb = new MenuBuilder();
            _contextMenuItems = mb.CreateContainer();

            mb.BeginSubMenu(Resources.Strings.MI_New);

            // The new list item is the only entry in the New submenu that gets the new-item
            // shortcut.
            ToolStripMenuItem item = mb.AddItem(Resources.Strings.MI_DP_NewBisList, ListViewCommands.NewBisList, Images.NEW_BISLIST, GetNewItemShortcut());
            item.Enabled = CanAddList();

            if (ApplicationContext.ApplicationInfo.Type == ApplicationType.Adhoc)
            {
                mb.AddItem(Resources.Strings.MI_NewAdhocReport, CommandIndexes.NewAdhocReport, Images.NEW_ADHOC);
            }

            mb.EndSubMenu();

            mb.AddSeparator();

            mb.AddItem(Resources.Strings.MI_Copy, ListViewCommands.Copy, Images.COPY, Keys.C | Keys.Control);
            _itemPaste = mb.AddItem(Resources.Strings.MI_Paste, ListViewCommands.Paste, Images.PASTE, Keys.V | Keys.Control);
            mb.AddSeparator();

            mb.AddItem(Resources.Strings.MI_Refresh, CommandIndexes.Refresh, Images.REFRESH, Keys.F5);
        }
        #endregion

        #region Service methods

        /// <summary>
        /// Adding requires the Insert flag in the list collection's permission. For example, a
        /// permission without Insert masks to a value that is not equal to Insert, so the method
        /// returns false before the existence test runs.
        /// </summary>
        private Boolean CanAddList()
        {
            if ((_es.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
            {
                return false;
            }

            //Test if parent object still exists in database.
            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                // The warning names this node by its tree node text.
                ApplicationContext.Messages.Warning(Resources.Strings.MB_Message_Nonexistent_Object_Adding, new object[] { m_treeNode.Text });
                return false;
            }

            return true;
        }

        /// <summary>
        /// Only the Adding operation is tested; any other operation returns NotTested. For Adding,
        /// the service's parent alias being marked deleted yields DoesNotExist, and otherwise
        /// Exists.
        /// </summary>
        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
        {
            ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;
            switch (operation)
            {
                case ObjectDatabaseExistenceTestOperation.Adding:
                    IDatabaseAlias aliasParentObj = _es.Parent.Alias;
                    if (aliasParentObj.IsDeleted)
                    {
                        result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                    }
                    else
                    {
                        result = ObjectDatabaseExistenceTestResult.Exists;
                    }
                    break;
            }

            return result;
        }

        #endregion

        #region Clipboard

        /// <summary>
        /// Clipboard Name of this object
        /// </summary>
        public override String ClipboardName
        {
            get { return _es.UniqueName; }
        }

        public override Boolean GetDataPresent(String format)
        {
            return GetDataPresent(format, false);
        }

        public override Boolean GetDataPresent(String format, Boolean autoConvert)
        {
            // The pane drag-and-drop format is reported as present only outside the Adhoc
            // application type, while the export service path format is reported in every type.
            if(ApplicationContext.ApplicationInfo.Type != ApplicationType.Adhoc &&
                format == CustomDataFormats.PaneDaDDataFormat)
            {
                return true;
            }
            if (format == ReportingDataFormats.ExportServicePath)
            {
                return true;
            }

            return base.GetDataPresent(format, autoConvert);
        }

        public override String[] GetFormats()
        {
            return GetFormats(false);
        }

        public override String[] GetFormats(Boolean autoConvert)
        {
            // Appends both custom formats to the base list in every application type, even though
            // GetDataPresent reports the drag-and-drop format only outside Adhoc.
            return (new List<string>(base.GetFormats(autoConvert)) { CustomDataFormats.PaneDaDDataFormat, ReportingDataFormats.ExportServicePath }).ToArray();
        }

        public override Object GetData(String format)
        {
            return GetData(format, false);
        }

        public override Object GetData(String format, Boolean autoConvert)
        {
            // Data the base class can supply takes precedence; the custom formats are built only
            // when it returns null.
            Object obj = base.GetData(format, autoConvert);
            if (obj != null)
            {
                return obj;
            }

            // Both formats carry the same payload: the parent alias unique name, the drag-and-drop
            // separator, then the service unique name, passed through CustomDataFormats.Encode.
            // With alias A and service S, the string A, separator, S is encoded.
            if (format == ReportingDataFormats.ExportServicePath || format == CustomDataFormats.PaneDaDDataFormat)
            {
                StringBuilder sb = new StringBuilder();
                sb.Append(_es.Parent.Alias.UniqueName);
                sb.Append(CustomDataFormats.PaneDaDDataFormatSeparator);
                sb.Append(_es.UniqueName);
                return CustomDataFormats.Encode(sb.ToString());
            }

            return null;
        }

        /// <summary>
        /// A variable list returns an empty array. Otherwise the path runs from the outermost group
        /// down to the list's export service.
        /// </summary>
        public static Object[] GetExportServicePath(IBISList list)
        {
            if (list.IsVariable)
            {
                return new object[] { };
            }

            List<Object> coll = new List<object>();
            IExportServiceGroup group = list.ExportService.Parent;
            // The service is collected first and each parent group after it, then the order is
            // reversed. For groups G1 containing G2 containing service S, the collected order S,
            // G2, G1 becomes G1, G2, S.
            coll.Add(list.ExportService);

            while (group != null)
            {
                coll.Add(group);
                group = group.Parent;
            }

            coll.Reverse();

            return coll.ToArray();
        }

        /// <summary>
        /// Same walk as GetExportServicePath, using unique names and starting from a service
        /// instead of a list. For groups G1 containing G2 containing S, the result is the names of
        /// G1, G2 and S in that order.
        /// </summary>
        public static String[] GetExportServicePathAsStringArray(IExportService es)
        {
            List<String> coll = new List<string>();
            IExportServiceGroup group = es.Parent;
            coll.Add(es.UniqueName);

            while (group != null)
            {
                coll.Add(group.UniqueName);
                group = group.Parent;
            }

            coll.Reverse();

            return coll.ToArray();
        }

        #endregion

        #region Misc methods

        protected internal override Boolean CanPaste
        {
            get
            {
                // Pasting needs both a list that may be added here and BisList data on the
                // clipboard; CanAddList runs first and may show its warning.
                return CanAddList() && _copyPasteManager.CanPaste(PanesDataFormats.BisList);
            }
        }

        #endregion
    }
}
