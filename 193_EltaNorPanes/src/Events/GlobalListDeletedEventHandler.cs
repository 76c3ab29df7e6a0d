using System;

namespace EltaNor.Panes.Events
{
	#region delegate GlobalListDeletedEventHandler
	/// <summary>
	/// Global List EventHandler 
	/// </summary>
	public delegate void GlobalListDeletedEventHandler(Object sender, ListEditingEventArgs e);
	#endregion
}
