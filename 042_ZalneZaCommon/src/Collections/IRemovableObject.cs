using System.Threading.Tasks;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	/// Object that can be synchronously removed from persist store
	/// </summary>
	public interface IRemovableObject
	{
		/// <summary>
		/// Removes the object from its persistent store.
		/// </summary>
		void Remove();
	}

	/// <summary>
	/// Object that can be asynchronously removed from persist store
	/// </summary>
	public interface IRemovableObjectAsync
	{
		/// <summary>
		/// The returned task tracks the removal.
		/// </summary>
		Task RemoveAsync();
	}
}
