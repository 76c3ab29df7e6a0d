/*
 * Refreshable dimension with a flat-list flag, a deleted flag, its hierarchies and a node lookup
 * by unique name.
 */
namespace Torvodex.Olap.ObjectModel
{
	public interface IMDMDimension : INamedObject, IRefreshable
	{
		bool IsFlatList { get; }
		bool IsDeleted { get; }

		IMDMHierarchies Hierarchies { get; }
		IMDMHierarchyNode FindNode(string uniqueName);
	}
}
