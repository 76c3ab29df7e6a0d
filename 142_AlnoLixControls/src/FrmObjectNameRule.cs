namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the naming rules for an object name dialog.
	/// </summary>
	public enum FrmObjectNameRule
	{
		/// <summary>
		/// Default is 0, so an unset FrmObjectNameRule means Default.
		/// </summary>
		Default = 0,
		AleaRole = 1,
	}
}
