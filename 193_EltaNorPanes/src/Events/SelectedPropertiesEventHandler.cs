namespace EltaNor.Panes.Events
{
	#region delegate SelectedPropertiesEventHandler
	/// <summary>
	/// Handler událostí poté, co je object zprostředkovaný v panelu
	/// uživateli zobrazen
	/// </summary>
	public delegate void SelectedPropertiesEventHandler(object sender, SelectedPropertiesEventArgs e);
	#endregion
}
