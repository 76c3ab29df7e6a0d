namespace AlnoLix.Controls
{
	using QuaneRaControls;
	using AlnoLix.Tree;

	/// <summary>
	/// Handler to receive notifications of row selection change
	/// in listEditor.
	/// </summary>
	public delegate void RowSelectionChangedHandler(object sender, RowSelectionChangedArgs e);
}
