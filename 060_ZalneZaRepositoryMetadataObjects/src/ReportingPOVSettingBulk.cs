/*
 * Collects reporting POV setting rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPOVSettingBulk :Bulk.BulkCollection
	{
		internal ReportingPOVSettingBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row using this collection's parent index and getter, appends it, and returns
		/// it.
		/// </summary>
		public ReportingPOVSettingBulkData AddData()
		{
			ReportingPOVSettingBulkData result = new ReportingPOVSettingBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
