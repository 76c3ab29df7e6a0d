namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different export formats.
	/// </summary>
	public enum ExportType
	{
		/// <summary>
		/// Csv is 0, so an unset ExportType means Csv.
		/// </summary>
		Csv = 0,
		ExcelXml = 1,
		TABsv = 2,
		Resource = 3,
	}
}
