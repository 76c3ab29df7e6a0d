namespace AlnoLix.Controls
{
	using QuaneRaControls;
	using AlnoLix.Tree;
	
	/// <summary>
	/// Handler to receive notifications of update or insert events of a column.
	/// </summary>
	public delegate void ColumnHandler(object sender, ColumnArgs e);
}
