/*
 * Graphic styles for status indicators, numbered from 0 for Unknown to 9.
 */
namespace Torvodex.Olap.ObjectModel
{
	public enum StatusGraphic
	{
		Unknown			= 0,
		Shapes			= 1,
		TrafficLight	= 2,
		RoadSigns		= 3,
		Gauge			= 4,
		ReversedGauge	= 5,
		Thermometer		= 6,
		Cylinder		= 7,
		Faces			= 8,
		Bubbles			= 9,
	}
}
