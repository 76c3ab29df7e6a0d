/*
 * Collects reporting joined user rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingJoinedUserBulk :Bulk.BulkCollection
	{
		internal ReportingJoinedUserBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row with this collection's parent index and getter, appends it, then returns
		/// it for the caller to fill.
		/// </summary>
		public ReportingJoinedUserBulkData AddData()
		{
			ReportingJoinedUserBulkData result = new ReportingJoinedUserBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
