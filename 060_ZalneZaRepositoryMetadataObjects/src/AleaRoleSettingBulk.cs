/*
 * Gathers role setting rows under one role; AddData builds each with the role's Id already in the
 * parent slot, appends it, and returns it.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class AleaRoleSettingBulk : BulkCollection
	{
		internal AleaRoleSettingBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

		public AleaRoleSettingBulkData AddData()
		{
			var data = new AleaRoleSettingBulkData(ParentIndex, ParentGetter);

			Append(data);
			return data;
		}
	}
}
