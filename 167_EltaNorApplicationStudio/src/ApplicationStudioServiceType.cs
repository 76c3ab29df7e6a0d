namespace EltaNor.ApplicationStudio
{
	/// <summary>
	/// All available application studio services.
	/// </summary>
	public enum ApplicationStudioServiceType
	{
		/// <summary>
		/// GetService takes these values. Members are numbered 0 to 4 by position, so reordering
		/// them changes their numbers.
		/// </summary>
		Connection,
		ReportWizard,
		Printing,
		Export,
		ReportBook
	}
}
