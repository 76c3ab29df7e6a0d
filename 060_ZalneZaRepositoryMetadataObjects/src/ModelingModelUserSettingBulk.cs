/*
 * Collects ModelingModelUserSettingBulkData rows that share one parent. AddData builds each row
 * with the collection's ParentIndex and ParentGetter, appends it, and returns it so the caller can
 * fill in its values.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ModelingModelUserSettingBulk : BulkCollection
	{
		internal ModelingModelUserSettingBulk(int parentIndex, Func<Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
		public ModelingModelUserSettingBulkData AddData()
		{
			var data = new ModelingModelUserSettingBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
	}
}
