namespace Ixritra.PM.Collections
{
    /// <summary>
	///		This enum was created to state whether you want to move down to   
	///		the ancestor or descendents.
	/// </summary>
    public enum LinkTypeT
	{
		/// <summary>
		/// Link type to children
		/// </summary>
		Child,
		
		/// <summary>
		/// Link type to ancestors.
		/// </summary>
		Parent
	}
}
