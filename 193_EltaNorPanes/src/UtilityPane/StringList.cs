/*
 * Wraps one global string list as a node in the utility pane tree, using the wrapped object for
 * its name, description, permissions and clipboard data. The constructor subscribes OnListUpdated
 * to the list's Updated event, and UnsubscribeEvents removes that handler. Commands, deletion,
 * renaming and editing check permission bits and the list's IsDeleted flag, then either report to
 * Document.ParentPane or act on the list directly. Deleting or cutting takes a snapshot of the
 * list's definition before Delete and hands it to OnNodeDeleted. When the list changes,
 * OnListUpdated compares the current hierarchy with the one recorded by SetPlacement and moves the
 * node to the matching hierarchy or to the variable lists node, keeping the selection on it.
 */
using System;
using System.Collections.Specialized;
using System.Data;
using System.Windows.Forms;
using System.Text;
using System.Threading;

using AlnoLix.ObjectModel;

using Torvodex.Olap.ObjectModel;

using QuaneRaControls;

using QuateTo.Controls;
using ToolbarBuilder = ZalneZa.Common.UserInterface.Controls.ToolbarBuilder;
using DataFormats = System.Windows.Forms.DataFormats;
using XmlBuilder = QuateTo.Tools.Xml.XmlBuilder;

using QuateTo.Tools;
using System.Diagnostics.CodeAnalysis;
using EltaNor.Panes.Events;
using EltaNor.Panes.Resources;
using EltaNor.Panes.DatabasePane;
using EltaNor.Common;

using EltaNor.Controls;


namespace EltaNor.Panes.UtilityPane
{
    //Záznam globálního listu
    internal sealed class StringList : UtilityPaneObjectBase
    {
        #region Member variables

        /// <summary>
        /// The wrapped list, set once in the constructor; every property, permission check and
        /// clipboard format below reads from it.
        /// </summary>
        private IGlobalStringList _globalList = null;
        /// <summary>
        /// Hierarchy the node was last placed under. SetPlacement writes it only for non-variable
        /// string lists, and MustMove compares it by reference with the list's current hierarchy.
        /// </summary>
        private IStringHierarchy _hierarchy = null;
        /// <summary>
        /// Variable flag as of the previous update. OnListUpdated compares it with the current
        /// IsVariable to choose the kind of move, then stores the new value at its end.
        /// </summary>
        private bool _wasVariableList = false;
        /// <summary>
        /// Id copied at construction so OnNodeDeleted can still report it once the list has been
        /// deleted.
        /// </summary>
        private Guid _globalListId;

        //Items which must be called after delete details dialog
        private DeletedListInfo _deletedGlobalListInfo = null;
        
        #endregion

        #region Constructors

        /// <summary>
        /// Hooking Updated here means the handler must later be removed through UnsubscribeEvents.
        /// SetPlacement records the starting hierarchy so that the first update can tell whether
        /// the node must move.
        /// </summary>
        public StringList(PaneObjectBase parentPaneObject, IGlobalStringList globalStringList)
            : base(parentPaneObject)
        {
            _globalList = globalStringList;
            _globalList.Updated += new EventHandler<EventArgs>(OnListUpdated);
            _wasVariableList = _globalList.IsVariable;

            _globalListId = _globalList.ID;
            SetPlacement();
        }

        #endregion

        #region PaneObject public interface implementation

        public override object Object
        {
            get { return _globalList; }
        }
        public override string Name
        {
            get { return _globalList.UniqueName; }
        }
        public override string Description
        {
            get { return _globalList.Description; }
        }

        #endregion

        protected override int GetNodeIconIndex(IconType icon)
        {
            return (int)Images.GlobalList;
        }

        #region Object handling

