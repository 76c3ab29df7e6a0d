/*
 * Collects PermissionBulkData rows under one parent. Each AddData call creates a row bound to this
 * collection's ParentIndex and ParentGetter, appends it, and hands it back for the caller to
 * populate.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class PermissionBulk : BulkCollection
	{
		internal PermissionBulk(int parentIndex, Func<Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
		public PermissionBulkData AddData()
		{
			var data = new PermissionBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
	}
}
