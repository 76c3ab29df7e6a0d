namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Behaviour to be used when selecting configuration
	/// </summary>
	public enum ConfigurationScope
	{
		/// <summary>
		/// Selects which configuration set is read: user, machine, enterprise or service.
		/// </summary>
		User,
		Machine,
		Enterprise,
		Service
	}
}
