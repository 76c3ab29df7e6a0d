namespace EltaNor.Panes.Events
{
	#region delegate SelectingPropertiesEventHandler

	/// <summary>
	/// Handler událostí na ukázání hierarchie
	/// </summary>
	public delegate void ShowingHierarchyEventHandler(object sender, ShowingHierarchyEventArgs e);

	/// <summary>
	/// Handler událostí poté, co je object zprostředkovaný v panelu
	/// uživateli zobrazen
	/// </summary>
	public delegate void SelectingPropertiesEventHandler(object sender, SelectingPropertiesEventArgs e);

	#endregion
}
