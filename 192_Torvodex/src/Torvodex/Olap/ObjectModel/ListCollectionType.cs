/*
 * Kinds of list collection; the implicit values run from 0 for AllLists to 4.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum ListCollectionType
	{
		AllLists,
		AliasLists,
		HierarchyLists,
		ExportServiceLists,
		VariableLists,
	}
}
