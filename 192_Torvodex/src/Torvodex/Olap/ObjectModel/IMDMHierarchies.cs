/*
 * Enumerable hierarchies of a dimension, counted and looked up by unique name.
 */
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
	public interface IMDMHierarchies : IEnumerable<IMDMHierarchy>
	{
		int Count { get; }

		IMDMHierarchy this[string uniqueName] { get; }
	}
}
