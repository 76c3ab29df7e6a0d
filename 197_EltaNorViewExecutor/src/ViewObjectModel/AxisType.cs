/*
 * Names the two axes of a view: rows and columns.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum AxisType
	{
		Rows,
		Columns,
	}
}
