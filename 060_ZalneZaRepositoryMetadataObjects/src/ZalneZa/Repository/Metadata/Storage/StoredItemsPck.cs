using System;
using System.Collections.Generic;
using System.IO;

using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Storage
{
	/// <summary>
	/// Disposable: dispose it when done with the storage.
	/// </summary>
	public interface IStorage : IDisposable
	{
		EProjectStorageType Type { get; }

		IEnumerable<IStoredItem> Items { get; }

		IStoredItem Find(String id);
		IEnumerable<IStoredItem> Find(IEnumerable<String> ids);

		/// <summary>
		/// Both overloads store a named item and return the IStoredItem for it.
		/// </summary>
		IStoredItem Store(String name, Stream stream);
		IStoredItem Store(String name, Byte[] stream);

		/// <summary>
		/// An item can be deleted by reference or by its string id.
		/// </summary>
		void Delete(IStoredItem item);
		void Delete(String id);

		/// <summary>
		/// Renews the local cache of item collection etc., as other concurrent users may have changed it.
		/// </summary>
		void Refresh();
	}

	public interface IStoredItem
	{
		String Id { get; }
		String Name { get; }
		Int64 Size { get; }

		DateTime Created { get; }
		String CreatedBy { get; }

		DateTime Modified { get; }
		String ModifiedBy { get; }

		/// <summary>
		/// Opens a Stream over the item's content.
		/// </summary>
		Stream OpenRead();
		void Unload();
	}
}
