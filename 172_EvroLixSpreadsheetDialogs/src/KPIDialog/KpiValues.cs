namespace EvroLix.SpreadsheetDialogs.KPIDialog
{
	/// <summary>
	/// The KPI value an indicator shows: the four entries of the indicator list in their order, then the value of a
	/// plain measure (no KPI selected).
	/// </summary>
	internal enum KpiValues
	{
		Value,
		Goal,
		Status,
		Trend,
		MeasuresValue
	}
}
