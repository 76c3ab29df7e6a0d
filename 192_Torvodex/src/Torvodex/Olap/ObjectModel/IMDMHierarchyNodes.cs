/*
 * Enumerable child nodes, counted and looked up by unique name.
 */
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
	public interface IMDMHierarchyNodes : IEnumerable<IMDMHierarchyNode>
	{
		int Count { get; }

		IMDMHierarchyNode this[string uniqueName] { get; }
	}
}
