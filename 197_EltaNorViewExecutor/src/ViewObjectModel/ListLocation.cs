/*
 * Where a list sits in a view: slicer, row, or column.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum ListLocation
	{
		Slicer,
		Row,
		Column,
	}
}
