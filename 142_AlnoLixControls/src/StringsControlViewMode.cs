namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different modes for the StringsControl.
	/// </summary>
	public enum StringsControlViewMode
	{
		/// <summary>
		/// Admin mode.
		/// </summary>
		Admin = 0,

		/// <summary>
		/// Normal mode.
		/// </summary>
		Normal = 1,
		// The names the client forms (186) use.
		Unrestricted = 2,
	}
}
