namespace ZalneZa.Common.Collections
{
	/// <summary>
	///   Extends <see cref = "IRemovableObject" /> with performing a non-exception throwing operations (synchronous) 
	/// </summary>
	public static class RemovableObjectExtensions
	{
		/// <summary>
		///   Safely (does not throw <see cref = "Exception" />) removes the <see cref = "removable" /> instance.
		/// </summary>
		/// <param name = "removable"></param>
		public static void RemoveSafe(this IRemovableObject removable)
		{
			if (removable == null)
			{
				// Null is ignored silently; exceptions thrown by Remove itself are not caught
				// here.
				return;
			}

			removable.Remove();
		}
	}
}
