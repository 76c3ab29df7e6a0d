/*
 * Collection of toolbar rows under one parent. AddData builds each row from the collection's
 * parent index and getter, appends it, and returns it for the caller to fill; each call adds a new
 * row.
 */
using System;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	public sealed class VisualFrameworkToolBarBulk : BulkCollection
	{
		#region Public Methods

		public VisualFrameworkToolBarBulkData AddData()
		{
			VisualFrameworkToolBarBulkData data = new VisualFrameworkToolBarBulkData(ParentIndex, ParentGetter);
			Append(data);
			return data;
		}
		#endregion

		#region Methods

		// Constructors
		internal VisualFrameworkToolBarBulk(System.Int32 parentIndex,
			Func<ZalneZa.Common.ObjectId> parentGetter
) : base(parentIndex, parentGetter)
		{
		}

		#region Internal Methods
		#endregion
		#endregion
	}
}
