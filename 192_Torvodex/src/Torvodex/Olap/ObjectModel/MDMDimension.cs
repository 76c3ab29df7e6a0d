using System;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Wraps the lookup dimension of an export service parameter; its hierarchies and their nodes
    /// are wrapped on first access.
    /// </summary>
    internal class MDMDimension : IMDMDimension, INamedObject
    {
        private global::Dorveren.Reporting.DataProvider.IDimension dimension;
        private MDMHierarchies hierarchies;
        private event EventHandler<EventArgs> refreshed;

        public MDMDimension(global::Dorveren.Reporting.DataProvider.IDimension _dimension)
        {
            dimension = _dimension;
        }

        public string UniqueName { get { return dimension.UniqueName; } }
        public string DisplayName { get { return dimension.DisplayName; } }
        public string Description { get { return dimension.Description; } }
        public bool IsFlatList { get { return dimension.IsFlatList; } }
        public bool IsDeleted { get { return dimension == null; } }

        public IMDMHierarchies Hierarchies
        {
            get
            {
                if (hierarchies == null)
                    hierarchies = new MDMHierarchies(dimension);
                return hierarchies;
            }
        }

        /// <summary>
        /// The first hierarchy that holds the node gives it; null when none does.
        /// </summary>
        public IMDMHierarchyNode FindNode(string uniqueName)
        {
            foreach (IMDMHierarchy hierarchy in Hierarchies)
            {
                IMDMHierarchyNode node = hierarchy.FindNode(uniqueName);
                if (node != null)
                    return node;
            }
            return null;
        }

        /// <summary>
        /// The model node of a provider node, found through the provider node's hierarchy.
        /// </summary>
        internal MDMHierarchyNode GetNode(global::Dorveren.Reporting.DataProvider.IHierarchyNode bisNode)
        {
            if (bisNode == null || bisNode.Hierarchy == null)
                return null;
            MDMHierarchy hierarchy = Hierarchies[bisNode.Hierarchy.UniqueName] as MDMHierarchy;
            return hierarchy == null ? null : hierarchy.GetNode(bisNode);
        }

        public bool Refresh()
        {
            hierarchies = null;
            if (refreshed != null)
                refreshed(this, EventArgs.Empty);
            return true;
        }

        public event EventHandler<EventArgs> Refreshed
        {
            add { refreshed += value; }
            remove { refreshed -= value; }
        }
    }

    /// <summary>
    /// The hierarchies of a lookup dimension, in the provider's order.
    /// </summary>
    internal class MDMHierarchies : IMDMHierarchies
    {
        private List<IMDMHierarchy> hierarchies = new List<IMDMHierarchy>();

        public MDMHierarchies(global::Dorveren.Reporting.DataProvider.IDimension dimension)
        {
            foreach (global::Dorveren.Reporting.DataProvider.IHierarchy hierarchy in dimension.Hierarchies)
                hierarchies.Add(new MDMHierarchy(hierarchy));
        }

        public int Count { get { return hierarchies.Count; } }

        public IMDMHierarchy this[string uniqueName]
        {
            get { return hierarchies.Find(h => string.Compare(h.UniqueName, uniqueName, true) == 0); }
        }

        public IEnumerator<IMDMHierarchy> GetEnumerator() { return hierarchies.GetEnumerator(); }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return hierarchies.GetEnumerator(); }
    }

    /// <summary>
    /// The child nodes of a model node, wrapped from the provider's nodes on first access.
    /// </summary>
    internal class MDMHierarchyNodes : IMDMHierarchyNodes
    {
        private MDMHierarchyNode owner;
        private List<MDMHierarchyNode> nodes;

        public MDMHierarchyNodes(MDMHierarchyNode _owner)
        {
            owner = _owner;
        }

        private List<MDMHierarchyNode> Nodes
        {
            get
            {
                if (nodes == null)
                {
                    nodes = new List<MDMHierarchyNode>();
                    if (owner.BISElements != null)
                        foreach (global::Dorveren.Reporting.DataProvider.IHierarchyNode node in owner.BISElements)
                            nodes.Add(new MDMHierarchyNode(owner, node));
                }
                return nodes;
            }
        }

        public int Count { get { return Nodes.Count; } }

        public IMDMHierarchyNode this[string uniqueName]
        {
            get { return Nodes.Find(n => string.Compare(n.UniqueName, uniqueName, true) == 0); }
        }

        /// <summary>
        /// The model node that wraps the given provider node; null when it is no child here.
        /// </summary>
        internal MDMHierarchyNode GetNode(global::Dorveren.Reporting.DataProvider.IHierarchyNode bisNode)
        {
            return Nodes.Find(n => n.BISNode == bisNode || string.Compare(n.UniqueName, bisNode.UniqueName, true) == 0);
        }

        public IEnumerator<IMDMHierarchyNode> GetEnumerator()
        {
            foreach (MDMHierarchyNode node in Nodes)
                yield return node;
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
