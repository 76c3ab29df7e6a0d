/*
 * Collects reporting POV layout rows belonging to one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPOVLayoutBulk :Bulk.BulkCollection
	{
		internal ReportingPOVLayoutBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Makes a row with this collection's parent index and getter, appends it, and returns it
		/// for filling.
		/// </summary>
		public ReportingPOVLayoutBulkData AddData()
		{
			ReportingPOVLayoutBulkData result = new ReportingPOVLayoutBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
