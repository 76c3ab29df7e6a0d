/*
 * Shows a collection of variable lists as a node in the database pane tree. When the branch opens,
 * one child is added for each list whose type has the FromSQL flag and lacks the Group flag, and
 * each child's Deleted event is wired so that the child is removed again. Command handling adds
 * database aliases through a dialog, reloads the collection and pastes lists from copied or
 * imported XML. After a paste, the new list's node is selected. The toolbar and context menu are
 * built on first request and cached, and some enabled states are updated on each later request.
 */
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using System.Windows.Forms;
using System.Collections.Generic;
using System;
using QuateTo.Tools.Xml;
using EltaNor.Forms.EditDatabaseAlias;
using EltaNor.Controls;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;

namespace EltaNor.Panes.DatabasePane
{
    internal sealed class VariableLists : PaneObjectBase
    {
        /// <summary>
        /// Backing collection: returned by Object, enumerated on branch open, reloaded by
        /// RefreshInternal and wrapped by GetProxyObject.
        /// </summary>
        private ILists _lists;
        private PaneDocument _paneDocument;
        /// <summary>
        /// Kept from the first menu build so the paste item's enabled state can be reset each time
        /// the menu is requested.
        /// </summary>
        private ToolStripMenuItem _itemPaste;
        /// <summary>
        /// Only stores the document and collection; no children exist until the branch is opened.
        /// </summary>
        public VariableLists(PaneDocument document, ILists lists) : base(null)
        {
            _paneDocument = document;
            _lists = lists;
        }
        public override object Object
        {
            get { return _lists; }
        }
        protected override IApplicationConnection Connection
        {
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override PaneDocument Document
        {
            get { return _paneDocument; }
        }

        protected override IApplicationContext ApplicationContext
        {
            // Comes from the connection's Parent rather than from the document's own
            // ApplicationContext.
            get { return _paneDocument.ApplicationConnection.Parent; }
        }

        /// <summary>
        /// Both selected states map to the selected icon, and any other state maps to the plain
        /// icon.
        /// </summary>
        protected override int GetNodeIconIndex(QuaneRaControls.IconType icon)
        {
            if (icon == QuaneRaControls.IconType.Selected || icon == QuaneRaControls.IconType.SelectedWithFocus)
                return (int)EltaNor.Common.Images.VariableSelected;
            return (int)EltaNor.Common.Images.Variable;
        }
        /// <summary>
        /// Both flags are tested as bit masks, so other flags do not matter. For example,
        /// FromSQL|Group is skipped and FromSQL alone gets a child. The branch reports success even
        /// when no list qualifies.
        /// </summary>
        protected override bool OnBranchOpening()
        {
            foreach (IList list in _lists)
            {
                // Exclude group data type lists 
                if ((list.Type & ListType.FromSQL) == ListType.FromSQL && (list.Type & ListType.Group) != ListType.Group)
                {
                    IGlobalServerOlapList serverList = list as IGlobalServerOlapList;
                    // The handler attached here is detached again in UnsubscribeEventsForChild.
                    serverList.Deleted += OnListDeleted;
                    AddChild(ListFactory.CreateList(this, serverList));
                }
            }
            return true;
        }

        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            // The base class gets the first chance at every command, and a true result from it
            // ends handling here.
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Properties:
                    // The pane receives a proxy folder object for the property view, not the raw
                    // collection.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, GetProxyObject()));
                    return true;
                case CommandIndexes.AddAlias:
                    // Without Insert permission on the aliases collection, the command is declined
                    // before any dialog opens. The toolbar button uses the same test.
                    if ((Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
                        return false;
                    try
                    {
                        EditDatabaseAliasForm form = new EditDatabaseAliasForm(Document.ApplicationConnection);
                        DialogResult dlgRes = form.ShowDialog(_paneDocument.ApplicationContext.MainWindow);
                        // When the dialog ends with any result other than OK, the aliases
                        // collection and the project are reloaded before the command is declined.
                        if (dlgRes != DialogResult.OK)
                        {
                            Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh();
                            Document.ApplicationConnection.Project.Refresh();
                            return false;
                        }
                        // The alias node goes under the aliases node, or under the root when that
                        // node cannot be found, and is then selected.
                        QuaneRaControls.ITreeNode nodeParent = this.GetAliasesNode();
                        QuaneRaControls.ITreeNode nodeAlias = nodeParent.AddChild(new DatabaseAlias(Document, form.DatabaseAlias));
                        Document.SelectNode(nodeAlias.ID);
                    }
                    catch (System.Exception e)
                    {
                        // The same reloads as on cancel run before the exception is rethrown, so
                        // the caller still sees the failure.
                        Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh();
                        Document.ApplicationConnection.Project.Refresh();
                        throw e;
                    }
                    return true;
                case CommandIndexes.Refresh:
                    // The collection is reloaded first, and the node is refreshed after it.
                    RefreshInternal();
                    Refresh();
                    return true;
                case CommandIndexes.Paste:
                    Paste();
                    return true;
                default:
                    break;
            }
            return false;
        }
        /// <summary>
        /// Scans only the root's child collection for the first node whose provider is a
        /// BridaLor.DatabaseAliases. When no match is found, the root itself is returned.
        /// </summary>
        private QuaneRaControls.ITreeNode GetAliasesNode()
        {
            QuaneRaControls.INodeCollection childs = Document.RootNode.GetChilds(false);
            foreach (QuaneRaControls.ITreeNode node in childs)
            {
                if (node.Provider != null && node.Provider is BridaLor.DatabaseAliases)
                    return node;
            }
            return Document.RootNode;
        }

        /// <summary>
        /// Performs the paste directly and then reports false to the caller.
        /// </summary>
        protected override bool OnDataPasting()
        {
            Paste();
            return false;
        }

        protected internal override bool CanImport
        {
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Pulls the VariableList-format XML out of the data object and shares the string-based
        /// paste path.
        /// </summary>
        protected internal override void Import(System.Windows.Forms.IDataObject data)
        {
            Paste(_copyPasteManager.Import(data, PanesDataFormats.VariableList));
        }

        protected internal override void Paste()
        {
            Paste(_copyPasteManager.Paste(PanesDataFormats.VariableList));
        }

        /// <summary>
        /// Null or empty XML does nothing, and so does XML without a ProjectList element. Otherwise
        /// the copy/paste manager creates the list, this node reloads, and the child wrapping the
        /// pasted list is selected and scrolled into view when one is found.
        /// </summary>
        private void Paste(string xml)
        {
            if (!string.IsNullOrEmpty(xml))
            {
                XmlLoader loader = new XmlLoader(xml, false);
                if (loader.SelectElement("ProjectList"))
                {
                    IList _pasted = _copyPasteManager.PasteList(
                        loader,
                        true,
                        Connection.OlapSubSystem,
                        Connection.CommonSubSystem,
                        new EventHandler(Document.ParentPane.OnRefreshGlobalVariables),
                        ApplicationContext);
                    // The reload comes before the child lookup, so the search runs over children
                    // built from the reloaded collection.
                    RefreshInternal();
                    Refresh();
                    if (_pasted != null)
                    {
                        PaneObjectBase c = FindChildByInternalObject(_pasted);
                        if (c != null && c.TreeNode != null && Document != null)
                        {
                            Document.SelectNode(c.TreeNode.ID);
                            Document.EnsureSelectionVisible();
                        }
                    }
                }
            }
        }

        protected override bool RefreshInternal()
        {
            return _lists.Refresh();
        }

        protected override void UnsubscribeEventsForChild(PaneObjectBase child)
        {
            // Only List children had a Deleted handler attached, so any other child is ignored.
            if (child is List)
                ((child as List).Object as IGlobalList).Deleted -= OnListDeleted;
        }
        /// <summary>
        /// The sender is the deleted list, and the child wrapping it is removed from the tree.
        /// </summary>
        internal void OnListDeleted(object sender, EventArgs e)
        {
            RemoveChildByInternalObject(sender);
        }
        public override string Name
        {
            get { return Strings.Name_VariableLists; }
        }
        public override string Description
        {
            get { return Strings.Description_VariableLists; }
        }

        public override object GetProxyObject()
        {
            return new UtilityPane.VariableListsFolder(_lists);
        }

        /// <summary>
        /// Sorts after DatabaseAlias nodes; comparing with any other node type throws.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is DatabaseAlias)
                return 1;
            throw new NotImplementedException();
        }

        /// <summary>
        /// The alias button's enabled state is computed only when the container is first built. The
        /// copy/paste buttons are adjusted by FixCopyPasteToolbar on every access.
        /// </summary>
        protected override System.Collections.IEnumerator ToolbarItems
        {
            get
            {
                if (_toolbarItems == null)
                {
                    ToolbarBuilder tb = new ToolbarBuilder();
                    _toolbarItems = tb.CreateContainer();
                    ToolStripButton aliasItem = tb.AddButton(CommandIndexes.AddAlias, (int)Images.DatabaseAlias, Strings.TI_DP_Project_NewDatabaseAlias);
                    aliasItem.Enabled = (Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                    tb.AddSeparator();
                    AddCopyPasteToToolbar(tb, new QuaneRaControls.ListViewCommands[] { QuaneRaControls.ListViewCommands.Paste });
                    PaneObjectBase.AddDefaultToolbarItems(tb, true);
                }
                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        protected override System.Collections.IEnumerator ContextMenuItems
        {
            get
            {
                if (_contextMenuItems == null)
                {
                    MenuBuilder tb = new MenuBuilder();
                    _contextMenuItems = tb.CreateContainer();
                    _itemPaste = tb.AddItem(Strings.MI_Paste, CommandIndexes.Paste, Common.Images.Paste, Keys.Control | Keys.V);
                    tb.AddSeparator();
                    tb.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Common.Images.Refresh, Keys.F5);
                }
                // Re-evaluated on every request, because clipboard content can change after the
                // menu was cached.
                _itemPaste.Enabled = CanPaste;
                return _contextMenuItems.GetEnumerator();
            }
        }
        protected internal override bool CanPaste
        {
            // True when the copy/paste manager holds data in the VariableList format.
            get { return _copyPasteManager.CanPaste(PanesDataFormats.VariableList); }
        }
    }
}
