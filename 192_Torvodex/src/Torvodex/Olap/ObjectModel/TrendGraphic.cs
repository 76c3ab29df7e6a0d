/*
 * Trend indicator styles, numbered from 0 for Unknown to 4.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum TrendGraphic
	{
		Unknown			= 0,
		StandardArrow	= 1,
		StatusArrow		= 2,
		ReversedStatusArrow = 3,
		Faces			= 4,
	}
}
