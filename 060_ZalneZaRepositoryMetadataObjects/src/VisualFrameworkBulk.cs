/*
 * Collects VisualFramework rows. AddData builds a VisualFrameworkBulkData with the collection's
 * parent index and getter, appends it, and returns it for filling in.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// VisualFramework
	/// </summary>
	public sealed class VisualFrameworkBulk : BulkCollection
	{
		internal VisualFrameworkBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}


		public VisualFrameworkBulkData AddData()
		{
			VisualFrameworkBulkData child = new VisualFrameworkBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}
}
