namespace AlnoLix.Controls
{
	using AlnoLix.ServerAPI;

	/// <summary>
	///		OnAliasValidateDelegate is a delegate that is raised to invoke
	///		the alias been changed.
	/// </summary>
	public delegate void OnAliasValidateDelegate(object sender, OnAliasValidateEventArgs e);
}
