/*
 * Settings for one named cube. They add Refresh, Update, Delete and the three check-out calls,
 * each returning a bool, to the editable values in IPureCubeSettings.
 */
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.OlapObjectModel
{
	public interface ICubeSettings : IPureCubeSettings
	{
		string CubeName { get; }
		ICube Cube { get; }
		bool Refresh();
		bool Update();
		bool Delete();
		bool CheckOut();
		bool CheckIn();
		bool UndoCheckOut();
	}
}
