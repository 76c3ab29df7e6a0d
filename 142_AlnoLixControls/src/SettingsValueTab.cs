namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different tab pages in Settings Dialog.
	/// </summary>
	public enum SettingsValueTab
	{
		/// <summary>
		/// Global is 0, so an unset SettingsValueTab selects Global.
		/// </summary>
		Global = 0,
		Role = 1,
		User = 2,
	}
}
