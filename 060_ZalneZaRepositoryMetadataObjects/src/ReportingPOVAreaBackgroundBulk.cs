/*
 * Collects reporting POV area background rows that share one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPOVAreaBackgroundBulk :Bulk.BulkCollection
	{
		internal ReportingPOVAreaBackgroundBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row carrying this collection's parent index and getter, appends it and returns
		/// it.
		/// </summary>
		public ReportingPOVAreaBackgroundBulkData AddData()
		{
			ReportingPOVAreaBackgroundBulkData result = new ReportingPOVAreaBackgroundBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
