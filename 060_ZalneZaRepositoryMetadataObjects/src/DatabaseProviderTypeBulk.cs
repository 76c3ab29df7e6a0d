using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	// This is the class used for bulk creation of Database Provider Type objects.
	public sealed class DatabaseProviderTypeBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// parentIndex and parentGetter are handed on unchanged to every data object this
		/// collection creates.
		/// </summary>
		internal DatabaseProviderTypeBulk(int parentIndex, Func<ObjectId> parentGetter): base(parentIndex, parentGetter)
		{
		}

		// Creates a Database Provider Type object (aka data object) within the collection.
		public DatabaseProviderTypeBulkData AddData()
		{
			// Each new data object shares the collection's parent index and getter, so all items
			// resolve the same parent.
			var data = new DatabaseProviderTypeBulkData(ParentIndex, ParentGetter);

			Append(data);

			return data;
		}
	}
}
