/*
 * Shows a tree of database objects for one application connection and maps selection, refresh and
 * clipboard requests onto it. The constructor creates a document that holds the tree, selection
 * and connection, then a view that displays it. It adds the view as a child control, registers
 * alias logging for the connection and loads the tree with Reload. Most public methods read the
 * document's root nodes or selection and forward the work to the PaneObjectBase providers attached
 * to those nodes. SelectGlobalList walks down from the top-level nodes to a given list, opening
 * each container it passes, and then selects and reveals the list's node. Requests to edit
 * settings leave the pane through the SettingsEditorNeeded event.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Windows.Forms;

using EltaNor.Common;
using EltaNor.Panes.DatabasePane.Nodes;
using EltaNor.Panes.Resources;
using IList=Torvodex.Olap.ObjectModel.IList;
using Torvodex.Olap.ObjectModel;
using Prov = EltaNor.DatabaseInterfaces;

using EltaNor.Forms.Settings;
using EltaNor.ObjectModel;
using QuaneRaControls;

#endregion

namespace EltaNor.Panes.DatabasePane.BridaLor
{
	/// <summary>
	/// Database pane using OnVision.
	/// </summary>
	public class OnVisionDatabasePane : BaseDatabasePane
	{
        #region Events

        /// <summary>
		/// Fires when a whole server settings form should be invoked.
		/// </summary>
		public event EventHandler<EditSettingsEventArgs> SettingsEditorNeeded;

        #endregion

        #region Private member

        /// <summary>
        /// Holds the tree nodes, the selection and the application connection; the view gets this
        /// same instance in the constructor, so both work on one tree.
        /// </summary>
        OnVisionDatabasePaneDocument _document;
        /// <summary>
        /// The control that displays the document; it is also queried for the aliases node in
        /// GetListNodeId.
        /// </summary>
        OnVisionDatabasePaneView _view;
        
        #endregion

        #region Properties

        /// <summary>
        /// Gets the pane's view.
        /// </summary>
        public override PaneView PaneView
        {
        	get { return this._view; }
        }

        /// <summary>
        /// Gets the pane's selected element.
        /// </summary>
        public override object Selection
        {
            get
            {
                // The selection may have no active node, and then the pane reports null; otherwise
                // it reports the model object stored in the node's UserData, not the pane node
                // itself.
                ITreeNodeCollection selection = _document.GetSelection();
                if (selection.ActiveNode == null)
                    return null;
                return selection.ActiveNode.UserData;
            }
        }
        
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new instance of OnVisionDatabasePane
        /// </summary>
        /// <param name="connection"></param>
        public OnVisionDatabasePane(IApplicationConnection connection) : base(connection.Parent)
		{
			this._document = new OnVisionDatabasePaneDocument(this);
			// The connection is set before the view is built and before Reload, so the tree is
			// loaded for this connection.
			this._document.ApplicationConnection = connection;
			this._view = new OnVisionDatabasePaneView(this, this._document);
        	
			Controls.Add(this._view);

            // Registers logging for the alias events of this connection.
            this.RegisterDatabaseAliasesEventsForLogging(connection);
            // Runs last, after the view has been added to Controls, and fills the tree from the
            // connection.
            this._document.Reload();
		}

        /// <summary>
        /// Returns the pane's ApplicationConnection
        /// </summary>
        /// <returns></returns>
        protected override IApplicationConnection GetApplicationConnection()
        {
            return this._document.ApplicationConnection;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Selects a global list.
        /// </summary>
        /// <param name="list"></param>
        public void SelectGlobalList(IList list)
        {
            // Clears the selection first (-1 selects nothing), so if the list's node cannot be
            // found, no stale node stays selected.
            this._document.SelectNode(-1);
            PaneObjectBase node = this.GetListNodeId(list);
            // Either the list has no node in the tree or that node has no tree node attached; in
            // both cases the pane is left with nothing selected.
            if (node == null || node.TreeNode == null)
                return;
            this._document.SelectNode(node.TreeNode.ID);
            // Scrolls or expands as needed so that the newly selected node is on screen.
            this._document.EnsureNodeVisible(node.TreeNode.ID);
        }
        /// <summary>
        /// Returns the pane node for the list, or null. ListType is tested as bit flags, in this
        /// order: variable lists, relational, data link, BIS, OLAP. The first branch that finds the
        /// list's parent container returns its lookup result, even when that result is null. Every
        /// container passed on the way has Opened set, which expands the path to the list.
        /// </summary>
        private PaneObjectBase GetListNodeId(IList list)
        {
            if (list == null)
                return null;

            PaneObjectBase curNode;
            ITreeNode root = this._document.RootNode;
            if (list.IsVariable)
            {
                // A variable list lives under the top-level VariableLists node, so only the root's
                // children are scanned for it.
                foreach (ITreeNode rootNode in root.GetChilds(false))
                {
                    if ((rootNode.Provider as PaneObjectBase) is VariableLists)
                    {
                        curNode = rootNode.Provider as PaneObjectBase;
                        if (curNode == null)
                            throw new InvalidOperationException();
                        curNode.TreeNode.Opened = true;
                        return curNode.FindChildByInternalObject(list); // there should be only 1 child node
                    }
                }
            }

            // All non-variable kinds are looked up below the aliases node that the view provides.
            ITreeNode aliasesNode = this._view.GetAliasesNode();
            if ((list.Type & ListType.Relational) == ListType.Relational)
            {
                IRelationalList rl = list as IRelationalList;
                if (rl == null)
                    throw new InvalidOperationException();
                foreach (ITreeNode aliasNode in aliasesNode.GetChilds(false))
                {
                    // Picks the alias node whose data is the list's own alias object, then
                    // searches that node's children for the list.
                    if (aliasNode.UserData == rl.Alias)
                    {
                        curNode = aliasNode.Provider as PaneObjectBase;
                        if (curNode == null)
                            throw new InvalidOperationException();
                        curNode.TreeNode.Opened = true;
                        return curNode.FindChildByInternalObject(list);
                    }
                }
            }
            if ((list.Type & ListType.DataLink) == ListType.DataLink)
            {
                IDataLinkList dl = list as IDataLinkList;
                if (dl == null)
                    throw new InvalidOperationException();
                foreach (ITreeNode aliasNode in aliasesNode.GetChilds(false))
                {
                    if (aliasNode.UserData == dl.Alias)
                    {
                        curNode = aliasNode.Provider as PaneObjectBase;
                        if (curNode == null)
                            throw new InvalidOperationException();
                        curNode.TreeNode.Opened = true;
                        return curNode.FindChildByInternalObject(list);
                    }
                }
            }
            if ((list.Type & ListType.Bis) == ListType.Bis)
            {
                IBISList bl = list as IBISList;
                // BIS lists are looked up only when their alias exists and is connected; finding
                // the parent container is left to BisList.GetListParentPaneObject.
                if (bl != null && bl.Alias != null && bl.Alias.Connected)
                {
                    PaneObjectBase node = Nodes.List.BisList.GetListParentPaneObject(aliasesNode.GetChilds(false), list as IBISList);
                    if (node != null)
                        return node.FindChildByInternalObject(list);
                }
            }
            if ((list.Type & ListType.Olap) == ListType.Olap)
            {
                // A direct cast, so a list flagged Olap that is not an IGlobalOlapList throws
                // InvalidCastException here.
                IGlobalOlapList gol = (IGlobalOlapList)list;
                IHierarchy hier = gol.Hierarchy;
                if (hier == null)
                    return null;

                // Climbs the model from hierarchy to dimension to cube to alias, and then descends
                // the tree the same way: alias, cube, dimension, an optional display folder,
                // hierarchy, list.
                IDimension dim = hier.Parent;
                ICube cube = dim.Parent;
                IDatabaseAlias alias = cube.Parent;
                foreach (ITreeNode aliasNode in aliasesNode.GetChilds(false))
                {
                    if (aliasNode.UserData == alias)
                    {
                        curNode = aliasNode.Provider as PaneObjectBase;
                        curNode.TreeNode.Opened = true;
                        PaneObjectBase node = curNode.FindChildByInternalObject(cube);
                        // For an Alea alias with the IntelliSight driver, a dimension missing
                        // under the cube is looked for under the alias's UnassignedDimensions node
                        // instead.
                        if (node == null && alias.Type == DatabaseAliasType.Alea)
                        {
                            IAleaDatabaseAlias alea = alias as IAleaDatabaseAlias;
                            if (alea.Driver == Prov.ProviderDriver.IntelliSight)
                                node = curNode.FindChildByInternalObject(alea.UnassignedDimensions);
                        }
                        if (node == null)
                            return null;
                        curNode = node;
                        curNode.TreeNode.Opened = true;
                        node = curNode.FindChildByInternalObject(dim);
                        if (node != null)
                        {
                            curNode = node;
                            // When the hierarchy has a display folder, the next search starts from
                            // that folder node inside the dimension.
                            IHierarchyFolder df = hier.DisplayFolder;
                            if (df != null)
                                curNode = curNode.FindChildByInternalObject(df);
                        }
                        else
                        {
                            // If the dimension is not a direct child of the cube node, it is
                            // looked for under the cube's Measures node.
                            curNode = curNode.FindChildByInternalObject(cube.Measures);
                            if (curNode == null)
                                return null;
                            curNode.TreeNode.Opened = true;
                            curNode = curNode.FindChildByInternalObject(dim);
                        }
                        if (curNode == null)
                            return null;
                        curNode.TreeNode.Opened = true;
                        // The list may hang under its hierarchy node; when there is no hierarchy
                        // node, it is searched for directly under the current node.
                        node = curNode.FindChildByInternalObject(hier);
                        if (node == null)
                            curNode = curNode.FindChildByInternalObject(gol);
                        else
                        {
                            node.TreeNode.Opened = true;
                            curNode = node.FindChildByInternalObject(gol);
                        }
                        return curNode;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Refreshes the visibility of the optional nodes
        /// </summary>
        public void RefreshOptionalNodesVisibility()
        {
            this._document.RefreshOptionalNodesVisibility();
        }

        /// <summary>
        /// Refreshes all the containing nodes.
        /// </summary>
        public void RefreshAll()
        {
            PaneObjectBase provider;
            // Enumerates the nodes of the root and refreshes each one that has a PaneObjectBase
            // provider; nodes with other providers are skipped.
            foreach (ITreeNode rootNode in this._document.RootNode)
            {
                provider = rootNode.Provider as PaneObjectBase;
                if (provider != null)
                {
                    provider.Refresh();
                }
            }

        }

        /// <summary>
        /// Refreshes the database aliases node.
        /// </summary>
        public void DoRefreshAliases()
        {
            DatabaseAliases provider;
            foreach (ITreeNode rootNode in this._document.RootNode)
            {
                provider = rootNode.Provider as DatabaseAliases;
                if (provider != null)
                {
                    provider.Refresh();
                    // Only the first DatabaseAliases node is refreshed.
                    break;
                }
            }
        }

        /// <summary>
        /// Refreshes the variable lists node.
        /// </summary>
        public void DoRefreshAllLists()
        {
            VariableLists provider;
            foreach (ITreeNode rootNode in this._document.RootNode)
            {
                provider = rootNode.Provider as VariableLists;
                if (provider != null)
                {
                    provider.Refresh();
                    break;
                }
            }
            Hierarchy hierarchy;
            // After the VariableLists node, every node returned by GetChilds(true) whose provider
            // is a Hierarchy is refreshed as well.
            foreach (ITreeNode node in this._document.RootNode.GetChilds(true))
            {
                hierarchy = node.Provider as Hierarchy;
                if (hierarchy != null)
                {
                    hierarchy.Refresh();
                }
            }
        }

        /// <summary>
        /// Gets the selected node id.
        /// </summary>
        /// <returns></returns>
        public int GetSelectedNodeId()
        {
            ITreeNodeCollection nodes = this._document.GetSelection();
            // Returns -1 for no selection, the same value SelectNode takes to mean no node.
            if (nodes == null || nodes.Count <= 0)
                return -1;
            // Takes the first node in the selection, which need not be the active one.
            return nodes[0].ID;
        }

        /// <summary>
        /// Deselects the active node.
        /// </summary>
        public override void Deselect()
        {
            this._document.SelectNode(-1);
        }
        
        #region Clipboard

        /// <summary>
        /// Returns wether the current node can be copied.
        /// </summary>
        /// <returns></returns>
        public override bool CanCopyActiveNode()
        {
            // Every clipboard method goes through GetActiveNode; with no active node the Can
            // methods return false and the Do methods do nothing.
            PaneObjectBase activeNode = GetActiveNode();
            return activeNode != null && activeNode.CanCopy;
        }

        /// <summary>
        /// Returns wether the current node can be cut.
        /// </summary>
        /// <returns></returns>
        public override bool CanCutActiveNode()
        {
            PaneObjectBase activeNode = GetActiveNode();
            return activeNode != null && (activeNode.CanCut);
        }
        
        /// <summary>
        /// Returns wether the current node can be pasted.
        /// </summary>
        /// <returns></returns>
        public override bool CanPasteOnActiveNode()
        {
            PaneObjectBase activeNode = GetActiveNode();
            return activeNode != null && (activeNode.CanPaste );
        }

        /// <summary>
        /// Copies content from the active node.
        /// </summary>
        public override void DoCopyActiveNode()
        {
            PaneObjectBase activeNode = GetActiveNode();
            if (activeNode != null)
                activeNode.Copy();
        }

        /// <summary>
        /// Cuts content from the active node.
        /// </summary>
        public override void DoCutActiveNode()
        {
            PaneObjectBase activeNode = GetActiveNode();
            if (activeNode != null)
                activeNode.Cut();
        }

        /// <summary>
        /// Pastes content from the clipboard.
        /// </summary>
        public override void DoPasteOnActiveNode()
        {
            PaneObjectBase activeNode = GetActiveNode();
            if (activeNode != null)
                activeNode.Paste();
        }

        /// <summary>
        /// Gets the active node.
        /// </summary>
        /// <returns></returns>
        private PaneObjectBase GetActiveNode()
        {
            // Returns the provider of the first selected node flagged Active, or null when nothing
            // is selected, no node is active or the provider is not a PaneObjectBase.
            ITreeNodeCollection nodes = this._document.GetSelection();
            if (nodes != null && nodes.Count > 0)
            {
                foreach (ITreeNode node in nodes)
                {
                    if (node.Active)
                    {
                        return node.Provider as PaneObjectBase;
                    }
                }
            }
            return null;
        }

        #endregion

        #endregion
        
        #region FireEvents control initialization

        /// <summary>
		/// Fires when the settings window should be invoked.
		/// </summary>
		/// <param name="controlType"></param>
		internal void FireSettingsEditorNeeded(Type controlType)
		{
			// Copies the delegate to a local first, so a handler that unsubscribes between the
			// null check and the call cannot cause a null invocation.
			EventHandler<EditSettingsEventArgs> settingsEditorNeeded = this.SettingsEditorNeeded;
			if (settingsEditorNeeded != null)
			{
				EditSettingsEventArgs args = new EditSettingsEventArgs();
				args.ControlType = controlType;
				settingsEditorNeeded(this, args);
			}
		}
		
		#endregion
	}
}
