/*
 * Collects reporting POV layout media rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPOVLayoutMediaBulk :Bulk.BulkCollection
	{
		internal ReportingPOVLayoutMediaBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row sharing this collection's parent index and getter, appends it, and returns
		/// it.
		/// </summary>
		public ReportingPOVLayoutMediaBulkData AddData()
		{
			ReportingPOVLayoutMediaBulkData result = new ReportingPOVLayoutMediaBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
