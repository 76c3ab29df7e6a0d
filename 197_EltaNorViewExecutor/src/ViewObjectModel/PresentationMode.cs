/*
 * Display choice: data grid, chart, or both together.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum PresentationMode
	{
		DataGrid,
		Chart,
		DataGridAndChart,
	}
}
