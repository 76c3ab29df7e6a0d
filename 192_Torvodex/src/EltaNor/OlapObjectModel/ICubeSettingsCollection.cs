/*
 * Enumerable collection of cube settings. Find and Add both take a cube name string, while Count
 * and the int indexer give access by position. Added carries CubeSettingsEventArgs and Refreshed
 * carries plain EventArgs.
 */
using System.Collections.Generic;

using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace EltaNor.OlapObjectModel
{
	public interface ICubeSettingsCollection : IEnumerable<ICubeSettings>
	{
		event System.EventHandler<CubeSettingsEventArgs> Added;
		event System.EventHandler<System.EventArgs> Refreshed;
		int Count { get; }
		ICubeSettings this[int index] { get;}
		ICubeSettings Find( string cube );
		ICubeSettings Add( string cube );
		bool Refresh();
	}
}
