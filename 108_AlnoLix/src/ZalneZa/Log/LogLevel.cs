namespace ZalneZa.Log
{
	/// <summary>
	/// Contains all log levels for the entry subscription.
	/// </summary>
	public enum LogLevel
	{
		/// <summary>
		/// Don't log at any level.
		/// </summary>
		None = 0,

		/// <summary>
		/// Critical error messages.
		/// </summary>
		Critical = 1,

		/// <summary>
		/// Error messages.
		/// </summary>
		Error = 2,

		/// <summary>
		/// Warning messages.
		/// </summary>
		Warning = 4,

		/// <summary>
		/// General information.
		/// </summary>
		Info = 8,

		/// <summary>
		/// Detailed debug information.
		/// </summary>
		Debug = 16
	}
}
