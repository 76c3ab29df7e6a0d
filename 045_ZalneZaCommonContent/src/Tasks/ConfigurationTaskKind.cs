namespace ZalneZa.Common.Content.Tasks
{
	/// <summary>
	/// Specifies a kind of configuration task.
	/// </summary>
	public enum ConfigurationTaskKind
	{
		/// <summary>
		/// A mandatory task.
		/// </summary>
		Mandatory,
		/// <summary>
		/// An optional task.
		/// </summary>
		Optional,
		/// <summary>
		/// A task run before the first connection.
		/// </summary>
		BeforeConnect
	}
}