        /// <summary>
        /// Only Selecting, Deleting and Editing are answered, and only from the list's local
        /// IsDeleted flag. Any other operation returns NotTested.
        /// </summary>
        public override ObjectDatabaseExistenceTestResult ExistsInDatabase(ObjectDatabaseExistenceTestOperation operation)
        {
            ObjectDatabaseExistenceTestResult result = ObjectDatabaseExistenceTestResult.NotTested;
            switch (operation)
            {
                case ObjectDatabaseExistenceTestOperation.Selecting:
                case ObjectDatabaseExistenceTestOperation.Deleting:
                case ObjectDatabaseExistenceTestOperation.Editing:
                    if (_globalList.IsDeleted)
                        result = ObjectDatabaseExistenceTestResult.DoesNotExist;
                    else
                        result = ObjectDatabaseExistenceTestResult.Exists;

                    break;
            }

            return result;

        }
        #endregion

        #region Clipboard and DnD handling

        public override bool GetDataPresent(string format)
        {
            return GetDataPresent(format, false);
        }

        /// <summary>
        /// These five formats are reported as present whatever autoConvert is, and any other format
        /// is decided by the base class.
        /// </summary>
        public override bool GetDataPresent(string format, bool autoConvert)
        {
            if (format == CustomDataFormats.PaneDaDDataFormat
                || format == DataFormats.UnicodeText
                || format == DataFormats.Text
                || format == CustomDataFormats.ListID
                || format == CustomDataFormats.UniqueListPath)
                return true;

            return base.GetDataPresent(format, autoConvert);
        }

        public override string[] GetFormats()
        {
            return GetFormats(false);
        }

        /// <summary>
        /// Appends the list id, the unique path and the pane drag-and-drop format to the formats
        /// the base class reports.
        /// </summary>
        public override string[] GetFormats(bool autoConvert)
        {
            StringCollection formats = new StringCollection();
            formats.AddRange(base.GetFormats(autoConvert));
            formats.Add(CustomDataFormats.ListID);
            formats.Add(CustomDataFormats.UniqueListPath);
            formats.Add(CustomDataFormats.PaneDaDDataFormat);
            // The StringCollection is copied into an array because the method must return
            // string[].
            string[] formatArr = new string[formats.Count];
            formats.CopyTo(formatArr, 0);
            return formatArr;
        }

        public override object GetData(string format)
        {
            return GetData(format, false);
        }

        public override object GetData(string format, bool autoConvert)
        {
            // The base class answers first. Any non-null result from it wins, so the branches
            // below only run when the base returns null for the format.
            object id = base.GetData(format, autoConvert);

            if (id != null)
                return id;


            // The path is the hierarchy name and the list name, each followed by a bar. For
            // hierarchy "H" and list "L" the result is "H|L|", including the trailing separator.
            if (format == CustomDataFormats.UniqueListPath)
            {
                IStringHierarchy hierarchy = _globalList.Hierarchy;
                StringBuilder path = new StringBuilder();
                path.Append(hierarchy.UniqueName);
                path.Append('|');
              
                path.Append(_globalList.UniqueName);
                path.Append('|');
                return path.ToString();
            }

            if (format == CustomDataFormats.PaneDaDDataFormat)
            {
                // The drag-and-drop format carries the list id as an encoded string.
                return CustomDataFormats.Encode(_globalList.ID.ToString());
            }

            if (format == CustomDataFormats.ListID)
            {
                // ListID returns the Guid itself, boxed, not its string form.
                return _globalList.ID;
            }
            // Every other format, including the text formats when the base gave nothing, yields
            // null.
            return null;
        }


        #endregion

        #region Command handling

        /// <summary>
        /// The base class handles the command first, and true from it ends processing. The cases
        /// below return true even when they refuse the action, so the caller treats the command as
        /// handled.
        /// </summary>
        protected override bool OnCommand(CommandIndexes cmdID, int position)
        {
            if (base.OnCommand(cmdID, position))
                return true;

            switch (cmdID)
            {
                case CommandIndexes.Edit:

                    // Without Write permission the edit is quietly dropped but still counted as
                    // handled.
                    if (!Can(ObjectPermissionAccess.Write))
                        return true;

                    if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
                    {
                        ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);
                        return true;
                    }

                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeEditing, _globalList));

                    return true;

