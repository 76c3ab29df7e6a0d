namespace Dorveren.Reporting.ExpressionParser
{
	/// <summary>
	/// Handles the Expression events that ask for a referenced cell's value (GetCellValue)
	/// and tell of a cell whose value a solve changed (CellValueChanged).
	/// </summary>
	public delegate void GetCellValueEvent(object sender, CellValueEventArgs e);
}
