using System.Collections.Generic;
using System.Linq;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using Dorveren.Reporting.DataProvider;
using EltaNor.Common.Exceptions;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Implementation of hierarchy object.
    /// </summary>
    internal class MDMHierarchy : IMDMHierarchy, INamedObject
    {
        /// <summary>
        /// A null provider hierarchy is what IsDeleted reports as deleted.
        /// </summary>
        private global::Dorveren.Reporting.DataProvider.IHierarchy hierarchy;
        private MDMHierarchyRootNode root;

        public MDMHierarchy(global::Dorveren.Reporting.DataProvider.IHierarchy _hierarchy)
        {
            hierarchy = _hierarchy;
        }

        /// <summary>
        /// Returns the unique name of the hierarchy.
        /// </summary>
        public string UniqueName
        {
            get
            {
                return hierarchy.UniqueName;
            }
        }
        /// <summary>
        /// Returns the display name of the hierarchy.
        /// </summary>
        public string DisplayName
        {
            get
            {
                return hierarchy.DisplayName;
            }
        }
        /// <summary>
        /// Returns the description of the hierarchy.
        /// </summary>
        public string Description
        {
            get
            {
                return hierarchy.Description;
            }
        }

		public bool IsDeleted
		{
			get
			{
				return hierarchy == null;
			}
		}

        /// <summary>
        /// Returns the collection of top-level nodes in this hierarchy.
        /// </summary>
        public IMDMHierarchyNodes Nodes
        {
            get
            {
                return Root.Nodes;
            }
        }
        /// <summary>
        /// Return a specific hierarchy node from this hierarchy.
        /// </summary>
        /// <param name="uniqueName">A unique EDIAN formatted node key.</param>
        public IMDMHierarchyNode FindNode(string uniqueName)
        {
            // Returns null when the provider cannot find the node.
            var bisNode = hierarchy.FindNode(uniqueName);

            if (bisNode == null)
                return null;

            var node = GetNode(bisNode);

            return node;
        }

        internal global::Dorveren.Reporting.DataProvider.IHierarchy BISHierarchy
		{
			get
			{
				return hierarchy;
			}
		}

		/// <summary>
		/// create an actual node if it does not exist, based on the BIS uniquename
		/// </summary>
		/// <param name="bisNode"></param>
		internal MDMHierarchyNode GetNode(global::Dorveren.Reporting.DataProvider.IHierarchyNode bisNode)
		{

            var list = new List<global::Dorveren.Reporting.DataProvider.IHierarchyNode>();

            // Collects the node's ancestor chain from the provider root down to the node, so the
            // matching model nodes can be created level by level.
            global::Dorveren.Reporting.DataProvider.IHierarchyNode node = bisNode;
            while (node != null)
            {
                list.Insert(0, node);
                node = node.Parent;
            }

            MDMHierarchyNode mdmnode = Root;

            foreach (global::Dorveren.Reporting.DataProvider.IHierarchyNode n in list)
            {
                // Stops and returns null as soon as any level along the path cannot be resolved.
                mdmnode = (mdmnode.Nodes as MDMHierarchyNodes).GetNode(n);
                //for these cases, return null;
                if (mdmnode == null)
                    break;
            }
            return mdmnode;
		}

		private MDMHierarchyRootNode Root
		{
			get
			{
				// The root node is created once, on first access.
				if (root == null)
				{
					root = new MDMHierarchyRootNode(this);
				}
				return root;
			}
		}
    }
}
