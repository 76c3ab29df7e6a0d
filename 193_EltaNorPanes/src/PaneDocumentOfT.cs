using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools.Authentication;
using QuaneRaControls;
using EltaNor;
using EltaNor.Common;
using EltaNor.Controls;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectProperties;
using EltaNor.Panes.DatabasePane;
using EltaNor.Panes.Events;
using SortOrder = QuaneRaControls.SortOrder;

namespace EltaNor.Panes
{
    /// <summary>
    /// Base implementation for pane documents. Handles events and context menu commands from/to pane object. 
    /// 
    /// </summary>
    public class PaneDocument<TCommand> : ListDocTree, IListViewLocalMenu, ITreeItemLocalMenu, IListViewToolbar, ITreeItemToolbar, IEventCallbackExt2 where TCommand:struct
    {
        /// <summary>
        /// Pane that uses document.
        /// </summary>
        protected Pane<TCommand> pane;

        /// <summary>
        /// Command manager
        /// </summary>
        private CommandManager<TCommand> commands;

        /// <summary>
        /// Constructs <see cref="PaneDocument{TCommand}"/> object.
        /// </summary>
        public PaneDocument(Pane<TCommand> thePane)
            : base(DocDataMode.ddmManual, 0)
        {
            // The pane is kept for forwarding selection, node and settings events; it must not be
            // null, since every Fire method and the error handlers dereference it.
            pane = thePane;

            // Allow to manage nodes in pane.
            AllowNodeAdding = true;
            AllowNodeDeleting = true;
            AllowNodeEdit = true;
            AllowNodeMoving = true;
            // whether nodes can be dragged outside
            AllowNodeDraggingOut = true;
            AddNodeAndEdit = true;
            AddNodeAsChild = true;

            // By default we use as root node in pane always one and only one node - task view node.
            // It can be changed later (or in constructors).
            SortingOrder = SortOrder.Ascending;
            SortingMode = SortMode.Parent;

            // Commands are created once per document here, so a subclass override of
            // CreateCommands runs before the subclass constructor body and must not rely on its
            // own fields.
            commands = new CommandManager<TCommand>();
            CreateCommands(commands);
        }

        #region IListViewLocalMenu Members

        ControlPart IListViewLocalMenu.ControlPart
        {
            set { }
        }

        ITreeNodeCollection IListViewLocalMenu.Nodes
        {
            set { }
        }
        #endregion

        #region ITreeItemLocalMenu Members

        int ITreeItemLocalMenu.ColumnID
        {
            set { }
        }

        /// <summary>
        /// The menu comes from the manager's per-type map, so every instance of the same document
        /// type shares one menu.
        /// </summary>
        IEnumerator ITreeItemLocalMenu.GetEnumerator()
        {
            // Execute optimized command map to create menu and initialize enabled possibilities.
            if (!commands.HasMenu(this.GetType()))
            {
                commands.BeginMenu();
                RegisterMenuCommands(commands);
                commands.EndMenu(this.GetType());
            }
            
            // The menu was registered above if missing, so the map is never null here.
            List<ToolStripItem> items = commands.GetMenu(this.GetType());
            UpdateCommands(items);
            return items.GetEnumerator();
        }

        bool ITreeItemLocalMenu.OnCommand(int itemCmd, int position)
        {
            return false;
        }

        bool ITreeItemLocalMenu.RouteCommand
        {
            get { return false; }
        }

        #endregion

        #region IListViewToolbar Members

        ControlPart IListViewToolbar.ControlPart
        {
            set { }
        }

        ITreeNodeCollection IListViewToolbar.Nodes
        {
            set { }
        }

        #endregion

        #region ITreeItemToolbar Members

        int ITreeItemToolbar.ColumnID
        {
            set { }
        }

        /// <summary>
        /// The toolbar is built lazily per document type and its enabled states are refreshed on
        /// every request.
        /// </summary>
        IEnumerator ITreeItemToolbar.GetEnumerator()
        {
            return GetOrCreateToolbar().GetEnumerator();
        }

        bool ITreeItemToolbar.OnCommand(int itemCmd, int position)
        {
            // Negative identifiers are list view commands and non-negative ones map to TCommand,
            // so TCommand values must stay at zero or above to be routed here.
            if (itemCmd < 0)
            {
                return HandleCommand((ListViewCommands)itemCmd);
            }
            // Enum.ToObject accepts values not defined in TCommand, so an unknown identifier
            // reaches ExecuteCommand as an undefined value rather than failing.
            return HandleCommand((TCommand)Enum.ToObject(typeof(TCommand), itemCmd));
        }

