using System.Threading.Tasks;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	///   Extends <see cref = "IRemovableObjectAsync" /> with performing a non-exception throwing operations
	/// </summary>
	public static class RemovableObjectAsyncExtensions
	{
		/// <summary>
		///   Safely (does not throw <see cref = "Exception" />) removes the <see cref = "removable" /> instance.
		/// </summary>
		/// <param name = "removable"></param>
		public static Task RemoveSafeAsync(this IRemovableObjectAsync removable)
		{
			if (removable == null)
			{
				// A null removable is treated as nothing to do and yields an already completed
				// task instead of throwing.
				return Task.FromResult(0);
			}

			return removable.RemoveAsync();
		}

		/// <summary>
		///   Removes the specified removable.
		/// </summary>
		/// <param name = "removable">The removable.</param>
		public static void Remove(this IRemovableObjectAsync removable)
		{
			if (removable == null)
			{
				return;
			}

			// Null is ignored; otherwise the removal is run through Execute, which blocks the
			// caller until it finishes.
			Extenders.TaskExtensions.Execute(removable.RemoveAsync);
		}
	}
}
