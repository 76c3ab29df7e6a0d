/*
 * Node in a hierarchy tree: three names plus links to its hierarchy, its parent node and its child
 * nodes.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IMDMHierarchyNode
	{
		string UniqueName { get; }
		string DisplayName { get; }
		string Description { get; }

		IMDMHierarchy Hierarchy { get; }
		IMDMHierarchyNode Parent { get; }
		IMDMHierarchyNodes Nodes { get; }
	}
}
