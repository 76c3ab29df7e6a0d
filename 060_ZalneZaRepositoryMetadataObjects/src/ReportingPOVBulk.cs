/*
 * Collects reporting POV rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPOVBulk :Bulk.BulkCollection
	{
		internal ReportingPOVBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Builds a row with the shared parent index and getter, appends it, and hands it back.
		/// </summary>
		public ReportingPOVBulkData AddData()
		{
			ReportingPOVBulkData result = new ReportingPOVBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
