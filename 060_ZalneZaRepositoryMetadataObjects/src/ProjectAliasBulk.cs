/*
 * Collects ProjectAliasBulkData rows under one parent. AddData constructs each row with this
 * collection's ParentIndex and ParentGetter, appends it, and returns it for filling in.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ProjectAliasBulk : BulkCollection
	{
		internal ProjectAliasBulk(int parentIndex, Func<Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
		public ProjectAliasBulkData AddData()
		{
			var data = new ProjectAliasBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
	}
}
