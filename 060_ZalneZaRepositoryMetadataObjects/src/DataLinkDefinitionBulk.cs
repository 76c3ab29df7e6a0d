using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	// This is the class used for bulk creation of DataLinkDefinition objects.
	public sealed class DataLinkDefinitionBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// The parent index and getter are passed on to each created data object.
		/// </summary>
		internal DataLinkDefinitionBulk(int parentIndex, Func<ObjectId> parentGetter): base(parentIndex, parentGetter)
		{
		}

		// Creates a DataLinkDefinition object (aka data object) within the collection.
		public DataLinkDefinitionBulkData AddData()
		{
			// Each item is appended in creation order and shares the collection's parent
			// resolution.
			var data = new DataLinkDefinitionBulkData(ParentIndex, ParentGetter);

			Append(data);

			return data;
		}
	}
}