        bool ITreeItemToolbar.RouteCommand
        {
            get { return false; }
        }
        #endregion

        #region IEventCallbackExt2 Members

        /// <summary>
        /// The document's own check runs first; if it refuses, the pane is never asked and the
        /// selection stays where it is.
        /// </summary>
        bool IEventCallback.SelectionChanging(ITreeNode newNode)
        {
            if (!OnSelectionChanging(newNode)) return false;
            return pane.FireSelectionChanging(newNode);
        }

        /// <summary>
        /// The document reacts before the pane hears of the change, so pane listeners see the
        /// document already updated.
        /// </summary>
        void IEventCallback.SelectionChanged(ITreeNode newNode)
        {
            OnSelectionChanged(newNode);
            pane.FireSelectionChanged(newNode);
        }

        void IEventCallbackExt2.ButtonSubControlClick(ITreeNodeExt2 node, int columnID)
        {
            // For subclasses
        }

        /// <summary>
        /// Returning false cancels the control's default drop handling for every subclass.
        /// </summary>
        bool IEventCallbackExt2.DataDropping(ITreeNodeExt2 parent, IDataObject data)
        {
            // Cancel default because it works bad?!
            return false;
        }

        bool IEventCallbackExt2.DataPasting(ITreeNodeExt2 node, IDataObject data)
        {
            // Cancel default because nothing to do
            return false;
        }

        void IEventCallbackExt2.NodeAdded(ITreeNodeExt2 node)
        {
            // For subclasses
        }

        /// <summary>
        /// Out parameters are cleared because the node is refused; the caller must not use them
        /// when false is returned.
        /// </summary>
        bool IEventCallbackExt2.NodeAdding(ITreeNodeExt2 sourceNode, out ITreeItemData itemData, out ITreeNodeExt2 newParentNode)
        {
            itemData = null;
            newParentNode = null;
            return false;
        }

        IDataObject IEventCallbackExt2.NodeCopying(ITreeNodeExt2 node)
        {
            return null;
        }

        void IEventCallbackExt2.NodeDeleted(ITreeNodeExt2 node)
        {
            // For subclasses
        }

        bool IEventCallbackExt2.NodeDeleting(ITreeNodeExt2 node, ref bool recursive)
        {
            return false;
        }

        void IEventCallbackExt2.NodeDropped(ITreeNodeExt2 node)
        {
            // For subclasses
        }

        bool IEventCallbackExt2.NodeDropping(ITreeNodeExt2 parent, IDataObject nodeData)
        {
            return false;
        }

        void IEventCallbackExt2.NodeEdited(ITreeNodeExt2 node, int columnID)
        {
            // For subclasses
        }

        bool IEventCallbackExt2.NodeEditing(ITreeNodeExt2 node, int columnID)
        {
            return false;
        }

        void IEventCallbackExt2.NodeMoved(ITreeNodeExt2 node)
        {
            // For subclasses
        }

        bool IEventCallbackExt2.NodeMoving(ITreeNodeExt2 node, ITreeNodeExt2 target)
        {
            return false;
        }

        bool IEventCallbackExt2.ValidateNodeChange(ITreeNodeExt2 node, int columnID, ref object newValue)
        {
            return false;
        }
        #endregion

        #region IEventCallbackExt Members

        void IEventCallbackExt.ColumnSized(int idColumn)
        {
            // For subclasses
        }

        /// <summary>
        /// Column resizing and sorting are refused by default; subclasses have to override these to
        /// permit them.
        /// </summary>
        void IEventCallbackExt.ColumnSizing(int idColumn, out bool allowSize)
        {
            allowSize = false;
        }

        void IEventCallbackExt.ColumnSorted(int idColumn, SortOrder sortOrder)
        {
            // For subclasses
        }

        void IEventCallbackExt.ColumnSorting(int idColumn, out bool allowSort)
        {
            allowSort = false;
        }

        #endregion

        #region IEventCallback Members to call virtual methods.

        void IEventCallback.BranchClosed(ITreeNode node)
        {
            // For subclasses
        }

        void IEventCallback.BranchClosing(ITreeNode node)
        {
            // For subclasses
        }

        void IEventCallback.BranchOpened(ITreeNode node)
        {
            // For subclasses
        }

        void IEventCallback.BranchOpening(ITreeNode node)
        {
            // For subclasses
        }

        /// <summary>
        /// Zero dynamic children means the base never calls NeedDynamicData for any node.
        /// </summary>
        int IEventCallback.NeedDynamicCount(ITreeNode node)
        {
            return 0;
        }

        void IEventCallback.NeedDynamicData(ITreeNode node, int startIndex, int count, SortOrder sortOrder)
        {
            // For subclasses
        }

