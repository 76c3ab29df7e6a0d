using System;

namespace EltaNor.Panes.Events
{
	#region delegate StringHierarchyDeletingEventHandler
	/// <summary>
	/// Event before the String Hierarchy is being deleted.
	/// </summary>
	public delegate void StringHierarchyDeletingEventHandler(Object sender, StringHierarchyDeletingEventArgs e);
	#endregion
}
