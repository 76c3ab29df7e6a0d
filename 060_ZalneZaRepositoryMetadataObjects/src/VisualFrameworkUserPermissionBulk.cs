/*
 * Collection of permission rows under one parent. AddData builds each row from the collection's
 * parent index and getter, appends it, and returns it so the caller can set its ids.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkUserPermissionBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkUserPermissionBulkData AddData()
		{
			VisualFrameworkUserPermissionBulkData data = new VisualFrameworkUserPermissionBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkUserPermissionBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
