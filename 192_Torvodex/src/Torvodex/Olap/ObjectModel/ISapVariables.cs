/*
 * Enumerable SAP variables of one cube, with a string definition, position and unique-name
 * indexers, and Refresh with its Refreshed event.
 */
using System;
using System.Collections.Generic;

namespace Torvodex.Olap.ObjectModel
{
	public interface ISapVariables : IEnumerable<ISapVariable>
	{
		int Count { get; }
		ICube Parent { get;}
		string Definition { get;}
		ISapVariable this[int index] { get;}
		ISapVariable this[string uniqueName] { get;}
		bool Refresh();
		event EventHandler<EventArgs> Refreshed;
	}
}
