namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the objects a filter applies to.
	/// </summary>
	public enum FilterObjectType
	{
		/// <summary>
		/// User is 0, so an unset FilterObjectType means User.
		/// </summary>
		User = 0,
		Group = 1,
	}
}
