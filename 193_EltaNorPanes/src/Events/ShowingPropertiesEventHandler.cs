namespace EltaNor.Panes.Events
{
	#region delegate ShowingPropertiesEventHandler

	/// <summary>
	/// Handler událostí na editaci proměnné
	/// </summary>
	public delegate void VariableEditingEventHandler(object sender, VariableEditingEventArgs e);
	/// <summary>
	/// Raised when a pane object's properties are to be shown.
	/// </summary>
	public delegate void ShowingPropertiesEventHandler(object sender, ShowingPropertiesEventArgs e);

	#endregion
}
