using System;
using QuaneRaControls;
using Torvodex.Olap.ObjectModel;
using EltaNor.Common;

namespace EltaNor.Panes.DatabasePane.Nodes.List
{
    /// <summary>
    /// A global BIS list; it stands under the export service node that serves it, in the node of
    /// its BIS alias.
    /// </summary>
    internal class BisList : DatabasePane.List
    {
        private readonly IBISList _bisList;
        private IExportService _exportService;

        public BisList(PaneObjectBase parentPaneObject, IGlobalBISList bisList)
            : base(parentPaneObject, bisList)
        {
            _bisList = bisList;
            SetPlacement();
        }

        protected override int GetNodeIconIndex(IconType icon)
        {
            return (int)Images.BisList;
        }

        protected override void SetPlacement()
        {
            if (!_bisList.IsVariable)
            {
                _exportService = _bisList.ExportService;
            }
        }

        protected override bool MustMove()
        {
            return _bisList.ExportService != _exportService;
        }

        protected override PaneObjectBase FindNewParent()
        {
            foreach (ITreeNode child in Document.RootNode.GetChilds(true))
            {
                if (child.UserData == _bisList.ExportService)
                {
                    return child.Provider as PaneObjectBase;
                }
            }
            return null;
        }

        /// <summary>
        /// The export service node that holds the list: from the node of its alias among the given
        /// nodes, down its export-service path (groups, then the service). Null when a node on the
        /// way is not there.
        /// </summary>
        public static PaneObjectBase GetListParentPaneObject(INodeCollection aliasNodes, IBISList list)
        {
            foreach (ITreeNode aliasNode in aliasNodes)
            {
                if (aliasNode.UserData != list.Alias)
                    continue;

                PaneObjectBase node = aliasNode.Provider as PaneObjectBase;
                foreach (object step in ExportService.GetExportServicePath(list))
                {
                    if (node == null)
                        return null;
                    node.TreeNode.Opened = true;
                    node = node.FindChildByInternalObject(step);
                }
                return node;
            }
            return null;
        }
    }
}
