/*
 * Bundles a local server OLAP list with its drilled list and owning view for one property group.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.ObjectProperties
{
	public class AxisOlapListProperties
	{
		public ILocalServerOlapList LocalOlapList;
		public DrilledList DrilledList;
		public View View;
	}
}
