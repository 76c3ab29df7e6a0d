namespace EltaNor.ApplicationStudio.Model
{
	/// <summary>
	/// Unknown is the first member, so an unset ReportType reads as Unknown.
	/// </summary>
	public enum ReportType
	{
		/// <summary>
		/// Indicates an invalid report type.
		/// </summary>
		Unknown,

		/// <summary>
		/// Indicates a standard report.
		/// </summary>
		Standard,

		/// <summary>
		/// Indicates a stylesheet object.
		/// </summary>
		Style,

		/// <summary>
		/// Indicates a report template object.
		/// </summary>
		Template,

		/// <summary>
		/// Indicates a report link object.
		/// </summary>
		Link
	}
}
