/*
 * Collects reporting preferred role rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingPreferredRoleBulk :Bulk.BulkCollection
	{
		internal ReportingPreferredRoleBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row with this collection's parent index and getter, appends it, then returns
		/// it for filling.
		/// </summary>
		public ReportingPreferredRoleBulkData AddData()
		{
			ReportingPreferredRoleBulkData result = new ReportingPreferredRoleBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
