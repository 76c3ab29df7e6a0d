using System;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.ObjectDescriptors;
using ZalneZa.Repository.Common.Visitor;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.MetadataManagement;
using ZalneZa.Repository.Metadata.Models;
using ZalneZa.Repository.Metadata.Objects.Generic;
using ZalneZa.Repository.Metadata.Objects.Generic.Bulk;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.Bulk.MultiLanguage;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// VisualFrameworkAction
	/// </summary>
	public sealed class VisualFrameworkActionBulk : BulkCollection
	{
		/// <summary>
		/// Every action added here receives this collection's parent index and parent getter, so
		/// all of them attach to the same parent.
		/// </summary>
		internal VisualFrameworkActionBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		/// <summary>
		/// Each call creates and appends one separate action record.
		/// </summary>
		public VisualFrameworkActionBulkData AddData()
		{
			VisualFrameworkActionBulkData child = new VisualFrameworkActionBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}
}
