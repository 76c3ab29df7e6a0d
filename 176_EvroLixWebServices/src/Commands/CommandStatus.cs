namespace EvroLix.WebServices.Commands
{
	/// <summary>
	/// Invalid and None are negative; Error is zero, so a default CommandStatus reads as Error,
	/// followed by Warning 1 and Success 2.
	/// </summary>
	public enum CommandStatus
	{
		Invalid = -2,
		None = -1,
        /// <summary>
		/// An error occured
		/// </summary>
		Error,
		/// <summary>
		/// A warning occured
		/// </summary>
		Warning,
		/// <summary>
		/// Status Ok.
		/// </summary>
		Success
	}
}
