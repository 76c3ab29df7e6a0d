namespace EltaNor.ApplicationStudio
{
	/// <summary>
	/// All possible export formats for the report export service.
	/// </summary>
	public enum ExportFormat
	{
		/// <summary>
		/// Numbered 0 to 3 by position, so reordering changes the numeric values.
		/// </summary>
		Xml,
		ExcelFormula,
		ExcelValue,
		MimeHtml
	}
}
