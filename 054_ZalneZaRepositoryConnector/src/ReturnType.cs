namespace ZalneZa.Repository.Connector
{
	/// <summary>
	/// Specifies types of results returned by certain repository methods.
	/// </summary>
	public enum ReturnType
	{
		/// <summary>
		/// Indicates that a public-based object should be returned, wrapped by a class that provides read-only access to the
		/// interal object
		/// </summary>
		Public = 1,
		/// <summary>
		/// Indicates that an object that gives full internal access to the actual object used by the repository
		/// should be returned
		/// </summary>
		Private,
		/// <summary>
		/// Indicates that a single value is returned
		/// </summary>
		Single
	}
}
