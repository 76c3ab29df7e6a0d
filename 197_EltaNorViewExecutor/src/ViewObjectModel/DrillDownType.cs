/*
 * Drill state of a list: none, drilled down, or drilled up.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public enum DrillDownType
	{
		NoDrillDown,
		DrilledDown,
		DrilledUp, 
	}
}
