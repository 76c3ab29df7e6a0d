/*
 * Shows one database alias as a node in the database pane tree, wraps it and keeps the node in
 * step with the alias's login state. The constructor subscribes to the alias's login, logout,
 * login-failure and update events. The handlers set flags that make the cached context menu and
 * toolbar rebuild, expand or collapse the node, and unsubscribe themselves once the node has no
 * tree node. Opening the branch logs in and then adds child nodes by alias type: cubes for the
 * OLAP types, lists for link and relational aliases, and export groups for BIS aliases. Edit,
 * refresh, add, login, logout and properties go through OnCommand, while copy, paste and import of
 * lists go through the shared copy-paste manager.
 */
#region UsingDirectives

using System;

using QuateTo.Tools.Xml;
using System.Collections;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Forms;

using System.Text;
using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using AlnoLix.ObjectModel;
using QuaneRa.Executor;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.DatabaseInterfaces;
using EltaNor.Forms.EditDatabaseAlias;
using EltaNor.Panes.DatabasePane.BridaLor;
using EltaNor.Panes.DatabasePane.Nodes;
using EltaNor.Panes.DatabasePane.Plain;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using QuateTo.Tools;

#endregion

namespace EltaNor.Panes.DatabasePane {
    /// <summary>
    /// The DatabaseAlias class represents the node in the project tree
    /// corresponding to the database alias in the repository, and this
    /// node forms the base of the tree for objects corresponding to the
    /// alias.  The data stored in this node (<see cref="PaneObjectBase.UserData"/>)
    /// is the <see cref="IDatabaseAlias"/> itself.
    /// </summary>
    /// <remarks>
    /// The data stored in this node is also stored by the PaneTreeProvider.
    /// This node is around when the collection of DatabaseAliases is refreshed.
    /// </remarks>
    internal sealed class DatabaseAlias : PaneObjectBase {
        /// <summary>
        /// Owning document; it supplies the application connection, the application context, the
        /// root node and node selection.
        /// </summary>
        private PaneDocument _paneDocument;
        private IDatabaseAlias _databaseAlias;
        /// <summary>
        /// Set by OnLoggedIn and OnLoggedOut so the next read of ContextMenuItems discards its
        /// cached menu, whose login or logout item and enabled states depend on Connected; reset to
        /// false when the menu is rebuilt.
        /// </summary>
        private bool _refreshContextMenu = false;
        /// <summary>
        /// Same role as _refreshContextMenu, for the cached toolbar in ToolbarItems.
        /// </summary>
        private bool _refreshToolbar = false;

        #region construction

        /// <summary>
        /// Passes null to the base and hooks five alias events; UnsubscribeEvents removes the same
        /// five, so any event added here has to be removed there as well.
        /// </summary>
        public DatabaseAlias(PaneDocument document, IDatabaseAlias databaseAlias)
            : base(null) {
            _paneDocument = document;
            _databaseAlias = databaseAlias;

            _databaseAlias.LoggingIn += new EventHandler<DatabaseAliasLoggingInEventArgs>(OnLoggingIn);
            _databaseAlias.LoggedIn += new EventHandler<DatabaseAliasLoggedInEventArgs>(OnLoggedIn);
            _databaseAlias.LoggedOut += new EventHandler<EventArgs>(OnLoggedOut);
            _databaseAlias.LoggedInFailed += new EventHandler<DatabaseAliasLoggedInFailedEventArgs>(OnLoggedInFailed);
            _databaseAlias.Updated += OnAliasUpdated;
        }

        /// <summary>
        /// Any Updated event from the alias runs the Refresh command with position -1, which
        /// reloads the lists and the alias and then refreshes this node.
        /// </summary>
        private void OnAliasUpdated(object sender, EventArgs e) {
            OnCommand(CommandIndexes.Refresh, -1);
        }

        #endregion

        #region PaneObjectBase

        public override object Object {
            get { return _databaseAlias; }
        }

        protected override IApplicationConnection Connection {
            get { return _paneDocument.ApplicationConnection; }
        }

        protected override PaneDocument Document {
            get { return _paneDocument; }
        }

        /// <summary>
        /// The application context is reached through the connection's Parent, not through the
        /// document.
        /// </summary>
        protected override IApplicationContext ApplicationContext {
            get { return _paneDocument.ApplicationConnection.Parent; }
        }

