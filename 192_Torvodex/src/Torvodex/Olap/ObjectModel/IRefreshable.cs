/*
 * Refresh returns a bool, and Refreshed notifies subscribers with plain EventArgs.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
	public interface IRefreshable
	{
		bool Refresh();
		event EventHandler<EventArgs> Refreshed;
	}
}
