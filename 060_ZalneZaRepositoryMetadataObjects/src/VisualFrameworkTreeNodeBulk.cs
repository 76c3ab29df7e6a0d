/*
 * Collection of tree node rows under one parent. AddData builds each row from the collection's
 * parent index and getter, appends it, and returns it for the caller to fill in.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkTreeNodeBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkTreeNodeBulkData AddData()
		{
			VisualFrameworkTreeNodeBulkData data = new VisualFrameworkTreeNodeBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkTreeNodeBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
