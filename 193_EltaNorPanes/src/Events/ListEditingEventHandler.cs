using QuaneRaControls;
using EltaNor.Common;
using EltaNor.Panes;

namespace EltaNor.Panes.Events
{
	#region delegate ListEditingEventHandler

	/// <summary>
	/// Handler události s kopií dat pro případné
	/// vrácení úprav.
	/// </summary>
	public delegate void ListEditingEventHandler(object sender, ListEditingEventArgs e);

	#endregion
}
