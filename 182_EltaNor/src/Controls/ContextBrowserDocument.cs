/*
 * Shows context items (global lists and variables, report variables, hyper blocks, list views,
 * points of view, custom data) in a tree list view, and finds, selects and reports those items.
 * Setting ApplicationConnection also sets OlapSystem and CommonSystem from that connection. Reload
 * empties the tree and refills it. Folder nodes are filled lazily: EnterBranch loads a folder's
 * children by its item type the first time it is entered. ExpandFolders and FindNode both call
 * EnterBranch before they open or search a folder, so the tree never needs to be loaded in full
 * beforehand.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using EltaNor.Common;
using QuaneRaControls;

namespace EltaNor.Controls {
    public class ContextBrowserDocument : ContextBrowserDocumentBase {

        private IApplicationConnection _appConnection = null;
        /// <summary>
        /// The setter keeps both subsystems in step with the connection, and assigning null clears
        /// both of them.
        /// </summary>
        public IApplicationConnection ApplicationConnection {
            get { return this._appConnection; }
            set {
                this._appConnection = value;
                this.OlapSystem = this._appConnection != null
                    ? this._appConnection.OlapSubSystem : null;
                this.CommonSystem = this._appConnection != null
                    ? this._appConnection.CommonSubSystem : null;
            }
        }


        #region -- Конструкторы --

        public ContextBrowserDocument() {
        }
        public ContextBrowserDocument(bool allowCheckboxes, bool allowVisualSelect) :
            base(allowCheckboxes, allowVisualSelect) {

        }

        #endregion // -- Конструкторы --

        #region -- Методы --

        #region -- Вспомогательные методы --

        /// <summary>
        /// Only direct children of the root are considered. A folder is opened only when every bit
        /// of its ItemType is present in folderTypes. For example, a mask of GlobalList|HyperBlock
        /// opens a GlobalList folder but skips a ListView folder.
        /// </summary>
        public override void ExpandFolders(ContextStructureMode folderTypes) {
            foreach (ITreeNode rootChild in this.ListViewDocument.RootNode.GetChilds(false)) {
                if (!(rootChild.UserData is NodeData nodeData)
                    || nodeData.IsFolder == false
                    || (folderTypes & nodeData.ItemType) != nodeData.ItemType) {
                    continue;
                }
                // Loads the folder's children first, so OpenToRoot has loaded content to show.
                if (!this.EnterBranch(rootChild)) continue;
                rootChild.OpenToRoot(true, true);
            }
        }

        public NodeDataBase GetActiveItem() {
            ITreeNode activeNode = this.ListViewDocument.GetSelection().ActiveNode;
            if (activeNode == null) {
                return null;
            }
            // The result is null when the node's UserData is not a NodeDataBase.
            return activeNode.UserData is NodeDataBase nodeData ? nodeData : null;
        }
        /// <summary>
        /// itemChecked is true only when the node shows a checkbox that is Checked. The item can
        /// still be null when UserData is not a NodeDataBase.
        /// </summary>
        public NodeDataBase GetActiveItem(out Boolean itemChecked) {
            ITreeNode activeNode = this.ListViewDocument.GetSelection().ActiveNode;
            if (activeNode == null) {
                itemChecked = false;
                return null;
            }
            itemChecked = activeNode.HasCheckBox && activeNode.CheckState == CheckboxState.Checked;
            return activeNode.UserData as NodeDataBase;
        }

        /// <summary>
        /// Nodes without NodeData are dropped, so the list can be shorter than the selection it was
        /// sized from.
        /// </summary>
        public List<NodeData> GetSelectedItems() {
            ITreeNodeCollection nodes = this.ListViewDocument.GetSelection();
            List<NodeData> items = new List<NodeData>(nodes.Count);
            foreach (ITreeNode node in nodes) {
                NodeData nodeData = node.UserData as NodeData;
                if (nodeData != null) {
                    items.Add(nodeData);
                }
            }
            return items;
        }
        public List<NodeData> GetCheckedItems() {
            ITreeNodeCollection nodes = this.ListViewDocument.GetCheckedNodes();
            List<NodeData> items = new List<NodeData>(nodes.Count);
            foreach (ITreeNode node in nodes) {
                NodeData nodeData = node.UserData as NodeData;
                if (nodeData != null) {
                    items.Add(nodeData);
                }
            }
            return items;
        }

        /// <summary>
        /// Searches downward by item type. At each level, the first child whose type matches and is
        /// a folder ends the scan of that level, and the search restarts inside that folder; its
        /// remaining siblings are never examined. A matching non-folder is compared by reference
        /// with contextObject. For example, a global variable is found by descending into the first
        /// GlobalVariable folder and then matching among that folder's children.
        /// </summary>
        public ITreeNode FindNode(IContextObject contextObject) {
            if (contextObject == null) {
                return null;
            }

            ITreeNode findNode = this.ListViewDocument.RootNode;
            ITreeNode foundNode = null;

            bool redo = false;
            ContextStructureMode itemType = GetItemType(contextObject);
            do {
                if (redo) {
                    redo = false;
                    findNode = foundNode;
                    // Reset so that a level with no match yields null rather than the folder just
                    // entered.
                    foundNode = null;
                    // Попробовать произвести реинициализацию узла.
                    if (!this.EnterBranch(findNode)) break;
                }
                foreach (ITreeNode node in findNode.GetChilds(false)) {
                    NodeData nodeData = node.UserData as NodeData;
                    if (nodeData == null || (nodeData.ItemType & itemType) != itemType) {
                        continue;
                    }
                    if (nodeData.IsFolder == true) {
                        // Попробовать произвести реинициализацию узла.
                        redo = true;
                        foundNode = node;
                        break;
                    }
                    if (nodeData.ContextObject == contextObject) {
                        foundNode = node;
                        break;
                    }
                }
            } while (redo);
            return foundNode;
        }

        /// <summary>
        /// The first root child carrying CustomNodeData is taken as the custom-data root. Only that
        /// node's direct children are searched, using Equals on their UserData. The result is null
        /// when there is no such root or no child matches.
        /// </summary>
        public ITreeNode FindCustomNode(Object customData) {
            ITreeNode foundRootNode = null;
            foreach (ITreeNode node in this.ListViewDocument.RootNode.GetChilds(false)) {
                CustomNodeData nodeData = node.UserData as CustomNodeData;
                if (nodeData != null) {
                    foundRootNode = node;
                    break;
                }
            }
            if (foundRootNode == null) {
                return null;
            }

            ITreeNode foundCustomNode = null;
            foreach (ITreeNode node in foundRootNode.GetChilds(false)) {
                CustomNodeData nodeData = node.UserData as CustomNodeData;
                if (nodeData != null) {
                    if (nodeData.UserData != null && nodeData.UserData.Equals(customData)) {
                        foundCustomNode = node;
                        break;
                    }
                }
            }
            return foundCustomNode;
        }

        /// <summary>
        /// With check set, the node's checkbox is shown and ticked, and it is disabled when
        /// ReadOnlySelect is on; the selection is left unchanged. Otherwise the node is selected by
        /// ID and scrolled into view. In both cases its ancestors are opened.
        /// </summary>
        public void SelectNode(ITreeNode node, Boolean check) {
            if (check) {
                node.HasCheckBox = true;
                node.CheckState = CheckboxState.Checked;
                node.CheckBoxDisabled = this.ReadOnlySelect;
            } else {
                this.ListViewDocument.SelectNode(node.ID);
            }
            node.OpenToRoot(true, false);
            if (!check) {
                this.ListViewDocument.EnsureSelectionVisible();
            }
        }
        public void DeselectAll() {
            foreach (ITreeNode node in this.ListViewDocument.GetSelection()) {
                node.Selected = false;
            }
        }
        #endregion // -- Вспомогательные методы --

        #region -- Методы заполнения списка --

        /// <summary>
        /// Перезагружает глобальный и локальный контексты.
        /// </summary>
        public virtual void Reload() {
            // Emptying the tree first keeps a reload from duplicating nodes. The global context is
            // always loaded, while the local context and custom data are loaded only when set.
            this.ListViewDocument.RemoveAll();
            this.LoadGlobalContext();
            if (this.LocalContext != null) {
                this.LoadLocalContext();
            }
            if (this.CustomDataList != null) {
                this.LoadCustomDataList();
            }
        }

        public virtual void Clear() {
            this.ListViewDocument.RemoveAll();
        }
        /// <summary>
        /// Returns false for nodes that are not parents and for nodes that are not NodeData
        /// folders. Children are loaded only while ChildCount is zero, so entering a folder again
        /// does not reload it. An item type outside the six cases loads nothing but still returns
        /// true.
        /// </summary>
        public virtual Boolean EnterBranch(ITreeNode parentNode) {
            if (parentNode.IsParent == false) {
                return false;
            }
            if (!(parentNode.UserData is NodeData nodeData) || nodeData.IsFolder == false) {
                return false;
            }
            if (parentNode.ChildCount == 0) {
                switch (nodeData.ItemType) {
                    case ContextStructureMode.GlobalList:
                        this.LoadGlobalLists(parentNode); break;
                    case ContextStructureMode.GlobalVariable:
                        this.LoadGlobalVariables(parentNode); break;
                    case ContextStructureMode.ReportVariable:
                        this.LoadReportVariables(parentNode); break;
                    case ContextStructureMode.HyperBlock:
                        this.LoadHyperBlocks(parentNode); break;
                    case ContextStructureMode.ListView:
                        this.LoadListViews(parentNode); break;
                    case ContextStructureMode.PointOfView: this.LoadPointsOfView(parentNode); break;
                }
            }
            return true;
        }
        #endregion // -- Методы заполнения списка --
        #endregion // -- Методы --
    }
}
