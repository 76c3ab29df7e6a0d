using System;

namespace EltaNor.Panes.Events
{
	#region delegate GlobalListDeletingEventHandler
	/// <summary>
	/// Event before the list is being deleted.
	/// </summary>
	public delegate void GlobalListDeletingEventHandler(Object sender, ListDeletingEventArgs e);
	#endregion
}
