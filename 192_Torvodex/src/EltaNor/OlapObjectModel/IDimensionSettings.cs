/*
 * Settings for one dimension of a cube, named by both a cube name and a dimension name. They have
 * the same bool-returning lifecycle calls as cube settings.
 */
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.OlapObjectModel
{
	public interface IDimensionSettings : IPureDimensionSettings
	{
		string CubeName { get;}
		ICube Cube { get;}
		string DimensionName { get; }
		IDimension Dimension { get;}
		bool Refresh();
		bool Update();
		bool Delete();
		bool CheckOut();
		bool CheckIn();
		bool UndoCheckOut();
	}
}
