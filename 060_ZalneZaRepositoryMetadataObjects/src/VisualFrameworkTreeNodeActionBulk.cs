/*
 * Collection of rows linking actions to tree nodes under one parent. AddData builds each row from
 * the collection's parent index and getter, appends it, and returns it for the caller to fill.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkTreeNodeActionBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkTreeNodeActionBulkData AddData()
		{
			VisualFrameworkTreeNodeActionBulkData data = new VisualFrameworkTreeNodeActionBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkTreeNodeActionBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