        /// <summary>
        /// Only Selecting, Deleting and Editing look at IsDeleted; every other operation, including
        /// Refreshing and Adding used below, returns NotTested, so callers that compare with
        /// DoesNotExist carry on for those operations.
        /// </summary>
        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(
            ObjectDatabaseExistenceTestOperation operation) {
            ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;
            switch (operation) {
                case ObjectDatabaseExistenceTestOperation.Selecting:
                case ObjectDatabaseExistenceTestOperation.Deleting:
                case ObjectDatabaseExistenceTestOperation.Editing: {
                        if (_databaseAlias.IsDeleted) {
                            result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                        } else {
                            result = ObjectDatabaseExistenceTestResult.Exists;
                        }
                        break;
                    }
            }
            return result;
        }

        public override string Name {
            get { return _databaseAlias.UniqueName; }
        }

        public override string Description {
            get { return _databaseAlias.Description; }
        }

        /// <summary>
        /// Two aliases are ordered by a case-sensitive comparison of their unique names in the
        /// current UI culture. Against a CommonObjectStore node the result is 1 and against
        /// VariableLists it is -1. Comparing with any other node type throws
        /// NotImplementedException.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase) {
            // DatabaseAliases are at the top level so we always sort them
            // alphabetically and immediately above CommonObjectStore nodes.
            if (paneObjectBase is DatabaseAlias)
                return String.Compare(Name, paneObjectBase.Name, false, System.Threading.Thread.CurrentThread.CurrentUICulture);

            if (paneObjectBase is CommonObjectStore)
                return 1;

            if (paneObjectBase is VariableLists)
                return -1;

            throw new NotImplementedException();
        }

        /// <summary>
        /// The requested icon type is ignored; the icon shows only whether the alias is connected.
        /// </summary>
        protected override int GetNodeIconIndex(IconType icon) {
            if (_databaseAlias.Connected) {
                return (int)Images.Connect;
            } else {
                return (int)Images.DatabaseAlias;
            }
        }

        public override bool GetDataPresent(string format) {
            return GetDataPresent(format, false);
        }

        /// <summary>
        /// The drag-and-drop format is offered only outside single-project mode. Both text formats
        /// are always present, and the alias unique-name format only for link and relational
        /// aliases. Anything else is left to the base class.
        /// </summary>
        public override bool GetDataPresent(string format, bool autoConvert) {
            // D&D is disabled in single project
            if (ApplicationContext.ApplicationInfo.Type != ApplicationType.SingleProject) {
                if (format == CustomDataFormats.PaneDaDDataFormat)
                    return true;
            }

            if (format == DataFormats.UnicodeText || format == DataFormats.Text)
                return true;

            if (format == CustomDataFormats.AliasUniqueName) {
                if (_databaseAlias.Type == DatabaseAliasType.LinkDB ||
                    _databaseAlias.Type == DatabaseAliasType.RelationalDB) {
                    return true;
                }
            }

            return base.GetDataPresent(format, autoConvert);
        }

        public override string[] GetFormats() {
            return GetFormats(false);
        }

        /// <summary>
        /// Collects the base formats, then appends the unique-name and drag-and-drop formats for
        /// link and relational aliases only, and copies the StringCollection into a new array.
        /// </summary>
        public override string[] GetFormats(bool autoConvert) {
            var list = new StringCollection();
            list.AddRange(base.GetFormats(autoConvert));

            if (_databaseAlias.Type == DatabaseAliasType.LinkDB || _databaseAlias.Type == DatabaseAliasType.RelationalDB) {
                list.Add(CustomDataFormats.AliasUniqueName);
                list.Add(CustomDataFormats.PaneDaDDataFormat);
            }

            var toReturn = new string[list.Count];
            list.CopyTo(toReturn, 0);
            return toReturn;
        }

        public override object GetData(string format) {
            return GetData(format, false);
        }

        /// <summary>
        /// For the two text formats the unique name is returned before the base is asked. For other
        /// formats a non-null base result wins. After that only the drag-and-drop format is
        /// produced here, and every remaining format gives null.
        /// </summary>
        public override object GetData(string format, bool autoConvert) {
            if (format == DataFormats.UnicodeText || format == DataFormats.Text)
                return _databaseAlias.UniqueName;
            else {
                object localItem = base.GetData(format, autoConvert);
                if (localItem != null)
                    return localItem;
            }

            if (format == CustomDataFormats.PaneDaDDataFormat) {
                // The drag-and-drop payload holds only the alias unique name, passed through
                // CustomDataFormats.Encode.
                StringBuilder sb = new StringBuilder();

                sb.Append(_databaseAlias.UniqueName);
                return CustomDataFormats.Encode(sb.ToString());
            }

            return null;
        }

        protected internal override bool CanCopy {
            get { return true; }
        }

