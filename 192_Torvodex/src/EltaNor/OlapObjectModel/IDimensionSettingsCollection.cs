/*
 * Enumerable collection of dimension settings. Find and Add take a cube name and a dimension name
 * as a pair, and Count and the int indexer give access by position. Added uses
 * DimensionAttributeEventArgs and Refreshed uses plain EventArgs.
 */
using System;
using System.Collections.Generic;

using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace EltaNor.OlapObjectModel
{
	public interface IDimensionSettingsCollection : IEnumerable<IDimensionSettings>
	{
		int Count { get; }
		IDimensionSettings this[int index] { get;}
		IDimensionSettings Find( string cube, string dimension );
		IDimensionSettings Add( string cube, string dimension );
		bool Refresh();
		event EventHandler<DimensionAttributeEventArgs> Added;
		event EventHandler<EventArgs> Refreshed;
	}
}
