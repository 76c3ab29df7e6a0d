/*
 * Named hierarchy holding a node tree, with node lookup by unique name.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IMDMHierarchy : INamedObject
	{
		bool IsDeleted { get; }

		IMDMHierarchyNodes Nodes { get; }
		IMDMHierarchyNode FindNode(string uniqueName);
	}
}
