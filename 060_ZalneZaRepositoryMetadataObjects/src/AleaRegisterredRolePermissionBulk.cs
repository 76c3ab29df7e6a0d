/*
 * Gathers AleaRegisterredRolePermission rows under one role permission; AddData builds each with
 * this collection's parent slot and Id getter, stamping the parent's current Id, and keeps them in
 * call order.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class AleaRegisterredRolePermissionBulk : BulkCollection
	{
		internal AleaRegisterredRolePermissionBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

		public AleaRegisterredRolePermissionBulkData AddData()
		{
			var data = new AleaRegisterredRolePermissionBulkData(ParentIndex, ParentGetter);

			Append(data);
			return data;
		}
	}
}
