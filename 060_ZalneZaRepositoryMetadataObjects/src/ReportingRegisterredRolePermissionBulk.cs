/*
 * Collects reporting registerred role permission rows under one parent for a bulk operation.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
#pragma warning disable 1591

	public sealed class ReportingRegisterredRolePermissionBulk :Bulk.BulkCollection
	{
		internal ReportingRegisterredRolePermissionBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Creates a row with the collection's parent index and getter, appends it to the
		/// collection, and returns it to be filled.
		/// </summary>
		public ReportingRegisterredRolePermissionBulkData AddData()
		{
			ReportingRegisterredRolePermissionBulkData result = new ReportingRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);
			Append(result);
			return result;
		}
	}
}
