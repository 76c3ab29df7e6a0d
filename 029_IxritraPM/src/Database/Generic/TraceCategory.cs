namespace Ixritra.PM.Database.Generic
{
	/// <summary>
	/// The trace categories written by this component.
	/// </summary>
	internal struct TraceCategory
	{
		/// <summary>
		/// This category is the primary category for this component.
		/// </summary>
		public const string GenericDatabase = "GenDatabase";
	}
}
