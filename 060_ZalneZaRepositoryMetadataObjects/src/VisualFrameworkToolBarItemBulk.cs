/*
 * Collection of toolbar item rows under one parent. AddData builds each row from the collection's
 * parent index and getter, appends it, and returns it for the caller to fill in.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkToolBarItemBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkToolBarItemBulkData AddData()
		{
			VisualFrameworkToolBarItemBulkData data = new VisualFrameworkToolBarItemBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkToolBarItemBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
