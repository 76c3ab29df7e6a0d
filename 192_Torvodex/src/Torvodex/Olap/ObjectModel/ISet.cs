/*
 * Named OLAP set with the unique names of its dimension and hierarchy, and a member reader.
 */
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface ISet : IOlapObject
	{
		string DimensionUniqueName { get; } 
		string HierarchyUniqueName { get; }
		IMemberDataReader Members { get; }
	}
}
