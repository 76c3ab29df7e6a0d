/*
 * Collects ProjectAttachmentDataBulkData rows under one parent. AddData builds each row with the
 * collection's ParentIndex and ParentGetter, appends it, and returns it for the caller to fill.
 */
using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Contracts.DataContracts;

#pragma warning disable 1591

namespace ZalneZa.Repository.Metadata.Objects
{
	using Common = ZalneZa.Common;

	public sealed class ProjectAttachmentDataBulk : BulkCollection
	{
		internal ProjectAttachmentDataBulk(int parentIndex, Func<Common.ObjectId> parentGetter) : base(parentIndex, parentGetter) { }
		public ProjectAttachmentDataBulkData AddData()
		{
			var data = new ProjectAttachmentDataBulkData(ParentIndex, ParentGetter);
			Append(data);

			return data;
		}
	}
}
