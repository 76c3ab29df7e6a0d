namespace AlnoLix.Controls
{
	/// <summary>
	/// Definitions of the different filter default types.
	/// </summary>
	public enum FilterDefaultType
	{
		/// <summary>
		/// Initial is 0, so an unset FilterDefaultType means Initial.
		/// </summary>
		Initial = 0,
		Custom = 1,
		System = 2,
	}
}