                // Refresh uses the same existence test as editing. It reloads the list from the
                // object model and then redraws the node.
                case CommandIndexes.Refresh:
                    if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
                    {
                        ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);
                        return true;
                    }

                    RefreshInternal();
                    Refresh();
                    return true;

                //	Double click
                case CommandIndexes.Open:
                    // Opening asks the parent pane for a preview of the list, while Edit requests
                    // the editor.
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodePreview, _globalList));
                    return true;
                
                //	F4, Properties 
                case CommandIndexes.Properties:
                    Document.ParentPane.OnCommand(this, new PaneCommandEventArgs(PaneCommand.NodeProperties, _globalList));
                    return true;
            }
            return false;
        }

        #endregion

        #region Cut, Copy, Paste, Drag&Drop handling

        /// <summary>
        /// Export and Copy both serialize the list into a "Clipboard" XML document through the
        /// copy-paste manager. They differ only in the last call, which wraps the XML as a string
        /// list data object.
        /// </summary>
        protected internal override IDataObject Export()
        {
            XmlBuilder builder = new XmlBuilder("Clipboard", 1);
            _copyPasteManager.CopyList(builder, _globalList, Connection.OlapSubSystem, Connection.CommonSubSystem);
            return _copyPasteManager.Export(builder.Result, PanesDataFormats.StringList);
        }

        protected internal override IDataObject Copy()
        {
            XmlBuilder builder = new XmlBuilder("Clipboard", 1);
            _copyPasteManager.CopyList(builder, _globalList, Connection.OlapSubSystem, Connection.CommonSubSystem);
            return _copyPasteManager.Copy(builder.Result, PanesDataFormats.StringList);
        }

        protected override IDataObject OnNodeCopying()
        {
            return Copy();
        }

        #endregion

        #region Refresh section

        /// <summary>
        /// The node refresh result is whatever the list's own Refresh returns.
        /// </summary>
        protected override bool RefreshInternal()
        {
            return _globalList.Refresh();
        }

        #endregion

        #region Node deleting and moving

        /// <summary>
        /// List nodes are leaves and never report children.
        /// </summary>
        protected override int OnGetChildCount()
        {
            return 0;
        }

        /// <summary>
        /// Lists sort among themselves by name, case-sensitive, in the current UI culture. Against
        /// a hierarchy the result is 1, so lists come after hierarchies. Any other type raises
        /// NotImplementedException.
        /// </summary>
        public override int CompareTo(PaneObjectBase paneObjectBase)
        {
            if (paneObjectBase is StringList) // Je to globální list?
                return String.Compare(Name, paneObjectBase.Name, false, Thread.CurrentThread.CurrentUICulture);

            if (paneObjectBase is StringHierarchy) // Je to nûjaká hierarchie, tak radši hierarchie budou níûe
                return 1;

            throw new NotImplementedException();
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override bool OnNodeDeleting(ref bool recursive)
        {
            // recursive is set before any check, so it is true even when deletion is refused.
            recursive = true;

            // Missing Delete permission refuses deletion silently, without a message.
            if ((_globalList.Permission & ObjectPermissionAccess.Delete) != ObjectPermissionAccess.Delete)
                return false;

            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text);
                return false;
            }

            PaneCancelEventArgs args = new PaneCancelEventArgs(_globalList);
            // The parent pane sees the deletion first and can veto it through args.Cancel.
            Document.ParentPane.OnNodeDeleting(this, args);

            if (args.Cancel)
                return false;

            try
            {
                // The definition XML and the type are read while the list still exists, so
                // OnNodeDeleted can pass them to the parent pane afterwards.
                _deletedGlobalListInfo = new DeletedListInfo(_globalList.Definition.InnerXml, _globalList.Type);

                if (_globalList.Delete())
                    return true;

                _deletedGlobalListInfo = null;

            }
            catch (ListStillUsedException ex)
            {
                // A list still in use is reported by name and the node stays. Other exceptions are
                // not caught here.
                Document.ApplicationContext.Messages.Error(string.Format(Strings.MB_ListStillUsedException, ex.List));
            }
            return false;
        }

        /// <summary>
        /// Cutting runs exactly the deletion steps, including the parent's deleting notification,
        /// so a cut removes the list from the database and keeps the same snapshot for
        /// OnNodeDeleted.
        /// </summary>
        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        protected override bool OnNodeCutting(ref bool recursive)
        {
            recursive = true;

            if ((_globalList.Permission & ObjectPermissionAccess.Delete) != ObjectPermissionAccess.Delete)
                return false;

            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Deleting) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Deleting, m_treeNode.Text);
                return false;
            }

            PaneCancelEventArgs args = new PaneCancelEventArgs(_globalList);
            Document.ParentPane.OnNodeDeleting(this, args);

            if (args.Cancel)
                return false;

            try
            {
                _deletedGlobalListInfo = new DeletedListInfo(_globalList.Definition.InnerXml, _globalList.Type);

                if (_globalList.Delete())
                    return true;

                _deletedGlobalListInfo = null;

            }
            catch(ListStillUsedException ex)
            {
                Document.ApplicationContext.Messages.Error(string.Format(Strings.MB_ListStillUsedException, ex.List));
            }
            return false;
        }

        /// <summary>
        /// A list node is added directly under its parent's tree node with no item data.
        /// </summary>
        protected override bool OnNodeAdding(out ITreeItemData itemData, out ITreeNodeExt2 parent)
        {
            itemData = null;
            parent = ParentPaneObject.TreeNode;
            return true;
        }

        protected override void OnNodeDeleted()
        {
            // Uses the id captured at construction together with the snapshot taken before Delete,
            // or null if none was kept.
            Document.ParentPane.OnNodeDeleted(this, new PaneNodeDeletedEventArgs(PaneObjectType.GlobalList, _globalListId, _deletedGlobalListInfo));
        }

        #endregion

        #region Internal event handling

        protected override void UnsubscribeEvents()
        {
            // Delegates compare by target and method, so removing a new delegate detaches the
            // handler added in the constructor.
            _globalList.Updated -= new EventHandler<EventArgs>(OnListUpdated);
        }
        #endregion

        #region Node editing

        protected override ListViewCommands OnNodeDoubleClick()
        {
            // Only a double-click on the first column triggers Edit. The context command is
            // returned either way.
            if (TreeNode.SelectedColumns[0] == 0)
                OnCommand(CommandIndexes.Edit, 0);

            return ListViewCommands.Context;
        }

        /// <summary>
        /// Inline renaming needs an existing list, the first column and Write permission, which
        /// OnIsNodeNameReadOnly checks.
        /// </summary>
        protected override bool OnNodeEditing(int columnID)
        {
            if (ExistsInDatabase(ObjectDatabaseExistenceTestOperation.Editing) == ObjectDatabaseExistenceTestResult.DoesNotExist)
            {
                ApplicationContext.Messages.Warning(Strings.MB_Message_Nonexistent_Object_Editing, m_treeNode.Text);
                return false;
            }

            if (TreeNode.SelectedColumns[0] != 0)
            {
                return false;
            }

            return !OnIsNodeNameReadOnly();
        }
        #endregion
        #region Data handling

        protected override bool OnDataPasting()
        {
            // Pasting onto a list is forwarded to Paste, and false is returned after forwarding.
            Paste();
            return false;
        }

        /// <summary>
        /// Pasting only does something when the parent is a string hierarchy, which then receives
        /// the paste. Otherwise nothing happens.
        /// </summary>
        protected internal override void Paste()
        {
            //	Pokud je rodič stringová hierarchie, pak Paste vyvolám nad tím
            if (ParentPaneObject is StringHierarchy)
                ParentPaneObject.Paste();
        }
        #endregion
        #region Rename section

        protected override void OnNodeEdited(int columnID)
        {
            // The parent pane is told about the edit only when the list is writable. The base
            // handling runs in every case.
            if ((_globalList.Permission & ObjectPermissionAccess.Write) == ObjectPermissionAccess.Write)
                Document.ParentPane.OnNodeEdited(this, new PaneEventArgs(_globalList));

            base.OnNodeEdited(columnID);
        }

        protected override bool OnIsNodeNameReadOnly()
        {
            if ((_globalList.Permission & ObjectPermissionAccess.Write) == ObjectPermissionAccess.Write)
                return false;

            return true;
        }

        protected override bool OnValidateNodeNameAndChangeIt(int columnID, string name)
        {
            // The validator decides whether the name is acceptable and shows its own messages. On
            // failure the list is left unchanged.
            if (!UniqueNameValidator.IsValid(ApplicationContext.Messages, name, 50, UniqueNameType.Common))
                return false;

            // The new name is set on the list and written with Update.
            _globalList.UniqueName = name;
            _globalList.Update();
            return true;
        }
        #endregion

        /// <summary>
        /// Runs whenever the list raises Updated. If the node is gone it unsubscribes. Otherwise it
        /// redraws the node and, when MustMove sees a different hierarchy, moves it. Any exception
        /// is shown as an error and not rethrown.
        /// </summary>
        internal void OnListUpdated(object sender, EventArgs e)
        {
            try
            {
                if (m_treeNode != null)
                {
                    Refresh();
                    PaneObjectBase moved = null;
                    // Three cases follow. A list that was and still is non-variable goes to its
                    // new hierarchy. A list that is now variable goes under the variable lists
                    // node. A list that was variable and no longer is returns to its hierarchy.
                    if (MustMove())
                    {
                        // Relocate strings list
                        if (!_wasVariableList && !_globalList.IsVariable)
                        {
                            moved = RelocateList();

                        } // teď je to variabilní list a tak mi zpřístupním placeholder - rodiče teď budou variabilní listy
                        else if (_globalList.IsVariable)
                        {
                            moved = MoveToVariableLists();
                        }
                        else // teď není variablní a změnil se mu placeholder tak ho přemístím
                        {
                            moved = MoveFromVariableLists();
                        }
                        // After the move, the recorded hierarchy is updated so the next update
                        // compares against the new placement.
                        SetPlacement();


                        // Selection moves to the new node only if the old one was selected and a
                        // new node was found. Selection handling in the view is suspended
                        // meanwhile and always restored in finally.
                        if (m_treeNode.Selected && moved != null)
                        {
                            try
                            {
                                UtilityPaneView view = (Document.ParentPane.PaneView as UtilityPaneView);
                                view.SuspendSelection = true;
                                Document.SelectNode(moved.TreeNode.ID);
                            }
                            finally
                            {
                                (Document.ParentPane.PaneView as UtilityPaneView).SuspendSelection = false;
                            }

                        }
                        
                    }


                }
                else UnsubscribeEvents();
                // Stored on every pass, including when the node is gone, so the next update
                // compares against this state.
                _wasVariableList = _globalList.IsVariable;
            }
            catch (Exception ex)
            {
                Document.ApplicationContext.Messages.Error(Strings.DP_ListUpdateError, ex);
            }
        }

        private void SetPlacement()
        {
            // Only lists with the String flag that are not variable record a hierarchy. In every
            // other case _hierarchy keeps its previous value.
            if ((_globalList.Type & ListType.String) == ListType.String && !_globalList.IsVariable)
                _hierarchy = _globalList.Hierarchy;
        }

        /// <summary>
        /// Method to determine whether we must move the node to different placeholder
        /// </summary>
        /// <returns></returns>
        private bool MustMove()
        {
            // Lists without the String flag never move. The comparison is by reference, so a
            // different object for the same hierarchy also counts as a move.
            if ((_globalList.Type & ListType.String) == ListType.String)
            {
                IStringHierarchy hierarchy = _globalList.Hierarchy;
                if (!ReferenceEquals(hierarchy, _hierarchy))
                    return true;
            }
            return false;

        }
        /// <summary>
        /// There is some changes in global string list - relocation is must
        /// </summary>
        /// <returns> The global list node which is added to tree</returns>
        private PaneObjectBase RelocateList()
        {
            //Parent is connection folders
            //Parent.Parent is hierarchy
            ParentPaneObject.Refresh();
            // The parent is refreshed first so the list leaves its old place. The target hierarchy
            // node is then refreshed and opened, and the child wrapping this same list object is
            // returned as the moved node.
            PaneObjectBase stringHierarchyPaneObject = FindNonVariableListsParent();
            //Fresh it, because of lazy loading
            stringHierarchyPaneObject.Refresh();
            stringHierarchyPaneObject.TreeNode.Opened = true;
            return stringHierarchyPaneObject.FindChildByInternalObject(_globalList);
        }

        private PaneObjectBase MoveToVariableLists()
        {
            PaneObjectBase pane = null;

            // When the old parent wraps a hierarchy, the hierarchy is reloaded before the node, so
            // the list no longer appears under it.
            PaneObjectBase parent = ParentPaneObject;
            if (parent.Object is IStringHierarchy)
            {
                IStringHierarchy hierarchy = parent.Object as IStringHierarchy;
                hierarchy.Refresh();
            }

            parent.Refresh();

            PaneObjectBase stringHierarchies = null;
            // Takes the first node from the document's node collection whose provider is the
            // string hierarchies root.
            foreach (ITreeNode nodeConnection in Document.GetNodes(0, 0)) // prochazim nody co si pridal 
            {
                if (nodeConnection.Provider is StringHierarchies)
                {
                    stringHierarchies = ((PaneObjectBase)nodeConnection.Provider);
                    break;
                }
            }


                // Inside that root, the first child whose provider is the variable lists node is
                // reloaded, opened and searched for this list. If no such child exists, null is
                // returned.
                foreach (ITreeNode nodeVariable in stringHierarchies.TreeNode.GetChilds(false))
                {
                    if (((PaneObjectBase)nodeVariable.Provider is VariableLists)) //potrebuju najit nod s texty na ktery jsem
                    {
                       PaneObjectBase variableLists = ((PaneObjectBase)nodeVariable.Provider);
                        ILists vi = (Torvodex.Olap.ObjectModel.ILists)variableLists.Object;
                        vi.Refresh();
                        variableLists.Refresh();
                        variableLists.TreeNode.Opened = true;
                        pane = variableLists.FindChildByInternalObject(_globalList);
                        break;
                    }

                }
                return pane;


        }

        private PaneObjectBase MoveFromVariableLists()
        {

            // The parent here wraps an ILists collection, the variable lists. Reloading it and
            // then the node removes the list before it is looked up under its hierarchy.
            ILists list = (ParentPaneObject.Object as ILists);
            list.Refresh(); 
            ParentPaneObject.Refresh();
            PaneObjectBase pane = FindNonVariableListsParent();
            pane.Refresh();
            pane.TreeNode.Opened = true;

            return pane.FindChildByInternalObject(_globalList);
        }


        /// <summary>
        /// Method to find parent node come from db and isn't in variable string lists
        /// </summary>
        /// <returns></returns>
        private PaneObjectBase FindNonVariableListsParent()
        {
            // Both the String and the Global flags must be set, otherwise an exception is thrown
            // before any tree search.
            if ((_globalList.Type & (ListType.String | ListType.Global)) != (ListType.String | ListType.Global))
            {
                throw new Exception("Wrong type of list!");
            }
            PaneObjectBase connectionObject = null;

            // The search starts at the first node from the document's node collection whose
            // provider is the string hierarchies root.
            foreach (ITreeNode connectionsFolderNode in Document.GetNodes(0, 0) /* Folders */)
            {
                if (connectionsFolderNode.Provider is StringHierarchies)
                {
                    connectionObject = connectionsFolderNode.Provider as PaneObjectBase;
                    break;
                }
            }

            {
                // Inside that root, the child wrapping the list's current hierarchy is found and
                // refreshed before it is returned.
                IStringHierarchy hierarchy = _globalList.Hierarchy;
                connectionObject = connectionObject.FindChildByInternalObject(hierarchy);

                (connectionObject as StringHierarchy).Refresh();
                return connectionObject;
            }
        }
        #region Administrator's rights functions

        private bool Can(ObjectPermissionAccess what)
        {
            // Every requested bit must be present. For example, asking for Read and Write together
            // fails when only Read is granted.
            return ((_globalList.Permission & what) == what);
        }
        #endregion

        #region Toolbar and context menu

        protected override System.Collections.IEnumerator ContextMenuItems
        {
            get
            {
                // The menu is built once and cached, but the Enabled states below are recomputed
                // on every access from the list's current permissions.
                if (_contextMenuItems == null)
                {
                    MenuBuilder builder = new MenuBuilder();
                    _contextMenuItems = builder.CreateContainer();

                    builder.AddItem(Strings.MI_Edit, CommandIndexes.Edit);
                    builder.AddItem(Strings.MI_Preview, CommandIndexes.Open, (int)Images.V_ShowSample);
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Rename, ListViewCommands.BeginEdit, null, Keys.F2);
                    builder.AddItem(Strings.MI_Delete, ListViewCommands.Delete, Images.SandTimer, Keys.Delete);
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Cut, ListViewCommands.Cut, Images.Cut, Keys.Control | Keys.X);
                    builder.AddItem(Strings.MI_Copy, ListViewCommands.Copy, Images.Copy, Keys.Control | Keys.C);
                    builder.AddItem(Strings.MI_Duplicate, CommandIndexes.Duplicate, Images.Duplicate, Keys.Control | Keys.D);
                    // Nemám možnost vložit nic mezi a tak možnost Pasting nebudu zpřístupňovat
                    builder.AddSeparator();

                    builder.AddItem(Strings.MI_Refresh, CommandIndexes.Refresh, Images.Refresh, Keys.F5);
                }

                GetContextMenuItem(CommandIndexes.Edit).Enabled = Can(ObjectPermissionAccess.Write);
                GetContextMenuItem(ListViewCommands.BeginEdit).Enabled = Can(ObjectPermissionAccess.Write);
                GetContextMenuItem(ListViewCommands.Delete).Enabled = Can(ObjectPermissionAccess.Delete);
                GetContextMenuItem(ListViewCommands.Cut).Enabled = CanCut;
                GetContextMenuItem(ListViewCommands.Copy).Enabled = CanCopy;
                // Duplicate needs the list to be readable and the parent to accept an import.
                GetContextMenuItem(CommandIndexes.Duplicate).Enabled = CanExport && ParentPaneObject.CanImport;
                return _contextMenuItems.GetEnumerator();
            }
        }

        protected override System.Collections.IEnumerator ToolbarItems
        {
            get
            {
                // The toolbar is built once and cached, while FixCopyPasteToolbar runs on every
                // access.
                if (_toolbarItems == null)
                {

                    ToolbarBuilder builder = new ToolbarBuilder();
                    _toolbarItems = builder.CreateContainer();

                    builder.AddButton(ListViewCommands.Delete, (int)Images.SandTimer, Strings.TI_Delete);
                    builder.AddSeparator();

                    builder.AddButton(CommandIndexes.Open, (int)Images.V_ShowSample, Strings.TI_ShowHierarchy);
                    builder.AddSeparator();

                    AddCopyPasteToToolbar(builder, new ListViewCommands[] { ListViewCommands.Cut, ListViewCommands.Copy });

                    AddDefaultToolbarItems(builder, false);
                }

                FixCopyPasteToolbar();
                return _toolbarItems.GetEnumerator();
            }
        }

        protected internal override bool CanCut
        {
            // Cutting needs Delete permission because a cut runs the same deletion as
            // OnNodeDeleting.
            get { return ((_globalList.Permission & ObjectPermissionAccess.Delete) == ObjectPermissionAccess.Delete); }
        }

        protected internal override bool CanCopy
        {
            get { return ((_globalList.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read); }
        }

        protected internal override bool CanPaste
        {
            // Pasting needs string list data available to the copy-paste manager and a parent that
            // accepts a paste itself.
            get { return _copyPasteManager.CanPaste(PanesDataFormats.StringList) && ParentPaneObject.CanPaste; }
        }

        protected internal override bool CanExport
        {
            // Export needs the same Read permission as Copy.
            get { return ((_globalList.Permission & ObjectPermissionAccess.Read) == ObjectPermissionAccess.Read); }
        }
        #endregion

    }
}
