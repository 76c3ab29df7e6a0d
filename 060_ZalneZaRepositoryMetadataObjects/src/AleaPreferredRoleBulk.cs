/*
 * Gathers preferred-role rows for one parent; AddData builds each row with this collection's
 * parent slot and Id getter, so the row holds the parent's Id from the start.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class AleaPreferredRoleBulk : BulkCollection
	{
		internal AleaPreferredRoleBulk(int parentIndex, Func<ZalneZa.Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }

		public AleaPreferredRoleBulkData AddData()
		{
			var data = new AleaPreferredRoleBulkData(ParentIndex, ParentGetter);

			Append(data);
			return data;
		}
	}
}
