using System.Threading.Tasks;

namespace ZalneZa.Common.Collections
{
	/// <summary>
	/// Object that can be synchronously stored in persist store
	/// </summary>
	public interface IStorableObject
	{
		/// <summary>
		/// Writes the object to its persistent store.
		/// </summary>
		void Save();
	}

	/// <summary>
	/// Object that can be asynchronously stored in persist store
	/// </summary>
	public interface IStorableObjectAsync
	{
		/// <summary>
		/// The returned task tracks the save.
		/// </summary>
		Task SaveAsync();
	}
}
