/*
 * Collects VisualFrameworkAction rows. AddData creates a row bound to this collection's parent
 * index and parent getter, appends it, and returns it for the caller to fill in.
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
	/// VisualFrameworkAction
	/// </summary>
	public sealed class VisualFrameworkActionBulk : BulkCollection
	{
		internal VisualFrameworkActionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		public VisualFrameworkActionBulkData AddData()
		{
			VisualFrameworkActionBulkData child = new VisualFrameworkActionBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}
}
