/*
 * Gathers role-to-authorization-object rows for one role; AddData creates each with this
 * collection's parent slot and Id getter, so it carries the role's Id, then appends it.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class AleaRoleAuthorizationObjectBulk : BulkCollection
	{
		internal AleaRoleAuthorizationObjectBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

		public AleaRoleAuthorizationObjectBulkData AddData()
		{
			var data = new AleaRoleAuthorizationObjectBulkData(ParentIndex, ParentGetter);

			Append(data);
			return data;
		}
	}
}