        string IEventCallback.NeedTooltip(ITreeNode node)
        {
            return null;
        }

        void IEventCallback.NodeCheckStateChanged(ITreeNode node)
        {
            // For subclasses
        }

        void IEventCallback.NodeDragged(ITreeNodeCollection nodes)
        {
            // For subclasses
        }

        IDataObject IEventCallback.NodeDragging(ITreeNodeCollection nodes)
        {
            return null;
        }

        IListBaseDocument IEventCallback.Sender
        {
            set { }
        }

        #endregion

        #region Internal Members
        internal ListViewTree View
        {
            get { return this.pane.View; }
        }

        internal CommandManager<TCommand> Commands
        {
            get { return this.commands; }
        }

        internal IApplicationMessages Messages
        {
            get { return this.pane.Context.Messages; }
        }

        internal void FireNodeRefreshed(ITreeNode node)
        {
            pane.FireNodeRefreshed(node);
        }

        internal void FireActiveObjectChanged(ITreeNode node)
        {
            pane.FireActiveObjectChanged(node);
        }

        internal void FireOpenActiveObject(ITreeNode node)
        {
            pane.FireOpenActiveObject(node);
        }

        internal void FireShowProperties(ITreeNode node)
        {
            pane.FireShowProperties(node);
        }

        internal void FireShowSettings(ITreeNode node)
        {
            pane.FireShowSettings(node);
        }

        internal void FireNodeEdited(ITreeNode node)
        {
            pane.FireNodeEdited(node);
        }
        #endregion
        #region Protected Members
        #region Methods to implement - overriden in subclass

        /// <summary>
        /// Overwrite to check whether selection changing is supplemented.
        /// Pane will be after that.
        /// </summary>
        /// <param name="node">Tree node with pane object.</param>
        /// <returns>Returns true to  continue selection changing.</returns>
        protected virtual bool OnSelectionChanging(ITreeNode node)
        {
            return true;
        }

        /// <summary>
        /// Overwrite to do something before selection changed.
        /// Pane will be notified after that.
        /// </summary>
        /// <param name="node">Tree node with pane object.</param>
        protected virtual void OnSelectionChanged(ITreeNode node)
        {
            // For subclasses
        }
        /// <summary>
        /// Create commands for commands, menus and toolbars. Commands should be registered for all possible
        /// commands used in menu(s) and toolbar(s).
        /// </summary>
        protected virtual void CreateCommands(ICommandCreator<TCommand> creator)
        {
            // For subclasses
        }
        /// <summary>
        /// Register pane reaction on commads from menus (command items uses integer identifiers as int, 
        /// or enumeration with underlying int type. In fact - it can be everything).
        /// </summary>
        protected virtual void RegisterMenuCommands(ICommandRegistrator<TCommand> register)
        {
            // For subclasses
        }
        /// <summary>
        /// Register pane reaction on commands from toolbar.
        /// </summary>
        protected virtual void RegisterToolbarCommands(ICommandRegistrator<TCommand> register)
        {
            // For subclasses
        }

        /// <summary>
        /// Enable and disable commands before document will be send of enable and disable commads from
        /// menu and toolbar.
        /// </summary>
        protected virtual bool UpdateCommand(TCommand command)
        {
            // For subclasses
            return false;
        }

        /// <summary>
        /// Enable and disable commands before document will be send of enable and disable commads from
        /// menu and toolbar.
        /// </summary>
        protected virtual bool UpdateCommand(ListViewCommands command)
        {
            // For subclasses
            return false;
        }
        /// <summary>
        /// React on pane commands routed from pane object (in this specific case - from node in tree).
        /// </summary>
        /// <param name="command">Command.</param>
        /// <returns>Returns true if command processed.</returns>
        public virtual bool ExecuteCommand(TCommand command)
        {
            // For subclasses
            return false;
        }

        /// <summary>
        /// Called when user selects hep topic for utility panse, e.g. "COS Help", "Project Properties Help" etc.
        /// </summary>
        public virtual void OnHelp()
        {
            // For subclasses
        }
        #endregion

        #region Document easy access functions
        /// <summary>
        /// Sends clien request (re-settings) to Pane through proxy objec.
        /// </summary>
        protected void ShowSettings()
        {
            FireShowSettings(null);
        }

        /// <summary>
        /// The search begins at the root, so a miss returns null after a full depth-first walk of
        /// the tree.
        /// </summary>
        protected ITreeNode FindByInnerObject(object innerObject)
        {
            return FindByInnerObject(RootNode, innerObject);
        }