        /// <summary>
        /// Works in three steps. A deleted alias gives a warning and false. A failed Login gives
        /// false. After that, children are added by alias type, and any type with no case here adds
        /// no children but still returns true.
        /// </summary>
        protected override bool OnBranchOpening() {
            // See if the database alias object is connected.
            // If not, try to connect.
            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Selecting) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Selecting, TreeNode.Text);
                return false;
            }

            if (!_databaseAlias.Login())
                return false;

            switch (_databaseAlias.Type) {
                case DatabaseAliasType.OracleHypO:
                case DatabaseAliasType.AlephD:
                case DatabaseAliasType.OracleEssB:
                case DatabaseAliasType.MSAnalizaDB10:
                case DatabaseAliasType.MSAnalizaDB20:
                    // Cubes are read through IOlapDatabaseAlias; a null collection makes the
                    // branch fail to open, with no children added.
                    var cubes = (_databaseAlias as IOlapDatabaseAlias).Cubes;
                    if (cubes == null)
                        return false;

                    foreach (ICube cube in cubes) {
                        AddChild(new Cube(this, cube));
                    }

                    // For an AlephD alias using the Aleph6 driver, an UnassignedDimensions node is
                    // added after the cubes.
                    if (_databaseAlias.Type == DatabaseAliasType.AlephD) {
                        var aleph = _databaseAlias as IAleaDatabaseAlias;
                        // Only aleph can have unassigned dimensions.
                        // If there are any, they behave like node fragments, but
                        // there is an extra node (div) for them added in the tree.
                        if (aleph.Driver == ProviderDriver.Aleph6)
                            AddChild(new UnassignedDimensions(this, aleph));
                    }

                    //forcing refresh when there are no cubes (Ctrl+F5 workarounds multiple open problem)
                    if (cubes.Count < 1) {
                        // Runs after the children above are added. For example, an Aleph6 alias
                        // with zero cubes has already added its UnassignedDimensions node, then
                        // reloads the lists and the alias here and reports that the branch did not
                        // open.
                        RefreshInternal();
                        return false;
                    }

                    break;
                // Each global list gets its node from ListFactory; a null list collection adds no
                // children and still returns true.
                case DatabaseAliasType.LinkDB: {
                        var lists = (_databaseAlias as IDataLinkDatabaseAlias).Lists;
                        if (lists != null) {
                            foreach (IGlobalList list in lists) {
                                AddChild(ListFactory.CreateList(this, list));
                            }
                        }
                        break;
                    }
                // Handled the same way as LinkDB, but the lists are read through
                // IRelationalDatabaseAlias.
                case DatabaseAliasType.RelationalDB: {
                        var lists = (_databaseAlias as IRelationalDatabaseAlias).Lists;
                        if (lists != null) {
                            foreach (IGlobalList list in lists) {
                                AddChild(ListFactory.CreateList(this, list));
                            }
                        }
                        break;
                    }
                case DatabaseAliasType.BISAlias: {
                        // One ExportServiceGroup node is added per group; if the cast to
                        // IBISDatabaseAlias gives null, no children are added.
                        var alias = _databaseAlias as IBISDatabaseAlias;
                        if (alias != null) {
                            foreach (var group in alias.Groups) {
                                this.AddChild(new ExportServiceGroup(this, group));
                            }
                        }
                        break;
                    }
            }

            return true;
        }

        /// <summary>
        /// Searches the children that GetChilds(false) returns from the root for the node whose
        /// provider is DatabaseAliases. If none is found it returns the root node, so a new alias
        /// still has a parent to attach to.
        /// </summary>
        ITreeNode GetAliasesNode() {
            var childNodes = Document.RootNode.GetChilds(false);
            foreach (ITreeNode node in childNodes) {
                if (node.Provider != null && node.Provider is DatabaseAliases) {
                    return node;
                }
            }


            return Document.RootNode;
        }

        /// <summary>
        /// The base handler goes first and a true from it ends the call. Here false means not
        /// handled or refused: an unknown command, missing insert permission, a cancelled add
        /// dialog or a failed check-out. Login, Logout and Properties break out of the switch and
        /// return true.
        /// </summary>
        protected override bool OnCommand(CommandIndexes cmdID, int position) {
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID) {
                // Runs in this order: Modify permission, existence check, user confirmation,
                // CheckOut, the edit dialog, then CheckIn on OK or UndoCheckOut otherwise. A
                // failed CheckOut is reported and returns false, and the inner catch keeps it from
                // reaching the outer catch. Any other exception runs the Refresh command with
                // position 0, and the result is still true.
                case CommandIndexes.Edit: {
                        try {
                            if ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) != AlnoLix.ObjectModel.ObjectPermissionAccess.Modify)
                                return true;

                            // make sure the item really is in the database
                            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, TreeNode.Text);
                                return true;
                            }

                            if (ApplicationContext.Messages.Question(Strings.MB_Message_DBAliasEdit, _databaseAlias.UniqueName) != QuestionResult.Yes) {
                                return true;
                            }

                            try {
                                _databaseAlias.CheckOut();
                            } catch (Exception e) {
                                Document.ApplicationContext.Messages.Error(Strings.MB_Message_DBAliasCheckedOutFailed, e);
                                return false;
                            }
                            EditDatabaseAliasForm dialog = new EditDatabaseAliasForm(Connection, _databaseAlias, true);
                            if (dialog.ShowDialog(ApplicationContext.MainWindow) != DialogResult.OK) {
                                _databaseAlias.UndoCheckOut();
                                return true;
                            }
                            _databaseAlias.CheckIn();
                        } catch (Exception) {
                            // rollback (refresh) if something failed
                            OnCommand(CommandIndexes.Refresh, 0);
                        }
                        return true;
                    }
                // The Boolean result of RefreshInternal is ignored; the node is refreshed after
                // the lists and the alias have been reloaded either way.
                case CommandIndexes.Refresh: {
                        // Databasealiases need embedded knowledge about what to refresh to make UI response faster
                        if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Refreshing) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                            ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Refreshing, TreeNode.Text);
                            return true;
                        }

                        RefreshInternal();

                        Refresh();
                        return true;
                    }
                // Needs Insert permission on the OLAP subsystem's alias collection. A cancelled
                // dialog refreshes both the alias collection and the project and returns false. On
                // success the new alias's node is found and selected.
                case CommandIndexes.AddAlias: {
                        if ((Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
                            return false;

                        try {
                            var dialog = new EditDatabaseAliasForm(Document.ApplicationConnection);
                            if (dialog.ShowDialog(_paneDocument.ApplicationContext.MainWindow) != DialogResult.OK) {
                                Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh(); // discard potential changes, we made to repository for obtaining server variables
                                Document.ApplicationConnection.Project.Refresh(); // refresh the root node of solution.
                                return false;
                            }

                            ITreeNode newNode = null;
                            // Outside single-project mode, a new DatabaseAlias node is attached
                            // under the aliases node. In single-project mode the common object
                            // store is refreshed instead, and the node that wraps the new alias is
                            // looked up there.
                            if (Document.ApplicationContext.ApplicationInfo.Type != ApplicationType.SingleProject) {
                                ITreeNode aliasesNode = GetAliasesNode();
                                newNode = aliasesNode.AddChild(new DatabaseAlias(Document, dialog.DatabaseAlias));
                            } else {
                                // The cast assumes that in single-project mode the document is a
                                // PlainDatabasePaneDocument; if the lookup finds nothing, newNode
                                // stays null and nothing is selected.
                                var commonObjectStore = (Document as PlainDatabasePaneDocument).CommonObjectStore;
                                commonObjectStore.Refresh();
                                var commonDatabaseAlias = commonObjectStore.FindChildByInternalObject(dialog.DatabaseAlias);
                                if (commonDatabaseAlias != null) {
                                    newNode = commonDatabaseAlias.TreeNode;
                                }
                            }
                            if (newNode != null) {
                                Document.SelectNode(newNode.ID);
                            }
                            return true;
                        } catch (Exception e) {
                            // rollback if something failed

                            Document.ApplicationConnection.OlapSubSystem.DatabaseAliases.Refresh();
                            Document.ApplicationConnection.Project.Refresh();
                            throw e;
                        }
                    }
                // No login call is made here. The existence check guards the step, and setting
                // Opened opens the branch, where OnBranchOpening calls Login.
                case CommandIndexes.Login: {
                        if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Selecting) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                            ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Selecting, TreeNode.Text);
                            return true;
                        }

                        TreeNode.Opened = true;
                        break;
                    }
                // The result of LogOut is ignored; the command counts as handled even when the
                // logout fails.
                case CommandIndexes.Logout: {
                        LogOut();
                        break;
                    }
                // Passes the node's UserData to the parent pane as a node-properties request.
                case CommandIndexes.Properties: {
                        Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, TreeNode.UserData));
                        break;
                    }
                default:
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Reads the clipboard format that matches the alias type. For any other type, list stays
        /// null and Paste(string) does nothing with it.
        /// </summary>
        protected internal override void Paste() {
            string list = null;

            if (_databaseAlias.Type == DatabaseAliasType.RelationalDB) {
                list = _copyPasteManager.Paste(PanesDataFormats.RelationalList);
            }

            if (_databaseAlias.Type == DatabaseAliasType.LinkDB) {
                list = _copyPasteManager.Paste(PanesDataFormats.DatalinkList);
            }
            Paste(list);
        }

        /// <summary>
        /// Same choice of format as Paste(), but reads from the given data object through the
        /// copy-paste manager's Import.
        /// </summary>
        protected internal override void Import(IDataObject data) {
            string list = null;

            if (_databaseAlias.Type == DatabaseAliasType.RelationalDB) {
                list = _copyPasteManager.Import(data, PanesDataFormats.RelationalList);
            }

            if (_databaseAlias.Type == DatabaseAliasType.LinkDB) {
                list = _copyPasteManager.Import(data, PanesDataFormats.DatalinkList);
            }
            Paste(list);
        }

        /// <summary>
        /// Import is possible only while connected, for relational or link aliases, and when the
        /// parent's Lists collection grants Insert.
        /// </summary>
        protected internal override bool CanImport {
            get {
                var isRelationalOrLinkDB = _databaseAlias.Type == DatabaseAliasType.RelationalDB || _databaseAlias.Type == DatabaseAliasType.LinkDB;
                var hasAddPermissions = (_databaseAlias.Parent.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
                return _databaseAlias.Connected && isRelationalOrLinkDB && hasAddPermissions;
            }
        }

        /// <summary>
        /// Null or empty XML does nothing, and XML without a ProjectList element returns silently.
        /// Otherwise the list is created under this alias, the lists and the alias are reloaded,
        /// and the node is refreshed. Only then is the pasted list's node searched for among the
        /// rebuilt children, selected and scrolled into view.
        /// </summary>
        private void Paste(string xml) {
            if (!string.IsNullOrEmpty(xml)) {
                // Create XmlLoader from xml and work with it
                var loader = new XmlLoader(xml, false);
                if (!loader.SelectElement("ProjectList"))
                    return;
                new ContextObjectIDManager(true);
                Torvodex.Olap.ObjectModel.IList list = _copyPasteManager.PasteList(loader,
                  _databaseAlias, Connection.OlapSubSystem, Connection.CommonSubSystem, Document.ParentPane.OnRefreshGlobalVariables,
                  Document.ParentPane.OnRefreshStringHierarchies, ApplicationContext);
                RefreshInternal();
                Refresh();

                // select pasted node
                if (list != null) {
                    PaneObjectBase paneObject = FindChildByInternalObject(list);
                    if (paneObject != null && paneObject.TreeNode != null && Document != null) {
                        Document.SelectNode(paneObject.TreeNode.ID);
                        Document.EnsureSelectionVisible();
                    }
                }
            }
        }

        /// <summary>
        /// Runs the paste directly and then returns false.
        /// </summary>
        protected override bool OnDataPasting() {
            Paste();
            return false;
        }

        /// <summary>
        /// Reloads the connection's OLAP list collection and then this alias; both calls always
        /// run, and the result is true only when both succeed. For example, lists true and alias
        /// false gives false.
        /// </summary>
        protected override bool RefreshInternal() {
            bool result = Connection.OlapSubSystem.Lists.Refresh();
            result &= _databaseAlias.Refresh();
            return result;
        }

        /// <summary>
        /// Recursive is set before any check, so it is true even when deletion is refused. The
        /// checks are Delete permission, existence, cancellation by parent-pane handlers, user
        /// confirmation and a successful logout. Only after all of them is the alias deleted and
        /// the parent pane told.
        /// </summary>
        protected override bool OnNodeDeleting(ref bool recursive) {
            // part of event data
            recursive = true;

            if ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) != AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) {
                return false;
            }

            // make sure the item really is in the database
            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Deleting, TreeNode.Text);
                return false;
            }

            // ask local handlers, whether item doesn't have reference
            PaneCancelEventArgs args = new PaneCancelEventArgs(_databaseAlias);
            Document.ParentPane.OnNodeDeleting(this, args);
            if (args.Cancel)
                return false;

            // ask user if he really wants to delete this
            if (ApplicationContext.Messages.Question(Strings.MB_Message_DBAliasDeleting, _databaseAlias.UniqueName) ==
                QuestionResult.No) {
                return false;
            }

            // If logout fails, false is returned without deleting the alias, and LogOut has already
            // told the user.
            if (!LogOut())
                return false;

            // The ID is read before Delete so the deleted-node notification can still carry it.
            Guid id = _databaseAlias.ID;
            _databaseAlias.Delete();
            Document.ParentPane.OnNodeDeleted(this, new PaneNodeDeletedEventArgs(PaneObjectType.DatabaseAlias, id, null));
            return true;
        }

        /// <summary>
        /// The delegates created here match the ones attached in the constructor because C#
        /// delegate equality compares target and method, so removal works even though they are new
        /// instances.
        /// </summary>
        protected override void UnsubscribeEvents() {
            _databaseAlias.LoggingIn -= new EventHandler<DatabaseAliasLoggingInEventArgs>(OnLoggingIn);
            _databaseAlias.LoggedIn -= new EventHandler<DatabaseAliasLoggedInEventArgs>(OnLoggedIn);
            _databaseAlias.LoggedOut -= new EventHandler<EventArgs>(OnLoggedOut);
            _databaseAlias.LoggedInFailed -= new EventHandler<DatabaseAliasLoggedInFailedEventArgs>(OnLoggedInFailed);
            _databaseAlias.Updated -= OnAliasUpdated;
        }

        /// <summary>
        /// Nothing is detached for children at this level.
        /// </summary>
        protected override void UnsubscribeEventsForChild(PaneObjectBase child) {
        }

        /// <summary>
        /// The name can be edited only when the alias is disconnected, has Modify permission and
        /// the user answers Yes to the rename prompt; all other cases keep it read-only.
        /// </summary>
        protected override bool OnIsNodeNameReadOnly() {
            if (_databaseAlias.Connected)
                return true;

            if ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) {

                // ask user if he really wants to rename this
                if (ApplicationContext.Messages.Question(Strings.MB_Message_DBAliasRename, _databaseAlias.UniqueName) == QuestionResult.Yes) {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The name must pass UniqueNameValidator as an alias name of at most 50 characters;
        /// otherwise the rename is refused and the alias is left unchanged. A valid name is written
        /// to the alias and saved with Update.
        /// </summary>
        protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name) {
            // Let's validate the name

            if (!UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, UniqueNameType.Alias)) {
                return false;
            }

            // add new name
            _databaseAlias.UniqueName = name;

            _databaseAlias.Update();

            return true;
        }

        /// <summary>
        /// While attached to Updated it refreshes the tree node; once the node is gone it detaches
        /// itself on the next update.
        /// </summary>
        internal void OnDatabaseAliasUpdated(object sender, EventArgs e) {
            if (TreeNode != null)
                TreeNode.Refresh();
            else
                _databaseAlias.Updated -= new EventHandler<EventArgs>(OnDatabaseAliasUpdated);
        }
        #endregion

        #region database specific

        /// <summary>
        /// Does nothing but detach itself once the node has no tree node.
        /// </summary>
        private void OnLoggingIn(object sender, DatabaseAliasLoggingInEventArgs e) {
            if (TreeNode == null)
                _databaseAlias.LoggingIn -= new EventHandler<DatabaseAliasLoggingInEventArgs>(OnLoggingIn);
        }

        /// <summary>
        /// The refresh flags are set before the tree-node check. With no tree node, the handler
        /// only detaches itself. Otherwise it re-selects a selected node, opens the branch so that
        /// children load, refreshes the node and then reports initialisation errors.
        /// </summary>
        private void OnLoggedIn(object sender, DatabaseAliasLoggedInEventArgs e) {
            _refreshToolbar = true;
            _refreshContextMenu = true;

            // this has to be done after logging in because single cube database aliases
            // are auto expanding and DatabaseAlias.Connect() can be called throught Maplet.Connect(), etc.
            if (TreeNode == null) {
                _databaseAlias.LoggedIn -= new EventHandler<DatabaseAliasLoggedInEventArgs>(OnLoggedIn);
                return;
            }

            // Keep database aliases selected (editors can be selected before we login to db).
            if (TreeNode.Selected)
                Document.SelectNode(TreeNode.ID);

            // set opened before expanding - to shut down the lazy load
            if (!TreeNode.Opened)
                TreeNode.Opened = true; // this causes OnExpanding with my child nodes

            TreeNode.Refresh();

            // show init erros - should be done after opened node
            // is here because of 1 cube aliases - it will autoexpand
            if (e.CalculationsFailed) {
                // Aggregate needs FailedCalculations to be non-empty whenever CalculationsFailed
                // is set. Failed names A and B give the formatted header followed by "\nA\nB".
                ApplicationContext.MessageStack.Add(MessageLevel.Error,
                    String.Format(Strings.MB_Message_CalculationsInitError, e.DatabaseAlias.UniqueName) + "\n" +
                    e.FailedCalculations.Aggregate((string s, string c) => s + "\n" + c));
            }

            if (e.SapVariableFailures) {
                ApplicationContext.MessageStack.Add(MessageLevel.Error, Strings.MB_Message_SAPVariablesInitError, e.DatabaseAlias.UniqueName);
            }

            // Calculation failures always bring up the message stack, but SAP variable failures do
            // so only outside single-project mode.
            if (e.CalculationsFailed || (e.SapVariableFailures && (ApplicationContext.ApplicationInfo.Type != ApplicationType.SingleProject))) {
                ApplicationContext.Messages.ShowStack();
            }
        }

        /// <summary>
        /// Do actual job in database alias
        /// </summary>
        /// <returns>success of log out</returns>
        private bool LogOut() {
            if (!_databaseAlias.Logout()) {
                if (ApplicationContext.ApplicationInfo.Type != ApplicationType.SingleProject) {
                    ApplicationContext.Messages.Information(Strings.MB_Message_CannotLogoff);
                }
                return false;
            }

            RemoveCollapseChildren();

            // select this
            if (TreeNode.Selected)
                Document.SelectNode(TreeNode.ID);

            return true;
        }

        /// <summary>
        /// Mirrors OnLoggedIn: the flags are always set, children are collapsed while the node
        /// exists, and the handler detaches itself once the node is gone.
        /// </summary>
        private void OnLoggedOut(object sender, EventArgs e) {
            _refreshToolbar = true;
            _refreshContextMenu = true;

            // this has to be done after logging out because DatabaseAlias.Logout() can be called throught Maplet.Disconnect(), etc.
            if (TreeNode != null) {
                RemoveCollapseChildren();
                return;
            }
            _databaseAlias.LoggedOut -= new EventHandler<EventArgs>(OnLoggedOut);
        }

        /// <summary>
        /// Maps the error type to its text. A Warning is shown on its own, and every other type is
        /// shown below the general connect-failure message. An error type with no case leaves the
        /// text empty, so only the general message and a newline are shown.
        /// </summary>
        private void OnLoggedInFailed(object sender, DatabaseAliasLoggedInFailedEventArgs e) {
            string message = "";
            switch (e.Error) {
                case DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.EmptyDBName:
                    message = Strings.MB_ConnectAliasFailed_EmptyDBName;
                    break;
                case DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.BadLoginInfo:
                    message = Strings.MB_ConnectAliasFailed_BadLoginInfo;
                    break;
                case DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.Exception:
                    message = Strings.MB_ConnectAliasFailed_Exception;
                    break;
                case DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.Warning:
                    message = Strings.MB_ConnectAliasFailed_Warning;
                    break;
            }

            string fullMessage;
            if (e.Error != DatabaseAliasLoggedInFailedEventArgs.LogInErrorType.Warning)
                fullMessage = string.Format("{0}\n{1}", Strings.MB_Message_ConnectAliasFailed, message);
            else
                fullMessage = string.Format("{0}", message);

            ApplicationContext.Messages.Error(fullMessage);
        }
        #endregion

        #region Explicit tree node creation

        /// <summary>
        /// Only relational and link aliases can add a child; other types refuse, because the New
        /// item can be reached without that check. After the permission and existence checks, a
        /// global list named after the alias's unique name is created. The handler hooks its
        /// Deleted event so the child node disappears with the list, and returns the new node
        /// through itemData.
        /// </summary>
        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent) {
            itemData = null;
            parent = null;

            // new can be called from context menu without checking whether there are such items
            if ((_databaseAlias.Type != DatabaseAliasType.RelationalDB) &&
                (_databaseAlias.Type != DatabaseAliasType.LinkDB))
                return false;

            if ((_databaseAlias.Parent.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) != AlnoLix.ObjectModel.CollectionPermissionAccess.Insert)
                return false;

            // make sure the item really is in the database
            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Adding) == ObjectDatabaseExistenceTestResult.DoesNotExist) {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Adding, TreeNode.Text);
                return false;
            }

            IGlobalList list = _databaseAlias.Parent.Lists.AddGlobalList(_databaseAlias.UniqueName, _databaseAlias);
            list.Deleted += new EventHandler<EventArgs>(OnListDeleted);
            itemData = AddChild(ListFactory.CreateList(this, list));
            return true;
        }

        /// <summary>
        /// The sender is the deleted list, and the child node that wraps it is removed.
        /// </summary>
        internal void OnListDeleted(object sender, EventArgs e) {
            RemoveChildByInternalObject(sender);
        }

        #endregion

        #region toolbar & context menu items

        /// <summary>
        /// The menu is built once and cached, and rebuilt only when there is no cache or after a
        /// login or logout. The New submenu appears for link and relational aliases. Edit and
        /// Rename are enabled only while disconnected with Modify permission, and Delete only with
        /// Delete permission. The Paste item's enabled state is recalculated on every read.
        /// </summary>
        protected override IEnumerator ContextMenuItems {
            get {
                //copy paste
                if (_contextMenuItems == null || _refreshContextMenu) {
                    _refreshContextMenu = false;

                    var builder = new MenuBuilder();
                    _contextMenuItems = builder.CreateContainer();

                    if (_databaseAlias.Connected) {
                        builder.AddItem(Strings.MI_Project_Logout, CommandIndexes.Logout, (int)Images.Disconnect);
                    } else {
                        builder.AddItem(Strings.MI_Project_Login, CommandIndexes.Login, (int)Images.Connect);
                    }
                    builder.AddSeparator();
                    if (_databaseAlias.Type == DatabaseAliasType.LinkDB) {
                        builder.BeginSubMenu(Strings.MI_New);
                        var list = builder.AddItem(Strings.MI_DP_Lists_NewDatalinkList, ListViewCommands.New, Images.DataLinkList, GetNewItemShortcut());
                        list.Enabled = _databaseAlias.Connected && ((_databaseAlias.Parent.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);
                        builder.EndSubMenu();
                        builder.AddSeparator();
                    } else if (_databaseAlias.Type == DatabaseAliasType.RelationalDB) {
                        builder.BeginSubMenu(Strings.MI_New);
                        var list = builder.AddItem(Strings.MI_DP_Lists_NewRelationalList, ListViewCommands.New, Images.RelationalList, GetNewItemShortcut());
                        list.Enabled = _databaseAlias.Connected && ((_databaseAlias.Parent.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert);
                        builder.EndSubMenu();
                        builder.AddSeparator();
                    }

                    builder.AddItem(Strings.MI_Edit, CommandIndexes.Edit).Enabled = !_databaseAlias.Connected && ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Rename, ListViewCommands.Rename, null, Keys.F2).Enabled = !_databaseAlias.Connected && ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Modify) == AlnoLix.ObjectModel.ObjectPermissionAccess.Modify);
                    builder.AddItem(Strings.MI_Delete, ListViewCommands.Delete, Images.Delete, Keys.Delete).Enabled = ((_databaseAlias.Permission & AlnoLix.ObjectModel.ObjectPermissionAccess.Delete) == AlnoLix.ObjectModel.ObjectPermissionAccess.Delete);
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.Control | Keys.C);
                    builder.AddItem(Strings.MI_Paste, ListViewCommands.Paste, Images.Paste, Keys.Control | Keys.V);
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
                }

                GetContextMenuItem(ListViewCommands.Paste).Enabled = CanPaste;

                return _contextMenuItems.GetEnumerator();
            }
        }

        /// <summary>
        /// Cached and rebuilt under the same rule as the context menu. The first button is Logout
        /// or Login depending on Connected, and the copy-paste buttons are brought up to date on
        /// every read.
        /// </summary>
        protected override IEnumerator ToolbarItems {
            get {
                if (_toolbarItems == null || _refreshToolbar) {
                    _refreshToolbar = false;

                    var builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();

                    if (_databaseAlias.Connected) {
                        builder.AddButton(CommandIndexes.Logout, (int)Images.Disconnect, Strings.TI_Project_Logout);
                    } else {
                        builder.AddButton(CommandIndexes.Login, (int)Images.Connect, Strings.TI_Project_Login);
                    }
                    builder.AddSeparator();
                    builder.AddButton(ListViewCommands.Delete, (int)Images.Delete, Strings.TI_Delete);
                    builder.AddSeparator();
                    AddCopyPasteToToolbar(builder, ListViewCommands.Paste);
                    AddDefaultToolbarItems(builder, true);
                }

                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        /// <summary>
        /// Paste is allowed only while connected, when the clipboard holds the list format that
        /// matches the alias type (relational or link), and when the parent's Lists collection
        /// grants Insert.
        /// </summary>
        protected internal override bool CanPaste {
            get {
                bool res = ((_databaseAlias.Type == DatabaseAliasType.RelationalDB && _copyPasteManager.CanPaste(PanesDataFormats.RelationalList)) ||
                    (_databaseAlias.Type == DatabaseAliasType.LinkDB && _copyPasteManager.CanPaste(PanesDataFormats.DatalinkList)));
                return _databaseAlias.Connected && (res != false) && (_databaseAlias.Parent.Lists.Permission & AlnoLix.ObjectModel.CollectionPermissionAccess.Insert) == AlnoLix.ObjectModel.CollectionPermissionAccess.Insert;
            }
        }

        #endregion
    }
}
