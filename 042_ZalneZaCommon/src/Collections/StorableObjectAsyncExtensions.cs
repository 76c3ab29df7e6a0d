using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	///   Supports the save operations.
	///   Extends <see cref="IStorableObjectAsync" /> with the basic synchronous save methods.
	/// </summary>
	public static class StorableObjectAsyncExtensions
	{
		/// <summary>
		///   Saves instance of <see cref = "IStorableObjectAsync" /> and waits for the operation to finish
		/// </summary>
		/// <param name = "storable"></param>
		public static void Save(this IStorableObjectAsync storable)
		{
			// Null is rejected before any work, so Execute never receives a null delegate source.
			ArgumentValidator.IsNotNull("storable", storable);

			// Blocks the calling thread until SaveAsync completes, making the save synchronous for
			// callers.
			TaskExtensions.Execute(storable.SaveAsync);
		}
	}
}
