/*
 * Holds the tree node of a filter and the complex-filter node, and moves the filter node between
 * the top level and the complex node. Active asks the data manager for the current complex filter
 * and is true only when it holds exactly one plain Filter. Both nodes must be assigned before the
 * show and hide methods run, since neither checks for null.
 */
using QuaneRa.Executor.ListObjectModel;
using QuaneRaControls;
using System.Collections.Generic;

namespace QuaneRa.Designers
{
    internal class SingleFilter
    {
        #region Data
        private ITreeNode _filterNode;
        private ITreeNode _complexFilterNode;
        private readonly DataManagerBase _dataManager;
        #endregion

        public ITreeNode FilterNode
        {
            get
            {
                return _filterNode;
            }
            set
            {
                // not checking for null, because 
                // we might invalide the filter node
                _filterNode = value;
            }
        }
        public ITreeNode ComplexFilterNode
        {
            get
            {
                return _complexFilterNode;
            }
            set
            {
                _complexFilterNode = value;
            }
        }
        public bool Active
        {
            get
            {
                ComplexFilter filter = _dataManager.GetFilter(false);
                return (filter.Filters.Count == 1 && filter.Filters[0] is Filter);
            }
        }
        public SingleFilter(DataManagerBase value) 
        {
            _dataManager = value;
        }
        public void HideSingleNode()
        {
            // Acts only while the complex node is hidden, so a repeated call does not move the
            // filter node again.
            if (!_complexFilterNode.Visible)
            {
                _complexFilterNode.Visible = true;
                _filterNode.MoveNode(_complexFilterNode, 0);
                _filterNode.Level = 1;
            }
        }
        public void ShowSingleNode()
        {
            _complexFilterNode.Visible = false;
            // Reverses HideSingleNode by putting the filter node first under the complex node's
            // parent at level 0, then selecting it.
            _filterNode.MoveNode(_complexFilterNode.Parent, 0);
            _filterNode.Level = 0;

            _filterNode.Document.SelectNode(_filterNode.ID);
        }
    }
}