        /// <summary>
        /// The match is by reference on UserData, so an equal but different object is not found;
        /// the first hit in depth-first order wins.
        /// </summary>
        protected ITreeNode FindByInnerObject(ITreeNode parent, object innerObject)
        {
            foreach (ITreeNode node in parent)
            {
                if (object.ReferenceEquals(node.UserData, innerObject))
                {
                    return node;
                }
                if (node.HasChildren)
                {
                    ITreeNode n = FindByInnerObject(node, innerObject);
                    if (n != null) return n;
                }
            }

            return null;
        }

        /// <summary>
        /// Finds tree node by pane object. Uses Node.Provider.
        /// </summary>
        /// <param name="paneObject">Pane object to find. Object uses object (reference) comparision.</param>
        /// <returns>First node with specified pane object or null.</returns>
        protected ITreeNode FindByPaneObject(object paneObject)
        {
            return FindByPaneObject(RootNode, paneObject);
        }

        /// <summary>
        /// Finds tree node by pane object. Uses Node.Provider. Starts from specified <paramref name="parent"/> node.
        /// </summary>
        /// <param name="parent">Start node (in some cases useful, e.g. to check not whole tree structure.</param>
        /// <param name="paneObject">Pane object to find. Object uses object (reference) comparision.</param>
        /// <returns>First node with specified pane object or null.</returns>
        protected ITreeNode FindByPaneObject(ITreeNode parent, object paneObject)
        {
            // Same depth-first walk as FindByInnerObject, but it matches on the node's Provider
            // instead of its UserData.
            foreach (ITreeNode node in parent)
            {
                if (object.ReferenceEquals(node.Provider, paneObject)) // only if reference comparation
                {
                    return node;
                }
                if (node.HasChildren)
                {
                    ITreeNode n = FindByPaneObject(node, paneObject);
                    if (n != null) return n;
                }
            }

            return null;
        }
        #endregion
        #endregion
        #region Private Members

        /// <summary>
        /// The toolbar registration runs only the first time for each document type; later calls
        /// reuse the stored map and only refresh enabled states.
        /// </summary>
        private List<ToolStripItem> GetOrCreateToolbar()
        {
            CommandManager<TCommand> commands = Commands;
            if (!commands.HasToolbar(this.GetType()))
            {
                commands.BeginToolbar();
                RegisterToolbarCommands(commands);
                commands.EndToolbar(this.GetType());
            }

            List<ToolStripItem> map = commands.GetToolbar(this.GetType());

            // The states are recomputed on every call, so UpdateCommand must be cheap and free of
            // side effects.
            UpdateCommands(map);
            return map;
        }

        /// <summary>
        /// Items without a Tag are treated as containers: submenus are searched recursively and
        /// other untagged items keep their state.
        /// </summary>
        private void UpdateCommands(IEnumerable items)
        {
            foreach (ToolStripItem item in items)
            {
                if (item.Tag == null)
                {
                    if (item is ToolStripMenuItem)
                    {
                        UpdateCommands((item as ToolStripMenuItem).DropDown.Items);
                    }

                    continue;
                }

                // A tag that is neither TCommand nor ListViewCommands leaves the item's Enabled
                // state unchanged.
                if (item.Tag is TCommand)
                {
                    item.Enabled = UpdateCommand((TCommand)item.Tag);
                }
                else if (item.Tag is ListViewCommands)
                {
                    item.Enabled = UpdateCommand((ListViewCommands)item.Tag);
                }
            }
        }

        /// <summary>
        /// Exceptions from command handlers are logged on the message stack and reported to the
        /// user, and the command then counts as not handled.
        /// </summary>
        private bool HandleCommand(TCommand command)
        {
            bool result = false;
            try
            {
                // process in subclass
                result = ExecuteCommand(command);
                // Try to process base
                if (!result)
                {
                    result = ExecuteCommand(command);
                }
            }
            catch (Exception ex)
            {
                pane.Context.Messages.Stack.Add(ex);
                pane.Context.Messages.Error(EltaNor.Panes.Resources.Strings.Error_ExecutePaneObjectCommand);
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Every list view command reports success unless it throws, even when no case here handles
        /// it; only Help is acted on.
        /// </summary>
        private bool HandleCommand(ListViewCommands command)
        {
            bool result = true;
            try
            {
                switch (command)
                {
                    case ListViewCommands.Help:
                        OnHelp();
                        break;
                }
            }
            catch (Exception ex)
            {
                pane.Context.Messages.Stack.Add(ex);
                pane.Context.Messages.Error(EltaNor.Panes.Resources.Strings.Error_ExecutePaneObjectCommand);
                result = false;
            }
            return result;
        }
        #endregion
    }
}
