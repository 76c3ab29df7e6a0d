/*
 * Two ways of giving a boundary: as an absolute value or as a percent.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum BoundaryType
	{
		Absolute,
		Percent,
	}
}
