using System;
namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// Bulk object for ApplicationBookingStore
	/// </summary>
	public sealed class ApplicationBookingStoreBulk : Bulk.BulkCollection
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ApplicationBookingStoreBulk"/> class.
		/// </summary>
        /// <param name="parentIndex">Parent index. If no parent exists use -1</param>
        /// <param name="parentGetter">Function to get Id belonging to parent object during execution</param>
		internal ApplicationBookingStoreBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter)
		{
		}
		
		/// <summary>
		/// Adds new bulk data with a zero Id. Applicable during CreateMany only. New Id will be created for each row.
		/// </summary>
		/// <returns>ApplicationBookingStoreBulkData</returns>
		public ApplicationBookingStoreBulkData AddData()
		{
			// The new row takes this collection's parent index and getter and is appended in call
			// order before it is returned.
			var bulkData = new ApplicationBookingStoreBulkData(this.ParentIndex, this.ParentGetter);
			this.Append(bulkData);
			return bulkData;
		}
	}
}
