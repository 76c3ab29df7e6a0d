namespace AlnoLix.Controls
{
	/// <summary>
	/// Handler to receive notifications of changed rows.
	/// </summary>
	public delegate void RowHandler(object sender, RowArgs e);
}
