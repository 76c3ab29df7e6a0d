using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	// This is the class used for bulk creation of DataLinkConnection objects.
	public sealed class DataLinkConnectionBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// The parent index and getter are passed on to each created data object.
		/// </summary>
		internal DataLinkConnectionBulk(int parentIndex, Func<ObjectId> parentGetter): base(parentIndex, parentGetter)
		{
		}

		// Creates a DataLinkConnection object (aka data object) within the collection.
		public DataLinkConnectionBulkData AddData()
		{
			// The getter is kept rather than a resolved id, so the parent id is read from it
			// later, not at this point.
			var data = new DataLinkConnectionBulkData(ParentIndex, ParentGetter);

			Append(data);

			return data;
		}
	}
}
